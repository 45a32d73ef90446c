/*
 * Connects the on-screen joystick to the human player. InitData creates the player through
 * GameData, looks it up by the name PlayerRoot, starts the turn and move coroutines and sets up
 * its camera. PlayerReBorn tears that object down, runs InitData again and marks entry 0000 alive.
 * The pointer handlers place the joystick at the press point and fire on release, and FixedUpdate
 * drags the joystick after the pointer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ControllerEvent : MonoSingleton<ControllerEvent>, IPointerDownHandler, IPointerUpHandler
{
    public CanvasGroup cg;
    public GameObject joyBG;
    public GameObject joy;

    private GameObject playerSelf;
    private PlayerMove playerMove;
    private PlayerTrigger playerTrigger;
    private PlayerAni playerAni;
    [HideInInspector]
    public Coroutine turn_C;
    [HideInInspector]
    public Coroutine fire_C;

    private float turnSpeed;

    //创建mono
    public void InitData()
    {
        GameData.Instance.isGameOver = false;
        GameData.Instance.CreatPlayer(DataPass.Instance.selectedRoleJob, DataPass.Instance.playerName, DataPass.Instance.firstLenth);

        // GameObject.Find returns only active objects, so CreatPlayer must already have produced
        // an active object named PlayerRoot.
        playerSelf = GameObject.Find("PlayerRoot");
        playerMove = playerSelf.transform.Find("PlayerMesh").GetComponent<PlayerMove>();
        playerAni = playerSelf.GetComponent<PlayerAni>();
        playerTrigger = playerSelf.transform.GetComponent<PlayerTrigger>();
        turnSpeed = 0.7f;       //控制技能触发频率
        turn_C = StartCoroutine(playerMove.Turn(joy, joyBG, turnSpeed));    //转向
        StartCoroutine(Move());      //移动

        //启用玩家搜索光圈和主摄像机
        playerSelf.transform.Find("PlayerMesh/ShadowCanvas/Arrow").gameObject.SetActive(true);  //搜索光圈

        Transform camera = playerSelf.transform.Find("PlayerCamera");
        camera.gameObject.SetActive(true);
        camera.localPosition = new Vector3(0, 32, -24);
        camera.localRotation = Quaternion.Euler(new Vector3(50, 0, 0));
        //关闭玩家名字
        playerAni.playerName.transform.gameObject.SetActive(false);

    }


    //玩家重生
    public void PlayerReBorn()
    {
        GameObject tempGameObject = GameObject.Find("PlayerRoot");
        // Deactivated first because Destroy only takes effect at the end of the frame; an inactive
        // object cannot be returned by the Find in the InitData call below.
        tempGameObject.gameObject.SetActive(false);
        //清除字典防止冲突
        Destroy(GameData.Instance.transform.GetChild(0).gameObject);
        Destroy(tempGameObject);

        //控制器工作
        InitData();

        //数据设置
        AIPlayerManager.Instance.deadPlayerName.Remove("PlayerRoot");
        // The indexer throws if no entry with id 0000 exists.
        GameData.Instance.currentPlayerDic["0000"].isAlive = true;
        GameData.Instance.currentPlayerDic["0000"].length = 3;
        GameUILogic.Instance.SetRankingInfo();
    }

    //玩家移动
    private IEnumerator Move()
    {
        // The loop ends once the player is dead; speed is clamped to 200 on every fixed step
        // before use.
        while (!playerTrigger.isCurrentPlayerDead)
        {
            if (playerMove.moveSpeed > 200)
            {
                playerMove.moveSpeed = 200;
            }
            try
            {
                playerMove.PlayerMove_update(joy, joyBG, playerMove.moveSpeed);

            }
            catch
            {
                Debug.Log("主角已经死亡");
            }
            yield return new WaitForFixedUpdate();
        }
    }

    //用于模拟虚拟摇杆的返回效果
    private void FixedUpdate()
    {
        if (Vector2.Distance(transform.position, Input.mousePosition) > 145)
        {

            // Beyond 145 pixels from the pointer it closes 3.5% of the gap each fixed step: from
            // 300 pixels away it moves 10.5 pixels.
            transform.position += (Input.mousePosition - transform.position) * 0.035f;
        }
    }

    //点下
    public void OnPointerDown(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    //松开
    public void OnPointerUp(PointerEventData eventData)
    {
        playerMove.Fire();      //松开进行攻击动画
    }
}
