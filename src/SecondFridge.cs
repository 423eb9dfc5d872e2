/*
 * Runs the fridge interaction that ends this level. Pressing F inside the trigger plays the
 * door-open sound. Once that sound stops, the explosion sound plays, fridgeReached is set, the
 * cutscene appears and the game pauses. Space during the cutscene loads the next scene in build
 * order, switches the shared music to the post-explosion clip and restores normal time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SecondFridge : MonoBehaviour
{
    private bool canTriggerFridge;

    [SerializeField] private GameObject secondFridgeCutscene;
    [SerializeField] private GameObject canvasWatch;

    private bool cutsceneActive;

    private AudioSource source;
    [SerializeField] private AudioClip doorOpenClip;
    [SerializeField] private AudioClip doorCloseClip;
    [SerializeField] private AudioClip doorBudge;
    [SerializeField] private AudioClip explosionClip;

    private bool openTriggered = false;

    void OpenSecondFridge()
    {
        source.clip = explosionClip;
        source.Play();


        GameManagerScript.fridgeReached = true;

        secondFridgeCutscene.SetActive(true);
        canvasWatch.SetActive(false);
        cutsceneActive = true;
        Time.timeScale = 0;
    }

    void LeaveSecondFridge()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        GameManagerScript.PlayApo();

        // timeScale is static and survives the scene load, so it has to be set back to 1 here.
        Time.timeScale = 1;
    }

    void Start()
    {
        secondFridgeCutscene.SetActive(false);
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (cutsceneActive && Input.GetKeyDown(KeyCode.Space))
        {
            LeaveSecondFridge();
        }

        if (canTriggerFridge && Input.GetKeyDown(KeyCode.F))
        {
            Debug.Log("Second fridge interaction triggered.");
            if (source != null)
            {
                source.clip = doorOpenClip;
                source.Play();
            }
            openTriggered = true;
        }
        // openTriggered waits across frames until the door clip has finished. It is cleared once
        // the cutscene opens, so each press opens the cutscene only once.
        if (openTriggered && !source.isPlaying)
        {
            OpenSecondFridge();
            openTriggered = false;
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
