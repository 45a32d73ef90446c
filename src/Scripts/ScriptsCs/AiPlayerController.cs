/*
 * Drives one AI player through coroutines started in Awake: a fixed-step mover, a periodic scan
 * that picks a target and either turns toward food or launches an attack, and a random-turn loop.
 * Turns go through Ai_Turn, where the isTurning flag allows one DOTween rotation at a time. Attack
 * hands firing to the StatusMachine by switching to the attack state and back to roaming. The
 * MovingStatus and AttackStatus objects start and stop the coroutines stored in this class's
 * public fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class AiPlayerController : MonoBehaviour
{
    private bool isAttackAction;    //是否正在执行攻击任务，执行攻击中，禁止其他攻击
    public bool isTurning;    //是否正在执行转向，转向完成前，禁止执行评估中其他事件
    public float moveSpeed;

    private float maxRadius;
    [HideInInspector]
    public Coroutine cMove;    //Ai移动协程
    [HideInInspector]
    public Coroutine cFire;     //Ai攻击协程
    [HideInInspector]
    public Transform aiTarget;   //Ai的攻击目标
    [HideInInspector]
    public Coroutine attack_C;    //Ai攻击过程协程
    [HideInInspector]
    public Coroutine randomTurn_C;    //Ai随机转向协程
    [HideInInspector]
    public Coroutine rayCastAll_C;    //Ai范围物体投射协程

    public PlayerMove aiPlayerMove;    //Ai玩家移动属性

    [HideInInspector]
    public Tweener turning_T;    //Ai转向动画进程

    public AI玩家状态 currentStatus;    //Ai内部状态机

    private StatusMachine sm;
    private PlayerAni playerAni;

    //Ai玩家状态
    public enum AI玩家状态
    {
        自然寻路 = 1,
        吃食物,
        普通攻击
    }

    void Awake()
    {
        // The human player's object, named PlayerRoot, gets no state machine and no coroutines
        // from this component.
        if (transform.name == "PlayerRoot")
        {
            return;
        }

        //初始化参数
        moveSpeed = 50f;
        maxRadius = 200f;
        currentStatus = AI玩家状态.自然寻路;
        //开启寻路协程
        sm = new StatusMachine(this);
        cMove = StartCoroutine(Ai_PlayerMove(moveSpeed));   //自动移动协程
        rayCastAll_C = StartCoroutine(RayCastAll(maxRadius));    //1秒进行一次扫描
        randomTurn_C = StartCoroutine(AI_RandomTurn());    //随机转向协程
        playerAni = transform.GetComponent<PlayerAni>();
    }

    //ai自动移动
    public IEnumerator Ai_PlayerMove(float moveSpeed)
    {
        while (true)
        {
            moveSpeed = aiPlayerMove.moveSpeed;
            // The speed argument is replaced each step by aiPlayerMove.moveSpeed, so speed changes
            // on PlayerMove take effect on the next fixed step.
            transform.Translate(aiPlayerMove.transform.forward * Time.deltaTime * moveSpeed);
            yield return new WaitForFixedUpdate();
        }
    }


    //扫描周围物体
    private IEnumerator RayCastAll(float radius)
    {
        // This first wait also means playerAni, assigned at the end of Awake, is set before the
        // loop reads it.
        yield return new WaitForSeconds(0.2f);
        while (true)
        {

            List<Transform> colliderList = new List<Transform>();
            Collider[] colliderArray = Physics.OverlapSphere(transform.position, radius);

            if (colliderArray != null)
            {
                for (int i = 0; i < colliderArray.Length; i++)
                {
                    //选取玩家
                    if (colliderArray[i].tag == "Player" || (colliderArray[i].tag == "aiPlayer" && colliderArray[i].transform != transform) || colliderArray[i].tag == "food")
                    {
                        colliderList.Add(colliderArray[i].transform);
                    }

                }

                // When the scan finds nothing, aiTarget keeps its value from an earlier scan and
                // the checks below still run on it.
                int index = Random.Range(0, colliderList.Count);

                if (colliderList.Count > 0)
                {
                    aiTarget = colliderList[index];
                }

                if (aiTarget != null)
                {
                    // Integer Range excludes the maximum, so this is 1 or 2; an attack needs more
                    // weapons than that.
                    int ranNumber = Random.Range(1, 3);
                    if (aiTarget.tag == "food" && playerAni.bodyClipCount_Current < playerAni.bodyClipCount_Max)    //如果扫描到食物，且身体长度小于10米，则吃
                    {
                        // Food counts only within half the scan radius, 100 units for the default
                        // 200.
                        if (Vector3.Distance(aiTarget.transform.position, transform.position) <= maxRadius * 0.5f)
                        {
                            // The running turn is killed and the flag cleared so that Ai_Turn's
                            // guard does not drop this turn.
                            turning_T.Kill();
                            isTurning = false;
                            Ai_Turn(aiTarget.position, 0.3f);   //开启转向
                        }
                    }
                    else if (!aiPlayerMove.isAxeFly && aiPlayerMove.weaponCurrentCount > ranNumber && Vector3.Distance(aiTarget.transform.position, transform.position) <= maxRadius)
                    {       //如果扫到角色，且武器数量大于，且双方距离小于一定的值，则发动攻击
                        // Any target that failed the food test reaches this branch, including food
                        // when the body is already at maximum length. isAxeFly is set before the
                        // coroutine starts so the next scan cannot launch a second throw.
                        aiPlayerMove.isAxeFly = true;
                        attack_C = StartCoroutine(Attack(aiTarget.transform.position));
                    }

                }

            }

            //每1到7s随机扫描一次
            float randomTime = Random.Range(1f, 7f);
            yield return new WaitForSeconds(randomTime);
        }
    }

    //控制转向
    private void Ai_Turn(Vector3 target, float time)
    {
        if (!isTurning)
        {
            isTurning = true;
            turning_T = null;
            // Only the Y axis rotates; OnComplete is what clears isTurning, so code that kills a
            // turn must reset the flag by hand.
            turning_T = aiPlayerMove.transform.DOLookAt(target, time, AxisConstraint.Y).OnComplete(() =>
            {
                isTurning = false;
            });

        }

    }

    //随机转向
    public IEnumerator AI_RandomTurn()
    {
        aiPlayerMove.ChangePlayerAni(PlayerMove.角色动画.行走);
        while (true)
        {
            // Values run 0 to 15. A 5 (1 in 16) turns toward a legal map position, a 3 makes 0 to
            // 3 turns toward random points, and any other value waits 0.5 s.
            int randomNum = Random.Range(0, 16);
            if (randomNum == 5)
            {
                Vector2 randomMapPosition = GameData.Instance.GetRandomCommonLegalPosition();
                Vector3 randomTarget = new Vector3(randomMapPosition.x, 3, randomMapPosition.y);
                float randomTime = Random.Range(0.5f, 1);
                Ai_Turn(randomTarget, randomTime);
                yield return new WaitForSeconds(randomTime);
            }
            else if (randomNum == 3)
            {
                int randomTimes = Random.Range(0, 4);
                for (int i = 0; i < randomTimes; i++)
                {
                    // Integer Range, so x is a whole number from -250 to 154 and z from -112 to
                    // 379; each turn then waits its own tween duration.
                    float x = Random.Range(-250, 155);
                    float z = Random.Range(-112, 380);
                    Vector3 randomTarget = new Vector3(x, 3, z);
                    float randomTime = Random.Range(0.5f, 1);
                    Ai_Turn(randomTarget, randomTime);
                    yield return new WaitForSeconds(randomTime);
                }
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    //普通攻击
    public IEnumerator Attack(Vector3 target)
    {  //进入攻击前，取消当前转向协程，并立即转向攻击目标
        if (isAttackAction)
        {
            yield break;
        }
        isAttackAction = true;
        if (randomTurn_C != null)    //关闭随机转向，这一步很关键
        {
            StopCoroutine(randomTurn_C);
        }
        //关闭自动转向，如果正在转向的话，让完成转向动作，保证当前动画正常完成
        turning_T.Kill();
        isTurning = false;
        Ai_Turn(target, 0.3f);

        yield return new WaitForSeconds(0.2f);

        {   //进行状态转换
            // Passing true runs the current state's Exit, normally MovingStatus stopping the
            // random-turn coroutine; AttackStatus.Enter then starts FireCor.
            sm.ChageStatus(AI玩家状态.普通攻击, true);
            yield return new WaitForSeconds(0.3f);

            //退出攻击状态
            sm.ChageStatus(AI玩家状态.自然寻路, false);
            isAttackAction = false;
        }
    }
}
