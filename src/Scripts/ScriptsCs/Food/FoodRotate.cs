/*
 * Spins the food 2 degrees every 0.02 s while enabled; the stored handle lets OnDisable stop the
 * coroutine.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//旋转食物
public class FoodRotate : MonoBehaviour
{
    private Coroutine c;
    private void OnEnable()
    {
        c = StartCoroutine(FoodAni());
    }
    private IEnumerator FoodAni()
    {
        while (true)
        {
            transform.Rotate(new Vector3(0, 2f, 0));
            yield return new WaitForSeconds(0.02f);
        }
    }

    private void OnDisable()
    {
        StopCoroutine(c);
    }
}
