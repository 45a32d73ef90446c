/*
 * Shows popups that stay alive across scene loads: a text tip, a money-gain burst, a role-unlock
 * window and a full-screen fade mask. Each popup fades a CanvasGroup in, holds, fades it out and
 * hides its root, with the steps chained through DOTween OnComplete callbacks. Only the text tip
 * keeps a handle on its current step, so a new tip can cancel the old chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class TipsUILogic : MonoSingleton<TipsUILogic>
{

    public TipsUIView view;
    /// <summary>
    /// Always holds the stage of the tip chain that is running, so Kill stops whichever stage is
    /// active.
    /// </summary>
    private Tween tipsTween;

    private void Awake()
    {
        // Keeps this tips object when a new scene loads.
        DontDestroyOnLoad(transform);
    }
    #region 文字提示弹窗
    /// <summary>
    /// With stayTime 1 the tip takes 1.5 s in all: a 0.25 s fade in, a 1 s hold and a 0.25 s fade
    /// out before hiding. Calling again mid-chain cancels the old chain and restarts from alpha 0.
    /// </summary>
    public void ShowTipsOneShot(string text, float stayTime)
    {
        tipsTween.Kill();
        view.TipsGroupRoot.gameObject.SetActive(true);
        view.TipsGroupRoot.transform.Find("Text").GetComponent<Text>().text = text;
        view.TipsGroupRoot.alpha = 0;
        tipsTween = view.TipsGroupRoot.DOFade(1, 0.25f).OnComplete(() =>
        {
            tipsTween = DOTween.Sequence().AppendInterval(stayTime).OnComplete(() =>
            {
                tipsTween = view.TipsGroupRoot.DOFade(0, 0.25f).OnComplete(() =>
                {
                    view.TipsGroupRoot.gameObject.SetActive(false);
                });
            });
        });
    }
    #endregion

    /// <summary>
    /// Runs the same fade, hold and fade chain without a cancel handle. The callback fires only
    /// after the final fade has finished and the root is hidden.
    /// </summary>
    public void ShowMoneyTipsOneShot(int num, float stayTime,UnityAction callback)
    {
        PlayMoneyTipStarBoomAni();
        view.MoneyTipRoot.gameObject.SetActive(true);
        view.MoneyTipRoot.transform.Find("Text").GetComponent<Text>().text = "+" + num;
        view.MoneyTipRoot.alpha = 0;
        view.MoneyTipRoot.DOFade(1, 0.25f).OnComplete(() =>
        {
            DOTween.Sequence().AppendInterval(stayTime).OnComplete(() =>
            {
                view.MoneyTipRoot.DOFade(0, 0.25f).OnComplete(() =>
                {
                    view.MoneyTipRoot.gameObject.SetActive(false);
                    callback();
                });
            });
        });
    }

    void PlayMoneyTipStarBoomAni()
    {
        StartCoroutine(MoneyTipStarBoomAni(0.65f, 0.25f));
    }

    /// <summary>
    /// After 0.1 s, every piece is reset to opaque white. The light circle plays the coin sound at
    /// time×0.3 (0.195 s with 0.65) and then fades. The background circle grows from 0 to full size
    /// over time, and each star starts at the centre and moves back to its layout position over 1
    /// s.
    /// </summary>
    IEnumerator MoneyTipStarBoomAni(float time, float fadeTime)
    {
        yield return new WaitForSeconds(0.1f);

        view.lightCircle.color = new Color(1, 1, 1, 1);
        view.lightCircle.DOFade(1, time * 0.3f).OnComplete(() =>
        {
            MonoSingleton<SoundManagerMenu>.Instance.PlayGetMoney();
            view.lightCircle.DOFade(0, fadeTime);
        });

        view.bgCircle.transform.localScale = Vector3.zero;
        view.bgCircle.color = new Color(1, 1, 1, 1);
        view.bgCircle.transform.DOScale(1, time);
        view.bgCircle.DOFade(1, time * 0.66f).OnComplete(() =>
        {
            view.bgCircle.DOFade(0, fadeTime);
        });

        for (int i = 0; i < view.starsList.Count; i++)
        {
            Image starImg = view.starsList[i].GetComponent<Image>();
            RectTransform starRect = view.starsList[i].GetComponent<RectTransform>();
            Vector3 firstPosition = starRect.localPosition;

            starRect.localPosition = new Vector3(0, 0, 0);
            starImg.color = new Color(1, 1, 1, 1);
            starRect.DOLocalMove(firstPosition, 1f);
            starImg.DOFade(1, time * 0.66f).OnComplete(() => { starImg.DOFade(0, fadeTime); });
        }
        yield return new WaitForSeconds(0.5f);

    }

    #region 角色解锁弹窗
    /// <summary>
    /// Shows only the child for this role; the OK button closes the window.
    /// </summary>
    public void ShowUnlockRoleTipPage(int job)
    {
        view.unlockPlayerTipRoot.gameObject.SetActive(true);
        for (int i = 0; i < view.rolePositionRoot.childCount; i++)
        {
            view.rolePositionRoot.GetChild(i).gameObject.SetActive(false);
        }
        view.rolePositionRoot.GetChild(job).gameObject.SetActive(true);
        UIUtil.BtnRegister(view.okBtn, () => { CloseUnlockRoleTipPage(); });
    }

    public void CloseUnlockRoleTipPage()
    {
        view.unlockPlayerTipRoot.gameObject.SetActive(false);
    }
    #endregion

    #region 通用过渡窗口
    /// <summary>
    /// 过渡Mask 从黑渐变显示 
    /// </summary>
    public void ShowMaskOneShot(float time1, float time2, UnityAction onFadeComplete)
    {
        // The callback runs when the mask is fully opaque, so the screen change happens out of
        // sight. The mask then fades out and hides itself.
        view.maskRoot.gameObject.SetActive(true);
        view.maskRoot.alpha = 0;
        view.maskRoot.DOFade(1, time1).OnComplete(() =>
        {
            onFadeComplete();
            view.maskRoot.DOFade(0, time2).OnComplete(() => { view.maskRoot.gameObject.SetActive(false); });
        });
    }
    #endregion
}
