/*
 * Boots the game through Host and waits for the menu, then presses play and waits for the player.
 * Boot chooses Host.Restart or Host.Reset by keepPrefs, seeds Random, loads scene 0 and steps
 * once; StartMenu and Play poll through Until.
 */
using System;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Starts the game as the player does: scene 0 loaded, the start class running.
public static class Session
{
    public static MenuUIView Menu
    {
        get { return MonoSingleton<MenuUILogic>.Instance.view; }
    }

    public static void Boot(bool keepPrefs = false)
    {
        if (keepPrefs)
        {
            Host.Restart();
        }
        else
        {
            Host.Reset();
        }
        // A fixed seed makes Random values repeat from run to run.
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Step();
    }

    public static void StartMenu(bool keepPrefs = false)
    {
        Boot(keepPrefs);
        // The menu counts as ready once the load page exists but is hidden and four roles are
        // unlocked.
        Until(() => Menu.loadPage != null && !Menu.loadPage.gameObject.activeSelf && MonoSingleton<DataPass>.Instance.RoleUnlockList.Count == 4, 10f);
    }

    public static void Play()
    {
        Menu.playButton.onClick.Invoke();
        Until(() => GameObject.Find("PlayerRoot") != null && !MonoSingleton<TipsUILogic>.Instance.view.maskRoot.gameObject.activeSelf, 10f);
    }

    public static void Until(Func<bool> condition, float maxSeconds)
    {
        // A false result from RunUntil fails the test with "timed out".
        Assert.True(Host.RunUntil(condition, maxSeconds), "timed out");
    }
}
