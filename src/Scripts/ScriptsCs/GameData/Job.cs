/// <summary>
/// Role kinds 0-3, the jobs DataPass builds unlock entries for.
/// </summary>
public enum Job
{
    胡萝卜 = 0,
    黄瓜 = 1,
    火腿 = 2,
    茄子 = 3,
}
