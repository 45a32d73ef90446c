/*
 * Moves one character from joystick input. Turn and PlayerMove_update read the offset between a
 * joystick knob and its background: Turn rotates this object and PlayerMove_update moves its
 * parent. ChangePlayerAni maps animation states onto Animator parameters. Awake creates one axe
 * that is reused for every throw. Fire starts FireCor, which flies the axe out, pulls it back
 * toward firePosition and hides it, and isAxeFly blocks another throw until it is back. A
 * background coroutine refills weaponCurrentCount up to 3, and FireTimesCor spends it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMove : MonoSingleton<PlayerMove>
{
    //角色动画状态
    public enum 角色动画
    {
        站立 = 1,
        行走 = 2,
        回旋镖攻击 = 3,
        死亡 = 4,
        被击中 = 5,
    }

    public GameObject rayPoint;
    public Transform player;
    public Transform firePosition;
    private Transform axeGroup;
    public GameObject dao;
    public Animator animator;
    private PlayerTrigger playerTrigger;

    private float axeFirstSpeed;
    private float axeMaxAttackDistance;

    /// <summary>
    /// Set from Fire until the thrown axe is back; Fire ignores calls while it is true.
    /// </summary>
    public bool isAxeFly = false;

    //角色移动速度
    public float moveSpeed;

    /// <summary>
    /// AddWeaponCount caps this at 3, and Fire needs it above zero.
    /// </summary>
    public int weaponCurrentCount;
    private Transform currentLand;
    [HideInInspector]
    public Transform weapon;
    private AxeRotate axeRotate;

    private void Awake()
    {
        weaponCurrentCount = 1;
        CreatWeapon();
        player = transform.parent;
        moveSpeed = MonoSingleton<GameData>.Instance.playerMoveSpeed;
        audioSource = player.GetComponent<AudioSource>();
        playerTrigger = player.GetComponent<PlayerTrigger>();
        // The handle is kept so other code can stop the refill loop; the interval comes from
        // GameData.reFillWeaponTime.
        addWeaponCount_C = StartCoroutine(AddWeaponCount(MonoSingleton<GameData>.Instance.reFillWeaponTime));
    }

    //生成武器
    private void CreatWeapon()
    {
        // The axe is created inactive under firePosition. FireCor shows it, moves it under the
        // AxeGroup object for the flight, then puts it back and hides it.
        weapon = Instantiate(MonoSingleton<GamePrefab>.Instance.axe).transform;
        weapon.gameObject.SetActive(false);
        weapon.SetParent(firePosition);
        UIUtil.SetTransformNormal(weapon);
        axeRotate = weapon.GetComponent<AxeRotate>();
        // These two values set the outward flight: in FireCor the speed starts at 19 and drops by
        // 19 / 16.5, about 1.15, per step.
        axeFirstSpeed = 19;
        axeMaxAttackDistance = 16.5f;
        axeGroup = GameObject.Find("AxeGroup").transform;
        player.GetComponent<PlayerAni>().axeRotate = weapon.GetComponent<AxeRotate>();

        Sequence delaySequence = DOTween.Sequence();
        delaySequence.AppendInterval(0.1f).OnComplete(() =>
        {
            if (transform.parent.name == "PlayerRoot")
            {
                axeRotate.daoImage.GetComponent<UnityEngine.UI.Image>().sprite = axeRotate.playerDaoImg;
            }
        });
    }

    #region 公用
    /// <summary>
    /// 角色转向
    /// </summary>
    /// <param name="joy"></param>
    /// <param name="joyBg"></param>
    /// <returns></returns>
    public IEnumerator Turn(GameObject joy,GameObject joyBg,float lerp)
    {
        bool WalkOrIdle = false;
        while (true)
        {
            Vector3 baseDirection=new Vector3(0,0,1);
            // The knob's screen offset maps x to world x and y to world z. Vector3.Angle has no
            // sign (0 to 180), so the sign of x chooses the turn direction. A knob pushed straight
            // left gives direction (-a,0,0), angle 90 and target yaw -90.
            Vector3 direction = new Vector3(joy.transform.position.x - joyBg.transform.position.x, 0, joy.transform.position.y - joyBg.transform.position.y);
            float angle = Vector3.Angle(baseDirection, direction);
            // An offset of 2 or less counts as released. The animation changes only when the state
            // flips, not on every tick.
            if (direction.magnitude>2)
            {
                if (!WalkOrIdle)
                {
                    WalkOrIdle = true;
                    ChangePlayerAni(角色动画.行走);
                }
                if (direction.x > 0)
                {                    
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(new Vector3(0, angle, 0)), lerp);
                }
                else
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(new Vector3(0, -angle, 0)), lerp);
                }
            }
            else
            {
                if(WalkOrIdle)
                {
                    WalkOrIdle = false;
                    ChangePlayerAni(角色动画.站立);
                }
            }
            // The loop never ends on its own and samples every 0.05 s; each tick rotates a
            // fraction lerp of the way toward the target.
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// 角色移动
    /// </summary>
    /// <param name="joy"></param>
    /// <param name="joyBg"></param>
    public void PlayerMove_update(GameObject joy, GameObject joyBg,float moveSpeed)
    {
        Vector3 direction = new Vector3(joy.transform.position.x - joyBg.transform.position.x, 0, joy.transform.position.y - joyBg.transform.position.y);
        // Movement needs an offset above 5, turning only above 2, so small pushes turn the
        // character without moving it. Call this every frame, because the step is scaled by
        // Time.deltaTime.
        if(direction.magnitude > 5)
        {
            player.transform.Translate(transform.forward * Time.deltaTime * moveSpeed);
        }
    }

    /// <summary>
    /// 角色脚下树的检测
    /// </summary>
    private void JudgeWhatLandPlayerIsOn()
    {
        RaycastHit hit;
        Ray ray = new Ray(rayPoint.transform.position, -rayPoint.transform.up);

        bool isCollider = Physics.Raycast(ray, out hit);
        if (isCollider)
        {
            // On a miss, currentLand keeps its previous value.
            currentLand = hit.transform;
        }
    }

    public void Fire()
    {
        if (!isAxeFly)
        {
            if (weaponCurrentCount > 0)
            {
                // No throw starts once PlayerTrigger has marked this character dead; the coroutine
                // handle is stored in ControllerEvent.fire_C.
                if (!playerTrigger.isCurrentPlayerDead)
                {
                    isAxeFly = true;

                    MonoSingleton<ControllerEvent>.Instance.fire_C = StartCoroutine(FireCor(player));
                }
            }
        }
    }

    /// <summary>
    /// 改变角色动画
    /// </summary>
    /// <param name="ani"></param>
    public void ChangePlayerAni(角色动画 ani)
    {
        switch (ani)
        {
            case 角色动画.站立:
                {
                    animator.SetBool("Idle", true);
                    animator.SetBool("Walk", false);
                    break;
                }
            case 角色动画.行走:
                {
                    animator.SetBool("Idle", false);
                    animator.SetBool("Walk", true);
                    break;
                }
            case 角色动画.回旋镖攻击:
                {
                    animator.SetTrigger("Attack");
                    animator.SetBool("Idle", false);
                    animator.SetBool("Walk", false);
                    break;
                }
            case 角色动画.死亡:
                {
                    animator.SetTrigger("Dead");
                    break;
                }
            case 角色动画.被击中:
                {
                    animator.SetTrigger("Hitted");
                    break;
                }
            default:
                break;
        }
    }
    #endregion

    #region 斧头协程
    public IEnumerator FireTimesCor(int num, Transform player)
    {
        ChangePlayerAni(角色动画.回旋镖攻击);
        // Every throw uses the rotation captured here, but the position is read from firePosition
        // again on each loop pass.
        Vector3 firePosition = this.firePosition.position;
        Quaternion fireRotation = this.firePosition.rotation;
        yield return new WaitForSeconds(0.25f);
        ChangePlayerAni(角色动画.站立);
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            audioSource.PlayOneShot(MonoSingleton<SoundManager>.Instance.weapon);
        }
        int times = 0;
        while (times < num)
        {
            weapon.GetComponent<AxeRotate>().axeOwner = player;
            weapon.GetComponent<AxeRotate>().weaponCollider.enabled = true;

            weapon.transform.SetParent(axeGroup);
            UIUtil.SetTransformNormal(weapon.transform);
            weapon.transform.position = this.firePosition.position;
            weapon.transform.rotation = fireRotation;
            yield return new WaitForSeconds(0.15f);
            // One weapon is spent per loop pass, with passes 0.15 s apart; isAxeFly is cleared 0.2
            // s after the last one.
            weaponCurrentCount--;
            times++;
        }
        yield return new WaitForSeconds(0.2f);
        isAxeFly = false;
    }

    [HideInInspector]
    public Coroutine addWeaponCount_C;
    //协程检测武器
    public IEnumerator AddWeaponCount(float time)
    {
        while (true)
        {
            yield return new WaitForSeconds(time);
            // Adds one weapon per interval up to 3; the loop runs until it is stopped through
            // addWeaponCount_C.
            if(weaponCurrentCount < 3)
            {
                weaponCurrentCount++;
            }
        }
    }

    //音效
    private AudioSource audioSource;

    public IEnumerator FireCor(Transform axeOwner)
    {
        GameObject axe = weapon.gameObject;
        axeRotate.axeOwner = axeOwner;
        axeRotate.weaponCollider.enabled = true;
        // The scale is saved so it can be put back after the axe is parented under firePosition.
        Vector3 scale = axe.transform.localScale;
        ChangePlayerAni(角色动画.回旋镖攻击);
        yield return new WaitForSeconds(0.225f);
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            audioSource.PlayOneShot(MonoSingleton<SoundManager>.Instance.weapon);
        }
        ChangePlayerAni(角色动画.站立);
        axe.gameObject.SetActive(true);
        // dao is hidden while the axe flies and shown again once the axe is back.
        dao.gameObject.SetActive(false);
        axe.transform.SetParent(firePosition);
        axe.transform.localScale = scale;
        axe.transform.localRotation = Quaternion.Euler(Vector3.zero);
        axe.transform.localPosition = Vector3.zero;
        // Zeroing the local pose under firePosition puts the axe at the launch point, facing the
        // same way as firePosition. Moving it under AxeGroup then lets it fly without following
        // the character.
        axe.transform.SetParent(axeGroup);

        float time = 0;
        float speed = axeFirstSpeed;

        axe.transform.Find("Top").localPosition = new Vector3(0, 0, 1);
        // Outward phase: speed starts at 19 and loses about 1.15 per 0.02 s step. That gives 17
        // steps (the last at about 0.58) and roughly 166 units of travel along the axe's own z
        // axis before speed falls to 0.5 or below.
        while (speed > 0.5f)
        {
            axe.transform.Translate(new Vector3(0, 0, speed));
            yield return new WaitForSeconds(0.02f);
            speed -= (axeFirstSpeed / axeMaxAttackDistance);
            time += 0.02f;
        }

        axe.transform.Find("Top").localPosition = new Vector3(0, 0, -1);
        float speed2 = 0.2f;
        // Return phase: the axe moves toward where firePosition is now, starting at 0.2 units per
        // step and adding about 0.76 each step, until it is within 10 units.
        while (Vector3.Distance(firePosition.transform.position, axe.transform.position) > 10)
        {
            axe.transform.position = axe.transform.position + (firePosition.position - axe.transform.position).normalized * speed2;
            speed2 += (axeFirstSpeed / axeMaxAttackDistance * 0.66f);
            yield return new WaitForSeconds(0.02f);
        }

        // Putting the axe back under firePosition before hiding it leaves it ready for the next
        // FireCor.
        axe.transform.SetParent(firePosition);
        axe.gameObject.SetActive(false);

        dao.gameObject.SetActive(true);

        isAxeFly = false;
    }
    #endregion
}
