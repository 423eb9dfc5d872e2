/*
 * Lets the player press F inside this trigger to play the door budge sound. Entering and leaving
 * the trigger toggle canTriggerFridge; nothing else changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FridgeScript : MonoBehaviour

{
    private bool canTriggerFridge;

    private AudioSource source;
    [SerializeField] private AudioClip doorOpenClip;
    [SerializeField] private AudioClip doorCloseClip;
    [SerializeField] private AudioClip doorBudge;

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Needs both a player inside the trigger and a fresh F press. Without an AudioSource only
        // the log line runs.
        if (canTriggerFridge && Input.GetKeyDown(KeyCode.F))
        {
            Debug.Log("FRIDGE 1 interaction triggered.");
            if (source != null)
            {
                source.clip = doorBudge;
                source.Play();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            canTriggerFridge = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            canTriggerFridge = false;
        }
    }
}
