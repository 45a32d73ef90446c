/*
 * Unlock state for one role job, defaulting to RoleUnlockType.购买解锁 and a maximum progress of 5.
 */
using UnityEngine;

public class UnlockRoleType    //解锁角色数据
{
    public int job;
    public bool isUnlock;
    public int currentProgress;
    public RoleUnlockType unlockType = RoleUnlockType.购买解锁;
    public int maxProgress = 5;

}
