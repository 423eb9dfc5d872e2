/*
 * Pressing F inside this trigger plays the door-open sound. Once it stops, the explosion sound
 * plays, fridgeReached is set, the cutscene appears and the game pauses with timeScale 0. Space
 * then sets discardWatch, loads scene 1, restores normal time and switches the shared music back
 * to the start clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ThirdFridge1 : MonoBehaviour
{
    private bool canTriggerFridge;

    [SerializeField] private GameObject thirdFridgeCutscene;
    [SerializeField] private GameObject canvasWatch;

    private bool cutsceneActive = false;
    private bool openTriggered = false;

    private AudioSource source;
    [SerializeField] private AudioClip doorOpenClip;
    [SerializeField] private AudioClip doorCloseClip;
    [SerializeField] private AudioClip doorBudge;
    [SerializeField] private AudioClip explosionClip;

    void OpenThirdFridge()
    {
        source.clip = explosionClip;
        source.Play();

        GameManagerScript.fridgeReached = true;

        thirdFridgeCutscene.SetActive(true);
        canvasWatch.SetActive(false);
        cutsceneActive = true;
        Time.timeScale = 0;
    }

    void LeaveThirdFridge()
    {
        // discardWatch survives the scene load and decides which watch cutscene the pickup shows
        // next time.
        GameManagerScript.discardWatch = true;
        SceneManager.LoadScene(1);

        Time.timeScale = 1;


        GameManagerScript.PlayStart();

    }

    void Start()
    {
        thirdFridgeCutscene.SetActive(false);
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (cutsceneActive && Input.GetKeyDown(KeyCode.Space))
        {
            LeaveThirdFridge();
        }

        if (canTriggerFridge && Input.GetKeyDown(KeyCode.F))
        {
            Debug.Log("THIRD fridge interaction triggered.");
            if (source != null)
            {
                source.clip = doorOpenClip;
                source.Play();
            }
            openTriggered = true;
        }
        // The explosion waits until the door clip has finished; this is checked again each frame
        // while openTriggered is set.
        if (openTriggered && !source.isPlaying)
        {
            OpenThirdFridge();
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
