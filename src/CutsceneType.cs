/// <summary>
/// Two cutscene kinds, ENTER and LEAVE, numbered 0 and 1 by default.
/// </summary>
public enum CutsceneType
{
    ENTER,
    LEAVE
}
