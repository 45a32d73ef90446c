/*
 * Stores Inspector-assigned prefabs and sprite lists that other scripts read through the
 * singleton; it has no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePrefab : MonoSingleton<GamePrefab>
{
    public GameObject bloodEffect;

    public GameObject bigBloodEffect;

    public GameObject bodySliceEffect;

    /// <summary>
    /// LandEffect picks from lists 0 to 3 according to the name of the sliced piece, falling back
    /// to list 0.
    /// </summary>
    public List<Sprite> bloodEffectImgList0;
    public List<Sprite> bloodEffectImgList1;
    public List<Sprite> bloodEffectImgList2;
    public List<Sprite> bloodEffectImgList3;

    public GameObject addSliceEffect;

    public List<Sprite> addSliceEffectImgList;

    /// <summary>
    /// 玩家克隆预制体
    /// </summary>
    public List<GameObject> aiPlayerPrefabList;

    /// <summary>
    /// 玩家受伤特效
    /// </summary>
    public List<Sprite> purpleHurtEffect;
    /// <summary>
    /// LandEffect reads hurt lists at random indices 0 to 2, so each list it uses needs at least
    /// three sprites.
    /// </summary>
    public List<Sprite> blueHurtEffect;
    public List<Sprite> greenHurtEffect;
    public List<Sprite> silverHurtEffect;
    public List<Sprite> pinkHurtEffect;
    public List<Sprite> orangeHurtEffect;
    public List<Sprite> redHurtEffect;



    #region 被杀的切片特质
    /// <summary>
    /// Slice-down lists are also read at indices 0 to 2 and need at least three sprites each.
    /// </summary>
    public List<Sprite> purpleEffect_slicedown;
    public List<Sprite> orangeEffect_slicedown;
    public List<Sprite> greenEffect_slicedown;
    public List<Sprite> pinkEffect_slicedown;
    #endregion

    public GameObject axe;
}
