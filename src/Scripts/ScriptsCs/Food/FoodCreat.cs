/*
 * Spawns food pickups under foodParent and destroys each one after its lifetime. CreatFood_Cor
 * allocates foodExistedList, which CreatFood needs, then spawns one item every 3 or 4 seconds at a
 * random legal position.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static DataType;

//食物创建
public class FoodCreat : MonoSingleton<FoodCreat>
{
    public List<GameObject> foodPrefabList;
    private List<GameObject> foodExistedList;   //当前存在的食物
    public GameObject foodParent;

    void Start()
    {
    }

    //创建食物
    private void CreatFood(Vector3 position, FoodType type, float existTime)
    {
        GameObject tempFood = GameObject.Instantiate(foodPrefabList[0], position, foodPrefabList[0].transform.rotation);
        tempFood.transform.SetParent(foodParent.transform);
        foodExistedList.Add(tempFood);


        //食物生存时间结束后销毁
        DOTween.Sequence().
            AppendInterval(existTime).OnComplete(() =>
            {
                foodExistedList.Remove(tempFood);
                Destroy(tempFood);
            });
    }

    //随机创建食物协程
    private IEnumerator CreatFood_Cor()
    {
        foodExistedList = new List<GameObject>();

        while (true)
        {
            // x and z come from two separate random positions, so the pair need not be a single
            // returned point.
            float x = GameData.Instance.GetRandomCommonLegalPosition().x;
            float z = GameData.Instance.GetRandomCommonLegalPosition().y;
            // Integer Range, so the lifetime is 60 to 69 seconds and the spawn gap is 3 or 4
            // seconds.
            float existTime = UnityEngine.Random.Range(60, 70);
            float creatTime = UnityEngine.Random.Range(3, 5);
            CreatFood(new Vector3(x, 3, z), FoodType.巧克力, existTime);
            yield return new WaitForSeconds(creatTime);
        }

    }

}
