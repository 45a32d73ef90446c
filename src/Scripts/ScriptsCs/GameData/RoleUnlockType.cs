/// <summary>
/// How a role unlocks; DataPass picks the second for video events.
/// </summary>
public enum RoleUnlockType
{
    购买解锁,
    视频解锁,
}
