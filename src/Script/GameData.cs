/*
 * Holds the shared match state as a singleton: map bounds, effect pools, the dictionaries of live
 * players and kills, timers and tuning values, plus helpers that pick spawn positions and tear
 * down a round. Awake sets fixed bounds and timings, and InitData must then run at game start
 * because it creates the dictionaries that CreatPlayer and LandEffect write into. LandEffect fills
 * and drains the three effect pools. CleanObjOnTheMap destroys everything those pools hold along
 * with the map's spawned objects, keeping only the object named PlayerRoot, which
 * SendPlayerRootModelToEndPage moves to the results scene.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameData : MonoSingleton<GameData>
{
    /// <summary>
    /// Map bounds in world units; GetMapRandomPosition draws x from left to right and y from down
    /// to up, with each upper bound excluded.
    /// </summary>
    public int mapLeft;
    public int mapRight;
    public int mapUp;
    public int mapDown;

    //血液特效池
    public List<GameObject> bloodEffectPool;
    //大血液特效池
    public List<GameObject> bigbloodEffectPool;
    //四肢特效池
    public List<GameObject> bodySliceEffectPool;

    /// <summary>
    /// 通用充许生成的坐标Root
    /// </summary>
    public Transform commonLegalPositionRoot;
    /// <summary>
    /// 身体切片落地的特效
    /// </summary>
    public Dictionary<Transform, List<Transform>> bodySliceEffectDic;

    /// <summary>
    /// 当前存活着的玩家
    /// </summary>
    public Dictionary<string, PlayerType> currentPlayerDic;
    /// <summary>
    /// 玩家击败次数(唯一Id，击杀者唯一Id)
    /// </summary>
    public Dictionary<string, List<KillInfoType>> playerKillTimesDic;

    public Dictionary<string, string> killInfoCacheDic;
    /// <summary>
    /// 游戏每轮时间
    /// </summary>
    public int timePerCourt;

    public int playerMoveSpeed = 65;
    /// <summary>
    /// AI数量
    /// </summary>
    [HideInInspector]
    public int aiPlayerCount = 4;

    /// <summary>
    /// 每轮剩余时间
    /// </summary>
    public int timePerCounr_current;
    //击杀距离倍数
    [HideInInspector]
    public float weaponFirstScale;
    public float reFillWeaponTime = 2;

    [HideInInspector]
    public int reBornMaxTime;

    [HideInInspector]
    public string killYouPlayerName;

    /// <summary>
    /// 当前玩家排名
    /// </summary>
    public int currentPlayerRank;

    /// <summary>
    /// 当前玩家身体总长度
    /// </summary>
    public int currentPlayerBodySlice;

    /// <summary>
    /// 游戏结束
    /// </summary>
    public bool isGameOver;

    /// <summary>
    /// Runs once when the component wakes, while InitData separately resets the per-game
    /// collections.
    /// </summary>
    void Awake()
    {
        reBornMaxTime = 9;
        timePerCourt = 65;
        isGameOver = false;

        mapLeft = -280;
        mapRight = 440;
        mapUp = 215;
        mapDown = -460;
    }

    //游戏开始初始化
    public void InitData()
    {
        // Fresh dictionaries on each call drop any players, kills and slice effects left from a
        // previous game.
        currentPlayerDic = new Dictionary<string, PlayerType>();
        playerKillTimesDic = new Dictionary<string, List<KillInfoType>>();
        bodySliceEffectDic = new Dictionary<Transform, List<Transform>>();

        //setup
        aiPlayerCount = 7;
        weaponFirstScale = 1.2f;
        // DataPass must already hold the starting length when InitData runs, since the value is
        // copied here once.
        currentPlayerBodySlice = DataPass.Instance.firstLenth;
    }

    /// <summary>
    /// 获取地图范围内随机一个坐标
    /// </summary>
    public Vector2 GetMapRandomPosition()
    {
        // Integer Random.Range excludes the maximum, so with the Awake bounds x falls in -280..439
        // and y in -460..214.
        int x = Random.Range(GameData.Instance.mapLeft, GameData.Instance.mapRight);
        int y = Random.Range(GameData.Instance.mapDown, GameData.Instance.mapUp);

        Vector2 position = new Vector2(x, y);
        return position;
    }
    /// <summary>
    /// 获取地图上随机一个合法的坐标
    /// </summary>
    public Vector2 GetRandomCommonLegalPosition()
    {
        // The root needs at least one child: an empty root gives index 0, and GetChild then
        // throws.
        int index = Random.Range(0, commonLegalPositionRoot.childCount);
        float x = commonLegalPositionRoot.GetChild(index).position.x;
        // The world z becomes the Vector2 y, mapping the ground plane x/z onto Vector2 x/y.
        float y = commonLegalPositionRoot.GetChild(index).position.z;

        Vector2 position = new Vector2(x, y);
        return position;
    }

    /// <summary>
    /// 获取附近的随机合法坐标
    /// </summary>
    public Vector3 GetRandomCommonLegalPosition_Closed(Vector3 targetPosition, float minDistance, float maxDistance)
    {
        List<Vector3> legalPositionList = new List<Vector3>();
        for (int i = 0; i < commonLegalPositionRoot.childCount; i++)
        {
            Vector3 position = commonLegalPositionRoot.GetChild(i).transform.position;
            // Both bounds are strict: with min 10 and max 50, a point 30 away qualifies while one
            // exactly 50 away does not.
            if (Vector3.Distance(targetPosition, position) < maxDistance && Vector3.Distance(targetPosition, position) > minDistance)
            {
                legalPositionList.Add(position);
            }
        }

        if (legalPositionList.Count > 0)
        {
            return legalPositionList[Random.Range(0, legalPositionList.Count)];
        }
        else
        {
            // When no point lies in the ring, any legal point is used and lifted back to 3D at
            // height 0.
            Vector2 position = GetRandomCommonLegalPosition();
            return new Vector3(position.x, 0, position.y);
        }
    }

    #region 玩法中的附加功能

    /// <summary>
    /// 玩家死亡重新生成
    /// </summary>
    public void CreatPlayer(int roleJob, string name, int length)
    {
        List<Vector3> bornPositionList = new List<Vector3>();
        // Collects every child of the spawn group at a fixed height, then picks one at random; the
        // group must not be empty.
        for (int i = 0; i < AIPlayerManager.Instance.bornPositionGroup.childCount; i++)
        {
            float x = AIPlayerManager.Instance.bornPositionGroup.GetChild(i).position.x;
            float y = 5.4f;
            float z = AIPlayerManager.Instance.bornPositionGroup.GetChild(i).position.z;
            bornPositionList.Add(new Vector3(x, y, z));
        }
        int cuurentIndex = Random.Range(0, bornPositionList.Count);
        Vector3 bornPosition = bornPositionList[cuurentIndex];

        // roleJob indexes aiPlayerPrefabList directly, so it must be a valid index into that list.
        GameObject newAiPlayer = GameObject.Instantiate(GamePrefab.Instance.aiPlayerPrefabList[roleJob]);
        newAiPlayer.transform.SetParent(AIPlayerManager.Instance.aiPlayerGroup);
        // The name PlayerRoot is what SendPlayerRootModelToEndPage and CleanObjOnTheMap look up,
        // making this the object they treat as the player.
        newAiPlayer.name = "PlayerRoot";
        newAiPlayer.transform.position = bornPosition;

        PlayerAni ani = newAiPlayer.transform.GetComponent<PlayerAni>();
        ani.InitPlayer(length);
        ani.playerName.text = name;
        // Strips the AiPlayerController component from the clone; Destroy takes effect at the end
        // of the frame.
        GameObject.Destroy(newAiPlayer.GetComponent<AiPlayerController>());

        PlayerType newPlayer = new PlayerType();
        // Every respawn uses the id 0000, so after the first entry the ContainsKey check skips the
        // add and the earlier PlayerType object stays in the dictionary.
        newPlayer.id = "0000";
        newPlayer.name = name;
        newPlayer.job = roleJob.ToString();
        newPlayer.isAlive = true;
        newPlayer.length = length;

        if (!GameData.Instance.currentPlayerDic.ContainsKey(newPlayer.id))
        {
            GameData.Instance.currentPlayerDic.Add(newPlayer.id, newPlayer);
        }
    }

    //将playerRootModel转移到结算页面场景
    public void SendPlayerRootModelToEndPage()
    {
        // Takes the first child named PlayerRoot; the end-page anchor must be active, because
        // GameObject.Find skips inactive objects.
        Transform playerRoot = AIPlayerManager.Instance.aiPlayerGroup.Find("PlayerRoot");
        playerRoot.SetParent(GameObject.Find("EndPageRolePosition").transform);
        playerRoot.localPosition = Vector3.zero;
        playerRoot.Find("PlayerMesh").localRotation = Quaternion.Euler(Vector3.zero);
        playerRoot.transform.Find("PlayerMesh").GetComponent<PlayerMove>().ChangePlayerAni(PlayerMove.角色动画.站立);
        //移除玩家箭头
        playerRoot.Find("PlayerMesh/ShadowCanvas/Arrow").gameObject.SetActive(false);
        // A missing PlayerCamera makes Find return null, and the empty catch ignores the resulting
        // exception.
        try
        {
            playerRoot.Find("PlayerCamera").gameObject.SetActive(false);
        }
        catch { }

        // The game scene root is hidden last, after the player has been re-parented to the
        // end-page anchor.
        GameObject.Find("GameSceneObj").gameObject.SetActive(false);
    }
    //关闭所有角色的碰撞体
    public void CloseAllPlayerCollider()
    {
        for (int i = 0; i < AIPlayerManager.Instance.aiPlayerGroup.childCount; i++)
        {
            // Each child of the group must carry a BoxCollider, or col is null and the next line
            // throws.
            BoxCollider col = AIPlayerManager.Instance.aiPlayerGroup.GetChild(i).GetComponent<BoxCollider>();
            col.enabled = false;
        }
    }
    /// <summary>
    /// Clears a finished round by destroying other players, axes, landed limbs and every pooled or
    /// grouped effect, then resetting the trees; the PlayerRoot player survives.
    /// </summary>
    public void CleanObjOnTheMap()
    {
        //其他AI
        for (int i = 0; i < AIPlayerManager.Instance.aiPlayerGroup.childCount; i++)
        {
            Transform tf = AIPlayerManager.Instance.aiPlayerGroup.GetChild(i);
            // Skipping PlayerRoot keeps the player model for the results page.
            if (tf.name == "PlayerRoot") continue;
            // Destroy is deferred to the end of the frame, so childCount stays stable while the
            // loop runs.
            GameObject.Destroy(tf.gameObject);
        }
        //斧头
        Transform axeGroup = GameObject.Find("AxeGroup").transform;
        for (int i = 0; i < axeGroup.childCount; i++)
        {
            GameObject.Destroy(axeGroup.GetChild(i).gameObject);
        }
        //四肢
        Transform clipGroup = GameObject.Find("BodyClipGroupOnTheLand").transform;
        for (int i = 0; i < clipGroup.childCount; i++)
        {
            GameObject.Destroy(clipGroup.GetChild(i).gameObject);
        }
        //血效果
        for (int i = 0; i < bloodEffectPool.Count; i++)
        {
            GameObject.Destroy(bloodEffectPool[i].gameObject);
        }
        // Clearing the lists keeps later LandEffect calls from reusing destroyed objects.
        bloodEffectPool.Clear();
        //大血池
        for (int i = 0; i < bigbloodEffectPool.Count; i++)
        {
            GameObject.Destroy(bigbloodEffectPool[i].gameObject);
        }
        bigbloodEffectPool.Clear();
        //身体分解特效池
        for (int i = 0; i < bodySliceEffectPool.Count; i++)
        {
            GameObject.Destroy(bodySliceEffectPool[i].gameObject);
        }
        bodySliceEffectPool.Clear();
        //玩家

        try
        {
            // Removes the first child of this object if there is one; GetChild throws when there
            // are none, and the empty catch absorbs that.
            GameObject.Destroy(this.transform.GetChild(0).gameObject);
        }
        catch { }

        // Also destroys effects still sitting in the LandEffect groups, including active ones that
        // had not yet returned to a pool.
        for (int i = 0; i < LandEffect.Instance.bigBloodEffectGroup.childCount; i++)
        {
            GameObject.Destroy(LandEffect.Instance.bigBloodEffectGroup.GetChild(i).gameObject);
        }
        for (int i = 0; i < LandEffect.Instance.bodySliceEffectGroup.childCount; i++)
        {
            GameObject.Destroy(LandEffect.Instance.bodySliceEffectGroup.GetChild(i).gameObject);
        }
        for (int i = 0; i < LandEffect.Instance.bloodEffectGroup.childCount; i++)
        {
            GameObject.Destroy(LandEffect.Instance.bloodEffectGroup.GetChild(i).gameObject);
        }
        // Puts every tree back in its standing pose for the next round.
        MapManager.Instance.ReSetAllTrees();
    }
    #endregion
}
