/*
 * Spawns the AI-controlled players at the start of a match and later reports whether the match is
 * over. InitData first clears the dead list. CreatAiPlayer then picks distinct spawn points and
 * distinct name configs, instantiates one prefab per pick under aiPlayerGroup and registers a
 * PlayerType for each in GameData.currentPlayerDic, after which the ranking UI is refreshed.
 * IsGameEnd is polled separately and adds to deadPlayerName across calls from the children of
 * aiPlayerGroup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//用于管理AI玩家
public class AIPlayerManager : MonoSingleton<AIPlayerManager>
{
    public Transform bornPositionGroup;
    public Transform aiPlayerGroup;

    /// <summary>
    /// 死亡的玩家
    /// </summary>
    public List<string> deadPlayerName;

    /// <summary>
    /// 创建mono类
    /// </summary>
    public void InitData()
    {
        // Reset before spawning so IsGameEnd starts counting from zero for this match.
        deadPlayerName = new List<string>();
        CreatAiPlayer(GameData.Instance.aiPlayerCount, 3);
        GameUILogic.Instance.SetRankingInfo();
    }

    //出生地v3
    //每次随机从出生地中选取N个角色进行生成，并返回其随机坐标
    private void CreatAiPlayer(int num, int length)
    {
        List<Vector3> position = new List<Vector3>();   //所有出生地集合
        List<AiPlayerNameConfig> xingMing = new List<AiPlayerNameConfig>(); //所有名字集合
        foreach (KeyValuePair<string, AiPlayerNameConfig> item in AiPlayerNameConfig.AllConfig)
        {
            xingMing.Add(item.Value);
        }
        for (int i = 0; i < bornPositionGroup.childCount; i++)
        {
            float x = bornPositionGroup.GetChild(i).position.x;
            float y = 5.4f;
            float z = bornPositionGroup.GetChild(i).position.z;
            position.Add(new Vector3(x, y, z));
        }

        //进行num次去重随机选择，作用于出身地集合Index
        List<int> index = new List<int>();
        // Rejection sampling for num distinct indices: with 10 spawn points and num 4, repeats are
        // discarded until four different indices are collected.
        while (index.Count < num)
        {
            int random = UnityEngine.Random.Range(0, position.Count);
            if (index.Contains(random) == false)
            {
                index.Add(random);
            }
        }
        //进行num次去重随机选择，作用于名字集合
        List<int> name = new List<int>();
        while (name.Count < num)
        {
            int random = UnityEngine.Random.Range(0, xingMing.Count);
            if (name.Contains(random) == false)
            {
                name.Add(random);
            }
        }
        //根据生成的Index循环生成vector3的出身地位置
        for (int i = 0; i < index.Count; i++)
        {
            Vector3 bornTransform = position[index[i]];

            //随机生成角色预制体 id
            int randomRole = Random.Range(0, GamePrefab.Instance.aiPlayerPrefabList.Count);
            AiPlayerNameConfig tempConfig = xingMing[name[i]];
            // The config's job string, parsed as an int, is both the prefab index and the Job used
            // for the name colour.
            GameObject tempGameObject = GamePrefab.Instance.aiPlayerPrefabList[int.Parse(tempConfig.job)];
            GameObject bornPlayer = GameObject.Instantiate(tempGameObject, bornTransform, tempGameObject.transform.rotation);
            bornPlayer.transform.SetParent(aiPlayerGroup);
            // The object name "name#id" is what IsGameEnd records in deadPlayerName.
            bornPlayer.name = tempConfig.name + "#" + tempConfig.id;
            PlayerAni p = bornPlayer.GetComponent<PlayerAni>();
            p.playerID = tempConfig.id;
            p.playerName.text = tempConfig.name;
            p.playerName.color = UIUtil.GetTextColor((Job)int.Parse(tempConfig.job));

            //初始化长度
            PlayerAni bornPlayer_PlayerAni = bornPlayer.GetComponent<PlayerAni>();
            bornPlayer_PlayerAni.InitPlayer(length);

            //创建玩家数据类
            PlayerType tempType = new PlayerType();
            tempType.id = tempConfig.id;
            tempType.name = tempConfig.name;
            tempType.job = tempConfig.job;
            tempType.isAlive = true;
            tempType.length = p.bodyClipCount_Current;

            // Dictionary.Add throws if an entry with this id is already in currentPlayerDic.
            GameData.Instance.currentPlayerDic.Add(tempType.id, tempType);
        }
    }

    //游戏结束，当所有玩家死亡
    public bool IsGameEnd()
    {
        for (int i = 0; i < aiPlayerGroup.childCount; i++)
        {
            bool isDead = aiPlayerGroup.GetChild(i).GetComponent<PlayerTrigger>().isCurrentPlayerDead;
            if (isDead)
            {
                string name = aiPlayerGroup.GetChild(i).name;
                if (!deadPlayerName.Contains(name))
                {
                    deadPlayerName.Add(name);
                }
            }
        }

        // True only once the number of recorded dead names equals aiPlayerCount and none of them
        // is "PlayerRoot", the name that ControllerEvent.PlayerReBorn removes from this list on
        // respawn.
        if (deadPlayerName.Count == GameData.Instance.aiPlayerCount && !deadPlayerName.Contains("PlayerRoot"))
        {
            return true;
        }

        return false;
    }
}
