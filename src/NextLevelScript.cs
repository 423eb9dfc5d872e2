/*
 * When the player enters this trigger, it starts the player's walk out of the level, which loads
 * the next scene when it ends.
 */
using UnityEngine;

public class NextLevelScript : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerControllerScript>().EndLevelCutscene();
        }
    }
}
