/*
 * Holds the scene references for the in-match HUD, such as the kill banner, body-slice icons,
 * leaderboard rows, countdown and swipe guide, that GameUILogic drives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUIView : MonoBehaviour
{
    /// <summary>
    /// Streak sprites indexed by kill count minus two, with the last sprite reused past the end.
    /// </summary>
    public List<Sprite> killTimeImgList;
    //退出按钮
    public Button reLoadBtn;

    //携带身体数量
    public Transform hpGroup;

    //武器数量
    public Text weaponCount;

    //携带击杀信息
    public Transform killInfoItem;

    //排行榜
    public Transform rankingGroup;
    //计时器
    public Transform timerNumItem;
    //扎到红框
    public CanvasGroup redFrame;

    //开始
    public Image gameStartImage;

    //滑动引导
    public Transform guideGroup;
    public Transform pathGroup;

    public Transform figer;
}
