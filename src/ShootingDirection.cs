/// <summary>
/// Internal direction set ordered UP, DOWN, LEFT, RIGHT, with no IDLE.
/// </summary>
enum ShootingDirection
{
    UP,
    DOWN,
    LEFT,
    RIGHT
}
