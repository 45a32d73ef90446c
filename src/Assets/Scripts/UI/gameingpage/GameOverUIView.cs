/*
 * Holds Inspector references for the revive prompt, results overlay and level-up panel that
 * GameOverUILogic drives. The sprite lists are indexed directly: numberImageList by seconds left,
 * gameOverTypeImageList by outcome type, and the level lists by the current level, with
 * levelUpImageList indexed one lower.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverUIView : MonoBehaviour
{
    public List<Sprite> numberImageList;
    public List<Sprite> levelUpImageList;
    public List<Sprite> currentLevelImageList;
    public List<Sprite> levelIconList;
    public List<Sprite> gameOverTypeImageList;
    public Transform rebornPage;
    public Button rebornBtn;
    public Button cancelBtn_reborn;
    public Image timerImage;

    public Transform overPage;
    public Button closeBtn_overPage;
    public Image titleImage;
    public Transform pointUpPage;
    public Image slider;
    public Image icon_pointPage;
    public Image currentLevelTextImage;

    public Transform levelUpPage;
    public Image icon_levelUpPage;
    public Image levelUpTextImage;
    public Text unlockText1;
    public Text unlockText2;
    public Transform tweenkleRoot;
    public Transform rotate;
}
