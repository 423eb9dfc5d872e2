/*
 * Moves a fireball along one axis each physics step and reverses it while the clock runs backward.
 * It destroys itself on touching a wall or the player, and kills the player in the latter case.
 */
using UnityEngine;

public class Fireball_script : MonoBehaviour
{

    [SerializeField] public FireballDirection Direction = FireballDirection.IDLE;
    public float Speed = 3.0F;
    [SerializeField] private ClockScript Clock;

    private Rigidbody2D mRb;

    private void Start()
    {
        mRb = gameObject.GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
            return;
        }
        if(collision.gameObject.tag == "Player")
        {
            // Destroy takes effect only at the end of the frame, so the player lookup below still
            // runs.
            Destroy(gameObject);
            collision.gameObject.GetComponent<PlayerControllerScript>().KillPlayer();
        }
    }
    /// <summary>
    /// Each step sets both the travel vector and the sprite rotation from Direction. IDLE leaves
    /// the rotation as it is and does not move.
    /// </summary>
    private void FixedUpdate()
    {
        Vector2 direction;
        switch(Direction)
        {
            case FireballDirection.UP:
                direction = new Vector2(0,1);
                transform.rotation = Quaternion.Euler(0, 0, -90);
                break;
            case FireballDirection.DOWN: 
                direction = new Vector2(0, -1);
                transform.rotation = Quaternion.Euler(0, 0, 90);
                break;
            case FireballDirection.LEFT:
                direction = new Vector2(-1, 0);
                transform.rotation = Quaternion.Euler(0, 0, 0);
                break;
            case FireballDirection.RIGHT:
                direction = new Vector2(1, 0);
                transform.rotation = Quaternion.Euler(0, 0, 180);
                break;
            default:
                direction = new Vector2(0, 0);
                break;
        }
        float multiplier = 1;
        if (!Clock.IsTimeForward()) { multiplier = -1; }
        // With a 0.02 s step, movement per step is Speed times 0.02, for example 3 x 0.02 = 0.06
        // units. It is negated while time runs back.
        mRb.MovePosition(mRb.position + direction * multiplier * Speed * Time.fixedDeltaTime);
    }
}
