/*
 * Checks single game calls: config tables read in Chinese and then in English, the object pool,
 * the SDK manager's level logs and ad answers, the outline that TestHighLine switches on, and the
 * weapon count during a round. xUnit builds a new CallTests for each fact, so the constructor
 * starts a fresh menu session before every one. The assembly turns off parallel runs, which
 * matters because these facts share singletons, the host's clock and Console.Out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class CallTests
{
    public CallTests()
    {
        Session.StartMenu();
    }

    [Fact]
    public void ConfigsGiveTheirRowsAndNullForAMissingId()
    {
        RoleConfig.func_Read_hx();
        Assert.Equal("胡萝卜", RoleConfig.func_Get_hx(0).levelName);
        // IsLegion is expected to be true for id 3 and false for id 4. Get gives null for the
        // missing id 4 rather than throwing.
        Assert.True(RoleConfig.func_IsLegion_hx(3));
        Assert.False(RoleConfig.func_IsLegion_hx(4));
        Assert.Null(RoleConfig.func_Get_hx(4));

        // After both reads AllConfig still holds 4 rows, so the English read replaces the Chinese
        // rows instead of adding to them, and row 0 now carries the English name.
        RoleConfig.func_Read_hx_English();
        Assert.Equal("Carrot", RoleConfig.func_Get_hx(0).levelName);
        Assert.Equal(4, RoleConfig.AllConfig.Count);

        // The string-keyed tables follow the same rule: a known id gives its row and an unknown
        // one ("0000", "5") gives null.
        Assert.Equal("0001", AiPlayerNameConfig.func_Get_hx("0001").id);
        Assert.NotEmpty(AiPlayerNameConfig.func_Get_hx("0001").name);
        Assert.Null(AiPlayerNameConfig.func_Get_hx("0000"));
        Assert.Equal("500", UnlockEventConfig.func_Get_hx("2").value);
        Assert.Null(UnlockEventConfig.func_Get_hx("5"));
    }

    [Fact]
    public void PoolInstantiatesWhenEmptyAndHandsBackWhatWasPut()
    {
        GameObjectPool pool = MonoSingleton<GameObjectPool>.Instance;
        GameObject prefab = new GameObject("Slice");
        List<GameObject> list = new List<GameObject>();

        // With an empty list the pool makes a new clone of the prefab (Unity names it with
        // "(Clone)") and returns it active.
        GameObject made = pool.Get(list, prefab);
        Assert.Equal("Slice(Clone)", made.name);
        Assert.True(made.activeSelf);

        // Put deactivates the object and appends it to the list the caller passes in, so that list
        // is the pool's store for this prefab.
        pool.Put(list, made);
        Assert.False(made.activeSelf);
        Assert.Same(made, Assert.Single(list));

        // The next Get hands back that very object, active again, and takes it off the list
        // instead of cloning.
        Assert.Same(made, pool.Get(list, prefab));
        Assert.True(made.activeSelf);
        Assert.Empty(list);
    }

    [Fact]
    public void SdkLogsLevelEventsAndAnswersThatNoAdLoads()
    {
        NewSDKManager sdk = MonoSingleton<NewSDKManager>.Instance;
        int rewards = 0;
        int fails = 0;
        UnityAction reward = () => rewards++;
        UnityAction fail = () => fails++;
        // Console.Out is swapped for a StringWriter so the SDK's log lines can be read. The
        // finally block restores it even when a call throws, because later facts also write to the
        // console.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            sdk.LevelStart("1");
            sdk.LevelFinish("2");
            sdk.LevelFail("3");
            // Callbacks go in the order (reward, fail, reward, reward), so only the second one
            // counts failures; every other slot counts rewards.
            sdk.CsjShowRewardVideo(NewSDKManager.CsjRewardVideoActionID.激励视频, reward, fail, reward);
            sdk.CsjShowFullScreenVideo(NewSDKManager.CsjFullVideoActionID.全屏视频, reward, fail, reward, reward);
            // Both Csj calls have already answered through the fail callback before any frame
            // runs: one fail each, so the count is 2 right after the calls.
            Assert.Equal(2, fails);
            sdk.ArpuShowRewardVideo(reward, fail, reward, reward);
            sdk.ArpuShowFullVideo(reward, fail, reward, reward);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("level start 1", log.ToString());
        Assert.Contains("level finish 2", log.ToString());
        Assert.Contains("level fail 3", log.ToString());
        Assert.Contains("arpu reward video load requested", log.ToString());
        Assert.Contains("arpu full video load requested", log.ToString());
        // The two Arpu shows add one fail each, giving 4. No callback in a reward slot ever runs,
        // because no video loads.
        Assert.Equal(4, fails);
        Assert.Equal(0, rewards);
    }

    [Fact]
    public void TestHighLineTurnsTheOutlineOnInGreenAtStart()
    {
        GameObject target = new GameObject("Target");
        HighlightableObject outline = target.AddComponent<HighlightableObject>();
        target.AddComponent<TestHighLine>().ho = outline;
        // The outline is still off right after AddComponent and on after one Host.Step, so it is
        // switched on in the first frame, not when the component is added.
        Assert.False(outline.constantOn);

        Host.Step();
        Assert.True(outline.constantOn);
        // The colour counts as green when its green channel exceeds both red and blue.
        Assert.True(outline.constantColor.g > outline.constantColor.r && outline.constantColor.g > outline.constantColor.b);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WeaponCountShowsThePlayersAxesUpToThree()
    {
        Session.Play();
        GameUILogic ui = MonoSingleton<GameUILogic>.Instance;
        // The text is refreshed by this call, so it is made before each read. The player starts
        // with one axe.
        ui.SetCurrentWeaponCount();
        Assert.Equal("1发", ui.view.weaponCount.text);

        // After 6 seconds of play the count shown has reached 3.
        Host.Run(6f);
        ui.SetCurrentWeaponCount();
        Assert.Equal("3发", ui.view.weaponCount.text);
        Assert.Empty(Host.Exceptions);
    }
}
