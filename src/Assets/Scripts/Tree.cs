/*
 * Throws a tree's top in an arc to a random ground point chosen by GameData. The top spins in
 * flight, lies flat on landing and is hidden 5 s later.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Tree : MonoBehaviour
{
    public bool isFly;
    public Transform treeTop;

    //树移动
    public void TreeMove()
    {
        //树顶落下的轨迹
        //目标点
        Vector3 currentPosition = transform.position;
        Vector3 targentPosition = GameData.Instance.GetRandomCommonLegalPosition_Closed(currentPosition, 100, 150);
        // The landing height is always 3, whatever y the chosen point has.
        Vector3 targentPositionLegal = new Vector3(targentPosition.x, 3, targentPosition.z);

        //弧的最高点
        float randomHeight = Random.Range(175f, 225f);

        float x = (treeTop.transform.position.x + targentPositionLegal.x) * 0.5f;
        float y = treeTop.transform.position.y + randomHeight;
        float z = (treeTop.transform.position.z + targentPositionLegal.z) * 0.5f;
        // The control point sits above the midpoint between start and landing, 175 to 225 units
        // higher than the top's current y.
        Vector3 vertexPosition = new Vector3(x, y, z);

        StartCoroutine(TreeTopFly(Random.Range(0.4f, 0.7f), treeTop.transform, treeTop.transform.position, vertexPosition, targentPositionLegal, () =>
        {
            Sequence delaySequence = DOTween.Sequence();
            delaySequence.AppendInterval(5f).OnComplete(() =>
            {
                treeTop.gameObject.SetActive(false);
            });
        }));
    }

    private IEnumerator TreeTopFly(float totalTime, Transform treeTop, Vector3 startPoint, Vector3 vertPoint, Vector3 endPoint, UnityAction callback)
    {
        // Each step waits 0.02 s. For totalTime 0.5 there are 25 steps with t = 0, 0.04, … 0.96,
        // and the top turns 17 degrees about y on each step.
        for (int i = 0; i < totalTime / 0.02f; i++)
        {
            treeTop.transform.position = UIUtil.BezierCurve(i * 0.02f / totalTime, startPoint, vertPoint, endPoint);
            treeTop.transform.Rotate(new Vector3(0, 17, 0));
            yield return new WaitForSeconds(0.02f);
        }
        treeTop.transform.DOLocalRotate(new Vector3(90f, 0f, 0f), 0.1f);
        callback();
    }
}
