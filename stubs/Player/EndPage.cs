// Stand-in for the end page of Unity scene 0 (EndUILogic + EndUIView), built in code.
using UnityEngine;

public static class EndPage
{
    public static Transform Build(Transform parent)
    {
        GameObject page = Make.Ui(parent, "endPage", false);
        EndUIView view = page.AddComponent<EndUIView>();
        page.AddComponent<EndUILogic>().view = view;
        Transform t = page.transform;

        view.lengthText = Make.Text(t, "lengthText");
        view.killText = Make.Text(t, "killText");
        view.rankImage = Make.Image(t, "rankImage");
        view.rankImageList = Make.Sprites("rank", 9);
        view.bannerInfoText = Make.Text(t, "bannerInfoText");
        view.addItem_1 = AddItem(t, "addItem_1");
        view.addItem_2 = AddItem(t, "addItem_2");

        view.tripleButton = Make.Button(Make.Ui(t, "tripleGroup").transform, "tripleButton");
        view.numItem_triple = Make.Numbers(view.tripleButton.transform, "numItem_triple", 5).transform;
        view.singleButton = Make.Button(Make.Ui(t, "singleGroup").transform, "singleButton");
        view.numItem_single = Make.Numbers(view.singleButton.transform, "numItem_single", 5).transform;
        view.videoButton = Make.Button(t, "videoButton");

        view.leftGroup = Make.Ui(t, "leftGroup").transform;
        view.rightGroup = Make.Ui(t, "rightGroup").transform;
        view.chiziRoot = Make.Ui(t, "chiziRoot", false).transform;
        view.flyAni = Make.Ui(t, "flyAni", false).AddComponent<Animator>();
        return t;
    }

    private static Transform AddItem(Transform parent, string name)
    {
        Transform item = Make.Ui(parent, name).transform;
        Make.Text(item, "conditionText");
        Make.Text(item, "moneyNum");
        return item;
    }
}
