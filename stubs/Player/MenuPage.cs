// Stand-in for the menu page of Unity scene 0 (MenuUILogic + MenuUIView and its pages), built in code.
using UnityEngine;

public static class MenuPage
{
    public static Transform Build(Transform parent)
    {
        GameObject page = Make.Ui(parent, "menuPage");
        MenuUIView view = page.AddComponent<MenuUIView>();
        page.AddComponent<MenuUILogic>().view = view;
        Transform t = page.transform;

        view.grayShader = new Material();
        view.grayShader.name = "grayShader";
        view.playButton = Make.Button(t, "playButton");
        view.videoButton = Make.Button(t, "videoButton");
        view.videoText = Make.Text(view.videoButton.transform, "videoText");
        view.settingButton = Make.Button(t, "settingButton");
        view.levelButton = Make.Button(t, "levelButton");
        view.leftButton = Make.Button(t, "leftButton");
        view.rightButton = Make.Button(t, "rightButton");
        view.fightBtn1 = Make.Button(t, "fightBtn1");
        view.fightBtn2 = Make.Button(t, "fightBtn2");
        view.fightBtn3 = Make.Button(t, "fightBtn3");
        view.playImg = Make.Blank("playImg");
        view.buyImg = Make.Blank("buyImg");

        view.logo_Common = Make.Ui(t, "logo_Common").transform;
        view.moveImage = Make.Ui(t, "moveImage").transform;
        view.roleGroup = Make.Slots(t, "roleGroup", 4);

        view.UnlockInfo = Make.Ui(t, "UnlockInfo").transform;
        Transform grid = Make.Ui(view.UnlockInfo, "grid").transform;
        view.selectText = Make.Text(grid, "selectText");
        view.selectProgress = Make.Text(grid, "selectProgress");

        view.moneyText = Make.Text(t, "moneyText");
        view.saoguang_Money = Make.Ui(view.moneyText.transform, "saoguang_Money").transform;
        view.moneyTweenkle = Make.Ui(view.moneyText.transform, "moneyTweenkle").transform;

        view.levelSlider = Make.Image(view.levelButton.transform, "levelSlider");
        view.redPoint = Make.Ui(view.levelButton.transform, "redPoint").transform;
        view.levelButtonImage = Make.Image(view.levelButton.transform, "levelButtonImage");
        view.saoguang_Level = Make.Ui(view.levelButton.transform, "saoguang_Level").transform;
        view.levelImageList = Make.Sprites("level", 5);
        view.levelTitleImageList = Make.Sprites("levelTitle", 5);

        view.loadPage = Make.Ui(t, "loadPage", false).transform;
        view.logo_LoadPage = Make.Ui(view.loadPage, "logo_LoadPage").transform;
        view.loadProgressSlider = Make.Image(view.loadPage, "loadProgressSlider");
        view.loadingRotate = Make.Ui(view.loadPage, "loadingRotate").transform;

        view.levelPageRoot = Make.Ui(t, "levelPageRoot", false).transform;
        view.levelIcon = Make.Image(view.levelPageRoot, "levelIcon");
        view.levelTitle = Make.Image(view.levelPageRoot, "levelTitle");
        view.leftButton_levelPage = Make.Button(view.levelPageRoot, "leftButton_levelPage");
        view.rightButton_levelPage = Make.Button(view.levelPageRoot, "rightButton_levelPage");
        view.closeBtn_levelPage = Make.Button(view.levelPageRoot, "closeBtn_levelPage");
        view.desText = Make.Text(view.levelPageRoot, "desText");
        view.desText2 = Make.Text(view.levelPageRoot, "desText2");

        view.settingPage = Make.Ui(t, "settingPage", false).transform;
        view.audioSwitch = Make.Button(view.settingPage, "audioSwitch");
        view.shakeSwitch = Make.Button(view.settingPage, "shakeSwitch");
        view.nameInputField = Make.Ui(view.settingPage, "nameInputField").AddComponent<UnityEngine.UI.InputField>();
        view.closeBtn_set = Make.Button(view.settingPage, "closeBtn_set");
        view.switchImageList = Make.Sprites("switch", 2);

        view.tryPage = Make.Ui(t, "tryPage", false).transform;
        view.tryBtn = Make.Button(view.tryPage, "tryBtn");
        view.closeBtn_try = Make.Button(view.tryPage, "closeBtn_try");
        view.rolePosition_try = Make.Slots(view.tryPage, "rolePosition_try", 4);
        return t;
    }
}
