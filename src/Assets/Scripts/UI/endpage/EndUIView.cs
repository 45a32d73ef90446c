/*
 * Holds Inspector-assigned references for the end-of-match results screen; EndUILogic reads and
 * animates them, and this class keeps no logic of its own.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndUIView : MonoSingleton<EndUIView>
{
    public Text lengthText;
    public Text killText;
    public Image rankImage;
    public Text bannerInfoText;
    public Transform addItem_1;
    public Transform addItem_2;
    public Button tripleButton;
    public Button videoButton;
    public Button singleButton;
    public Transform numItem_triple;
    public Transform numItem_single;
    /// <summary>
    /// Indexed directly by the rank number that EndUILogic receives.
    /// </summary>
    public List<Sprite> rankImageList;
    public Transform leftGroup;
    public Transform rightGroup;
    public Transform chiziRoot;         //赢实力的尺子
    public Animator flyAni;             //尺子飞走动画


}
