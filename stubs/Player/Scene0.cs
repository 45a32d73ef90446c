// Stand-in for the Unity scene 0 (menu), built in code.
using UnityEngine;
using UnityEngine.UI;

public static class Scene0
{
    public static void Build()
    {
        new GameObject("GameStart").AddComponent<GameStart>();

        Transform canvas = Make.Ui(null, "Canvas").transform;
        GameObject pages = Make.Ui(canvas, "PageManager");
        PageManager pageManager = pages.AddComponent<PageManager>();
        pageManager.menuPage = MenuPage.Build(pages.transform);
        pageManager.endPage = EndPage.Build(pages.transform);
        BuildTips(canvas);

        BuildSoundManagerMenu();

        GameObject sdk = new GameObject("NewSDKManager");
        sdk.AddComponent<NewSDKManager>().sdkRoot = sdk.AddComponent<SDKRoot>();
    }

    private static void BuildTips(Transform canvas)
    {
        GameObject root = Make.Ui(canvas, "TipsUILogic");
        TipsUIView view = root.AddComponent<TipsUIView>();
        root.AddComponent<TipsUILogic>().view = view;
        Transform t = root.transform;

        view.TipsGroupRoot = Make.Group(t, "TipsGroupRoot", false);
        Make.Text(view.TipsGroupRoot.transform, "Text");

        view.unlockPlayerTipRoot = Make.Ui(t, "unlockPlayerTipRoot", false).transform;
        view.rolePositionRoot = Make.Slots(view.unlockPlayerTipRoot, "rolePositionRoot", 4);
        view.okBtn = Make.Button(view.unlockPlayerTipRoot, "okBtn");

        view.maskRoot = Make.Group(t, "maskRoot", false);

        view.MoneyTipRoot = Make.Group(t, "MoneyTipRoot", false);
        Transform money = view.MoneyTipRoot.transform;
        Make.Text(money, "Text");
        view.bgCircle = Make.Image(money, "bgCircle");
        view.lightCircle = Make.Image(money, "lightCircle");
        for (int i = 0; i < 4; i++)
        {
            Image star = Make.Image(money, "star" + i);
            star.transform.localPosition = new Vector3(60f * (i - 1.5f), 80f, 0f);
            view.starsList.Add(star);
        }
    }

    private static void BuildSoundManagerMenu()
    {
        GameObject root = new GameObject("SoundManagerMenu");
        SoundManagerMenu sound = root.AddComponent<SoundManagerMenu>();
        Transform t = root.transform;
        sound.button = Make.Audio(t, "button", false);
        sound.menuBgm = Make.Audio(t, "menuBgm", true);
        sound.endBgm = Make.Audio(t, "endBgm", true);
        sound.win = Make.Audio(t, "win", false);
        sound.fail = Make.Audio(t, "fail", false);
        sound.timeOver = Make.Audio(t, "timeOver", false);
        sound.getMoney = Make.Audio(t, "getMoney", false);
    }
}
