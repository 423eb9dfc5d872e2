/*
 * Lets the player pick up the watch with F while inside this trigger. The world watch is hidden,
 * the game pauses, and one of two cutscenes is shown, chosen by the global discardWatch flag.
 * Space closes either cutscene, restores time and shows the watch UI. Escape during the second
 * cutscene restores time and loads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WatchPickupScript : MonoBehaviour
{
    [SerializeField] private GameObject canvasWatch;
    [SerializeField] private GameObject interactableWatch;

    [SerializeField] private GameObject cutsceneOne;
    [SerializeField] private GameObject cutsceneTwo;

    private bool canTriggerWatch = false;
    private bool cutsceneOneActive = false;
    private bool cutsceneTwoActive = false;


    void Start()
    {
        canvasWatch.SetActive(false);
        cutsceneOne.SetActive(false);
        cutsceneTwo.SetActive(false);
    }

    void PickUpWatch()
    {
        interactableWatch.SetActive(false);
        // Update still runs at timeScale 0, so the Space and Escape checks below can end the
        // pause.
        Time.timeScale = 0f;
        if (!GameManagerScript.discardWatch)
        {
            cutsceneOneActive = true;
            cutsceneOne.SetActive(true);
        }
        else
        {
            cutsceneTwoActive = true;
            cutsceneTwo.SetActive(true);
        }

    }

    void EndCutscene()
    {
        Time.timeScale = 1;

        cutsceneOne.SetActive(false);
        cutsceneTwo.SetActive(false);
        canvasWatch.SetActive(true);

        cutsceneOneActive = false;
        cutsceneTwoActive = false;
    }

    void Update()
    {
        if (cutsceneOneActive && Input.GetKeyDown(KeyCode.Space))
        {
            EndCutscene();
        }

        if (cutsceneTwoActive)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                EndCutscene();
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // timeScale is static and survives scene loads, so it is reset before leaving.
                Time.timeScale = 1;
                SceneManager.LoadScene(0);
            }
        }

        // The cutsceneOneActive check stops F from reopening the first cutscene while it is
        // showing.
        if (canTriggerWatch && Input.GetKeyDown(KeyCode.F) && !cutsceneOneActive)
        {
            PickUpWatch();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            canTriggerWatch = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            canTriggerWatch = false;
        }
    }

}
