/*
 * Drives the main menu. It shows a loading page while the game scene loads additively in the
 * background, then sets up the role carousel, the money and rank displays, the settings and try
 * pages, and looping decorative animations. LoadGame starts LoadCacheGameScene, which holds the
 * loaded scene with activation off and calls InitGame once the progress bar fills. Later, a Play
 * click on an unlocked role lets OnPlayerBtnClickCor release that held scene, so gameSceneOp must
 * be set before any Play click. Player data is read from DataPass and written through
 * PlayerDataSave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
public class MenuUILogic : MonoSingleton<MenuUILogic>
{
    public MenuUIView view;
    /// <summary>
    /// Set by LoadCacheGameScene and kept with activation disabled until OnPlayerBtnClickCor allows
    /// it.
    /// </summary>
    AsyncOperation gameSceneOp;
    /// <summary>
    /// Handles to endless coroutines. InitGame stops each one before starting it again, so a second
    /// InitGame never leaves two copies of the same loop running.
    /// </summary>
    Coroutine move_C;
    Coroutine playButtonAni_C;
    Coroutine videoTextAni_C;
    [HideInInspector]
    public GameObject gameSceneObj;
    /// <summary>
    /// Carousel index into both the roleGroup children and RoleUnlockList. It wraps between 0 and
    /// Count-1.
    /// </summary>
    int currentRole;
    /// <summary>
    /// Level shown in the level preview page. It cycles 0 to 4 and does not change the player's
    /// real level.
    /// </summary>
    int currentPreViewLevel;//关卡预览
    /// <summary>
    /// Keys are role indices and values are their current progress, for locked roles whose unlock
    /// type is video.
    /// </summary>
    Dictionary<int, int> videoUnlockRoleDic;
    /// <summary>
    /// Same stop-before-restart handles for the two sweep animations and the money sparkle.
    /// </summary>
    Coroutine saoguang1_C;
    Coroutine saoguang2_C;
    Coroutine moneyTweekle_C;

    #region 加载游戏资源
    /// <summary>
    /// The load page is shown before the coroutine starts, so the progress bar is visible from its
    /// first reset to 0.
    /// </summary>
    public void LoadGame()
    {
        view.loadPage.gameObject.SetActive(true);
        StartCoroutine(LoadCacheGameScene());
    }
    #endregion

    #region 按钮绑定
    /// <summary>
    /// The play lambda reads currentRole when clicked rather than when registered, so it always
    /// acts on the role shown in the carousel.
    /// </summary>
    private void ButtonRegist()
    {
        //按钮绑定
        UIUtil.BtnRegister(view.playButton, () => { OnPlayButtonClick(currentRole); });
        UIUtil.BtnRegister(view.leftButton, () => { OnLeftArrowClick(); });
        UIUtil.BtnRegister(view.rightButton, () => { OnRightArrowClick(); });
        UIUtil.BtnRegister(view.levelButton, () => { UIUtil.ShowTips(1f, "段位功能即将开放"); });
        UIUtil.BtnRegister(view.settingButton, () => { OpenSettingPage(); });
        UIUtil.BtnRegister(view.fightBtn1, () => { UIUtil.ShowTips(1f, "新玩法即将开放"); });
        UIUtil.BtnRegister(view.fightBtn2, () => { UIUtil.ShowTips(1f, "新玩法即将开放"); });
        UIUtil.BtnRegister(view.fightBtn3, () => { UIUtil.ShowTips(1f, "新玩法即将开放"); });
        // Overrides the starting length of 3 set in InitGame until InitGame runs again.
        UIUtil.BtnRegister(view.videoButton, () => { MonoSingleton<DataPass>.Instance.firstLenth = 5; UIUtil.ShowTips(1f, "初始身高已变为5cm"); });
    }
    #endregion

    /// <summary>
    /// Called by LoadCacheGameScene once the bar is full. DataPass is reloaded first because
    /// ShowRole, SetMoney and SetLevelSliderGroup all read from it.
    /// </summary>
    public void InitGame()
    {
        MonoSingleton<DataPass>.Instance.firstLenth=3;//初始化体长
        MonoSingleton<DataPass>.Instance.InitPlayerMoney_Point_Level_Name();//重读相关数据
        currentRole = 0;
        // The level preview starts at the player's real level.
        currentPreViewLevel = MonoSingleton<DataPass>.Instance.currentLevel;

        ShowRole(currentRole);
        if (move_C != null)
            StopCoroutine(move_C);
        move_C = StartCoroutine(MoveImage());
        SetMoney();
        SetLevelSliderGroup();
        ButtonRegist();
        StartCoroutine(LogoAni());
        if (playButtonAni_C != null)
            StopCoroutine(playButtonAni_C);
        playButtonAni_C = StartCoroutine(PlayButtonAni(0.75f, 0.95f));
        if (videoTextAni_C != null)
            StopCoroutine(videoTextAni_C);
        videoTextAni_C = StartCoroutine(PlayVideoTextAni(1f));
        PlayLevelSaoGuang();
        PlayMoneySaoGuang();
        PlayMoneyTweenkle();
        ShowIconAD();
    }

    /// <summary>
    /// Waits 0.15 s, then bounces the logo to local y 488 with an elastic ease over 1.5 s.
    /// </summary>
    private IEnumerator LogoAni()//Logo弹入
    {
        yield return new WaitForSeconds(0.15f);
        view.logo_Common.DOLocalMoveY(488, 1.5f).SetEase(Ease.OutElastic);
    }

    /// <summary>
    /// Each wait equals the tween duration, so the shrink and grow tweens never overlap. With
    /// InitGame's arguments (0.75, 0.95), the button shrinks to 95 % and returns in a 1.5 s pulse.
    /// </summary>
    IEnumerator PlayButtonAni(float time, float minScale)
    {
        var playButtonTrans = view.playButton.GetComponent<Transform>();
        while (true)
        {
            playButtonTrans.DOScale(minScale, time);
            yield return new WaitForSeconds(time);
            playButtonTrans.DOScale(1, time);
            yield return new WaitForSeconds(time);
        }
    }

    /// <summary>
    /// Fades the text out and back in. With time 1, one full blink takes 2 s.
    /// </summary>
    IEnumerator PlayVideoTextAni(float time)
    {
        while (true)
        {
            view.videoText.DOFade(0f, time);
            yield return new WaitForSeconds(time);
            view.videoText.DOFade(1f, time);
            yield return new WaitForSeconds(time);
        }
    }

    #region 显示角色
    /// <summary>
    /// Hides every child and then shows the child at roleJob, so roleGroup child order must match
    /// the RoleUnlockList indices. For a locked role, it shows the unlock info and the buy sprite.
    /// The layout is rebuilt immediately so the grid resizes to the text SetSelectGroup has just
    /// set.
    /// </summary>
    public void ShowRole(int roleJob)
    {
        for (int i = 0; i < view.roleGroup.childCount; i++)
        {
            view.roleGroup.GetChild(i).gameObject.SetActive(false);
        }
        view.roleGroup.GetChild(roleJob).gameObject.SetActive(true);
        SetSelectGroup(roleJob);
        if (MonoSingleton<DataPass>.Instance.RoleUnlockList[roleJob].isUnlock)
        {
            view.UnlockInfo.gameObject.SetActive(false);
            view.playButton.GetComponent<Image>().sprite = view.playImg;
        }
        else
        {
            view.UnlockInfo.gameObject.SetActive(true);
            view.playButton.GetComponent<Image>().sprite = view.buyImg;
            LayoutRebuilder.ForceRebuildLayoutImmediate(view.UnlockInfo.transform.Find("grid").GetComponent<RectTransform>());
        }
    }
    #endregion

    #region 角色按键反馈 -> 游戏开始
    /// <summary>
    /// An unlocked role starts the game. For a locked role, the unlock event is looked up by its id
    /// and its eventType is parsed as an integer: video opens the try page, money buys the role,
    /// and any other value shows an error tip. A non-numeric eventType makes int.Parse throw.
    /// </summary>
    public void OnPlayButtonClick(int job)
    {
        bool isUnlock = MonoSingleton<DataPass>.Instance.RoleUnlockList[job].isUnlock;
        if (isUnlock)
        {
            StartCoroutine(OnPlayerBtnClickCor(job));
        }
        else
        {
            string id = MonoSingleton<DataPass>.Instance.GetRoleUnlockEventID(job).ToString();
            UnlockEventConfig unlockEvent = UnlockEventConfig.AllConfig[id];
            switch (int.Parse(unlockEvent.eventType))
            {
                case (int)UnlockEventType.video:
                    OpenTryPage(job);
                    break;
                case (int)UnlockEventType.money:
                    BuyRole(job); break;
                default:
                    UIUtil.ShowTips(1.5f, "错误01");
                    break;
            }
        }
    }

    /// <summary>
    /// Returns at once if the role is already unlocked. If the price is too high, for example money
    /// 300 against value 500, only the tip appears and nothing is spent. Otherwise it spends the
    /// price, marks the role unlocked, refreshes the money text and swaps the button to the play
    /// sprite without calling ShowRole.
    /// </summary>
    public void BuyRole(int job)//Unlock角色或开启角色Unlock窗口
    {
        if (MonoSingleton<DataPass>.Instance.RoleUnlockList[job].isUnlock)
            return;
        string id = MonoSingleton<DataPass>.Instance.GetRoleUnlockEventID(job).ToString();
        UnlockEventConfig unlockEvent = UnlockEventConfig.AllConfig[id];
        //解锁方式：金币
        if (MonoSingleton<DataPass>.Instance.money < int.Parse(unlockEvent.value))
        {
            UIUtil.ShowTips(1f, "金币不足"); return;
        }
        MonoSingleton<PlayerDataSave>.Instance.UseMoney(int.Parse(unlockEvent.value));
        MonoSingleton<PlayerDataSave>.Instance.SetARoleUnlock(job);
        SetMoney();
        view.UnlockInfo.gameObject.SetActive(false);
        view.playButton.GetComponent<Image>().sprite = view.playImg;
        MonoSingleton<TipsUILogic>.Instance.ShowUnlockRoleTipPage(job);
    }

    /// <summary>
    /// The mask fades in over 0.5 s, calls ShowGamePage at full opacity, then fades out over 0.15
    /// s. After 0.25 s the held scene is allowed to activate, so activation begins while the mask
    /// is still fading in.
    /// </summary>
    private IEnumerator OnPlayerBtnClickCor(int job)
    {
        //点击屏幕后的过场动画以及进入屏幕
        MonoSingleton<DataPass>.Instance.selectedRoleJob = job;
        MonoSingleton<TipsUILogic>.Instance.ShowMaskOneShot(0.5f, 0.15f, delegate
        {
            MonoSingleton<PageManager>.Instance.ShowGamePage(); //开启游戏
        });
        yield return new WaitForSeconds(0.25f);//yield
        gameSceneOp.allowSceneActivation = true;
    }
    #endregion

    #region 选择角色
    /// <summary>
    /// Wraps around: with 3 roles, Left from 0 moves to 2.
    /// </summary>
    public void OnLeftArrowClick()
    {
        if (currentRole > 0)
        {
            currentRole--;
        }
        else if (currentRole == 0)
        {
            currentRole = MonoSingleton<DataPass>.Instance.RoleUnlockList.Count - 1;
        }
        ShowRole(currentRole);
    }

    /// <summary>
    /// Wraps around: with 3 roles, Right from 2 moves to 0.
    /// </summary>
    public void OnRightArrowClick()
    {
        if (currentRole < MonoSingleton<DataPass>.Instance.RoleUnlockList.Count - 1)
        {
            currentRole++;
        }
        else if (currentRole == MonoSingleton<DataPass>.Instance.RoleUnlockList.Count - 1)
        {
            currentRole = 0;
        }
        ShowRole(currentRole);
    }
    #endregion

    #region 加载场景进度条
    /// <summary>
    /// Waits 0.25 s so the load page is on screen, then loads build index 1 additively with
    /// activation off.
    /// </summary>
    IEnumerator LoadCacheGameScene()
    {
        view.loadProgressSlider.fillAmount = 0;
        yield return new WaitForSeconds(0.25f);//yield
        gameSceneOp = SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
        gameSceneOp.allowSceneActivation = false;
        // Counts steps and resets after 50; nothing in this method reads it.
        int i = 0;
        while (view.loadProgressSlider.fillAmount < 1)
        {
            // With activation off, Unity stops load progress at 0.9, so adding 0.1 lets the bar's
            // target reach 1. At 0.015 per fixed step, the bar needs about 67 steps to fill from
            // 0, and the Image clamps fill amount to 1, which ends the loop.
            if (view.loadProgressSlider.fillAmount < gameSceneOp.progress + 0.1f)
            {
                yield return new WaitForFixedUpdate();//弧度增加
                // The spinner turns 3 degrees clockwise on each step that advances the bar.
                view.loadingRotate.Rotate(new Vector3(0, 0, -3));
                view.loadProgressSlider.fillAmount += 0.015f;
                i++;
                if (i > 50)
                {
                    i = 0;
                }
            }
            else
            {
                yield return null;
            }
        }
        // Setup, menu music and hiding the load page all run only after the bar has filled.
        InitGame();
        MonoSingleton<SoundManagerMenu>.Instance.PlayMenuBgm();
        view.loadPage.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Moves 1 unit right per fixed step and snaps back to the origin once x passes 800, which
    /// gives an endlessly scrolling background. The snap also zeroes y and z.
    /// </summary>
    IEnumerator MoveImage()
    {
        while (true)
        {
            if (view.moveImage.localPosition.x > 800)
            {
                view.moveImage.localPosition = new Vector3(0, 0, 0);
            }
            view.moveImage.localPosition += new Vector3(1, 0, 0);
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Called again after any change to money.
    /// </summary>
    public void SetMoney()
    {
        view.moneyText.text = MonoSingleton<DataPass>.Instance.money.ToString();
    }

    #region 角色解锁页面

    #region 等级信息窗口
    /// <summary>
    /// Opens on the player's real level. The arrows step from currentPreViewLevel, which this
    /// method does not reset.
    /// </summary>
    public void OpenLevelPage()
    {
        view.levelPageRoot.gameObject.SetActive(true);
        SetLevelPage(MonoSingleton<DataPass>.Instance.currentLevel);
        UIUtil.BtnRegister(view.leftButton_levelPage, () => { OnLeftArrow_LevelPage(); });
        UIUtil.BtnRegister(view.rightButton_levelPage, () => { OnRightArrow_LevelPage(); });
        UIUtil.BtnRegister(view.closeBtn_levelPage, () => { CloseLevelPage(); });
    }

    public void CloseLevelPage()
    {
        view.levelPageRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// Indexes both sprite lists by level, so each list needs at least 5 entries for the preview
    /// range 0 to 4.
    /// </summary>
    public void SetLevelPage(int currentLevel)
    {
        view.levelIcon.sprite = view.levelImageList[currentLevel];
        view.levelTitle.sprite = view.levelTitleImageList[currentLevel];
        view.desText.text = "解锁技能: " + "技能" + currentLevel;
        view.desText2.text = "解锁玩法: " + "玩法" + currentLevel;
    }

    /// <summary>
    /// Wraps from 0 to 4.
    /// </summary>
    public void OnLeftArrow_LevelPage()
    {
        if (currentPreViewLevel == 0)
        {
            currentPreViewLevel = 4;
        }
        else
            currentPreViewLevel--;
        SetLevelPage(currentPreViewLevel);
    }
    /// <summary>
    /// Wraps from 4 to 0.
    /// </summary>
    public void OnRightArrow_LevelPage()
    {
        if (currentPreViewLevel == 4)
        {
            currentPreViewLevel = 0;
        }
        else
            currentPreViewLevel++;
        SetLevelPage(currentPreViewLevel);
    }
    #endregion

    #region 角色解锁信息窗口
    /// <summary>
    /// Fills the event's text template with its value; a template with {0} and value 500 shows 500
    /// in place of {0}.
    /// </summary>
    public void SetSelectGroup(int roleJob)
    {
        string id = MonoSingleton<DataPass>.Instance.GetRoleUnlockEventID(roleJob).ToString();
        UnlockEventConfig unlockEvent = UnlockEventConfig.AllConfig[id];
        view.selectText.text = string.Format(unlockEvent.text, unlockEvent.value);
    }
    #endregion

    /// <summary>
    /// The cast makes this float division: 30 points with 120 needed gives a fill of 0.25 instead
    /// of integer 0.
    /// </summary>
    public void SetLevelSliderGroup()
    {
        view.levelButtonImage.sprite = view.levelImageList[MonoSingleton<DataPass>.Instance.currentLevel];
        float sliderProgress = (float)MonoSingleton<DataPass>.Instance.currentPoint / MonoSingleton<DataPass>.Instance.levelUpPoint;
        view.levelSlider.fillAmount = sliderProgress;
    }

    #endregion

    #region 设置页面
    /// <summary>
    /// switchImageList[1] is the on sprite and [0] the off sprite. The name field is filled from
    /// DataPass.
    /// </summary>
    public void OpenSettingPage()
    {
        view.settingPage.gameObject.SetActive(true);
        UIUtil.BtnRegister(view.audioSwitch, () => { OnAudioSwitch(); });
        UIUtil.BtnRegister(view.shakeSwitch, () => { OnShakeSwitch(); });
        UIUtil.BtnRegister(view.closeBtn_set, () => { CloseSettingPage(); });
        Image img1 = view.audioSwitch.GetComponent<Image>();
        Image img2 = view.shakeSwitch.GetComponent<Image>();
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
            img1.sprite = view.switchImageList[1];
        else
            img1.sprite = view.switchImageList[0];
        if (MonoSingleton<DataPass>.Instance.shakeSwitch)
            img2.sprite = view.switchImageList[1];
        else
            img2.sprite = view.switchImageList[0];
        view.nameInputField.text = MonoSingleton<DataPass>.Instance.playerName;
    }
    /// <summary>
    /// The name is saved from the input field only when the page closes.
    /// </summary>
    public void CloseSettingPage()
    {
        view.settingPage.gameObject.SetActive(false);
        MonoSingleton<PlayerDataSave>.Instance.SetPlayerName(view.nameInputField.text);
    }
    /// <summary>
    /// Saves the inverted state through PlayerDataSave and then reads DataPass, so the icon shows
    /// whatever DataPass holds after the save call.
    /// </summary>
    void OnAudioSwitch()
    {
        MonoSingleton<PlayerDataSave>.Instance.SetAudioSwitchState(!MonoSingleton<DataPass>.Instance.audioSwitch);
        Image img = view.audioSwitch.GetComponent<Image>();
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
            img.sprite = view.switchImageList[1];
        else
            img.sprite = view.switchImageList[0];
    }
    void OnShakeSwitch()
    {
        MonoSingleton<PlayerDataSave>.Instance.SetShakeSwitchState(!MonoSingleton<DataPass>.Instance.shakeSwitch);
        Image img = view.shakeSwitch.GetComponent<Image>();
        if (MonoSingleton<DataPass>.Instance.shakeSwitch)
            img.sprite = view.switchImageList[1];
        else
            img.sprite = view.switchImageList[0];

    }
    #endregion

    #region 试用角色
    /// <summary>
    /// rolePosition_try children must follow the same role order as roleGroup.
    /// </summary>
    void OpenTryPage(int job)
    {
        view.tryPage.gameObject.SetActive(true);
        UIUtil.BtnRegister(view.closeBtn_try, () => { CloseTryPage(); });
        UIUtil.BtnRegister(view.tryBtn, () => { PlayVideo_try(); });

        for (int i = 0; i < view.rolePosition_try.childCount; i++)
        {
            view.rolePosition_try.GetChild(i).gameObject.SetActive(false);
        }
        view.rolePosition_try.GetChild(job).gameObject.SetActive(true);
    }

    /// <summary>
    /// RoleUnlockList is iterated as int-keyed pairs. Calling this twice with the same roles makes
    /// Dictionary.Add throw on the duplicate key.
    /// </summary>
    void InitVideoUnlockRoleDic()
    {
        foreach (KeyValuePair<int, UnlockRoleType> item in MonoSingleton<DataPass>.Instance.RoleUnlockList)
        {
            if (!item.Value.isUnlock && item.Value.unlockType == RoleUnlockType.视频解锁)
            {
                videoUnlockRoleDic.Add(item.Key, item.Value.currentProgress);
            }
        }
    }

    void CloseTryPage()
    {
        view.tryPage.gameObject.SetActive(false);
    }
    void PlayVideo_try()
    {
        UIUtil.ShowTips(1, "即将开放");
    }
    #endregion

    #region 光效

    /// <summary>
    /// Stops any earlier sweep first so only one loop moves this target.
    /// </summary>
    void PlayMoneySaoGuang()
    {
        if (saoguang2_C != null)
            StopCoroutine(saoguang2_C);
        saoguang2_C = StartCoroutine(SaoGuangAni(view.saoguang_Money));
    }

    void PlayLevelSaoGuang()
    {
        if (saoguang1_C != null)
            StopCoroutine(saoguang1_C);
        saoguang1_C = StartCoroutine(SaoGuangAni(view.saoguang_Level));
    }
    void PlayMoneyTweenkle()
    {
        if (moneyTweekle_C != null)
            StopCoroutine(moneyTweekle_C);
        moneyTweekle_C = StartCoroutine(MoneyTweenkleAni(0.35f));
    }

    /// <summary>
    /// Remembers the start position. Every 4 s it slides 135 units right over 1 s and then snaps
    /// back, which leaves 3 s idle between sweeps.
    /// </summary>
    IEnumerator SaoGuangAni(Transform sg)
    {
        Vector3 firstPosition = sg.transform.localPosition;

        while (true)
        {
            sg.DOLocalMoveX(firstPosition.x + 135f, 1).OnComplete(() => { sg.transform.localPosition = firstPosition; });
            yield return new WaitForSeconds(4f);
        }
    }

    /// <summary>
    /// Grows to full size, shrinks to 0, then rests for time plus a random 3 to 12 s. With 0.35 the
    /// rest is 3.35 to 12.35 s.
    /// </summary>
    IEnumerator MoneyTweenkleAni(float time)
    {
        while (true)
        {
            view.moneyTweenkle.DOScale(1, time);
            yield return new WaitForSeconds(time);
            view.moneyTweenkle.DOScale(0, time);
            yield return new WaitForSeconds(time + Random.Range(3f, 12f));
        }
    }
    #endregion

    /// <summary>
    /// Places the icon 1.05 icon widths in from the right edge and 0.55 icon heights up. A
    /// 1080-wide screen with 200×200 icons gives (870, 110).
    /// </summary>
    void ShowIconAD()
    {
        int posX = (int)(Screen.width - SDKRoot.iconWidth * 1.05f);
        int posY = (int)(SDKRoot.iconHeight * 0.55f);
        MonoSingleton<NewSDKManager>.Instance.sdkRoot.ShowIconAd_Self(posX, posY, "YOUR_ICON_AD_ID");
    }
}
