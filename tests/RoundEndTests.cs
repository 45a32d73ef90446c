/*
 * Plays rounds through the game's singletons and UI views to check how a round ends: death with
 * the reborn page or straight to the over page, rank points and level-up, the timer running out,
 * winning, the end page's coin rewards and the way back to the menu. Helpers stage combat by
 * moving attacker and victim to fixed spots, triggering one throw and stepping the host until a
 * slice is lost and the axe is home. Each test starts the menu, plays, drives the round, reads
 * sprites, texts, PlayerPrefs and GameData, and ends by requiring that the host logged no
 * exceptions.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundEndTests
{
    /// <summary>
    /// Centre of the area where Cut stages each throw; RunClockTo parks the player at its negation,
    /// away from that area, while the clock runs.
    /// </summary>
    private static readonly Vector3 Arena = new Vector3(3000f, 5.4f, 3000f);

    private static GameOverUIView Over
    {
        get { return MonoSingleton<GameOverUILogic>.Instance.view; }
    }

    private static EndUIView End
    {
        get { return MonoSingleton<EndUILogic>.Instance.view; }
    }

    private static PageManager Pages
    {
        get { return MonoSingleton<PageManager>.Instance; }
    }

    private static GameData Data
    {
        get { return MonoSingleton<GameData>.Instance; }
    }

    private static Transform Self
    {
        // Looked up by name on each read, because reborn and a new round put a different
        // PlayerRoot object in the scene.
        get { return GameObject.Find("PlayerRoot").transform; }
    }

    /// <summary>
    /// Returns the first AI group child that is neither the player nor dead; with idle true it also
    /// skips a rival whose axe is flying or shown. Returns null when none qualifies. Move runs
    /// before the name check, so every child, the player included, needs a PlayerMesh with a
    /// PlayerMove.
    /// </summary>
    private static Transform Rival(bool idle)
    {
        foreach (Transform player in MonoSingleton<AIPlayerManager>.Instance.aiPlayerGroup)
        {
            bool busy = Move(player).isAxeFly || Move(player).weapon.gameObject.activeSelf;
            if (player.name != "PlayerRoot" && !player.GetComponent<PlayerTrigger>().isCurrentPlayerDead && !(idle && busy))
            {
                return player;
            }
        }
        return null;
    }

    private static Transform Thrower()
    {
        // Gives rivals up to three seconds to finish a throw in progress before one is picked.
        Session.Until(() => Rival(true) != null, 3f);
        return Rival(true);
    }

    private static PlayerMove Move(Transform player)
    {
        return player.Find("PlayerMesh").GetComponent<PlayerMove>();
    }

    /// <summary>
    /// Stages one throw: the victim stands 30 units along +x from Arena and the attacker 30 along
    /// -x, 60 apart. The player throws through Fire, an AI through its Attack coroutine aimed at
    /// the victim.
    /// </summary>
    private static void Cut(Transform attacker, Transform victim)
    {
        PlayerAni ani = victim.GetComponent<PlayerAni>();
        PlayerMove move = Move(attacker);
        int before = ani.bodyClipCount_Current;
        victim.position = Arena + new Vector3(30f, 0f, 0f);
        attacker.position = Arena - new Vector3(30f, 0f, 0f);
        victim.Find("PlayerMesh").localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
        AiPlayerController ai = attacker.GetComponent<AiPlayerController>();
        if (ai == null)
        {
            move.Fire();
        }
        else
        {
            ai.StartCoroutine(ai.Attack(victim.position));
        }
        // For up to 50 frames, until the weapon shows, the attacker's mesh is held at yaw 90 so
        // the throw leaves toward +x, where the victim stands.
        for (int i = 0; i < 50 && !move.weapon.gameObject.activeSelf; i++)
        {
            move.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
            Host.Step();
        }
        Host.RunUntil(() => ani.bodyClipCount_Current < before, 0.5f);
        // Moving the victim 200 along z takes it off the throw line, so the rest of this throw can
        // no longer reach it.
        victim.position += new Vector3(0f, 0f, 200f);
        // Waiting until the axe is neither flying nor shown leaves the attacker ready for the next
        // Cut.
        Host.RunUntil(() => !move.isAxeFly && !move.weapon.gameObject.activeSelf, 2f);
    }

    /// <summary>
    /// Repeats Cut at most 12 times, stopping once the victim is dead, and fails if it is still
    /// alive.
    /// </summary>
    private static void Kill(Transform attacker, Transform victim)
    {
        PlayerTrigger trigger = victim.GetComponent<PlayerTrigger>();
        for (int i = 0; i < 12 && !trigger.isCurrentPlayerDead; i++)
        {
            Cut(attacker, victim);
        }
        Assert.True(trigger.isCurrentPlayerDead);
    }

    private static void Die()
    {
        // An idle rival kills the player; then whichever of the reborn or over page the game opens
        // is awaited.
        Kill(Thrower(), Self);
        Session.Until(() => Over.rebornPage.gameObject.activeSelf || Over.overPage.gameObject.activeSelf, 4f);
    }

    /// <summary>
    /// Kills living rivals one at a time, asking Rival(false) again after each kill, until none is
    /// left. With exactly two players alive it first waits until the AI group has two children, so
    /// the last kill happens after the dead rivals have left the group.
    /// </summary>
    private static void WinRound()
    {
        Transform group = MonoSingleton<AIPlayerManager>.Instance.aiPlayerGroup;
        for (Transform rival = Rival(false); rival != null; rival = Rival(false))
        {
            if (Data.currentPlayerDic.Count(p => p.Value.isAlive) == 2)
            {
                Session.Until(() => group.childCount == 2, 6f);
            }
            Kill(Self, rival);
        }
        Session.Until(() => Pages.endPage.gameObject.activeSelf, 15f);
    }

    /// <summary>
    /// Parks the player at -Arena and waits up to 70 seconds until the round counter is at or below
    /// secondsLeft.
    /// </summary>
    private static void RunClockTo(int secondsLeft)
    {
        Self.position = -Arena;
        Session.Until(() => Data.timePerCounr_current <= secondsLeft, 70f);
    }

    /// <summary>
    /// Reads a NumItem by appending, for each active digit child in order, its sprite's index in
    /// styleList_1; sprites at indices 2 and 0 read as "20". A sprite missing from the list adds
    /// "-1".
    /// </summary>
    private static string Shown(Transform numItem)
    {
        NumItem item = numItem.GetComponent<NumItem>();
        string digits = string.Empty;
        foreach (Transform digit in numItem)
        {
            if (digit.gameObject.activeSelf)
            {
                digits += item.styleList_1.IndexOf(digit.GetComponent<Image>().sprite);
            }
        }
        return digits;
    }

    private static string Coins(Transform addItem)
    {
        return addItem.Find("moneyNum").GetComponent<Text>().text;
    }

    /// <summary>
    /// The player's own row is the first active row whose bg_liang child is active; null if none is
    /// marked.
    /// </summary>
    private static string OwnRankingLength()
    {
        foreach (Transform row in MonoSingleton<GameUILogic>.Instance.view.rankingGroup)
        {
            if (row.gameObject.activeSelf && row.Find("bg_liang").gameObject.activeSelf)
            {
                return row.Find("length").GetComponent<Text>().text;
            }
        }
        return null;
    }

    private static void Collect(Button button)
    {
        // Waits for the button to be active in the hierarchy, then invokes its click handlers
        // directly.
        Session.Until(() => button.gameObject.activeInHierarchy, 4f);
        button.onClick.Invoke();
    }

    [Fact]
    public void DeathWithTimeLeftCountsDownFromNineAndRebornStartsANewPlayer()
    {
        Session.StartMenu();
        Session.Play();
        Transform first = Self;

        Die();

        // Death with more than 15 seconds left offers reborn; the fifteen-second test checks the
        // other side of this boundary.
        Assert.True(Over.rebornPage.gameObject.activeSelf);
        Assert.False(Over.overPage.gameObject.activeSelf);
        Assert.True(Data.timePerCounr_current > 15);
        // The reborn countdown starts on the sprite for 9 and shows 8 one second later.
        Assert.Same(Over.numberImageList[9], Over.timerImage.sprite);
        Host.Run(1f);
        Assert.Same(Over.numberImageList[8], Over.timerImage.sprite);
        // A dead player's ranking row shows this fixed label instead of a length.
        Assert.Equal("死亡", OwnRankingLength());

        Over.rebornBtn.onClick.Invoke();
        Host.Step();

        Assert.False(Over.rebornPage.gameObject.activeSelf);
        // Reborn spawns a new, living PlayerRoot at DataPass.firstLenth, and the ranking shows
        // that number plus "cm".
        Assert.NotSame(first, Self);
        Assert.False(Self.GetComponent<PlayerTrigger>().isCurrentPlayerDead);
        Assert.Equal(MonoSingleton<DataPass>.Instance.firstLenth, Self.GetComponent<PlayerAni>().bodyClipCount_Current);
        Assert.Equal(MonoSingleton<DataPass>.Instance.firstLenth + "cm", OwnRankingLength());
        // The round clock keeps running after reborn: two seconds later it is two lower.
        int left = Data.timePerCounr_current;
        Host.Run(2f);
        Assert.Equal(left - 2, Data.timePerCounr_current);
        Assert.False(Over.overPage.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CancelOrTheCountdownReachingZeroOpensTheOverPage()
    {
        Session.StartMenu();
        Session.Play();
        Die();
        // Nine seconds after death the countdown reads 0 with the reborn page still open; the over
        // page replaces it within 1.5 seconds more.
        Host.Run(9f);
        Assert.Same(Over.numberImageList[0], Over.timerImage.sprite);
        Assert.True(Over.rebornPage.gameObject.activeSelf);
        Session.Until(() => Over.overPage.gameObject.activeSelf, 1.5f);
        Assert.False(Over.rebornPage.gameObject.activeSelf);

        Session.StartMenu();
        Session.Play();
        Die();
        // Cancel closes the reborn page and opens the over page at once, with title sprite 0.
        Over.cancelBtn_reborn.onClick.Invoke();
        Assert.False(Over.rebornPage.gameObject.activeSelf);
        Assert.True(Over.overPage.gameObject.activeSelf);
        Assert.Same(Over.gameOverTypeImageList[0], Over.titleImage.sprite);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DeathWithFifteenSecondsLeftGoesStraightToTheOverPage()
    {
        Session.StartMenu();
        Session.Play();
        // Cuts the player down to one slice while time remains, so one more cut kills.
        RunClockTo(21);
        while (Self.GetComponent<PlayerAni>().activeBodyClipList.Count > 1)
        {
            Cut(Thrower(), Self);
        }
        // Lets the counter reach 18, plus half a second, so the death is checked with 15 left.
        RunClockTo(18);
        Host.Run(0.5f);

        Cut(Thrower(), Self);
        Session.Until(() => Over.rebornPage.gameObject.activeSelf || Over.overPage.gameObject.activeSelf, 4f);

        // At exactly 15 seconds left death skips reborn and opens the over page.
        Assert.Equal(15, Data.timePerCounr_current);
        Assert.True(Over.overPage.gameObject.activeSelf);
        Assert.False(Over.rebornPage.gameObject.activeSelf);
        Assert.Same(Over.gameOverTypeImageList[0], Over.titleImage.sprite);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void OverPageAddsTheRankPointsFillsTheBarAndOpensTheEndPage()
    {
        Session.StartMenu();
        Session.Play();
        Die();
        Over.cancelBtn_reborn.onClick.Invoke();

        // Rank points are (9 - rank) * 10: rank 6 earns 30, rank 1 earns 80. They are saved as
        // soon as the over page opens.
        int points = (9 - Data.currentPlayerRank) * 10;
        Assert.Equal(points, PlayerPrefs.GetInt("point"));
        // From level 0 the bar starts empty and fills to points / 100, so 30 points reach 0.30,
        // allowing 0.01 over.
        Assert.Equal(0f, Over.slider.fillAmount);
        Assert.Same(Over.levelIconList[0], Over.icon_pointPage.sprite);
        Session.Until(() => Pages.endPage.gameObject.activeSelf, 8f);
        Assert.InRange(Over.slider.fillAmount, points / 100f, points / 100f + 0.01f);
        Assert.False(Over.levelUpPage.gameObject.activeSelf);
        Assert.False(Over.overPage.gameObject.activeInHierarchy);
        // The saved total is unchanged once the end page opens, so the points are added only once.
        Assert.Equal(points, PlayerPrefs.GetInt("point"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PassingTheThresholdOpensTheLevelUpPageUntilClosedAndTheTopLevelNeverLevelsUp()
    {
        Host.Reset();
        MonoSingleton<PlayerDataSave>.Instance.AddPoint(990);
        Session.StartMenu(keepPrefs: true);
        // 990 saved points make the menu report level 3; every rank from 1 to 8 adds at least 10,
        // so the level-up page opens with a full bar, icon 4 and text image 3.
        Assert.Equal(3, MonoSingleton<DataPass>.Instance.currentLevel);
        Session.Play();
        Die();
        Over.cancelBtn_reborn.onClick.Invoke();
        Session.Until(() => Over.levelUpPage.gameObject.activeInHierarchy, 6f);
        Assert.Equal(990 + (9 - Data.currentPlayerRank) * 10, PlayerPrefs.GetInt("point"));
        Assert.InRange(Over.slider.fillAmount, 1f, 1.01f);
        Assert.Same(Over.levelIconList[4], Over.icon_levelUpPage.sprite);
        Assert.Same(Over.levelUpImageList[3], Over.levelUpTextImage.sprite);
        // The level-up page holds the end page back, even after four seconds, until its close
        // button is pressed.
        Host.Run(4f);
        Assert.False(Pages.endPage.gameObject.activeSelf);
        Over.closeBtn_overPage.onClick.Invoke();
        Assert.True(Pages.endPage.gameObject.activeSelf);

        // AddPoint returns the new saved total, which the menu reports as level 4; there the point
        // page already shows icon 4 and no level-up page opens.
        int points = MonoSingleton<PlayerDataSave>.Instance.AddPoint(490);
        Session.StartMenu(keepPrefs: true);
        Assert.Equal(4, MonoSingleton<DataPass>.Instance.currentLevel);
        Session.Play();
        Die();
        Over.cancelBtn_reborn.onClick.Invoke();
        Assert.Same(Over.levelIconList[4], Over.icon_pointPage.sprite);
        Session.Until(() => Pages.endPage.gameObject.activeSelf, 6f);
        Assert.False(Over.levelUpPage.gameObject.activeSelf);
        Assert.Equal(points + (9 - Data.currentPlayerRank) * 10, PlayerPrefs.GetInt("point"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TimerReachingZeroOpensTheOverPageAsTimeOverWithYourOwnKills()
    {
        Session.StartMenu();
        Session.Play();
        // One kill first, so the end page's kill count is the player's own.
        Kill(Self, Rival(false));

        // When the clock runs out, the HUD timer reads "0", the over page uses title sprite 2, and
        // the end page shows its banner text and "1 kill".
        RunClockTo(0);
        Session.Until(() => Over.overPage.gameObject.activeSelf, 1.5f);

        Assert.Equal("0", Shown(MonoSingleton<GameUILogic>.Instance.view.timerNumItem));
        Assert.Same(Over.gameOverTypeImageList[2], Over.titleImage.sprite);
        Session.Until(() => Pages.endPage.gameObject.activeSelf, 8f);
        Assert.Equal("时间结束", End.bannerInfoText.text);
        Assert.Equal("1 kill", End.killText.text);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void KillingAllSevenRivalsWinsTheRound()
    {
        Session.StartMenu();
        Session.Menu.videoButton.onClick.Invoke();
        Session.Play();

        WinRound();

        // A win uses title sprite 1, the first-place rank sprite and banner, seven kills and (9 -
        // 1) * 10 = 80 points.
        Assert.Same(Over.gameOverTypeImageList[1], Over.titleImage.sprite);
        Assert.Equal("恭喜你获得第1名", End.bannerInfoText.text);
        Assert.Same(End.rankImageList[1], End.rankImage.sprite);
        Assert.Equal("7 kill", End.killText.text);
        Assert.Equal(80, PlayerPrefs.GetInt("point"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EndPageShowsTheRoundPaysTheSingleRewardAndLeadsToAnotherRound()
    {
        Session.StartMenu();
        Session.Play();
        Kill(Self, Rival(false));
        Die();
        Over.cancelBtn_reborn.onClick.Invoke();
        Session.Until(() => Pages.endPage.gameObject.activeSelf, 8f);

        // Dead at the end, so the length line shows the death label and pays 0; one kill pays 20,
        // making the single reward 20 and the triple 60.
        Assert.Same(End.rankImageList[Data.currentPlayerRank], End.rankImage.sprite);
        Assert.Equal("1 kill", End.killText.text);
        Assert.Equal("死亡", End.lengthText.text);
        Assert.Equal("+ 0", Coins(End.addItem_1));
        Assert.Equal("+ 20", Coins(End.addItem_2));
        Assert.Equal("20", Shown(End.numItem_single));
        Assert.Equal("60", Shown(End.numItem_triple));
        // The player's model is moved under EndPageRolePosition as its first child at the local
        // origin.
        Transform stand = GameObject.Find("EndPageRolePosition").transform;
        Assert.Equal("PlayerRoot", stand.GetChild(0).name);
        Assert.Equal(Vector3.zero, stand.GetChild(0).localPosition);

        // Collecting adds 20 to the starting 1000 at once with a "+20" tip; the mask then leads to
        // the menu, which empties the stand and leaves 1020 in PlayerPrefs.
        Collect(End.singleButton);
        TipsUIView tips = MonoSingleton<TipsUILogic>.Instance.view;
        Assert.Equal(1020, MonoSingleton<DataPass>.Instance.money);
        Assert.Equal("+20", tips.MoneyTipRoot.transform.Find("Text").GetComponent<Text>().text);
        Session.Until(() => tips.maskRoot.gameObject.activeSelf, 3f);
        Session.Until(() => Pages.menuPage.gameObject.activeSelf, 2f);
        Assert.False(Pages.endPage.gameObject.activeSelf);
        Assert.Equal(0, stand.childCount);
        Assert.Equal(1020, PlayerPrefs.GetInt("money"));

        // A new round again has eight players and a living player, and the clock restarts at 65.
        Session.Play();
        Assert.Equal(8, Data.currentPlayerDic.Count);
        Assert.False(Self.GetComponent<PlayerTrigger>().isCurrentPlayerDead);
        Host.Run(1f);
        Assert.Equal(64, Data.timePerCounr_current);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TripleRewardPaysThreeTimesTheHeightAndKillCoins()
    {
        Session.StartMenu();
        Session.Menu.videoButton.onClick.Invoke();
        Session.Play();
        WinRound();
        // The winner's final length is read from the model on the end stand.
        int length = GameObject.Find("EndPageRolePosition").transform.GetChild(0).GetComponent<PlayerAni>().bodyClipCount_Current;
        Assert.True(length > 0);
        // Coins are 10 per length unit plus 20 per kill: length 5 gives 50 + 140 = 190, so the
        // triple pays 570 and money becomes 1570.
        int total = 10 * length + 20 * 7;

        // The end page puts a space before "cm", unlike the ranking.
        Assert.Equal(length + " cm", End.lengthText.text);
        Assert.Equal("+ " + 10 * length, Coins(End.addItem_1));
        Assert.Equal("+ 140", Coins(End.addItem_2));
        Assert.Equal(total.ToString(), Shown(End.numItem_single));
        Assert.Equal((3 * total).ToString(), Shown(End.numItem_triple));
        Collect(End.tripleButton);
        Assert.Equal(1000 + 3 * total, MonoSingleton<DataPass>.Instance.money);
        Session.Until(() => Pages.menuPage.gameObject.activeSelf, 5f);
        Assert.Equal(1000 + 3 * total, PlayerPrefs.GetInt("money"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ExitButtonLoadsSceneZeroAndTheMenuComesBack()
    {
        Session.StartMenu();
        Session.Play();

        // The exit button removes PlayerRoot within one step, shows and then hides the load page,
        // and returns to a menu that can start an eight-player round.
        MonoSingleton<GameUILogic>.Instance.view.reLoadBtn.onClick.Invoke();
        Host.Step();

        Assert.Null(GameObject.Find("PlayerRoot"));
        Session.Until(() => Session.Menu.loadPage.gameObject.activeInHierarchy, 2f);
        Session.Until(() => !Session.Menu.loadPage.gameObject.activeSelf, 10f);
        Assert.True(Pages.menuPage.gameObject.activeInHierarchy);
        Assert.False(Pages.endPage.gameObject.activeSelf);
        Session.Play();
        Assert.Equal(8, Data.currentPlayerDic.Count);
        Assert.Empty(Host.Exceptions);
    }
}
