/*
 * Holds the player data that the menu and the game share. InitPlayerMoney_Point_Level_Name copies
 * money, total points, name and both switches from PlayerDataSave. It then derives the rank and
 * the points within that rank from the total. Finally it rebuilds the unlock entry for roles 0-3
 * from saved state and UnlockEventConfig, so that config must be loaded first. The two Caculate
 * methods are pure reward formulas.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 菜单与游戏之间传递的数据
/// </summary>
public class DataPass : MonoSingleton<DataPass>
{
    public int firstLenth = 3;//初始体长
    public int selectedRoleJob;
    public string playerName;
    public int money;
    public int pointAll;//总积分
    public int currentLevel;//段位 0-4
    public int currentPoint;//当前段位内的积分
    public int levelUpPoint;//升到下一段位所需积分
    public bool audioSwitch;
    public bool shakeSwitch;
    /// <summary>
    /// Keyed by job 0-3; each reload overwrites the entries in place rather than adding new ones.
    /// </summary>
    public Dictionary<int, UnlockRoleType> RoleUnlockList = new Dictionary<int, UnlockRoleType>();

    //重读钱、积分、段位、名字、开关与角色解锁状态
    public void InitPlayerMoney_Point_Level_Name()
    {
        money = MonoSingleton<PlayerDataSave>.Instance.GetCurrentMoneyNum();
        pointAll = MonoSingleton<PlayerDataSave>.Instance.GetCurrentPointAll();
        playerName = MonoSingleton<PlayerDataSave>.Instance.GetPlayerName();
        audioSwitch = MonoSingleton<PlayerDataSave>.Instance.GetAudioSwitchState();
        shakeSwitch = MonoSingleton<PlayerDataSave>.Instance.GetShakeSwitchState();

        //段位i升级需要100*(i+1)积分，最高段位4不再升级
        currentLevel = 0;
        currentPoint = pointAll;
        levelUpPoint = 100;
        // Example: 350 points pays 100 for rank 0 and 200 for rank 1, leaving rank 2 with 50
        // points and 300 needed. At rank 4 the threshold becomes int.MaxValue, which ends the
        // loop.
        while (currentPoint >= levelUpPoint)
        {
            currentPoint -= levelUpPoint;
            currentLevel++;
            levelUpPoint = currentLevel < 4 ? 100 * (currentLevel + 1) : int.MaxValue;
        }

        for (int i = 0; i < 4; i++)
        {
            UnlockRoleType role = new UnlockRoleType();
            role.job = i;
            role.isUnlock = MonoSingleton<PlayerDataSave>.Instance.isRoleUnlock(i);
            role.currentProgress = MonoSingleton<PlayerDataSave>.Instance.GetRoleVideoUnlockProgress(i);
            UnlockEventConfig unlockEvent = UnlockEventConfig.func_Get_hx(GetRoleUnlockEventID(i).ToString());
            if (int.Parse(unlockEvent.eventType) == (int)UnlockEventType.video)
            {
                role.unlockType = RoleUnlockType.视频解锁;
            }
            RoleUnlockList[i] = role;
        }
    }

    /// <summary>
    /// Returns the id of the first config, in dictionary order, whose eventID equals the job; it
    /// returns 0 when none matches.
    /// </summary>
    public int GetRoleUnlockEventID(int job)
    {
        foreach (KeyValuePair<string, UnlockEventConfig> item in UnlockEventConfig.AllConfig)
        {
            if (int.Parse(item.Value.eventID) == job)
            {
                return int.Parse(item.Value.id);
            }
        }
        return 0;
    }

    //type 0: 身高奖励 1: 击杀奖励
    public int CaculateMoney(int type, int num)
    {
        if (type == 0)
        {
            return num * 10;
        }
        return num * 20;
    }

    //排名1最好，共8名
    public int CaculatePoint(int rank)
    {
        // Rank 1 gives 80 and rank 8 gives 10; rank 9 or worse is clamped to 0.
        return Mathf.Max(0, (9 - rank) * 10);
    }
}
