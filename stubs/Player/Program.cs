// Stand-in for the Unity player: loads scene 0 and plays one short scripted round (menu, play, throw, end, reward, menu).
using System;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    private const int Seed = 7;

    /// <summary>
    /// Unlike the Unity player, which runs until the user quits, this one plays one round by
    /// itself. It returns 1 when a wait times out, when Host.Exceptions holds any exception from
    /// the game's scripts, or when the round won no coins. Otherwise it returns 0.
    /// </summary>
    public static int Main()
    {
        Scenes.Register();
        UnityEngine.Random.InitState(Seed);
        SceneManager.LoadScene(0);
        Host.Step();
        int code;
        try
        {
            code = Play();
        }
        catch (TimeoutException e)
        {
            Console.WriteLine("[player] timed out waiting for " + e.Message);
            return 1;
        }
        if (Host.Exceptions.Count > 0)
        {
            Console.WriteLine("[player] " + Host.Exceptions.Count + " exception(s) in the game's scripts");
            return 1;
        }
        return code;
    }

    private static int Play()
    {
        MenuUIView menu = MonoSingleton<MenuUILogic>.Instance.view;
        PageManager pages = MonoSingleton<PageManager>.Instance;
        Wait("the loading page", () => menu.loadPage.gameObject.activeSelf, 10f);
        Wait("the menu", () => !menu.loadPage.gameObject.activeSelf, 30f);
        int coins = MonoSingleton<DataPass>.Instance.money;
        Console.WriteLine("[player] menu: coins=" + coins + " role=" + ShownRole(menu.roleGroup));

        menu.playButton.onClick.Invoke();
        Wait("the round", () => GameObject.Find("PlayerRoot") != null, 10f);
        Console.WriteLine("[player] round: players=" + MonoSingleton<GameData>.Instance.currentPlayerDic.Count);

        GameOverUIView over = MonoSingleton<GameOverUILogic>.Instance.view;
        float deadline = Time.time + 120f;
        int throws = 0;
        while (!pages.endPage.gameObject.activeSelf)
        {
            if (Time.time > deadline)
            {
                throw new TimeoutException("the round's end");
            }
            if (over.rebornPage.gameObject.activeSelf)
            {
                Console.WriteLine("[player] reborn page: cancel");
                over.cancelBtn_reborn.onClick.Invoke();
            }
            else if (over.levelUpPage.gameObject.activeInHierarchy)
            {
                Console.WriteLine("[player] level-up page: close");
                over.closeBtn_overPage.onClick.Invoke();
            }
            else if (!over.overPage.gameObject.activeSelf && Throw(throws + 1))
            {
                throws++;
                continue;
            }
            Host.Step();
        }

        EndUIView end = MonoSingleton<EndUILogic>.Instance.view;
        Console.WriteLine("[player] end page: " + end.bannerInfoText.text + ", " + end.lengthText.text + ", " + end.killText.text);
        Wait("the single reward button", () => end.singleButton.gameObject.activeInHierarchy, 10f);
        end.singleButton.onClick.Invoke();
        Wait("the menu after the round", () => pages.menuPage.gameObject.activeSelf && !pages.endPage.gameObject.activeSelf, 20f);
        int after = MonoSingleton<DataPass>.Instance.money;
        Console.WriteLine("[player] menu: coins=" + after + " role=" + ShownRole(menu.roleGroup));
        if (after <= coins)
        {
            Console.WriteLine("[player] the round won no coins");
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// A real player's finger drives the joystick; this method does it instead. It presses at a
    /// fixed screen point, drags the knob 100 units toward where the nearest living rival is
    /// heading, and first runs toward the rival when it is over 150 away. It then releases to
    /// throw. It returns false, giving no input, when its own player is missing or dead or no rival
    /// is alive.
    /// </summary>
    private static bool Throw(int count)
    {
        GameObject self = GameObject.Find("PlayerRoot");
        if (self == null || self.GetComponent<PlayerTrigger>().isCurrentPlayerDead)
        {
            return false;
        }
        Transform target = NearestRival(self.transform);
        if (target == null)
        {
            return false;
        }
        ControllerEvent controller = MonoSingleton<ControllerEvent>.Instance;
        ScrollCircle joystick = controller.joyBG.GetComponent<ScrollCircle>();
        Vector2 start = new Vector2(300f, 400f);
        Vector2 knob = Vector2.zero;
        Host.SetPointer(start);
        controller.OnPointerDown(Pointer(start, Vector2.zero));

        float distance = Vector3.Distance(target.position, self.transform.position);
        if (distance > 150f)
        {
            knob = Drag(joystick, start, knob, Stick(self.transform, target));
            Host.Run(Math.Min((distance - 120f) / 65f, 2f));
            distance = Vector3.Distance(target.position, self.transform.position);
        }
        knob = Drag(joystick, start, knob, Stick(self.transform, target));
        Host.Run(0.3f);
        joystick.OnEndDrag(Pointer(start + knob, Vector2.zero));
        controller.OnPointerUp(Pointer(start + knob, Vector2.zero));
        Console.WriteLine("[player] throw " + count + " at " + target.name + ", " + (int)Math.Round(distance) + " away");
        Host.Run(1.5f);
        return true;
    }

    private static Vector2 Stick(Transform self, Transform target)
    {
        Vector3 toTarget = target.position - self.position;
        PlayerMove rival = target.Find("PlayerMesh").GetComponent<PlayerMove>();
        float flight = 0.525f + toTarget.magnitude / 475f;
        Vector3 aim = toTarget + rival.transform.forward * rival.moveSpeed * flight;
        return new Vector2(aim.x, aim.z).normalized * 100f;
    }

    private static Vector2 Drag(ScrollCircle joystick, Vector2 start, Vector2 knob, Vector2 stick)
    {
        joystick.OnDrag(Pointer(start + stick, stick - knob));
        Host.SetPointer(start + stick);
        return stick;
    }

    private static Transform NearestRival(Transform self)
    {
        Transform nearest = null;
        float best = float.MaxValue;
        foreach (Transform player in MonoSingleton<AIPlayerManager>.Instance.aiPlayerGroup)
        {
            float distance = Vector3.Distance(player.position, self.position);
            if (player != self && !player.GetComponent<PlayerTrigger>().isCurrentPlayerDead && distance < best)
            {
                best = distance;
                nearest = player;
            }
        }
        return nearest;
    }

    private static PointerEventData Pointer(Vector2 position, Vector2 delta)
    {
        PointerEventData data = new PointerEventData(null);
        data.position = position;
        data.delta = delta;
        return data;
    }

    private static int ShownRole(Transform roleGroup)
    {
        for (int i = 0; i < roleGroup.childCount; i++)
        {
            if (roleGroup.GetChild(i).gameObject.activeSelf)
            {
                return i;
            }
        }
        return -1;
    }

    private static void Wait(string stage, Func<bool> condition, float maxSeconds)
    {
        if (!Host.RunUntil(condition, maxSeconds))
        {
            throw new TimeoutException(stage);
        }
    }
}
