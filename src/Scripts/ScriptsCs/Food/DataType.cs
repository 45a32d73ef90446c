/*
 * Shell MonoBehaviour whose only content is the FoodType enum, numbered 1 to 5.
 */
using UnityEngine;

public class DataType : MonoBehaviour
{
    public enum FoodType
    {
        苹果 = 1,
        桃子 = 2,
        香蕉 = 3,
        骨头 = 4,
        巧克力 = 5,
    }

}
