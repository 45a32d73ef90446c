/*
 * Holds the Inspector-assigned menu widgets that MenuUILogic reads and changes, and has no
 * behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuUIView : MonoBehaviour
{
    public Material grayShader;

    /// <summary>
    /// The play button's sprite switches between playImg and buyImg depending on whether the shown
    /// role is locked.
    /// </summary>
    public Button playButton;
    public Button videoButton;
    public Button settingButton;
    public Button levelButton;
    public Button leftButton;
    public Button rightButton;


    public Transform logo_Common;

    public Button fightBtn1;
    public Button fightBtn2;
    public Button fightBtn3;

    public Sprite playImg;
    public Sprite buyImg;
    public Text videoText;
    public Transform moveImage;
    public Transform UnlockInfo;
    public Text selectText;
    public Text selectProgress;

    public Text moneyText;
    public Transform saoguang_Money;
    public Transform moneyTweenkle;

    public Transform loadPage;
    public Transform logo_LoadPage;
    public Image loadProgressSlider;
    public Transform loadingRotate;

    /// <summary>
    /// One child per role, in the same order as RoleUnlockList.
    /// </summary>
    public Transform roleGroup;

    public Transform levelPageRoot;
    public Image levelIcon;
    public Image levelTitle;
    public Button leftButton_levelPage;
    public Button rightButton_levelPage;
    public Button closeBtn_levelPage;
    public Text desText;
    public Text desText2;
    /// <summary>
    /// Indexed by level and used by both the level page and the level button.
    /// </summary>
    public List<Sprite> levelImageList;
    public List<Sprite> levelTitleImageList;

    public Image levelSlider;
    public Transform redPoint;
    public Image levelButtonImage;
    public Transform saoguang_Level;

    public Transform settingPage;
    public Button audioSwitch;
    public Button shakeSwitch;
    public InputField nameInputField;
    public Button closeBtn_set;
    /// <summary>
    /// Index 0 is the off sprite and index 1 the on sprite, for both the audio and shake switches.
    /// </summary>
    public List<Sprite> switchImageList;
    public Transform tryPage;
    public Button tryBtn;
    public Button closeBtn_try;
    /// <summary>
    /// One child per role, in the same order as roleGroup.
    /// </summary>
    public Transform rolePosition_try;
}
