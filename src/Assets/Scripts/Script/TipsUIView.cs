/*
 * Holds Inspector references for the tips canvas that TipsUILogic animates: the text tip, unlock
 * window, fade mask and money-burst pieces.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TipsUIView : MonoBehaviour
{
    public CanvasGroup TipsGroupRoot;//通用文字提示
    public Transform unlockPlayerTipRoot;//角色解锁界面提示
    public Transform rolePositionRoot;
    public Button okBtn;

    public CanvasGroup maskRoot;//全屏Mask

    public CanvasGroup MoneyTipRoot;//获得钱币提示
    public Image bgCircle;
    public Image lightCircle;
    public List<Image> starsList;
}
