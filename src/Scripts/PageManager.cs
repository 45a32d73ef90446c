/*
 * Switches between the menu, end and in-game states. Each Show method first hides both UI pages
 * through CloseAllPage, then shows what it needs, hands off to the matching UI logic singleton and
 * swaps the background music. The object survives scene loads, so its page references stay valid.
 */
using UnityEngine;

public class PageManager : MonoSingleton<PageManager>
{
    public Transform menuPage;

    public Transform endPage;

    void Awake()
    {
        DontDestroyOnLoad(this.transform);
    }

    public void ShowMenuPage()
    {
        CloseAllPage();
        menuPage.gameObject.SetActive(true);
        MonoSingleton<MenuUILogic>.Instance.InitGame();
        MonoSingleton<SoundManagerMenu>.Instance.endBgm.Stop();
        MonoSingleton<SoundManagerMenu>.Instance.PlayMenuBgm();
    }

    /// <summary>
    /// The arguments are passed on to EndUILogic.Show with killNum ahead of bodySliceNum.
    /// </summary>
    public void ShowEndPage(int rankNum,int bodySliceNum,int killNum,string killYouPlayerName,int type)
    {
        MonoSingleton<SoundManagerMenu>.Instance.PlayEndBgm();
        CloseAllPage();
        endPage.gameObject.SetActive(true);
        MonoSingleton<EndUILogic>.Instance.Show(rankNum,killNum, bodySliceNum, killYouPlayerName,type);
    }


    public void ShowGamePage()
    {
        // Starting a game first closes the icon ad through the SDK manager's sdkRoot, before any
        // setup runs.
        MonoSingleton<NewSDKManager>.Instance.sdkRoot.CloseIconAd_Self();
        CloseAllPage();
        // The scene object is looked up by name only once and then cached on MenuUILogic.
        // GameObject.Find returns only active objects, so it must be active the first time this
        // runs.
        if (MonoSingleton<MenuUILogic>.Instance.gameSceneObj == null)
        {
            MonoSingleton<MenuUILogic>.Instance.gameSceneObj = GameObject.Find("GameSceneObj");
        }
        MonoSingleton<MenuUILogic>.Instance.gameSceneObj.SetActive(true);
        MonoSingleton<GameData>.Instance.InitData();
        MonoSingleton<ControllerEvent>.Instance.InitData();
        MonoSingleton<GameUILogic>.Instance.InitData();
        MonoSingleton<AIPlayerManager>.Instance.InitData();
        MonoSingleton<SoundManagerMenu>.Instance.menuBgm.Stop();
        MonoSingleton<SoundManager>.Instance.PlayGameBgm();
    }
    public void CloseAllPage()
    {
        endPage.gameObject.SetActive(false);
        menuPage.gameObject.SetActive(false);
    }

}
