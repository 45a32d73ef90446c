/*
 * Plays ground effects for hits and kills: blood splats, large hurt splats, landing marks for cut
 * body pieces, and a ruler showing a length. Each effect is taken from a pool list on GameData or
 * instantiated, placed at height 0, and given a sprite chosen by the victim's job or the piece
 * name. It is then tweened with DOTween and returned to the pool after fading. Landing marks
 * differ: BodySliceLandDownEffect only grows them and files them in GameData.bodySliceEffectDic
 * under their piece, and BodySliceOverAni later fades and pools them one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LandEffect : MonoSingleton<LandEffect>
{
    public Transform bigBloodEffectGroup;

    public Transform bodySliceEffectGroup;

    public Transform bloodEffectGroup;

    public Transform chiziRoot;

    /// <summary>
    /// Handle to the running ruler coroutine, so that a new request can stop the previous one.
    /// </summary>
    Coroutine chizi_C;

    /// <summary>
    /// 大血滴特效
    /// </summary>
    public void BigBloodFeeding(Transform player, float scaleTime, float during, float fadeTime, Vector3 weaponDirection)
    {
        GameObject bigBloodEffect;

        // Creates the pool list on first use.
        if (GameData.Instance.bigbloodEffectPool == null)
        {
            GameData.Instance.bigbloodEffectPool = new List<GameObject>();
        }

        if (GameData.Instance.bigbloodEffectPool.Count > 0)
        {
            // Reused objects keep their original parent; only position, alpha and starting scale
            // are reset before reactivation.
            bigBloodEffect = GameData.Instance.bigbloodEffectPool[0];
            GameData.Instance.bigbloodEffectPool.Remove(bigBloodEffect);
            bigBloodEffect.transform.position = new Vector3(player.position.x, 0, player.position.z);
            bigBloodEffect.transform.GetComponent<CanvasGroup>().alpha = 1;
            bigBloodEffect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            bigBloodEffect.SetActive(true);
        }

        else
        {
            bigBloodEffect = GameObject.Instantiate(GamePrefab.Instance.bigBloodEffect);
            bigBloodEffect.transform.SetParent(bigBloodEffectGroup);
            bigBloodEffect.transform.rotation = GamePrefab.Instance.bigBloodEffect.transform.rotation;
            bigBloodEffect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            bigBloodEffect.transform.GetComponent<CanvasGroup>().alpha = 1;
            bigBloodEffect.transform.position = new Vector3(player.position.x, 0, player.position.z);
        }
        // Turns the splat about the vertical axis toward the weapon direction, overriding the
        // rotation set above.
        bigBloodEffect.transform.rotation = Quaternion.Euler(new Vector3(0, UIUtil.LookDirectionToRotation(weaponDirection).y, 0));
        // Players found in AiPlayerNameConfig use their configured job; any other player falls
        // back to the selected role job.
        string job;
        //判断是不是ai 然后展现不同效果 
        if (AiPlayerNameConfig.AllConfig.ContainsKey(player.GetComponent<PlayerAni>().playerID))
        {
            job = AiPlayerNameConfig.AllConfig[player.GetComponent<PlayerAni>().playerID].job;
        }
        else
        {
            job = DataPass.Instance.selectedRoleJob.ToString();
        }
        bigBloodEffect.transform.GetChild(0).GetComponent<Image>().sprite = GetRandomHurtEffect(job);
        // Grows from 0.5 to 1 over scaleTime; the second DOScale to the same size only waits for
        // during; then alpha fades over fadeTime and the object goes back to the pool. For
        // example, scaleTime 0.2, during 1 and fadeTime 0.5 keep it visible about 1.7 seconds.
        bigBloodEffect.transform.DOScale(1, scaleTime).OnComplete(() =>
        {
            bigBloodEffect.transform.DOScale(1, during).OnComplete(() =>
            {
                bigBloodEffect.transform.GetComponent<CanvasGroup>().DOFade(0, fadeTime).OnComplete(() =>
                {
                    GameData.Instance.bigbloodEffectPool.Add(bigBloodEffect);
                    bigBloodEffect.SetActive(false);
                });
            });
        });
    }

    /// <summary>
    /// 玩家切片砸落地面特效
    /// </summary>
    public void BodySliceLandDownEffect(Transform bodyClip, float scaleTime)
    {
        // The pool list is created here if missing, but bodySliceEffectDic gets no such check and
        // must already exist from InitData.
        if (GameData.Instance.bodySliceEffectPool == null)
        {
            GameData.Instance.bodySliceEffectPool = new List<GameObject>();
        }

        GameObject bodySliceEffect;
        if (GameData.Instance.bodySliceEffectPool.Count > 0)
        {
            bodySliceEffect = GameData.Instance.bodySliceEffectPool[0];
            GameData.Instance.bodySliceEffectPool.Remove(GameData.Instance.bodySliceEffectPool[0]);

            bodySliceEffect.transform.position = new Vector3(bodyClip.position.x, 0, bodyClip.position.z);
            bodySliceEffect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            bodySliceEffect.transform.GetComponent<CanvasGroup>().alpha = 1;
            bodySliceEffect.SetActive(true);
        }
        else
        {
            bodySliceEffect = GameObject.Instantiate(GamePrefab.Instance.bodySliceEffect);
            bodySliceEffect.transform.SetParent(bodySliceEffectGroup);
            bodySliceEffect.transform.localRotation = GamePrefab.Instance.bodySliceEffect.transform.localRotation;
            bodySliceEffect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            bodySliceEffect.transform.GetComponent<CanvasGroup>().alpha = 1;
            bodySliceEffect.transform.position = new Vector3(bodyClip.position.x, 0, bodyClip.position.z);
        }

        // Gives each mark a random turn of 0 to 180 degrees about z.
        bodySliceEffect.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 180)));

        Debug.Log(bodyClip.name);
        // The sprite is chosen by name prefix, so a suffix such as (Clone) still matches.
        bodySliceEffect.transform.GetChild(0).GetComponent<Image>().sprite = GetRandomSliceDownEffect(bodyClip.name);

        // Marks are grouped per body piece so BodySliceOverAni can later retire them in the order
        // they landed.
        if (GameData.Instance.bodySliceEffectDic.ContainsKey(bodyClip))
        {
            GameData.Instance.bodySliceEffectDic[bodyClip].Add(bodySliceEffect.transform);
        }
        else
        {
            List<Transform> bodySliceEffectList = new List<Transform>();
            bodySliceEffectList.Add(bodySliceEffect.transform);
            GameData.Instance.bodySliceEffectDic.Add(bodyClip, bodySliceEffectList);
        }
        // Only grows the mark; it stays at full size and alpha until BodySliceOverAni handles it.
        bodySliceEffect.transform.DOScale(1, scaleTime);
    }
    /// <summary>
    /// 锁头动画完毕后片下身体效果
    /// </summary>
    public void BodySliceOverAni(Transform bodySlice, List<Transform> bodySliceEffectList, float scaleTime, float during, float fadeTime)
    {
        // An empty list ends the call; otherwise each call retires just the oldest mark for that
        // piece.
        if (bodySliceEffectList.Count <= 0)
        {
            return;
        }

        Transform bodySliceEffect = bodySliceEffectList[0];
        bodySliceEffectList.Remove(bodySliceEffectList[0]);
        // Same grow, hold and fade chain as the big splat, ending with the mark deactivated and
        // added back to bodySliceEffectPool.
        bodySliceEffect.DOScale(1, scaleTime).OnComplete(() =>
        {
            bodySliceEffect.DOScale(1, during).OnComplete(() =>
            {
                bodySliceEffect.transform.GetComponent<CanvasGroup>().DOFade(0, fadeTime).OnComplete(() =>
                {
                    bodySliceEffect.gameObject.SetActive(false);
                    GameData.Instance.bodySliceEffectPool.Add(bodySliceEffect.gameObject);
                });
            });
        });
    }


    public void BloodFeeding(float existTime, float fadeTime, Vector3 position, string clipName)
    {
        GameObject bloodEffect = null;

        if (GameData.Instance.bloodEffectPool == null)
        {
            GameData.Instance.bloodEffectPool = new List<GameObject>();
        }
        if (GameData.Instance.bloodEffectPool.Count > 0)
        {
            bloodEffect = GameData.Instance.bloodEffectPool[0];
            GameData.Instance.bloodEffectPool.Remove(bloodEffect);
        }
        // This null check covers both an empty pool and a pool that was just created.
        if (bloodEffect == null)
        {
            bloodEffect = GameObject.Instantiate(GamePrefab.Instance.bloodEffect);
        }

        // Pooled and new splats alike are reparented and reset, so a reused splat does not keep
        // the previous scale or faded alpha.
        bloodEffect.transform.SetParent(bloodEffectGroup);
        bloodEffect.transform.GetComponent<CanvasGroup>().alpha = 1;
        bloodEffect.transform.localRotation = GamePrefab.Instance.bloodEffect.transform.localRotation;
        bloodEffect.transform.localScale = Vector3.one;
        bloodEffect.SetActive(true);

        bloodEffect.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 180f)));
        bloodEffect.transform.position = new Vector3(position.x, 0, position.z);

        Image bloodImage = bloodEffect.transform.GetChild(0).GetComponent<Image>();
        bloodImage.sprite = GetBloodFeedingImage(clipName);

        // Grows from 1 to 1.2 over existTime, waits existTime more, then fades; existTime 0.5 with
        // fadeTime 0.3 gives about 1.3 seconds before the splat returns to the pool.
        bloodEffect.transform.DOScale(1.2f, existTime).OnComplete(() =>
        {
            DOTween.Sequence().AppendInterval(existTime).OnComplete(() =>
            {
                bloodEffect.transform.GetComponent<CanvasGroup>().DOFade(0, fadeTime).OnComplete(() =>
                {
                    GameData.Instance.bloodEffectPool.Add(bloodEffect);
                    bloodEffect.SetActive(false);
                });
            });
        });
    }

    /// <summary>
    /// Matches the piece name exactly, so a name with a suffix falls through to the first sprite of
    /// list 0, because random is still 0 there.
    /// </summary>
    Sprite GetBloodFeedingImage(string clipName)
    {
        int random = 0;
        switch (clipName)
        {
            case "HuluoboSlice":
                random = Random.Range(0, GamePrefab.Instance.bloodEffectImgList0.Count);
                return GamePrefab.Instance.bloodEffectImgList0[random];
            case "HuangguaSlice":
                random = Random.Range(0, GamePrefab.Instance.bloodEffectImgList1.Count);
                return GamePrefab.Instance.bloodEffectImgList1[random];
            case "HuotuiSlice":
                random = Random.Range(0, GamePrefab.Instance.bloodEffectImgList2.Count);
                return GamePrefab.Instance.bloodEffectImgList2[random];
            case "QieziSlice":
                random = Random.Range(0, GamePrefab.Instance.bloodEffectImgList3.Count);
                return GamePrefab.Instance.bloodEffectImgList3[random];
        }

        return GamePrefab.Instance.bloodEffectImgList0[random];
    }

    /// <summary>
    /// 开始尺子显示尺寸特效
    /// </summary>
    public void StartChiziAni(Vector3 position, int num, float time)
    {
        // Stopping the old coroutine keeps a single ruler sequence running; a second call restarts
        // the timing with the new position and number.
        if (chizi_C != null) StopCoroutine(chizi_C);
        chizi_C = StartCoroutine(ChiziAni(position, num, time));
    }

    IEnumerator ChiziAni(Vector3 position, int num, float time)
    {
        Transform target = GameObject.Find("PlayerCamera").transform;

        // After a 0.15 second delay the ruler appears with its label hidden.
        yield return new WaitForSeconds(0.15f);

        Text text = chiziRoot.transform.Find("Text").GetComponent<Text>();
        text.text = num + "cm";
        chiziRoot.gameObject.SetActive(true);
        text.gameObject.SetActive(false);

        // Placed 20 units left of the given point with zero depth, then stretched along z to 1
        // plus a tenth of num; num 20 gives a final z scale of 3 over time seconds.
        chiziRoot.transform.position = new Vector3(position.x - 20, 0, position.z);
        chiziRoot.transform.localScale = new Vector3(1, 1, 0);
        chiziRoot.transform.DOScaleZ(1 + num * 0.1f, time);

        // The label appears once the stretch is done, and the whole ruler hides 0.65 seconds
        // later.
        yield return new WaitForSeconds(time);
        text.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.65f);
        chiziRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// 随机获取受伤特效内容
    /// </summary>
    Sprite GetRandomHurtEffect(string stringJob)
    {
        // int.Parse throws on text that is not a whole number, so the job must hold digits.
        int jobInt = int.Parse(stringJob);
        // The integer range excludes 3, so a is 0, 1 or 2.
        int a = Random.Range(0, 3);
        Sprite job_hurtEffect = GamePrefab.Instance.orangeHurtEffect[a];

        // Jobs 0 to 3 pick their colour list; any other number keeps the orange default.
        switch (jobInt)
        {
            case 0:
                job_hurtEffect = GamePrefab.Instance.orangeHurtEffect[a];
                break;
            case 1:
                job_hurtEffect = GamePrefab.Instance.greenHurtEffect[a];
                break;
            case 2:
                job_hurtEffect = GamePrefab.Instance.pinkHurtEffect[a];
                break;
            case 3:
                job_hurtEffect = GamePrefab.Instance.purpleHurtEffect[a];
                break;
        }
        return job_hurtEffect;
    }

    /// <summary>
    /// 随机获取切片落点特效内容
    /// </summary>
    Sprite GetRandomSliceDownEffect(string clipName)
    {
        int a = Random.Range(0, 3);
        Sprite effectImage = GamePrefab.Instance.orangeEffect_slicedown[a];
        // Prefix checks run in order, and any other name keeps the orange default.
        if (clipName.StartsWith("HuluoboSlice"))
        {
            effectImage = GamePrefab.Instance.orangeEffect_slicedown[a];
        }
        else if (clipName.StartsWith("HuangguaSlice"))
        {
            effectImage = GamePrefab.Instance.greenEffect_slicedown[a];
        }
        else if (clipName.StartsWith("HuotuiSlice"))
        {
            effectImage = GamePrefab.Instance.pinkEffect_slicedown[a];
        }
        else if (clipName.StartsWith("QieziSlice"))
        {
            effectImage = GamePrefab.Instance.purpleEffect_slicedown[a];
        }
        return effectImage;
    }
}
