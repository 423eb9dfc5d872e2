/// <summary>
/// Four travel directions plus IDLE, which leaves a shooter unable to fire.
/// </summary>
public enum FireballDirection
{
    UP,
    RIGHT,
    DOWN,
    LEFT,
    IDLE
}
