/*
 * Kills the player while they stand in this trigger during the wrong time direction;
 * livesOnForward says whether it is harmless in forward time. Entering and leaving keep a
 * reference to the player's controller, and Update checks the clock against it each frame.
 */
using UnityEngine;

public class FireIceScript : MonoBehaviour
{
    [SerializeField] private bool livesOnForward = true;
    [SerializeField] private ClockScript clockScript;

    private PlayerControllerScript CollisionWithPlayer;
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            CollisionWithPlayer = null;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            CollisionWithPlayer = collision.gameObject.GetComponent<PlayerControllerScript>();
        }
    }

    private void Update()
    {
        
        if(CollisionWithPlayer == null)
        {
            return;
        }
        if(clockScript.IsTimeForward() != livesOnForward)
        {
            CollisionWithPlayer.KillPlayer();
        }
    }
}
