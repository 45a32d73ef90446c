/*
 * Drives single rounds through the game's singletons to check play itself: round start, the
 * joystick and throwing, cutting slices off rivals, where slices fly and land, kills and the kill
 * banner queue, picking slices up, AI attacks, map objects hit by the axe, and the sound switch.
 * Arena trims the round to a few rivals and parks them away from the player. ThrowAt and Cut hold
 * chosen rivals 40 units in front of the player until the axe leaves, so each throw hits the
 * intended target. Later steps wait on game state through Session and Host with time limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    private static Transform Self
    {
        get { return GameObject.Find("PlayerRoot").transform; }
    }

    private static GameData Data
    {
        get { return MonoSingleton<GameData>.Instance; }
    }

    private static GameUIView View
    {
        get { return MonoSingleton<GameUILogic>.Instance.view; }
    }

    [Fact]
    public void PlayOpensTheRoundWithYouSevenNamedRivalsTheRankingAndTheTimer()
    {
        Session.StartMenu();
        Session.Menu.rightButton.onClick.Invoke();
        Session.Menu.playButton.onClick.Invoke();
        Session.Menu.playButton.onClick.Invoke();
        CanvasGroup mask = MonoSingleton<TipsUILogic>.Instance.view.maskRoot;
        // The tips mask covers the start, fully opaque, until the player exists and the menu is
        // hidden.
        Assert.True(mask.gameObject.activeSelf);
        Session.Until(() => GameObject.Find("PlayerRoot") != null, 2f);
        Assert.Equal(1f, mask.alpha);
        Assert.False(Session.Menu.gameObject.activeInHierarchy);

        PlayerAni you = Self.GetComponent<PlayerAni>();
        Assert.Equal("HuangguaSlice", you.testBodyClip.name);
        Assert.Equal("Player", you.playerName.text);
        // The player starts with three slices and one hp icon per slice.
        Assert.Equal(3, you.bodyClipCount_Current);
        Assert.Equal(3, Active(View.hpGroup).Count);
        // Each of the seven AI gets a distinct name; name and colour come from AiPlayerNameConfig
        // by playerID, the colour through the config's job number.
        List<PlayerAni> ais = Ais().Select(t => t.GetComponent<PlayerAni>()).ToList();
        Assert.Equal(7, ais.Select(a => a.playerName.text).Distinct().Count());
        foreach (PlayerAni ai in ais)
        {
            AiPlayerNameConfig config = AiPlayerNameConfig.AllConfig[ai.playerID];
            Assert.Equal(config.name, ai.playerName.text);
            Assert.Equal(UIUtil.GetTextColor((Job)int.Parse(config.job)), ai.playerName.color);
        }
        // Eight ranking rows, one per player, with only the player's own row marked by bg_liang.
        List<Transform> rows = Active(View.rankingGroup);
        Assert.Equal(8, rows.Count);
        Transform mine = Assert.Single(rows, r => r.Find("bg_liang").gameObject.activeSelf);
        Assert.Equal("Player", mine.Find("name").GetComponent<Text>().text);

        NumItem timer = View.timerNumItem.GetComponent<NumItem>();
        // The timer sprites index styleList_1 by digit: 65 puts sprite 6 in the first digit, and
        // at 64 the second digit uses sprite 4.
        Assert.Equal(65, Data.timePerCounr_current);
        Assert.Same(timer.styleList_1[6], timer.transform.GetChild(0).GetComponent<Image>().sprite);
        Session.Until(() => !mask.gameObject.activeSelf, 1f);
        Session.Until(() => View.gameStartImage.gameObject.activeSelf, 1f);
        Session.Until(() => Data.timePerCounr_current == 64, 1.5f);
        Assert.Same(timer.styleList_1[4], timer.transform.GetChild(1).GetComponent<Image>().sprite);
        Session.Until(() => !View.gameStartImage.gameObject.activeSelf, 2f);
        // Once the start image goes, figer rests on the last path point, the guide group is
        // transparent, and game music has replaced menu music.
        Assert.Equal(View.pathGroup.GetChild(View.pathGroup.childCount - 1).position, View.figer.position);
        Assert.Equal(0f, View.guideGroup.GetComponent<CanvasGroup>().alpha);
        Assert.True(MonoSingleton<SoundManager>.Instance.Bgm.isPlaying);
        Assert.False(MonoSingleton<SoundManagerMenu>.Instance.menuBgm.isPlaying);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheJoystickTurnsAndWalksYouAndReleasingThrowsOneAxeOutAndBack()
    {
        Session.StartMenu();
        Session.Play();
        // Arena(0) removes every rival, so nothing is in the throw's way.
        Arena(0);
        ControllerEvent controller = MonoSingleton<ControllerEvent>.Instance;
        ScrollCircle stick = controller.joyBG.GetComponent<ScrollCircle>();
        RectTransform joy = (RectTransform)controller.joy.transform;
        PlayerMove move = Move(Self);
        Vector3 start = Self.position;

        controller.OnPointerDown(Pointer(Vector2.zero));
        // Drag deltas add up: (30, 40) puts the knob there, then adding (600, -40) gives (630, 0),
        // which is clamped to radius 155 on the x axis.
        stick.OnDrag(Pointer(new Vector2(30f, 40f)));
        Assert.Equal(new Vector2(30f, 40f), joy.anchoredPosition);
        stick.OnDrag(Pointer(new Vector2(600f, -40f)));
        Assert.Equal(155f, joy.anchoredPosition.magnitude, 2);
        Assert.Equal(0f, joy.anchoredPosition.y, 2);
        // Half a second at full right turns the mesh to yaw 90 and walks the player 20 to 33 units
        // along +x.
        Host.Run(0.5f);
        Assert.Equal(90f, move.transform.eulerAngles.y, 0);
        Assert.True(move.animator.GetBool("Walk"));
        Assert.InRange(Self.position.x - start.x, 20f, 33f);
        Assert.InRange(Self.position.z - start.z, 0f, 8f);

        // Ending the drag and releasing throws the axe and sets the idle animation.
        stick.OnEndDrag(Pointer(Vector2.zero));
        controller.OnPointerUp(Pointer(Vector2.zero));
        Session.Until(() => move.weapon.gameObject.activeSelf, 1f);
        Assert.True(move.animator.GetBool("Idle"));
        // A second release while the axe is out does not throw again, as the single Attack trigger
        // below shows.
        controller.OnPointerUp(Pointer(Vector2.zero));
        Vector3 from = move.firePosition.position;
        Vector3 far = from;
        // Tracks the point farthest from the fire position until the axe is home: more than 120
        // units along +x, with at most 2 units of z drift.
        Session.Until(() =>
        {
            if (Vector3.Distance(move.weapon.position, from) > Vector3.Distance(far, from))
            {
                far = move.weapon.position;
            }
            return !move.isAxeFly;
        }, 3f);
        Assert.True(far.x - from.x > 120f);
        Assert.InRange(far.z - from.z, -2f, 2f);
        // Home again, the weapon is hidden under firePosition, dao shows, one sound has played,
        // and the player's own axe cost the player no slice.
        Assert.False(move.weapon.gameObject.activeSelf);
        Assert.Same(move.firePosition, move.weapon.parent);
        Assert.True(move.dao.activeSelf);
        Assert.Equal(1, move.animator.firedTriggers.Count(t => t == "Attack"));
        Assert.Equal(1, Self.GetComponent<PlayerAni>().audioSource.oneShotCount);
        Assert.Equal(3, Self.GetComponent<PlayerAni>().bodyClipCount_Current);

        // A release after the axe returned throws again.
        controller.OnPointerUp(Pointer(Vector2.zero));
        Session.Until(() => move.weapon.gameObject.activeSelf, 1f);
        Assert.Equal(2, move.animator.firedTriggers.Count(t => t == "Attack"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AnAxeThatReachesARivalCutsASliceThatFliesToALegalSpotAndLands()
    {
        Session.StartMenu();
        Session.Play();
        PlayerAni victim = Arena(1)[0].GetComponent<PlayerAni>();
        // One cut drops the rival to 2 in GameData and in the ranking, plays one sound on the
        // rival, and starts the big and small blood effects.
        Cut(victim.transform);
        Assert.Equal(2, Data.currentPlayerDic[victim.playerID].length);
        Assert.Equal("2cm", RankingLength(victim.playerName.text));
        Assert.Equal(1, victim.audioSource.oneShotCount);
        LandEffect land = MonoSingleton<LandEffect>.Instance;
        Assert.True(land.bigBloodEffectGroup.GetChild(0).gameObject.activeSelf);
        Assert.NotEmpty(Active(land.bloodEffectGroup));

        // The slice, named after the rival's clip, rises above 60 before it lands; landing is when
        // its BoxCollider turns on.
        Transform slice = LandGroup().GetChild(0);
        Assert.StartsWith(victim.testBodyClip.name, slice.name);
        float top = 0f;
        Session.Until(() =>
        {
            top = Mathf.Max(top, slice.position.y);
            return slice.GetComponent<BoxCollider>().enabled;
        }, 1f);
        Assert.True(top > 60f);
        // It lands within 10 units (x, z) of a legal spot, plays its own AudioSource, and the
        // landing effect sits at its x, z.
        Assert.True(LegalSpots().Min(p => Flat(p - slice.position)) < 10f);
        Assert.True(slice.GetComponent<AudioSource>().isPlaying);
        Transform effect = land.bodySliceEffectGroup.GetChild(0);
        Assert.True(effect.gameObject.activeSelf);
        Assert.True(Flat(effect.position - slice.position) < 0.01f);
        // GetRandomCommonLegalPosition_Closed returns one of those legal spot positions exactly.
        Vector3 far = Data.GetRandomCommonLegalPosition_Closed(new Vector3(3000f, 5.4f, 3000f), 0f, 160f);
        Assert.True(LegalSpots().Min(p => Flat(p - far)) < 0.01f);

        // After eight seconds a second cut shows every active blood effect at full opacity 0.6
        // seconds later: canvas alpha times image alpha is 1.
        Host.Run(8f);
        Cut(victim.transform);
        Host.Run(0.6f);
        Assert.All(Active(land.bloodEffectGroup), e => Assert.Equal(1f, e.GetComponent<CanvasGroup>().alpha * e.GetChild(0).GetComponent<Image>().color.a));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheLastSliceKillsTheRivalShowsTheKillBannerAndAStreakFromTheSecondKill()
    {
        Session.StartMenu();
        Session.Play();
        Transform[] rivals = Arena(2);
        // Killing the first of two rivals shows a banner with both names and no streak icon, and
        // the rival's ranking row switches to the death label.
        KillWith(rivals[0]);
        Text killer = View.killInfoItem.Find("KillerName").GetComponent<Text>();
        Text dead = View.killInfoItem.Find("DeadName").GetComponent<Text>();
        string firstName = rivals[0].GetComponent<PlayerAni>().playerName.text;
        Assert.Equal("Player", killer.text);
        Assert.Equal(firstName, dead.text);
        Assert.False(View.killInfoItem.Find("killTimeIcon").gameObject.activeSelf);
        Assert.Equal("死亡", RankingLength(firstName));
        // The banner reaches full alpha, the dead rival object is destroyed, and the AI group
        // keeps only the player and the other rival.
        Session.Until(() => View.killInfoItem.GetComponent<CanvasGroup>().alpha == 1f, 1f);
        Session.Until(() => rivals[0] == null, 3f);
        Assert.Equal(2, MonoSingleton<AIPlayerManager>.Instance.aiPlayerGroup.childCount);

        // A second kill shows the streak icon with killTimeImgList[0], and the player's kill-times
        // list has two entries.
        KillWith(rivals[1]);
        string secondName = rivals[1].GetComponent<PlayerAni>().playerName.text;
        Session.Until(() => dead.text == secondName, 3f);
        Image streak = View.killInfoItem.Find("killTimeIcon").GetComponent<Image>();
        Assert.True(streak.gameObject.activeSelf);
        Assert.Same(View.killTimeImgList[0], streak.sprite);
        Assert.Equal(2, Data.playerKillTimesDic["Player"].Count);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void KillsWhileABannerShowsAreShownInTurnEachWithItsOwnNames()
    {
        Session.StartMenu();
        Session.Play();
        Transform[] rivals = Arena(4);
        string[] names = rivals.Select(r => r.GetComponent<PlayerAni>().playerName.text).ToArray();
        // Spots far apart, reapplied after each Cut because Park moves the living rivals.
        Vector3[] apart = { new Vector3(-200f, 5.4f, -400f), new Vector3(300f, 5.4f, -350f), new Vector3(150f, 5.4f, 200f), new Vector3(-200f, 5.4f, 300f) };
        Action spread = () =>
        {
            for (int i = 0; i < rivals.Length; i++)
            {
                rivals[i].position = apart[i];
            }
        };
        spread();
        // Rivals 0, 1 and 3 are cut to one slice each, so one hit kills them; rival 2 keeps its
        // length and becomes the AI attacker.
        foreach (Transform rival in new[] { rivals[0], rivals[1], rivals[3] })
        {
            while (rival.GetComponent<PlayerAni>().bodyClipCount_Current > 1)
            {
                Cut(rival);
                spread();
            }
        }
        AiPlayerController ai = rivals[2].GetComponent<AiPlayerController>();
        // One player throw with rivals 0 and 1 both held in its path kills both.
        ThrowAt(rivals[0], rivals[1]);
        Session.Until(() => rivals[1].GetComponent<PlayerTrigger>().isCurrentPlayerDead, 1f);

        // Rival 2 attacks rival 3, which is held 40 units before rival 2's mesh every frame until
        // dead.
        ai.aiPlayerMove.isAxeFly = true;
        ai.StartCoroutine(ai.Attack(rivals[3].position));
        Session.Until(() =>
        {
            rivals[3].position = rivals[2].position + ai.aiPlayerMove.transform.forward * 40f;
            return rivals[3].GetComponent<PlayerTrigger>().isCurrentPlayerDead;
        }, 1f);

        Text killer = View.killInfoItem.Find("KillerName").GetComponent<Text>();
        Text dead = View.killInfoItem.Find("DeadName").GetComponent<Text>();
        // Records each change of the "killer>dead" banner text until three have shown; the banners
        // must come in kill order, each with its own names.
        List<string> shown = new List<string>();
        Host.RunUntil(() =>
        {
            if (shown.Count == 0 || shown[shown.Count - 1] != killer.text + ">" + dead.text)
            {
                shown.Add(killer.text + ">" + dead.text);
            }
            return shown.Count == 3;
        }, 4f);
        Assert.Equal(new[] { "Player>" + names[0], "Player>" + names[1], names[2] + ">" + names[3] }, shown);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TouchingALandedSliceAddsItAndShowsYourRulerAndHp()
    {
        Session.StartMenu();
        Session.Play();
        Transform rival = Arena(1)[0];
        Transform slice = CutAndLand(rival);
        PlayerAni you = Self.GetComponent<PlayerAni>();
        // Stepping onto the landed slice adds it within half a second: length 4, the slice
        // parented beneath bodyRoot with its collider off, four hp icons, 4cm in the ranking and
        // the eat sound.
        Self.position = new Vector3(slice.position.x, 5.4f, slice.position.z);
        Session.Until(() => you.bodyClipCount_Current == 4, 0.5f);
        Assert.Same(you.bodyRoot, slice.parent.parent);
        Assert.False(slice.GetComponent<BoxCollider>().enabled);
        Assert.Equal(4, Active(View.hpGroup).Count);
        Assert.Equal("4cm", RankingLength("Player"));
        Assert.True(MonoSingleton<SoundManager>.Instance.eatSliceAS.isPlaying);
        // The ruler under chiziRoot shows the new length, then hides within a second.
        Text ruler = MonoSingleton<LandEffect>.Instance.chiziRoot.Find("Text").GetComponent<Text>();
        Session.Until(() => ruler.gameObject.activeInHierarchy, 1f);
        Assert.Equal("4cm", ruler.text);
        Session.Until(() => !ruler.gameObject.activeInHierarchy, 1f);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ASliceIsLeftOnTheLandWhenYouAreAlreadyTen()
    {
        Session.StartMenu();
        // Setting firstLenth before Play makes the player start with 10 slices.
        MonoSingleton<DataPass>.Instance.firstLenth = 10;
        Session.Play();
        Transform rival = Arena(1)[0];
        PlayerAni you = Self.GetComponent<PlayerAni>();
        Assert.Equal(10, Active(View.hpGroup).Count);
        Transform slice = CutAndLand(rival);
        Self.position = new Vector3(slice.position.x, 5.4f, slice.position.z);
        Host.Run(1f);
        // At 10 the slice is left where it is: length and ranking stay at 10, the slice stays in
        // the land group with its collider on, and no ruler shows.
        Assert.Equal(10, you.bodyClipCount_Current);
        Assert.Equal("10cm", RankingLength("Player"));
        Assert.Same(LandGroup(), slice.parent);
        Assert.True(slice.GetComponent<BoxCollider>().enabled);
        Assert.False(MonoSingleton<LandEffect>.Instance.chiziRoot.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AnAiWalksTurnsToYouInRangeAndItsAxeCutsYou()
    {
        Session.StartMenu();
        Session.Play();
        Transform ai = Arena(1)[0];
        Vector3 start = ai.position;
        // An AI that has not been parked covers more than 25 units in half a second.
        Host.Run(0.5f);
        Assert.True(Vector3.Distance(start, ai.position) > 25f);

        HitByAi(ai);
        PlayerMove aiMove = Move(ai);
        // The axe names the AI as owner, the AI faced the player (dot above 0.9, within about 26
        // degrees), and the hit cost one slice, one hp icon and one vibration.
        Assert.Same(ai, aiMove.weapon.GetComponent<AxeRotate>().axeOwner);
        Assert.True(Vector3.Dot(aiMove.transform.forward, (Self.position - ai.position).normalized) > 0.9f);
        Assert.Equal(2, Self.GetComponent<PlayerAni>().bodyClipCount_Current);
        Assert.Equal(2, Active(View.hpGroup).Count);
        Assert.Equal("2cm", RankingLength("Player"));
        Assert.Equal(1, Host.VibrateCount);
        Host.Run(0.3f);
        // The red frame is above 0.4 alpha 0.3 seconds after the hit and fades to 0 within two
        // seconds.
        Assert.True(View.redFrame.alpha > 0.4f);
        Session.Until(() => View.redFrame.alpha == 0f, 2f);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WithShakeOffBeingHitFlashesTheRedFrameButDoesNotVibrate()
    {
        Session.StartMenu();
        Session.Menu.settingButton.onClick.Invoke();
        // Turning shake off in settings keeps the red frame but stops the vibration.
        Session.Menu.shakeSwitch.onClick.Invoke();
        Session.Menu.closeBtn_set.onClick.Invoke();
        Session.Play();
        HitByAi(Arena(1)[0]);
        Host.Run(0.3f);
        Assert.True(View.redFrame.alpha > 0.4f);
        Assert.Equal(0, Host.VibrateCount);
    }

    [Fact]
    public void AnAiDoesNotThrowAtYouOutOfItsRange()
    {
        Session.StartMenu();
        Session.Play();
        Transform ai = Arena(1)[0];
        PlayerMove aiMove = Move(ai);
        // The AI is held 300 units along x every frame for 15 seconds; RunUntil returning false
        // means its axe never flew.
        Vector3 far = Self.position + new Vector3(300f, 0f, 0f);
        Assert.False(Host.RunUntil(() =>
        {
            ai.position = far;
            return aiMove.isAxeFly;
        }, 15f));
    }

    [Fact]
    public void AnAxeVanishesAtAWallThrowsATreeTopAndStirsTheGrass()
    {
        Session.StartMenu();
        Session.Play();
        Arena(0);
        Transform self = Self;
        PlayerMove move = Move(self);

        // Thrown toward -x from this spot, the axe hides while still counted as flying, sits under
        // AxeGroup, and is home within three seconds.
        Aim(new Vector3(-240f, 5.4f, -40f), -90f);
        Session.Until(() => move.weapon.gameObject.activeSelf, 1f);
        Session.Until(() => !move.weapon.gameObject.activeSelf, 1f);
        Assert.True(move.isAxeFly);
        Assert.Equal("AxeGroup", move.weapon.parent.name);
        Session.Until(() => !move.isAxeFly, 3f);

        Tree tree = MonoSingleton<MapManager>.Instance.treeList[0].GetComponent<Tree>();
        // Standing 40 units along -z from the first tree and facing +z, the throw sends its top
        // above 100, hides it 5 to 6 seconds after the hit, more than 90 units away in x, z.
        Aim(tree.transform.position + new Vector3(0f, 5.4f, -40f), 0f);
        Session.Until(() => tree.isFly, 1f);
        float hit = Time.time;
        float top = 0f;
        Session.Until(() =>
        {
            top = Mathf.Max(top, tree.treeTop.position.y);
            return !tree.treeTop.gameObject.activeSelf;
        }, 7f);
        Assert.True(top > 100f);
        Assert.InRange(Time.time - hit, 5f, 6f);
        Assert.True(Flat(tree.treeTop.position - tree.transform.position) > 90f);

        GrassFly grass = UnityEngine.Object.FindObjectOfType<GrassFly>();
        Transform cao = grass.transform.Find("zhancaoRoot");
        // The same aim at a GrassFly shows zhancaoRoot, fires the zhancao trigger, and hides it
        // within two seconds.
        Aim(grass.transform.position + new Vector3(0f, 5.4f, -40f), 0f);
        Session.Until(() => cao.gameObject.activeSelf, 1f);
        Assert.Contains("zhancao", cao.Find("zhancao").GetComponent<Animator>().firedTriggers);
        Session.Until(() => !cao.gameObject.activeSelf, 2f);

        Session.Until(() => !move.isAxeFly, 3f);
        // CleanObjOnTheMap restores the tree: top shown, not flying, back at local (0, 27.2, 0).
        Data.CleanObjOnTheMap();
        Host.Step();
        Assert.True(tree.treeTop.gameObject.activeSelf);
        Assert.False(tree.isFly);
        Assert.Equal(new Vector3(0f, 27.2f, 0f), tree.treeTop.localPosition);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WithSoundOffNoGameOrMenuSoundPlaysThroughARound()
    {
        Session.StartMenu();
        MenuUIView menu = Session.Menu;
        menu.settingButton.onClick.Invoke();
        menu.audioSwitch.onClick.Invoke();
        menu.closeBtn_set.onClick.Invoke();
        // With the audio switch off, menu sound stops within two seconds; from then on each Quiet
        // fails the test if any sound plays.
        Session.Until(() => !Heard(), 2f);

        menu.playButton.onClick.Invoke();
        Quiet(() => GameObject.Find("PlayerRoot") != null && !MonoSingleton<TipsUILogic>.Instance.view.maskRoot.gameObject.activeSelf, 5f);
        Transform slice = CutAndLand(Arena(1)[0]);
        Self.position = new Vector3(slice.position.x, 5.4f, slice.position.z);
        Quiet(() => slice.parent != LandGroup(), 1f);

        PageManager pages = MonoSingleton<PageManager>.Instance;
        // Waits up to 90 seconds for the round to reach the end page, then collects the single
        // reward and returns to the menu, all in silence.
        Quiet(() => pages.endPage.gameObject.activeSelf, 90f);
        EndUIView end = MonoSingleton<EndUILogic>.Instance.view;
        Quiet(() => end.singleButton.gameObject.activeInHierarchy, 5f);
        end.singleButton.onClick.Invoke();
        Quiet(() => pages.menuPage.gameObject.activeSelf && !MonoSingleton<TipsUILogic>.Instance.view.maskRoot.gameObject.activeSelf, 20f);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Keeps the first keep AI and destroys the rest, then runs a second so the destroyed objects
    /// are gone. The player is put at a fixed spot facing +z and the kept rivals are parked.
    /// </summary>
    private static Transform[] Arena(int keep)
    {
        Transform[] rivals = Ais().Take(keep).ToArray();
        foreach (Transform ai in Ais().Skip(keep))
        {
            UnityEngine.Object.Destroy(ai.gameObject);
        }
        Host.Run(1f);
        Self.position = new Vector3(20f, 5.4f, -100f);
        Move(Self).transform.localRotation = Quaternion.identity;
        Park();
        return rivals;
    }

    /// <summary>
    /// Every AI group child except the player, dead ones included.
    /// </summary>
    private static List<Transform> Ais()
    {
        List<Transform> ais = new List<Transform>();
        foreach (Transform player in MonoSingleton<AIPlayerManager>.Instance.aiPlayerGroup)
        {
            if (player.name != "PlayerRoot")
            {
                ais.Add(player);
            }
        }
        return ais;
    }

    private static PlayerMove Move(Transform player)
    {
        return player.Find("PlayerMesh").GetComponent<PlayerMove>();
    }

    /// <summary>
    /// Event data at (300, 400) plus delta, carrying that delta: (30, 40) gives position (330,
    /// 440).
    /// </summary>
    private static PointerEventData Pointer(Vector2 delta)
    {
        PointerEventData data = new PointerEventData(null);
        data.position = new Vector2(300f, 400f) + delta;
        data.delta = delta;
        return data;
    }

    /// <summary>
    /// Places and turns the player, then releases the pointer, which throws.
    /// </summary>
    private static void Aim(Vector3 position, float yaw)
    {
        Self.position = position;
        Move(Self).transform.localRotation = Quaternion.Euler(new Vector3(0f, yaw, 0f));
        MonoSingleton<ControllerEvent>.Instance.OnPointerUp(Pointer(Vector2.zero));
    }

    /// <summary>
    /// Waits until the player's axe is home and releases to throw. Until the axe shows, each given
    /// rival is held 40 units in front of the player's mesh every frame, so the throw leaves with
    /// them in its path.
    /// </summary>
    private static void ThrowAt(params Transform[] rivals)
    {
        PlayerMove move = Move(Self);
        Session.Until(() => !move.isAxeFly, 3f);
        MonoSingleton<ControllerEvent>.Instance.OnPointerUp(Pointer(Vector2.zero));
        Session.Until(() =>
        {
            foreach (Transform rival in rivals)
            {
                rival.position = Self.position + move.transform.forward * 40f;
            }
            return move.weapon.gameObject.activeSelf;
        }, 1f);
    }

    /// <summary>
    /// Throws at one rival, waits until it has lost a slice, then parks the living rivals again.
    /// </summary>
    private static void Cut(Transform rival)
    {
        PlayerAni victim = rival.GetComponent<PlayerAni>();
        int length = victim.bodyClipCount_Current;
        ThrowAt(rival);
        Session.Until(() => victim.bodyClipCount_Current < length, 1f);
        Park();
    }

    /// <summary>
    /// Moves living AI out of the way, the first to one spot and all others to a second; dead ones
    /// stay where they fell.
    /// </summary>
    private static void Park()
    {
        List<Transform> ais = Ais();
        for (int i = 0; i < ais.Count; i++)
        {
            if (!ais[i].GetComponent<PlayerTrigger>().isCurrentPlayerDead)
            {
                ais[i].position = i == 0 ? new Vector3(420f, 5.4f, -460f) : new Vector3(-270f, 5.4f, 200f);
            }
        }
    }

    private static void KillWith(Transform rival)
    {
        while (!rival.GetComponent<PlayerTrigger>().isCurrentPlayerDead)
        {
            Cut(rival);
        }
    }

    /// <summary>
    /// Cuts once and returns the first slice in the land group once its collider is on, meaning it
    /// has landed.
    /// </summary>
    private static Transform CutAndLand(Transform rival)
    {
        Cut(rival);
        Session.Until(() => LandGroup().childCount > 0 && LandGroup().GetChild(0).GetComponent<BoxCollider>().enabled, 2f);
        return LandGroup().GetChild(0);
    }

    /// <summary>
    /// On each frame while the AI's axe is home, moves the AI 80 units along +x from the player;
    /// waits until the player has fewer than 3 slices.
    /// </summary>
    private static void HitByAi(Transform ai)
    {
        PlayerMove aiMove = Move(ai);
        PlayerAni you = Self.GetComponent<PlayerAni>();
        Vector3 spot = Self.position + new Vector3(80f, 0f, 0f);
        Session.Until(() =>
        {
            if (!aiMove.isAxeFly)
            {
                ai.position = spot;
            }
            return you.bodyClipCount_Current < 3;
        }, 20f);
    }

    private static Transform LandGroup()
    {
        return GameObject.Find("BodyClipGroupOnTheLand").transform;
    }

    /// <summary>
    /// The slices' landing spots: positions of the children of commonLegalPositionRoot.
    /// </summary>
    private static IEnumerable<Vector3> LegalSpots()
    {
        foreach (Transform spot in Data.commonLegalPositionRoot)
        {
            yield return spot.position;
        }
    }

    /// <summary>
    /// Distance on the ground plane, ignoring height: (3, 100, 4) gives 5.
    /// </summary>
    private static float Flat(Vector3 v)
    {
        return new Vector2(v.x, v.z).magnitude;
    }

    /// <summary>
    /// Children active by their own flag, whatever their parents' state.
    /// </summary>
    private static List<Transform> Active(Transform group)
    {
        List<Transform> active = new List<Transform>();
        foreach (Transform child in group)
        {
            if (child.gameObject.activeSelf)
            {
                active.Add(child);
            }
        }
        return active;
    }

    /// <summary>
    /// Single throws unless exactly one active ranking row carries that name.
    /// </summary>
    private static string RankingLength(string name)
    {
        Transform row = Active(View.rankingGroup).Single(r => r.Find("name").GetComponent<Text>().text == name);
        return row.Find("length").GetComponent<Text>().text;
    }

    /// <summary>
    /// Runs until a sound is heard or the condition holds; fails on timeout, and also fails if a
    /// sound ended the wait.
    /// </summary>
    private static void Quiet(Func<bool> until, float maxSeconds)
    {
        Assert.True(Host.RunUntil(() => Heard() || until(), maxSeconds), "timed out");
        Assert.False(Heard());
    }

    private static bool Heard()
    {
        // Searches three named roots, skipping any not in the scene.
        foreach (string root in new[] { "SoundManagerMenu", "GameSceneObj", "EndPageRolePosition" })
        {
            GameObject found = GameObject.Find(root);
            if (found != null && Heard(found.transform))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Depth-first: an AudioSource that is playing or has any one-shot count counts as heard.
    /// </summary>
    private static bool Heard(Transform t)
    {
        AudioSource source = t.GetComponent<AudioSource>();
        if (source != null && (source.isPlaying || source.oneShotCount > 0))
        {
            return true;
        }
        foreach (Transform child in t)
        {
            if (Heard(child))
            {
                return true;
            }
        }
        return false;
    }
}
