/*
 * Drives the in-match HUD through the GameUIView references. InitData must run first: it caches
 * the player's components, wires the restart button, fills the body-slice icons and starts the
 * countdown, start-banner and swipe-guide coroutines. Kills are queued per killer name in
 * GameData.playerKillTimesDic and shown one at a time by a fading banner. isShowingKillInfo
 * decides whether CacheKillInfo starts a banner or leaves the entry for the running banner to
 * chain to. SetRankingInfo sorts players by length and records the local player's rank, which
 * TimeOver passes to the game-over screen when the countdown expires.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUILogic : MonoSingleton<GameUILogic>
{
    public GameUIView view;
    /// <summary>
    /// Set by InitData from the PlayerRoot object; PlayerAni comes from that object and PlayerMove
    /// from its PlayerMesh child.
    /// </summary>
    private Transform playerSelf;
    private PlayerAni playerAni;
    private PlayerMove playerMove;
    /// <summary>
    /// Tracked kill-banner tween, killed before a new banner restarts; it holds the fade-in or
    /// fade-out, never the hold between them.
    /// </summary>
    private Tween killItemFade;
    /// <summary>
    /// While true, CacheKillInfo only queues, and the running banner's callback picks up queued
    /// entries.
    /// </summary>
    private bool isShowingKillInfo = false;
    public void InitData()
    {
        Debug.Log("123");
        MonoSingleton<ControllerEvent>.Instance.joy.transform.parent.localPosition = Vector3.zero;
        MonoSingleton<ControllerEvent>.Instance.joy.transform.localPosition = Vector3.zero;

        Debug.Log("456");
        // Must be found before SetCurrentHP, which reads playerAni.
        playerSelf = GameObject.Find("PlayerRoot").transform;
        playerMove = playerSelf.transform.Find("PlayerMesh").GetComponent<PlayerMove>();
        playerAni = playerSelf.GetComponent<PlayerAni>();
        isShowingKillInfo = false;
        //退出游戏监听
        UIUtil.BtnRegister(view.reLoadBtn, () =>
        {
            // True also unloads objects already loaded from the bundles before scene 0 is
            // reloaded.
            AssetBundle.UnloadAllAssetBundles(true);
            SceneManager.LoadScene(0);
        });
        //设置当前血量显示
        SetCurrentHP();
        //开始倒计时
        StartCoroutine(Timer(MonoSingleton<GameData>.Instance.timePerCourt));

        PlayStartGameAni();

        PlayPathAni(0.06f);
    }

    public void SetCurrentHP()
    {
        // Rebuilt from zero, so it ends as min(bodyClipCount_Current, icon count); e.g. 5 icons
        // and 3 clips stores 3, while 8 clips stores 5.
        MonoSingleton<GameData>.Instance.currentPlayerBodySlice = 0;
        for (int i = 0; i < view.hpGroup.childCount; i++)
        {
            Transform child = view.hpGroup.GetChild(i);
            if (i < playerAni.bodyClipCount_Current)
            {
                child.gameObject.SetActive(true);
                MonoSingleton<GameData>.Instance.currentPlayerBodySlice++;
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void SetCurrentWeaponCount()
    {
        view.weaponCount.text = playerMove.weaponCurrentCount.ToString()+"发";
    }


    public void CacheKillInfo(Transform killer, Transform dead)
    {
        string killerName = killer.GetComponent<PlayerAni>().playerName.text;
        string deadName = dead.GetComponent<PlayerAni>().playerName.text;
        // Keyed by displayed name text, so players sharing a name share one list; num is the
        // killer's running count, e.g. a third kill gets 3.
        if (MonoSingleton<GameData>.Instance.playerKillTimesDic.ContainsKey(killerName))
        {
            KillInfoType killInfo = new KillInfoType();
            killInfo.deadName = deadName;
            killInfo.num = MonoSingleton<GameData>.Instance.playerKillTimesDic[killerName].Count + 1;
            MonoSingleton<GameData>.Instance.playerKillTimesDic[killerName].Add(killInfo);
        }
        else if (!MonoSingleton<GameData>.Instance.playerKillTimesDic.ContainsKey(killerName))
        {
            KillInfoType killInfo = new KillInfoType();
            killInfo.deadName = deadName;
            killInfo.num = 1;
            List<KillInfoType> killInfos = new List<KillInfoType>();
            killInfos.Add(killInfo);
            MonoSingleton<GameData>.Instance.playerKillTimesDic.Add(killerName, killInfos);
        }
        // The entry shown is the first unshown one in dictionary enumeration order, not
        // necessarily the kill just recorded.
        if (!isShowingKillInfo)
        {
            foreach (KeyValuePair<string, List<KillInfoType>> kv in MonoSingleton<GameData>.Instance.playerKillTimesDic)
            {
                foreach (KillInfoType killInfoType in kv.Value)
                {
                    if (killInfoType.isShowed == false)
                    {
                        killInfoType.isShowed = true;
                        TryToShowKillInfo(kv.Key, killInfoType);
                        return;
                    }
                }
                
            }
        }


    }
   /// <summary>
   /// Linear search by display name; an unmatched name, such as the local player's, yields "0000",
   /// which the icon and ranking code treat as the local player.
   /// </summary>
   public string GetPlayerID(string playerName)
    {
        foreach (KeyValuePair<string, AiPlayerNameConfig> kv in AiPlayerNameConfig.AllConfig)
        {
            if (playerName == kv.Value.name)
            {
                return kv.Value.id;
            }
        }
        return "0000";
    }
    /// <summary>
    /// Same search as GetPlayerID, returning the parsed rank or 0 when the name is not found.
    /// </summary>
    public int GetPlayerRank(string playerName)
    {
        foreach (KeyValuePair<string, AiPlayerNameConfig> kv in AiPlayerNameConfig.AllConfig)
        {
            if (playerName == kv.Value.name)
            {
                return int.Parse(kv.Value.rank);
            }
        }
        return 0;
    }
    public void TryToShowKillInfo(string killerName ,KillInfoType info)
    {
        // Set first so kills arriving during this banner are only queued.
        isShowingKillInfo = true;
        Text killerNameText = view.killInfoItem.Find("KillerName").GetComponent<Text>();
        Text deadNameText = view.killInfoItem.Find("DeadName").GetComponent<Text>();
        Image killerIcon = view.killInfoItem.Find("killerIcon").GetComponent<Image>();
        Image deadIcon = view.killInfoItem.Find("deadIcon").GetComponent<Image>();
        Image killTimesImage = view.killInfoItem.Find("killTimeIcon").GetComponent<Image>();
        //刷新排行榜图标

        int killerLocalID = int.Parse(GetPlayerID(killerName));
        // "0000" parses to 0, so the local player uses DataPass.currentLevel as the icon index
        // while AI players use their config rank.
        if (killerLocalID > 0)
        {
            AiPlayerNameConfig Config = AiPlayerNameConfig.AllConfig[GetPlayerID(killerName)];
            killerIcon.sprite = MonoSingleton<GameOverUILogic>.Instance.view.levelIconList[int.Parse(Config.rank)];
        }
        else
        {
            killerIcon.sprite = MonoSingleton<GameOverUILogic>.Instance.view.levelIconList[MonoSingleton<DataPass>.Instance.currentLevel];
        }
        int deadLocalID = int.Parse(GetPlayerID(info.deadName));
        if (deadLocalID > 0)
        {
            AiPlayerNameConfig Config = AiPlayerNameConfig.AllConfig[GetPlayerID(info.deadName)];
            deadIcon.sprite = MonoSingleton<GameOverUILogic>.Instance.view.levelIconList[int.Parse(Config.rank)];
        }
        else
        {
            deadIcon.sprite = MonoSingleton<GameOverUILogic>.Instance.view.levelIconList[MonoSingleton<DataPass>.Instance.currentLevel];
        }

        //刷新名字与职业颜色

        try
        {
            // If the lookup or parse throws, only a log is written and the text and colour keep
            // what the previous banner set.
            int killerJob = int.Parse(MonoSingleton<GameData>.Instance.currentPlayerDic[GetPlayerID(killerName)].job);
            killerNameText.text = killerName;
            killerNameText.color = UIUtil.GetTextColor((Job)killerJob);
        }
        catch
        {
            Debug.Log(killerName);
        }
        try
        {
            int deadJob = int.Parse(MonoSingleton<GameData>.Instance.currentPlayerDic[GetPlayerID(info.deadName)].job);
            deadNameText.text = info.deadName;
            deadNameText.color = UIUtil.GetTextColor((Job)deadJob);

            // Inside the try, so killYouPlayerName is recorded only when the dead player's lookup
            // succeeded.
            if(info.deadName == MonoSingleton<DataPass>.Instance.playerName)
            {
                MonoSingleton<GameData>.Instance.killYouPlayerName = killerName;
            }
        }
        catch
        {
            Debug.LogError(GetPlayerID(info.deadName));
        }
        

        // Uses the killer's total at display time, not info.num: index is count minus 2, clamped
        // to the last sprite; with 3 sprites, 2 kills uses index 0 and 6 kills index 2.
        killTimesImage.gameObject.SetActive(MonoSingleton<GameData>.Instance.playerKillTimesDic[killerName].Count >= 2);
        if(MonoSingleton<GameData>.Instance.playerKillTimesDic[killerName].Count >= 2)
        {
            if ((MonoSingleton<GameData>.Instance.playerKillTimesDic[killerName].Count-2) < view.killTimeImgList.Count)
            {
                killTimesImage.sprite = view.killTimeImgList[(MonoSingleton<GameData>.Instance.playerKillTimesDic[killerName].Count - 2)];
            }
            else
            {
                killTimesImage.sprite = view.killTimeImgList[(view.killTimeImgList.Count - 1)];
            }
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(view.killInfoItem.GetComponent<RectTransform>());

        CanvasGroup cg = view.killInfoItem.GetComponent<CanvasGroup>();
        // Alpha restarts at 0 even if a previous banner is mid-fade.
        cg.alpha = 0;
        if (killItemFade != null)
        {
            killItemFade.Kill();
        }

        killItemFade = cg.DOFade(1f, 0.35f).OnComplete(() =>
        {
            // Fading from 1 to 1 over 1.25 s acts as a hold, so each banner shows about 1.6 s
            // before fading out.
            cg.DOFade(1f, 1.25f).OnComplete(() =>
            {
                // If another entry is queued, the recursive call kills this fade-out and restarts
                // at alpha 0; the flag clears only when nothing unshown remains.
                killItemFade = cg.DOFade(0f, 0.35f);
                foreach (KeyValuePair<string, List<KillInfoType>> kv in MonoSingleton<GameData>.Instance.playerKillTimesDic)
                {
                    foreach (KillInfoType killInfoType in kv.Value)
                    {
                        if (killInfoType.isShowed == false)
                        {
                            killInfoType.isShowed = true;
                            TryToShowKillInfo(kv.Key, killInfoType);
                            return;
                        }
                    }
                }
                isShowingKillInfo = false;
            });
        });
    }


    public void SetRankingInfo()
    {
        List<PlayerType> infoList = new List<PlayerType>();
        foreach (KeyValuePair<string, PlayerType> kv in MonoSingleton<GameData>.Instance.currentPlayerDic)
        {
            infoList.Add(kv.Value);
        }
        // Bubble sort by length descending, swapping only on strictly smaller length so ties keep
        // enumeration order; e.g. 3, 7, 5 becomes 7, 5, 3.
        for (int i = 0; i < infoList.Count - 1; i++)
        {
            for (int j = 0; j < infoList.Count - 1 - i; j++)
            {
                if (infoList[j].length < infoList[j + 1].length)
                {
                    PlayerType temp = infoList[j];
                    infoList[j] = infoList[j + 1];
                    infoList[j + 1] = temp;
                }
            }
        }

        for (int i = 0; i < view.rankingGroup.childCount; i++)
        {
            Transform child = view.rankingGroup.GetChild(i);


            //得到排名
            if (i < MonoSingleton<GameData>.Instance.aiPlayerCount + 1)
            {
                PlayerType playerInfo = infoList[i];
                child.gameObject.SetActive(true);
                //刷新数字
                Image numImage = child.Find("numImage").GetComponent<Image>();
                Image playerIcon = child.Find("icon").GetComponent<Image>();
                Transform selfBg = child.Find("bg_liang");
                Text nameText = child.Find("name").GetComponent<Text>();
                Text lenText = child.Find("length").GetComponent<Text>();
                UIUtil.SetSprite(numImage, "gameui", (i + 1).ToString());
                // Length 0 is shown as dead (死亡) rather than a measurement.
                if (playerInfo.length == 0)
                {
                    lenText.text = "死亡";
                }
                else
                {
                    lenText.text = playerInfo.length.ToString() + "cm";
                }

                if (playerInfo.id == "0000")
                {
                    // TimeOver reads this rank, so it reflects the latest SetRankingInfo run.
                    MonoSingleton<GameData>.Instance.currentPlayerRank = i + 1;

                    selfBg.gameObject.SetActive(true);

                    UIUtil.SetSprite(playerIcon, "gameui", "jobIcon_" + MonoSingleton<DataPass>.Instance.selectedRoleJob);
                    Job job = (Job)MonoSingleton<DataPass>.Instance.selectedRoleJob;


                    nameText.text = MonoSingleton<DataPass>.Instance.playerName;
                    nameText.color = UIUtil.GetTextColor(job);
                }
                else
                {
                    selfBg.gameObject.SetActive(false);
                    // AI rows take icon and name colour from the config entry for the player's id.
                    AiPlayerNameConfig Config = AiPlayerNameConfig.AllConfig[playerInfo.id];
                    UIUtil.SetSprite(playerIcon, "gameui", "jobIcon_" + Config.job);
                    Job job = (Job)int.Parse(Config.job);
                    nameText.text = playerInfo.name;
                    nameText.color = UIUtil.GetTextColor(job);
                }
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator Timer(int seconds)
    {
        NumItem item = view.timerNumItem.GetComponent<NumItem>();

        // Counts down inclusively, so N shows N down to 0 and lasts about N+1 seconds, publishing
        // each value to GameData.
        while (seconds >= 0)
        {
            item.CreatNum(seconds, 1);
            MonoSingleton<GameData>.Instance.timePerCounr_current = seconds;
            yield return new WaitForSeconds(1);
            seconds--;
        }
        // Skipped when the match already ended, so game-over is not triggered twice.
        if (!MonoSingleton<GameData>.Instance.isGameOver)
        {
            TimeOver();
        }
    }
    public void TimeOver()
    {

        // Kill total stays 0 when the local name has no dictionary entry.
        string playerSelf_Name = GameObject.Find("PlayerRoot").GetComponent<PlayerAni>().playerName.text;
        int playerSelf_Killed = 0;
        if (MonoSingleton<GameData>.Instance.playerKillTimesDic.ContainsKey(playerSelf_Name))
        {
            playerSelf_Killed = MonoSingleton<GameData>.Instance.playerKillTimesDic[playerSelf_Name].Count;
        }
        int slice = GameObject.Find("PlayerRoot").GetComponent<PlayerAni>().bodyClipCount_Current;
        MonoSingleton<GameOverUILogic>.Instance.OnCancelRebornBtnClick(MonoSingleton<GameData>.Instance.currentPlayerRank, slice, playerSelf_Killed, string.Empty, 2);
        MonoSingleton<GameData>.Instance.isGameOver = true;
    }


    public void PlayOneShotRedFrameAni()
    {
        // Flashes from 0 up over 0.5 s and back down over 0.5 s.
        view.redFrame.alpha = 0;
        view.redFrame.DOFade(1, 0.5f).OnComplete(() =>
        {
            view.redFrame.DOFade(0, 0.5f);
        });
    }

    void PlayStartGameAni()
    {
        StartCoroutine(GameStartAni(1.75f));
    }
    IEnumerator GameStartAni(float time)
    {
        yield return new WaitForSeconds(0.35f);
        view.gameStartImage.gameObject.SetActive(true);
        view.gameStartImage.transform.DOScale(1.2f, time);
        view.gameStartImage.DOFade(0, time);

        yield return new WaitForSeconds(time);
        view.gameStartImage.gameObject.SetActive(false);
        // Zero-duration tweens restore scale 1 and full alpha while hidden, ready for the next
        // show.
        view.gameStartImage.transform.DOScale(1f, 0);
        view.gameStartImage.DOFade(1, 0);

        MonoSingleton<NewSDKManager>.Instance.sdkRoot.CloseIconAd_Self();
    }

    void PlayPathAni(float time)
    {
        StartCoroutine(PathAni(time));

    }
    IEnumerator PathAni(float time)
    {
        yield return new WaitForSeconds(0.2f);
        view.guideGroup.GetComponent<CanvasGroup>().DOFade(1, 0.2f); 
        for (int i = 0; i < view.pathGroup.childCount; i++)
        {
            Vector3 targetPosition = view.pathGroup.GetChild(i).position;
            view.figer.DOMove(targetPosition, time);
            yield return new WaitForSeconds(time);
            // Fade-out starts after the move to the third-last point, overlapping the final two
            // moves; with 10 points it begins after index 7.
            if (i == view.pathGroup.childCount - 3)
            {
                view.guideGroup.GetComponent<CanvasGroup>().DOFade(0, 0.3f);
            }
        }
    }

    static UnityAction fb;
}
