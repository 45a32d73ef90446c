// Stand-in for the UI canvas of Unity scene 1 (joystick, GameUIView, GameOverUIView), built in code.
using UnityEngine;

public static class GameUi
{
    public static void Build(Transform scene)
    {
        Transform canvas = Make.Ui(scene, "GameUI").transform;
        BuildController(canvas);
        BuildGameUi(canvas);
        BuildGameOverUi(canvas);
    }

    private static void BuildController(Transform canvas)
    {
        GameObject area = Make.Ui(canvas, "ControllerEvent");
        area.transform.localPosition = new Vector3(540f, 400f, 0f);
        ControllerEvent controller = area.AddComponent<ControllerEvent>();
        controller.cg = area.AddComponent<CanvasGroup>();
        controller.joyBG = Make.Image(area.transform, "joyBG").gameObject;
        controller.joy = Make.Image(controller.joyBG.transform, "joy").gameObject;
        controller.joyBG.AddComponent<ScrollCircle>().content = (RectTransform)controller.joy.transform;
    }

    private static void BuildGameUi(Transform canvas)
    {
        GameObject root = Make.Ui(canvas, "GameUILogic");
        GameUIView view = root.AddComponent<GameUIView>();
        root.AddComponent<GameUILogic>().view = view;
        Transform t = root.transform;

        view.killTimeImgList = Make.Sprites("killTime", 3);
        view.reLoadBtn = Make.Button(t, "reLoadBtn");
        view.hpGroup = Make.Slots(t, "hpGroup", 10);
        view.weaponCount = Make.Text(t, "weaponCount");

        CanvasGroup killInfo = Make.Group(t, "killInfoItem", true);
        killInfo.alpha = 0;
        view.killInfoItem = killInfo.transform;
        Make.Text(view.killInfoItem, "KillerName");
        Make.Text(view.killInfoItem, "DeadName");
        Make.Image(view.killInfoItem, "killerIcon");
        Make.Image(view.killInfoItem, "deadIcon");
        Make.Image(view.killInfoItem, "killTimeIcon");

        view.rankingGroup = Make.Ui(t, "rankingGroup").transform;
        for (int i = 0; i < 8; i++)
        {
            Transform row = Make.Ui(view.rankingGroup, "rank" + i).transform;
            Make.Image(row, "numImage");
            Make.Image(row, "icon");
            Make.Image(row, "bg_liang");
            Make.Text(row, "name");
            Make.Text(row, "length");
        }

        view.timerNumItem = Make.Numbers(t, "timerNumItem", 2).transform;
        view.redFrame = Make.Group(t, "redFrame", true);
        view.redFrame.alpha = 0;
        view.gameStartImage = Make.Image(t, "gameStartImage", false);

        view.guideGroup = Make.Group(t, "guideGroup", true).transform;
        view.pathGroup = Make.Ui(view.guideGroup, "pathGroup").transform;
        for (int i = 0; i < 6; i++)
        {
            Make.Ui(view.pathGroup, "path" + i).transform.localPosition = new Vector3(40f * i - 100f, 20f * (i % 2), 0f);
        }
        view.figer = Make.Image(view.guideGroup, "figer").transform;
    }

    private static void BuildGameOverUi(Transform canvas)
    {
        GameObject root = Make.Ui(canvas, "GameOverUILogic");
        GameOverUIView view = root.AddComponent<GameOverUIView>();
        root.AddComponent<GameOverUILogic>().view = view;
        Transform t = root.transform;

        view.numberImageList = Make.Sprites("number", 10);
        view.levelUpImageList = Make.Sprites("levelUp", 5);
        view.currentLevelImageList = Make.Sprites("currentLevel", 5);
        view.levelIconList = Make.Sprites("levelIcon", 5);
        view.gameOverTypeImageList = Make.Sprites("gameOverType", 3);

        view.rebornPage = Make.Ui(t, "rebornPage", false).transform;
        view.rebornBtn = Make.Button(view.rebornPage, "rebornBtn");
        view.cancelBtn_reborn = Make.Button(view.rebornPage, "cancelBtn_reborn");
        view.timerImage = Make.Image(view.rebornPage, "timerImage");

        view.overPage = Make.Ui(t, "overPage", false).transform;
        view.titleImage = Make.Image(view.overPage, "titleImage");

        view.pointUpPage = Make.Ui(view.overPage, "pointUpPage").transform;
        view.slider = Make.Image(view.pointUpPage, "slider");
        view.icon_pointPage = Make.Image(view.pointUpPage, "icon_pointPage");
        view.currentLevelTextImage = Make.Image(view.pointUpPage, "currentLevelTextImage");

        view.levelUpPage = Make.Ui(view.overPage, "levelUpPage", false).transform;
        view.closeBtn_overPage = Make.Button(view.levelUpPage, "closeBtn_overPage");
        view.icon_levelUpPage = Make.Image(view.levelUpPage, "icon_levelUpPage");
        view.levelUpTextImage = Make.Image(view.levelUpPage, "levelUpTextImage");
        view.unlockText1 = Make.Text(view.levelUpPage, "unlockText1");
        view.unlockText2 = Make.Text(view.levelUpPage, "unlockText2");
        view.tweenkleRoot = Make.Slots(view.levelUpPage, "tweenkleRoot", 4);
        view.rotate = Make.Ui(view.levelUpPage, "rotate").transform;
    }
}
