/*
 * Runs the sequence after the player's round ends: a revive prompt with a per-second countdown,
 * then a results overlay that awards rank points and animates the level bar, then either a
 * level-up panel or a hand-off to the end page. The match arguments (rank, slices, kills, killer
 * name, type) pass unchanged through every step until CloseOverPage gives them to
 * PageManager.ShowEndPage. Whether the player cancels or the countdown runs out, the overPage
 * active flag keeps the results from opening twice. Stored coroutine handles let the revive timer
 * stop on revive and let the star and glow loops be stopped or restarted.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverUILogic : MonoSingleton<GameOverUILogic>
{
    public GameOverUIView view;
    private Coroutine waitingReborn;
    private List<Coroutine> tweenkle_CList;
    private Coroutine rotate_C;

    //展示再生一次的界面
    public void ShowRebornPage(int rankNum, int bodySliceNum, int killNum, string killYouPlayerName, int type)
    {
        MonoSingleton<SoundManagerMenu>.Instance.PlayFailSound();
        view.rebornPage.gameObject.SetActive(true);
        // The handle is kept so OnRebornBtnClick can stop the countdown; otherwise the timer would
        // still open the results after a revive.
        waitingReborn = StartCoroutine(TimerForRebornPage(MonoSingleton<GameData>.Instance.reBornMaxTime, rankNum, bodySliceNum, killNum, killYouPlayerName, type));
        UIUtil.BtnRegister(view.rebornBtn, () =>
        {
            OnRebornBtnClick();
        });

        UIUtil.BtnRegister(view.cancelBtn_reborn, () =>
        {
            //取消重生时，若结算页面尚未打开，则进入结算
            if (!view.overPage.gameObject.activeSelf)
            {
                OnCancelRebornBtnClick(rankNum, bodySliceNum, killNum, killYouPlayerName, type);
            }
        });
    }

    public void OnRebornBtnClick()
    {
        // The revive is dispatched first, then the pending countdown is stopped and the prompt
        // hidden.
        MonoSingleton<ControllerEvent>.Instance.PlayerReBorn();
        StopCoroutine(waitingReborn);
        view.rebornPage.gameObject.SetActive(false);
    }

    public void OnCancelRebornBtnClick(int rankNum, int bodySliceNum, int killNum, string killYouPlayerName, int type)
    {
        // Type 1 plays the win sound, types 0 and 2 play the fail sound, and any other type plays
        // none.
        if (type == 0) MonoSingleton<SoundManagerMenu>.Instance.PlayFailSound();
        else if (type == 1) MonoSingleton<SoundManagerMenu>.Instance.PlayWinSound();
        else if (type == 2) MonoSingleton<SoundManagerMenu>.Instance.PlayFailSound();
        // All player colliders are switched off before the results overlay opens.
        MonoSingleton<GameData>.Instance.CloseAllPlayerCollider();
        view.rebornPage.gameObject.SetActive(false);
        view.overPage.gameObject.SetActive(true);
        StartCoroutine(ShowPointUpPageAndPlayAni(rankNum, bodySliceNum, killNum, killYouPlayerName, type));

    }

    IEnumerator TimerForRebornPage(int maxSeconds, int rankNum, int bodySliceNum, int killNum, string killYouPlayerName, int type)//重生界面的倒计时
    {
        // Counts down inclusively, so with reBornMaxTime 5 it shows 5,4,3,2,1,0, which is six
        // ticks of about 1 s each.
        for (int i = maxSeconds; i >= 0; i--)
        {
            MonoSingleton<GameUILogic>.Instance.PlayOneShotRedFrameAni();
            // The remaining-seconds value is the sprite index, so numberImageList needs
            // reBornMaxTime + 1 entries.
            view.timerImage.sprite = view.numberImageList[i];
            yield return new WaitForSeconds(1);

        }
        //倒计时结束的时候，同样进入结算界面
        if (!view.overPage.gameObject.activeSelf)
        {
            OnCancelRebornBtnClick(rankNum, bodySliceNum, killNum, killYouPlayerName, type);
        }
    } 
    IEnumerator ShowPointUpPageAndPlayAni(int rankNum, int bodySliceNum, int killNum, string killYouPlayerName, int type)
    {
        int addedPoint = MonoSingleton<DataPass>.Instance.CaculatePoint(rankNum);
        // Rank points go into saved data right away, before any bar animation plays.
        MonoSingleton<PlayerDataSave>.Instance.AddPoint(addedPoint);
        view.pointUpPage.gameObject.SetActive(true);
        view.levelUpPage.gameObject.SetActive(false);
        view.titleImage.sprite = view.gameOverTypeImageList[type];
        view.icon_pointPage.sprite = view.levelIconList[MonoSingleton<DataPass>.Instance.currentLevel];
        view.currentLevelTextImage.sprite = view.currentLevelImageList[MonoSingleton<DataPass>.Instance.currentLevel];
        // The float cast avoids integer division: 30 of 100 points gives 0.3 rather than 0.
        view.slider.fillAmount = (float)MonoSingleton<DataPass>.Instance.currentPoint / MonoSingleton<DataPass>.Instance.levelUpPoint;
        // The title starts at y 800 and drops to 466 over 2 s with an elastic ease; the 1.75 s
        // wait below lets most of that play before the bar moves.
        view.titleImage.transform.localPosition = new Vector3(0, 800, 0);
        view.titleImage.transform.DOLocalMoveY(466, 2).SetEase(Ease.OutElastic);
        yield return new WaitForSeconds(1.75f);

        // Example: currentPoint 80 plus 30 earned against levelUpPoint 100 gives 110, which takes
        // the level-up branch; 80 plus 10 gives 0.9 and fills only to there.
        int finalCurrentPoint = MonoSingleton<DataPass>.Instance.currentPoint + MonoSingleton<DataPass>.Instance.CaculatePoint(rankNum);
        float finalPercent = (float)finalCurrentPoint / MonoSingleton<DataPass>.Instance.levelUpPoint;
        if (finalCurrentPoint >= MonoSingleton<DataPass>.Instance.levelUpPoint)//如果升级了
        {
            // The level is raised before OpenLevelUpPage, which shows the icon for the new level
            // and the level-up text sprite at index currentLevel - 1.
            MonoSingleton<DataPass>.Instance.currentLevel++;
            // The bar grows by 0.005 every 0.015 s, so going from 0.8 to 1 takes 40 steps, about
            // 0.6 s or more.
            while (view.slider.fillAmount < 1)
            {
                yield return new WaitForSeconds(0.015f);
                view.slider.fillAmount += 0.005f;
            }
            yield return new WaitForSeconds(1);
            OpenLevelUpPage(rankNum, bodySliceNum, killNum, killYouPlayerName, type);
        }
        else
        { 
            // The loop stops at the first value at or above finalPercent, so the bar can overshoot
            // it by up to 0.005.
            while (view.slider.fillAmount < finalPercent)//没有升级直接到指定量
            {
                yield return new WaitForSeconds(0.015f);
                view.slider.fillAmount += 0.005f;
            }
            yield return new WaitForSeconds(2);
            CloseOverPage(rankNum, bodySliceNum, killNum, killYouPlayerName, type);
        }
        // Registered only after the bar animation and its wait finish, so the close button does
        // nothing through this path before then.
        UIUtil.BtnRegister(view.closeBtn_overPage, () =>
        {
            CloseOverPage(rankNum, bodySliceNum, killNum, killYouPlayerName, type);
        });
    }

    public void OpenLevelUpPage(int rankNum, int bodySliceNum, int killNum, string killYouPlayerName, int type)//打开升级页面
    { 
        view.pointUpPage.gameObject.SetActive(false);
        view.levelUpPage.gameObject.SetActive(true);
        view.icon_levelUpPage.sprite = view.levelIconList[MonoSingleton<DataPass>.Instance.currentLevel];
        view.levelUpTextImage.sprite = view.levelUpImageList[MonoSingleton<DataPass>.Instance.currentLevel - 1];
        StartTweenkleAni();
        StartRotateAni(1);
    }

    public void CloseOverPage(int rankNum, int bodySliceNum, int killNum, string killYouPlayerName, int type)//关闭结算界面，进入结束页面
    {
        // The star coroutines are stopped before the overlay is hidden.
        EndTweenkleAni();
        view.overPage.gameObject.SetActive(false);
        //关闭结算页面后，清除地图上不需要的地图物体，只保留玩家自己，并进入结束页面
        MonoSingleton<GameData>.Instance.CleanObjOnTheMap();
        MonoSingleton<PageManager>.Instance.ShowEndPage(rankNum, bodySliceNum, killNum, killYouPlayerName, type);
        MonoSingleton<GameData>.Instance.SendPlayerRootModelToEndPage();
    }

    //星星闪烁动画
    private void StartTweenkleAni()
    {
        // A fresh list is built on each call, replacing any earlier handles.
        tweenkle_CList = new List<Coroutine>();
        for (int i = 0; i < view.tweenkleRoot.childCount; i++)
        {
            Image item = view.tweenkleRoot.GetChild(i).GetComponent<Image>();
            Coroutine C = StartCoroutine(TweenkleAni_LevelUpPage(item));
            tweenkle_CList.Add(C);
        }

    }

    private void EndTweenkleAni()
    {
        // The list is still null when the level-up panel never opened, so there is nothing to
        // stop.
        if (tweenkle_CList == null) return;
        for (int i = 0; i < tweenkle_CList.Count; i++)
        {
            StopCoroutine(tweenkle_CList[i]);
        }
    }

    IEnumerator TweenkleAni_LevelUpPage(Image item)
    {
        // Each star starts at a random scale from 0.2 to 1. It then loops: fade out over a random
        // 0.5 to 1.15 s, pick a new scale, and fade back in over the same time.
        float scaleFirst = UnityEngine.Random.Range(0.2f, 1f);
        item.transform.localScale = new Vector3(scaleFirst, scaleFirst, scaleFirst);
        while (true)
        {
            float time = UnityEngine.Random.Range(0.5f, 1.15f);
            item.DOFade(0, time);
            yield return new WaitForSeconds(time);
            float scale = UnityEngine.Random.Range(0.2f, 1f);
            item.transform.localScale = new Vector3(scale, scale, scale);
            item.DOFade(1, time);
            yield return new WaitForSeconds(time);
        }
    }

    //让光芒转动
    private void StartRotateAni(float speed)
    {
        if (rotate_C != null)
        {
            StopCoroutine(rotate_C);
        }
        rotate_C = StartCoroutine(RotateAni(speed));
    }

    IEnumerator RotateAni(float speed)
    {
        while (true)
        {
            // Turns by speed degrees about Z once per physics step; StartRotateAni is called with
            // 1.
            view.rotate.Rotate(new Vector3(0, 0, -speed));

            yield return new WaitForFixedUpdate();
        }
    }
}
