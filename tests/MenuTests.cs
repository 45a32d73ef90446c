/*
 * Drives the menu scene through its buttons as a player would and checks the views, the saved data
 * and the sounds. Most facts begin with Session.StartMenu. StartMenu(keepPrefs: true) starts the
 * menu again without dropping PlayerPrefs, to check what survives a restart, and StartWithPrefs
 * seeds one pref before starting. The helpers read what is visible: Tip gives the tip text or
 * null, ShownChild the single active child, and AssertRole the selected role with its lock state.
 * A fact ends by requiring Host.Exceptions to be empty, so an error thrown inside a game script
 * during the frames fails it.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    private static MenuUIView Menu
    {
        get { return Session.Menu; }
    }

    private static DataPass Data
    {
        get { return MonoSingleton<DataPass>.Instance; }
    }

    private static TipsUIView Tips
    {
        get { return MonoSingleton<TipsUILogic>.Instance.view; }
    }

    private static AudioSource MenuMusic
    {
        get { return MonoSingleton<SoundManagerMenu>.Instance.menuBgm; }
    }

    private static string Tip()
    {
        // Gives null while the tips group is hidden, so a fact can tell "no tip shown" apart from
        // any text; the level-page fact uses this to see each tip go away.
        return Tips.TipsGroupRoot.gameObject.activeSelf ? Tips.TipsGroupRoot.transform.Find("Text").GetComponent<Text>().text : null;
    }

    private static Sprite PlaySprite()
    {
        return Menu.playButton.GetComponent<Image>().sprite;
    }

    /// <summary>
    /// Returns the index of the active child, or -1 when none is active. The assert inside fails as
    /// soon as a second active child turns up, so this also checks that at most one is shown.
    /// </summary>
    private static int ShownChild(Transform group)
    {
        int shown = -1;
        for (int i = 0; i < group.childCount; i++)
        {
            if (group.GetChild(i).gameObject.activeSelf)
            {
                Assert.Equal(-1, shown);
                shown = i;
            }
        }
        return shown;
    }

    /// <summary>
    /// A null lockText means the role is owned: the unlock info is hidden and the play button shows
    /// playImg. Otherwise the unlock info is shown, the button shows buyImg, and selectText must
    /// equal lockText.
    /// </summary>
    private static void AssertRole(int job, string lockText)
    {
        Assert.Equal(job, ShownChild(Menu.roleGroup));
        Assert.Equal(lockText != null, Menu.UnlockInfo.gameObject.activeSelf);
        Assert.Same(lockText != null ? Menu.buyImg : Menu.playImg, PlaySprite());
        if (lockText != null)
        {
            Assert.Equal(lockText, Menu.selectText.text);
        }
    }

    /// <summary>
    /// Host.Reset comes first so the pref is written into a fresh host. keepPrefs: true then stops
    /// the start from dropping the value just set.
    /// </summary>
    private static void StartWithPrefs(string key, int value)
    {
        Host.Reset();
        PlayerPrefs.SetInt(key, value);
        Session.StartMenu(keepPrefs: true);
    }

    [Fact]
    public void LoadingBarFillsThenMenuShowsFreeRoleCoinsLevelMusicAndIconAd()
    {
        Session.Boot();
        // The first wait allows at most 1 second for the loading page to appear. 0.6 seconds later
        // the bar must be part filled (strictly between 0.01 and 0.99) with the page still up, so
        // the fill is gradual rather than instant.
        Session.Until(() => Menu.loadPage.gameObject.activeSelf, 1f);
        Host.Run(0.6f);
        Assert.InRange(Menu.loadProgressSlider.fillAmount, 0.01f, 0.99f);
        Assert.True(Menu.loadPage.gameObject.activeSelf);

        // Once the page hides, within 5 seconds, the bar must be full. A fresh start then shows
        // the free role 0, 1000 coins, the first level image with an empty level bar, the menu
        // music and the icon ad.
        Session.Until(() => !Menu.loadPage.gameObject.activeSelf, 5f);
        Assert.True(Menu.loadProgressSlider.fillAmount >= 1f);
        AssertRole(0, null);
        Assert.Equal("1000", Menu.moneyText.text);
        Assert.Same(Menu.levelImageList[0], Menu.levelButtonImage.sprite);
        Assert.Equal(0f, Menu.levelSlider.fillAmount);
        Assert.True(MenuMusic.isPlaying);
        Assert.True(MonoSingleton<NewSDKManager>.Instance.sdkRoot.iconAdShown);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ArrowsWrapAcrossRolesAndLockedRolesShowTheirPrice()
    {
        Session.StartMenu();
        // locks[i] is the text expected for role i; role 0 is free, so its entry is null.
        string[] locks = { null, "500金币解锁", "2000金币解锁", "观看5次视频解锁" };
        // Starting on role 0, four right clicks give i % 4 = 1, 2, 3, 0, so the fourth click wraps
        // from the last role back to the first.
        for (int i = 1; i <= 4; i++)
        {
            Menu.rightButton.onClick.Invoke();
            AssertRole(i % 4, locks[i % 4]);
        }
        // One left click from role 0 wraps to role 3, and the next three step down to 2, 1 and 0.
        for (int i = 3; i >= 0; i--)
        {
            Menu.leftButton.onClick.Invoke();
            AssertRole(i, locks[i]);
        }
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BuyingACoinRoleTakesThePriceUnlocksItForGoodAndTooFewCoinsChangeNothing()
    {
        Session.StartMenu();
        Menu.rightButton.onClick.Invoke();
        // Play on the locked coin role buys it: 1000 - 500 leaves 500 coins. Role 1 becomes owned,
        // and the unlock tip shows role 1's slot until ok closes it.
        Menu.playButton.onClick.Invoke();
        Assert.Equal("500", Menu.moneyText.text);
        AssertRole(1, null);
        Assert.True(Tips.unlockPlayerTipRoot.gameObject.activeSelf);
        Assert.Equal(1, ShownChild(Tips.rolePositionRoot));
        Tips.okBtn.onClick.Invoke();
        Assert.False(Tips.unlockPlayerTipRoot.gameObject.activeSelf);

        Menu.rightButton.onClick.Invoke();
        // Role 2 costs 2000, more than the 500 left. The only change is the not-enough-coins tip:
        // the coins, the lock text and the hidden unlock tip all stay as they were.
        Menu.playButton.onClick.Invoke();
        Assert.Equal("金币不足", Tip());
        Assert.Equal("500", Menu.moneyText.text);
        AssertRole(2, "2000金币解锁");
        Assert.False(Tips.unlockPlayerTipRoot.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);

        // After a restart that keeps prefs, the 500 coins and the owned role 1 are still there,
        // and role 2 is still locked.
        Session.StartMenu(keepPrefs: true);
        Assert.Equal("500", Menu.moneyText.text);
        Menu.rightButton.onClick.Invoke();
        AssertRole(1, null);
        Menu.rightButton.onClick.Invoke();
        AssertRole(2, "2000金币解锁");
    }

    [Fact]
    public void VideoRoleOpensTryPageWithComingSoonAndCloseHidesIt()
    {
        Session.StartMenu();
        // Left from role 0 wraps to the video role 3. Play opens the try page on role 3's slot
        // instead of buying.
        Menu.leftButton.onClick.Invoke();
        Menu.playButton.onClick.Invoke();
        Assert.True(Menu.tryPage.gameObject.activeSelf);
        Assert.Equal(3, ShownChild(Menu.rolePosition_try));
        // The try button only shows the coming-soon tip. After closing, the coins, role 3's lock
        // and the hidden unlock tip are unchanged.
        Menu.tryBtn.onClick.Invoke();
        Assert.Equal("即将开放", Tip());
        Menu.closeBtn_try.onClick.Invoke();
        Assert.False(Menu.tryPage.gameObject.activeSelf);
        Assert.Equal("1000", Menu.moneyText.text);
        AssertRole(3, "观看5次视频解锁");
        Assert.False(Tips.unlockPlayerTipRoot.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SettingsSwitchSoundAndShakeOffRenameAndKeepThemAfterRestart()
    {
        Session.StartMenu();
        Menu.settingButton.onClick.Invoke();
        Assert.True(Menu.settingPage.gameObject.activeSelf);
        // The name field opens showing the default name "Player".
        Assert.Equal("Player", Menu.nameInputField.text);
        // Turning sound off stops the menu music at once. Both switches then show
        // switchImageList[0], the image of a switch that is off.
        Menu.audioSwitch.onClick.Invoke();
        Assert.False(MenuMusic.isPlaying);
        Menu.shakeSwitch.onClick.Invoke();
        Assert.Same(Menu.switchImageList[0], Menu.audioSwitch.GetComponent<Image>().sprite);
        Assert.Same(Menu.switchImageList[0], Menu.shakeSwitch.GetComponent<Image>().sprite);
        // The new name is only typed into the field. The restart below finds it in DataPass, so
        // the page keeps it without any separate save button.
        Menu.nameInputField.text = "Tester";
        Menu.closeBtn_set.onClick.Invoke();
        Assert.False(Menu.settingPage.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);

        // Sound off, shake off and the new name all survive the restart, and the settings page
        // shows them again when reopened.
        Session.StartMenu(keepPrefs: true);
        Assert.False(MenuMusic.isPlaying);
        Assert.False(Data.audioSwitch);
        Assert.False(Data.shakeSwitch);
        Assert.Equal("Tester", Data.playerName);
        Menu.settingButton.onClick.Invoke();
        Assert.Equal("Tester", Menu.nameInputField.text);
        Assert.Same(Menu.switchImageList[0], Menu.audioSwitch.GetComponent<Image>().sprite);
        Assert.Same(Menu.switchImageList[0], Menu.shakeSwitch.GetComponent<Image>().sprite);
    }

    [Fact]
    public void ReopenedSettingsToggleOncePerClickAndClicksAreSilentWithSoundOff()
    {
        Session.StartMenu();
        AudioSource click = MonoSingleton<SoundManagerMenu>.Instance.button;
        // The page is opened, closed and opened again before any toggle. If a listener were added
        // on each opening, one click would flip the switch twice and leave it on.
        Menu.settingButton.onClick.Invoke();
        Menu.closeBtn_set.onClick.Invoke();
        Menu.settingButton.onClick.Invoke();
        Menu.audioSwitch.onClick.Invoke();
        Assert.False(Data.audioSwitch);
        Assert.False(MenuMusic.isPlaying);

        // Running 2 seconds gives any earlier click sound time to end, so the next check sees only
        // what the shake click does: with sound off it plays nothing.
        Host.Run(2f);
        Assert.False(click.isPlaying);
        Menu.shakeSwitch.onClick.Invoke();
        Assert.False(click.isPlaying);

        // Sound back on restarts the menu music, and the next click plays the button sound.
        Menu.audioSwitch.onClick.Invoke();
        Assert.True(Data.audioSwitch);
        Assert.True(MenuMusic.isPlaying);
        Menu.shakeSwitch.onClick.Invoke();
        Assert.True(click.isPlaying);
        Assert.True(Data.shakeSwitch);
    }

    [Fact]
    public void LevelPageArrowsWrapAndComingSoonButtonsShowTips()
    {
        Session.StartMenu();
        // The page is opened by calling OpenLevelPage directly and starts on level 0. One left
        // click wraps to the last level, 4, together with its title and skill text.
        MonoSingleton<MenuUILogic>.Instance.OpenLevelPage();
        Assert.True(Menu.levelPageRoot.gameObject.activeSelf);
        Assert.Same(Menu.levelImageList[0], Menu.levelIcon.sprite);
        Menu.leftButton_levelPage.onClick.Invoke();
        Assert.Same(Menu.levelImageList[4], Menu.levelIcon.sprite);
        Assert.Same(Menu.levelTitleImageList[4], Menu.levelTitle.sprite);
        Assert.Equal("解锁技能: 技能4", Menu.desText.text);
        Menu.rightButton_levelPage.onClick.Invoke();
        Assert.Same(Menu.levelImageList[0], Menu.levelIcon.sprite);
        // Five levels, indices 0 to 4, so five right clicks from level 0 show i % 5 = 1, 2, 3, 4,
        // 0.
        for (int i = 1; i <= 5; i++)
        {
            Menu.rightButton_levelPage.onClick.Invoke();
            Assert.Same(Menu.levelImageList[i % 5], Menu.levelIcon.sprite);
        }
        Menu.closeBtn_levelPage.onClick.Invoke();
        Assert.False(Menu.levelPageRoot.gameObject.activeSelf);

        Menu.levelButton.onClick.Invoke();
        Assert.Equal("段位功能即将开放", Tip());
        foreach (Button fight in new[] { Menu.fightBtn1, Menu.fightBtn2, Menu.fightBtn3 })
        {
            // The 3-second run must leave no tip shown, so each fight button's tip is checked
            // starting from a hidden tips group, not from the previous tip's text.
            Host.Run(3f);
            Assert.Null(Tip());
            fight.onClick.Invoke();
            Assert.Equal("新玩法即将开放", Tip());
        }
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SavedPointsSetTheLevelBarAndTheTopLevelStaysInRange()
    {
        // 250 saved points show level image 1 with the level bar three quarters full.
        StartWithPrefs("point", 250);
        Assert.Same(Menu.levelImageList[1], Menu.levelButtonImage.sprite);
        Assert.Equal(0.75f, Menu.levelSlider.fillAmount, 3);

        StartWithPrefs("point", 100000);
        Assert.Same(Menu.levelImageList[4], Menu.levelButtonImage.sprite);
        Assert.InRange(Menu.levelSlider.fillAmount, 0f, 1f);
        MonoSingleton<MenuUILogic>.Instance.OpenLevelPage();
        Assert.Same(Menu.levelImageList[4], Menu.levelIcon.sprite);
        Menu.rightButton_levelPage.onClick.Invoke();
        Assert.Same(Menu.levelImageList[0], Menu.levelIcon.sprite);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void VideoButtonSetsFirstLengthFiveAndShowsTip()
    {
        Session.StartMenu();
        // The first length starts at 3. The video button sets it to 5 within the same call and
        // shows the matching tip.
        Assert.Equal(3, Data.firstLenth);
        Menu.videoButton.onClick.Invoke();
        Assert.Equal(5, Data.firstLenth);
        Assert.Equal("初始身高已变为5cm", Tip());
        Assert.Empty(Host.Exceptions);
    }
}
