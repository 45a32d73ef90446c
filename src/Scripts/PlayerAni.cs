/*
 * Drives one player's stack of body pieces, for the local player and for AI players alike.
 * InitPlayer builds the stack under bodyRoot and starts a sway coroutine for each piece. AddBody
 * and SlashBody grow or shrink the stack by one piece, keeping the head on the highest piece and
 * the weapon scale and GameData length in step. PlayerDead leads into TryToEndGame. The isAni
 * flag, cleared by a short DOTween delay, stops stack changes from overlapping, and separate flags
 * or stored coroutine handles stop each visual effect from running twice at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

public class PlayerAni : MonoSingleton<PlayerAni>
{
    public GameObject testBodyClip;

    public List<Sprite> hitEffectSpriteList;

    private Coroutine hitEffect_C;

    private bool isRedCircleEffectOn = false;

    private Coroutine addEffect_C;

    private Coroutine bloodPathEffect_C;

    public Image hitImage;

    public AudioSource audioSource;

    /// <summary>
    /// Holds the sway coroutine of each body clip, keyed by the clip transform; it is filled in
    /// InitPlayer.
    /// </summary>
    private Dictionary<Transform, Coroutine> bodyClipCoroutineDic;
    /// <summary>
    /// shakeRange scales the sway amplitude, and aniDurationTime is the length of each stack move
    /// tween.
    /// </summary>
    private float shakeRange = 1.5f;
    private float aniDurationTime = 0.1f;
    /// <summary>
    /// InitPlayer overwrites this with 10, whatever the Inspector holds.
    /// </summary>
    public int bodyClipCount_Max;

    [HideInInspector]
    public int bodyClipCount_Current;

    /// <summary>
    /// This is the key into GameData.currentPlayerDic. InitPlayer sets a fixed value only for the
    /// object named PlayerRoot; other players keep whatever value they were given.
    /// </summary>
    public string playerID;

    public List<GameObject> activeBodyClipList;

    private int addCount;

    private bool isAni;

    public Transform addEffect;

    public Transform hittedEffect;

    public Text playerName;

    private Transform bodyClipGroupOnTheLand;

    private Transform head;

    public Transform bodyRoot;

    public Transform bottomModel;

    private Transform daoModelBone;

    [HideInInspector]
    public AxeRotate axeRotate;

    private HighlightableObject ho;

    private bool isHoOn;

    private Animator deathPengxueAni;

    /// <summary>
    /// Must run before the other methods here, because it resolves the bone paths and creates the
    /// list and dictionary they use.
    /// </summary>
    public void InitPlayer(int length)
    {
        this.isHoOn = false;
        this.ho = transform.GetComponent<HighlightableObject>();
        this.deathPengxueAni = transform.Find("EffectRoot/maoxue").GetComponent<Animator>();
        this.bodyClipGroupOnTheLand = GameObject.Find("BodyClipGroupOnTheLand").transform;
        this.bodyRoot = transform.Find("PlayerMesh/BodyMeshRoot/newBottomBase/Bone_k/Bone002/Bone003/body");
        this.daoModelBone = transform.Find("PlayerMesh/BodyMeshRoot/newBottomBase/dao 1");
        // The weapon bone sits at one of two paths depending on the model, and the second path is
        // tried only when the first finds nothing.
        if (this.daoModelBone == null)
        {
            this.daoModelBone = transform.Find("PlayerMesh/BodyMeshRoot/newBottomBase/shou_01/Bone005/Bone006/Bone007/dao 1");
        }
        this.head = transform.Find("PlayerMesh/BodyMeshRoot/newBottomBase/Bone_k/Bone002/Bone003/body/Cube (16)/head");
        activeBodyClipList = new List<GameObject>();
        bodyClipCoroutineDic = new Dictionary<Transform, Coroutine>();
        bodyClipCount_Max = 10;
        bodyClipCount_Current = length;
        addCount = 0;
        int tempLength = length;
        // The last length children of bodyRoot become the stack, with the highest index on top.
        // With 10 children and length 3, children 9, 8 and 7 get y = 0.6, 0.3 and 0, and each gets
        // a clone of testBodyClip. The rest are hidden at the origin, which is where AddBody
        // expects spare clips to wait.
        for (int i = bodyRoot.childCount - 1; i >= 0; i--)
        {
            Transform tempClip = bodyRoot.GetChild(i);
            if (i > bodyRoot.childCount - 1 - length)
            {
                tempClip.gameObject.SetActive(true);
                // The template's scale is applied again after parenting, because SetParent keeps
                // the world scale and would otherwise change the local one.
                Vector3 localScale = testBodyClip.transform.localScale;
                GameObject clip = Instantiate(testBodyClip);
                clip.transform.SetParent(tempClip);
                clip.transform.localPosition = Vector3.zero;
                clip.transform.localScale = localScale;
                tempClip.localPosition = new Vector3(0, (tempLength - 1) * 0.3f, 0);
                tempLength--;
            }
            else
            {
                tempClip.gameObject.SetActive(false);
                tempClip.localPosition = new Vector3(0, 0, 0);

            }

        }
        // Every child, hidden or not, gets a sway coroutine, so a hidden clip that AddBody shows
        // later already sways.
        for (int i = 0; i < bodyRoot.childCount; i++)
        {
            Transform tempClip = bodyRoot.GetChild(i);
            Coroutine tempCoroutine = StartCoroutine(bodyMove(tempClip, 0.3f));
            bodyClipCoroutineDic.Add(tempClip, tempCoroutine);
            if (tempClip.gameObject.activeSelf)
            {
                activeBodyClipList.Add(tempClip.gameObject);
            }

        }
        // The name PlayerRoot marks the local player here and in later methods.
        if (this.transform.name == "PlayerRoot")
        {
            this.playerID = "0000";
        }
    }

    /// <summary>
    /// If the hit flash is already playing, it restarts from its first frame.
    /// </summary>
    private void PlayHitEffect()
    {
        if (hitEffect_C != null)
        {
            StopCoroutine(hitEffect_C);
        }
        hitEffect_C = StartCoroutine(HitEffect());
    }

    private IEnumerator HitEffect()
    {
        this.hitImage.gameObject.SetActive(true);
        // Each sprite shows for 0.08 s; with 5 sprites the flash lasts 0.4 s.
        for (int i = 0; i < this.hitEffectSpriteList.Count; i++)
        {
            this.hitImage.sprite = this.hitEffectSpriteList[i];
            yield return new WaitForSeconds(0.08f);
        }
        this.hitImage.gameObject.SetActive(false);
    }

    public void SetDaoModelBoneScale()
    {
        // Weapon size grows 10% per body clip. With weaponFirstScale 1 and 5 clips, scale = 1.5:
        // the weapon collider gets depth 1.5, the land collider 0.75 and the bone's x scale 0.015.
        float scale = MonoSingleton<GameData>.Instance.weaponFirstScale * (1f + 0.1f * this.bodyClipCount_Current);
        this.axeRotate.daoImage.localScale = new Vector3(scale, scale, scale);
        this.axeRotate.daoShadow.localScale = new Vector3(scale, scale, scale);
        this.axeRotate.GhostGroup.localScale = new Vector3(scale, scale, scale);
        this.axeRotate.weaponCollider.size = new Vector3(1f, 1f, scale);
        this.axeRotate.weaponColliderForLand.size = new Vector3(1f, 1f, 0.5f * scale);
        this.daoModelBone.localScale = new Vector3(0.01f * (1f + 0.1f * this.bodyClipCount_Current), this.daoModelBone.localScale.y, this.daoModelBone.localScale.z);
    }

    /// <summary>
    /// Sway amplitude is 0.15 times the square of the clip's height, so higher clips swing wider: y
    /// = 0.6 gives 0.054. The first move reaches the left side in time; the loop then swings full
    /// width over 2 * time each way. The amplitude is recomputed every cycle, so it follows the
    /// clip's height as the stack changes, and the coroutine never ends by itself.
    /// </summary>
    private IEnumerator bodyMove(Transform bodyClip, float time)
    {
        float tempRange = bodyClip.localPosition.y * bodyClip.localPosition.y * shakeRange * 0.1f;
        bodyClip.DOLocalMoveX(-tempRange, time, false);
        yield return new WaitForSeconds(time);
        while (true)
        {
            tempRange = bodyClip.localPosition.y * bodyClip.localPosition.y * shakeRange * 0.1f;
            bodyClip.DOLocalMoveX(tempRange, 2 * time, false);
            yield return new WaitForSeconds(2 * time);
            bodyClip.DOLocalMoveX(-tempRange, 2 * time, false);
            yield return new WaitForSeconds(2 * time);
        }
    }

    public void AddBody(Transform sliceOnTheLand)
    {
        // Nothing happens while another stack change is animating or when the stack is full; the
        // slice then stays on the land as it was.
        if (isAni || bodyClipCount_Current >= bodyClipCount_Max)
        {
            return;
        }
        isAni = true;
        // Disabling the slice's collider stops it from being picked up twice; FlyBodyClipOut turns
        // it back on when a slice lands.
        sliceOnTheLand.GetComponent<BoxCollider>().enabled = false;
        // isAni clears 0.15 s later, just after the 0.1 s move tweens have finished.
        DOTween.Sequence().AppendInterval(aniDurationTime + 0.05f).OnComplete(() =>
        {
            isAni = false;
        });
        // All visible clips rise 0.3 while the first hidden child becomes the new clip. Hidden
        // clips sit at local y = 0, so the new clip fills the bottom slot the others leave.
        for (int i = 0; i < bodyRoot.childCount; i++)
        {
            Transform clip = bodyRoot.GetChild(i);
            if (clip.gameObject.activeSelf)
            {
                clip.transform.DOLocalMoveY(clip.transform.localPosition.y + 0.3f, aniDurationTime);
            }
        }
        for (int i = 0; i < bodyRoot.childCount; i++)
        {
            GameObject clip = bodyRoot.GetChild(i).gameObject;
            if (!clip.activeSelf)
            {
                clip.SetActive(true);
                this.activeBodyClipList.Add(clip);
                // The slice becomes the new clip's visible piece, reset and flattened to the same
                // 2 x 0.1 x 2 scale that FlyBodyClipOut uses.
                sliceOnTheLand.SetParent(clip.transform);
                UIUtil.SetTransformNormal(sliceOnTheLand);
                sliceOnTheLand.localScale = new Vector3(2f, 0.1f, 2f);
                break;
            }

        }
        this.AddSliceEffect();
        this.HeadOnTheTop();
        bodyClipCount_Current++;
        SetDaoModelBoneScale();
        // The name label moves 3 units per clip so it stays above the stack; SlashBody moves it
        // back down.
        playerName.transform.localPosition += new Vector3(0, 3, 0);
        // playerID must already be a key in currentPlayerDic, or the indexer throws.
        MonoSingleton<GameData>.Instance.currentPlayerDic[playerID].length++;
        this.addCount++;
        if (this.transform.name == "PlayerRoot")
        {
            MonoSingleton<GameUILogic>.Instance.SetCurrentHP();
        }
        MonoSingleton<GameUILogic>.Instance.SetRankingInfo();
    }

    private void PlayBloodPathEffect()
    {
        if (bloodPathEffect_C != null)
        {
            StopCoroutine(bloodPathEffect_C);
        }
        // Leaves four blood marks 0.5 s apart; a new call cancels any run still in progress.
        bloodPathEffect_C = StartCoroutine(BloodPathEffect(4));
    }

    private IEnumerator BloodPathEffect(int times)
    {
        for (int i = 0; i < times; i++)
        {
            MonoSingleton<LandEffect>.Instance.BloodFeeding(2.5f, 1.0f, transform.position, this.testBodyClip.name);
            yield return new WaitForSeconds(0.5f);
        }
    }


    public void SlashBody(Transform bodyClip, Transform weapon)
    {
        // These hit effects play even when the removal below is skipped because a stack change is
        // animating.
        this.PlayBloodPathEffect();
        this.PlayRedCircleEffect(0.45f);
        
        Vector3 direction = weapon.transform.parent.parent.Find("Top").position - weapon.transform.position;
        MonoSingleton<LandEffect>.Instance.BigBloodFeeding(this.transform, 0.35f, 5f, 1f, direction);
        // The first hit hides the bottom model and moves bodyRoot to a fixed local position; later
        // hits skip this step.
        if (bottomModel.gameObject.activeSelf)
        {
            bottomModel.gameObject.SetActive(false);
            this.bodyRoot.localPosition = new Vector3(229, 34, 24);
        }
        // While isAni is set, the hit clip stays in the stack.
        if (isAni)
        {
            return;
        }
        isAni = true;
        DOTween.Sequence().AppendInterval(aniDurationTime + 0.05f).OnComplete(() =>
        {
            isAni = false;
        });
        // Only the clips above the hit one drop 0.3, closing the gap it leaves.
        for (int i = 0; i < bodyRoot.childCount; i++)
        {
            Transform clip = bodyRoot.GetChild(i);
            if (clip.gameObject.activeSelf)
            {
                if (clip.transform.localPosition.y > bodyClip.transform.localPosition.y)
                {
                    clip.transform.DOLocalMoveY(clip.transform.localPosition.y - 0.3f, aniDurationTime);
                }
            }
        }
        // The clip's piece flies off before the clip is hidden. The clip itself goes back to local
        // zero, so AddBody can reuse it as a spare.
        this.FlyBodyClipOut(bodyClip.transform, 15f);
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            this.audioSource.PlayOneShot(MonoSingleton<SoundManager>.Instance.hit);
        }
        bodyClip.gameObject.SetActive(false);
        activeBodyClipList.Remove(bodyClip.gameObject);
        bodyClip.transform.localPosition = Vector3.zero;
        bodyClipCount_Current--;
        SetDaoModelBoneScale();
        playerName.transform.localPosition -= new Vector3(0, 3, 0);
        MonoSingleton<GameData>.Instance.currentPlayerDic[playerID].length--;
        if (this.transform.name == "PlayerRoot")
        {
            MonoSingleton<GameUILogic>.Instance.SetCurrentHP();
        }
        MonoSingleton<GameUILogic>.Instance.SetRankingInfo();
        PlayHitEffect();
        // The positions read here are the ones from before the drop tweens finish, which is enough
        // to pick the highest remaining visible clip for the head.
        this.HeadOnTheTop();
    }

    /// <summary>
    /// 被砍中，飞出去
    /// </summary>
    private void FlyBodyClipOut(Transform bodyClipOriginal, float maxDistance)
    {
        // The piece is the clip's first child not named head, so the head stays behind until
        // HeadOnTheTop moves it.
        GameObject clip = null;
        for (int i = 0; i < bodyClipOriginal.childCount; i++)
        {
            if (bodyClipOriginal.GetChild(i).name != "head")
            {
                clip = bodyClipOriginal.GetChild(i).gameObject;
                break;
            }
        }
        Vector3 startPoint = this.transform.position;
        // The landing spot comes from GameData's random position helper around the player, placed
        // at height 3.
        Vector3 pos = MonoSingleton<GameData>.Instance.GetRandomCommonLegalPosition_Closed(startPoint, 0, 160);
        Vector3 endPoint = new Vector3(pos.x,3,pos.z);
        Vector3 localScale = new Vector3(2f, 0.1f, 2f);

        clip.transform.SetParent(this.bodyClipGroupOnTheLand);
        clip.transform.localScale = localScale;
        clip.transform.position = bodyClipOriginal.transform.position;
        // Random.Range with int bounds excludes the upper bound, so 2 or 3 blood marks follow the
        // piece, each after 0.15 to 0.5 s, at its position at that moment.
        int flyCount = Random.Range(2, 4);
        for (int i = 0; i < flyCount; i++)
        {
            float tempTime = Random.Range(0.15f, 0.5f);
            DOTween.Sequence().AppendInterval(tempTime).OnComplete(() =>
            {
                
                MonoSingleton<LandEffect>.Instance.BloodFeeding(2.5f, 1.0f, clip.transform.position, clip.name);
            });
        }

        // The arc's control point lies halfway between the start and the landing spot, 175 to 225
        // units above the start.
        float tempRange = Random.Range(175f, 225f);
        float vertX = (clip.transform.position.x + endPoint.x) * 0.5f;
        float vertY = clip.transform.position.y + tempRange;
        float vertZ = (clip.transform.position.z + endPoint.z) * 0.5f;
        Vector3 vertPoint = new Vector3(vertX, vertY, vertZ);
        this.StartCoroutine(SliceFly(Random.Range(0.4f, 0.7f), clip.transform, clip.transform.position, vertPoint, endPoint, () =>
        {
            // Re-enabling the collider lets AddBody pick the landed piece up.
            clip.GetComponent<BoxCollider>().enabled = true;
            if (MonoSingleton<DataPass>.Instance.audioSwitch)
            {
                 clip.GetComponent<AudioSource>().Play();
            }
            MonoSingleton<LandEffect>.Instance.BodySliceLandDownEffect(clip.transform, 0.2f);
        }));
    }

    private IEnumerator SliceFly(float totalTime, Transform clip, Vector3 startPoint, Vector3 vertPoint, Vector3 endPoint, UnityAction callback)
    {
        // Steps every 0.02 s with t = i * 0.02 / totalTime. For totalTime 0.5 there are 25 steps
        // and t runs from 0 to 0.96, so the piece stops one step short of endPoint. Each step also
        // spins it 18 degrees about x and z.
        int i = 0;
        while (i < totalTime / 0.02f)
        {
            clip.transform.position = UIUtil.BezierCurve(i * 0.02f / totalTime, startPoint, vertPoint, endPoint);
            clip.transform.Rotate(new Vector3(18f, 0f, 18f));
            yield return new WaitForSeconds(0.02f);
            i++;
        }
        // The rotation is tweened back to flat before the callback runs.
        clip.transform.DOLocalRotate(Vector3.zero, 0.1f); 
        callback.Invoke();
        yield break;
    }

    public void HeadOnTheTop()
    {
        // Picks the visible clip with the largest local y. Because of >=, ties go to the later
        // child, and clips below y = 0 are never chosen. With no visible clip, bodyClip stays null
        // and the head is unparented.
        float maxY = 0;
        Transform bodyClip = null;
        for (int i = 0; i < bodyRoot.childCount; i++)
        {
            if (bodyRoot.GetChild(i).transform.localPosition.y >= maxY && bodyRoot.GetChild(i).gameObject.activeSelf)
            {
                maxY = bodyRoot.GetChild(i).transform.localPosition.y;
                bodyClip = bodyRoot.GetChild(i).transform;
            }
        }
        head.transform.SetParent(bodyClip);
        this.head.localPosition = new Vector3(0, 0, 0.3f);
        this.head.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        this.head.localScale = new Vector3(0.3f, 0.3f, 0.3f);
    }



    /// <summary>
    /// 播放添加刀片特效
    /// </summary>
    public void AddSliceEffect()
    {
        // The effect transform is reset every time, but a new animation starts only when none is
        // running, so rapid adds share one play.
        this.addEffect.transform.localScale = Vector3.one;
        this.addEffect.transform.localPosition = Vector3.zero;
        if (addEffect_C == null)
        {
            addEffect_C = this.StartCoroutine(AddSliceAni());
        }
    }

    private IEnumerator AddSliceAni()
    {
        addEffect.GetChild(0).gameObject.SetActive(true);
        for (int i = 0; i < MonoSingleton<GamePrefab>.Instance.addSliceEffectImgList.Count; i++)
        {
            Image tempImg = addEffect.GetChild(0).GetComponent<Image>();
            tempImg.sprite = MonoSingleton<GamePrefab>.Instance.addSliceEffectImgList[i];
            yield return new WaitForSeconds(0.1f);
        }
        addEffect.GetChild(0).gameObject.SetActive(false);
        // Clearing the handle lets the next AddSliceEffect start a new animation.
        addEffect_C = null;
    }

    /// <summary>
    /// 受击红色光圈特效
    /// </summary>
    public void PlayRedCircleEffect(float time)
    {
        // Calls made while the circle is still showing are ignored.
        if (!this.isRedCircleEffectOn)
        {
            this.StartCoroutine(BeHittedAni_RedCircle(time));
        }
    }

    /// <summary>
    /// 受击红色光圈特效
    /// </summary>
    private IEnumerator BeHittedAni_RedCircle(float time)
    {
        this.isRedCircleEffectOn = true;
        Image visionImage = this.hittedEffect.GetComponent<Image>();
        visionImage.color = new Color(1f, 1f, 1f, 1f);
        visionImage.transform.localScale = Vector3.zero;
        this.hittedEffect.GetComponent<Image>().DOFade(0f, time);
        this.hittedEffect.DOScale(1f, time);
        // The flag is held 10% longer than the tweens: with time 0.45 it clears after 0.495 s.
        yield return new WaitForSeconds(time * 1.1f);
        this.isRedCircleEffectOn = false;
    }

    public void PlayerDead(PlayerMove playerMove, Transform weapon)
    {
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            this.audioSource.PlayOneShot(MonoSingleton<SoundManager>.Instance.hit);
        }

        // The weapon is taken from this object's own PlayerMesh; the playerMove argument is used
        // for the AI lookup and the death animation.
        transform.Find("PlayerMesh").GetComponent<PlayerMove>().weapon.gameObject.SetActive(false);
        transform.GetComponent<BoxCollider>().enabled = false;

        AiPlayerController aiPlayerController = playerMove.transform.parent.GetComponent<AiPlayerController>();
        ControllerEvent controllerEvent = MonoSingleton<ControllerEvent>.Instance;
        // For an AI, the parent's AiPlayerController is found, and its coroutines and turn tween
        // are stopped. For the local player the parent has no such component, so the first member
        // access throws, and the catch branch stops the ControllerEvent turn and fire coroutines
        // instead.
        try
        {
            if (aiPlayerController.cFire != null)
            {
                aiPlayerController.StopCoroutine(aiPlayerController.cFire);
            }
            if (aiPlayerController.cMove != null)
            {
                aiPlayerController.StopCoroutine(aiPlayerController.cMove);
            }
            if (aiPlayerController.randomTurn_C != null)
            {
                aiPlayerController.StopCoroutine(aiPlayerController.randomTurn_C);
            }
            if (aiPlayerController.attack_C != null)
            {
                aiPlayerController.StopCoroutine(aiPlayerController.attack_C);
            }
            if (aiPlayerController.rayCastAll_C != null)
            {
                aiPlayerController.StopCoroutine(aiPlayerController.rayCastAll_C);
            }
            aiPlayerController.turning_T.Kill();
        }
        catch
        {
            if (controllerEvent.turn_C != null)
            {
                controllerEvent.StopCoroutine(controllerEvent.turn_C);
            }

            if (controllerEvent.fire_C != null)
            {
                controllerEvent.StopCoroutine(controllerEvent.fire_C);
            }
        }

        this.PlayerDeathPengxueAni();
        playerMove.ChangePlayerAni(PlayerMove.角色动画.死亡);
        Vector3 direction = weapon.transform.parent.parent.Find("Top").position - weapon.transform.position;
        MonoSingleton<LandEffect>.Instance.BigBloodFeeding(this.transform, 0.35f, 5f, 1f, direction);
        // Only a death before game over schedules the end check.
        if (!MonoSingleton<GameData>.Instance.isGameOver)
        {
            StartCoroutine(TryToEndGame(2.5f));
        }
    }

    private IEnumerator TryToEndGame(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The local player's death ends the round. Its kill count is the length of the list stored
        // under the player's name, or zero when no entry exists.
        if (this.transform.name == "PlayerRoot")
        {
            int tempKillNum = 0;
            if (MonoSingleton<GameData>.Instance.playerKillTimesDic.ContainsKey(playerName.text))
            {
                tempKillNum = MonoSingleton<GameData>.Instance.playerKillTimesDic[playerName.text].Count;
            }
            // When timePerCounr_current is above 15 the revive page is shown; otherwise the result
            // goes straight through the cancel path.
            if (MonoSingleton<GameData>.Instance.timePerCounr_current > 15)
            {
                MonoSingleton<GameOverUILogic>.Instance.ShowRebornPage(MonoSingleton<GameData>.Instance.currentPlayerRank, this.bodyClipCount_Current, tempKillNum, MonoSingleton<GameData>.Instance.killYouPlayerName, 0);
            }
            else
            {
                MonoSingleton<GameOverUILogic>.Instance.OnCancelRebornBtnClick(MonoSingleton<GameData>.Instance.currentPlayerRank, this.bodyClipCount_Current, tempKillNum, MonoSingleton<GameData>.Instance.killYouPlayerName, 0);
            }
            MonoSingleton<GameData>.Instance.isGameOver = true;
        }
        else
        {
            // An AI death ends the game only when AIPlayerManager reports the end. The result then
            // uses the local player's stack size, aiPlayerCount as the kill number and type 1. The
            // AI object is destroyed either way.
            if (MonoSingleton<AIPlayerManager>.Instance.IsGameEnd())
            {
                GameObject playerRoot = GameObject.Find("PlayerRoot");
                int tempBodyNum = playerRoot.GetComponent<PlayerAni>().bodyClipCount_Current;
                MonoSingleton<GameOverUILogic>.Instance.OnCancelRebornBtnClick(MonoSingleton<GameData>.Instance.currentPlayerRank, tempBodyNum, MonoSingleton<GameData>.Instance.aiPlayerCount, string.Empty, 1);
                MonoSingleton<GameData>.Instance.isGameOver = true;
            }
            Destroy(this.transform.gameObject);
        }
    }

    /// <summary>
    /// 被击中描边
    /// </summary>
    public void OutLineTweenkle(float time, int count)
    {
        // Calls made while a blink is running are ignored.
        if (!isHoOn)
        {
            StartCoroutine(PlayOutLineTweenkle(time, count));
        }
    }

    private IEnumerator PlayOutLineTweenkle(float time, int count)
    {
        isHoOn = true;
        // Blinks red count times, time on and time off each: time 0.1 and count 3 take 0.6 s.
        // Errors from the highlight component are logged and swallowed, so the loop still ends and
        // isHoOn is cleared.
        for (int i = 0; i < count; i++)
        {
            try
            {
                ho.ConstantOn(Color.red);
            }
            catch 
            {
                Debug.Log("highline脚本未知错误");
            }            
            yield return new WaitForSeconds(time);
            try
            {
                ho.ConstantOffImmediate();
            }
            catch
            {
                Debug.Log("highline脚本未知错误");
            }
            yield return new WaitForSeconds(time);
        }
        isHoOn = false;
    }

    private void PlayerDeathPengxueAni()
    {
        // Shows the death effect object and fires its Penxue trigger 1 s after death.
        DOTween.Sequence().AppendInterval(1f).OnComplete(() =>
        {
            this.deathPengxueAni.gameObject.SetActive(true);
            this.deathPengxueAni.SetTrigger("Penxue");
        });
    }
}
