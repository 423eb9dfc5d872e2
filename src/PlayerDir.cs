/// <summary>
/// Player direction values, in the same order as FireballDirection, IDLE last.
/// </summary>
public enum PlayerDir
{
    UP,
    RIGHT,
    DOWN,
    LEFT,
    IDLE
}
