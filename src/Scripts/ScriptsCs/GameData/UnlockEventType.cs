/// <summary>
/// Codes parsed from config eventType; DataPass checks video (0).
/// </summary>
public enum UnlockEventType
{
    video = 0,
    money = 1,
}
