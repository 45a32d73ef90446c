/*
 * On start, keeps ho highlighted in one fixed color.
 */
using UnityEngine;

public class TestHighLine : MonoBehaviour
{
    public HighlightableObject ho;

    
    private void Start()
    {
        ho.ConstantOn(new Color(49f / 255f, 126f / 255f, 17f / 255f));
    }
}
