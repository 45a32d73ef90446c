/*
 * Animates a spinning weapon. Awake scales the image, shadow and afterimage group by
 * GameData.weaponFirstScale and stretches the collider's z size to match. Each OnEnable starts a
 * spin coroutine and an afterimage coroutine. The afterimage loop keeps as many recent weapon
 * positions as GhostGroup has children and places each child on one of them.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//旋转镰刀
public class AxeRotate : MonoBehaviour
{
    private float speed = 60f;
    private float time;
    private float maxDistance = 5;

    private Transform weapon;
    [HideInInspector]
    public Coroutine c;
    [HideInInspector]

    public Coroutine ghost_C;

    //自己的主人，与simple比较，取消该脚本使用
    [HideInInspector]

    public Transform axeOwner;

    public BoxCollider weaponCollider;
    public BoxCollider weaponColliderForLand;

    //残影组
    public Transform GhostGroup;
    public Transform daoImage;
    public Transform daoShadow;
    public Sprite playerDaoImg;

    void Awake()
    {
        weapon = transform.Find("weapon");
        daoImage.localScale = new Vector3(GameData.Instance.weaponFirstScale, GameData.Instance.weaponFirstScale, GameData.Instance.weaponFirstScale);
        daoShadow.localScale = new Vector3(GameData.Instance.weaponFirstScale, GameData.Instance.weaponFirstScale, GameData.Instance.weaponFirstScale);
        GhostGroup.localScale = new Vector3(GameData.Instance.weaponFirstScale, GameData.Instance.weaponFirstScale, GameData.Instance.weaponFirstScale);

        weaponCollider.size = new Vector3(1, 1, GameData.Instance.weaponFirstScale);
    }

    private void OnEnable()
    {
        c = StartCoroutine(Rotate());
        ghost_C = StartCoroutine(ShowGhostShadow());
    }

    //旋转协程
    public IEnumerator Rotate()
    {
        while (true)
        {
            // 60 degrees per step with at least 0.02 s between steps, so at most 3000 degrees per
            // second.
            weapon.Rotate(new Vector3(0, speed, 0));
            yield return new WaitForSeconds(0.02f);
        }
    }

    //残影协程
    public IEnumerator ShowGhostShadow()
    {
        List<Vector3> axePositionList = new List<Vector3>();
        while (true)
        {
            if (axePositionList.Count < GhostGroup.childCount)  //不足残影数量则添加
            {
                axePositionList.Add(transform.position);
            }
            else    //如果人数超过，则排序
            {
                // The oldest entry is dropped first, so child 0 trails furthest: with 4 children,
                // the fifth tick holds ticks 2 to 5 and child 0 sits at tick 2's position.
                axePositionList.RemoveAt(0);
                axePositionList.Add(transform.position);
            }

            for (int i = 0; i < axePositionList.Count; i++)
            {
                GhostGroup.GetChild(i).position = axePositionList[i];
            }

            yield return new WaitForSeconds(0.02f);
        }

    }
}
