/*
 * Shows a one-time cutscene at level start. If the tutorial at cutsceneIndex has not been seen, it
 * hides the watch, shows the cutscene, pauses with timeScale 0 and marks the tutorial seen. Update
 * still runs while paused, so Space can end the cutscene and restore normal time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Lvl2Script : MonoBehaviour
{
    private const KeyCode timeChangeKey = KeyCode.Space;
    private bool cutsceneActive = true;

    [SerializeField] private GameObject canvasWatch;
    [SerializeField] private GameObject cutsceneScreen;
    [SerializeField] private int cutsceneIndex;

    void EndCutscene()
    {
        cutsceneActive = false;
        canvasWatch.SetActive(true);
        cutsceneScreen.SetActive(false);
        Time.timeScale = 1;
    }

    void Start()
    {

        cutsceneScreen.SetActive(false);
        if (!GameManagerScript.SeenTutor(cutsceneIndex))
        {
            canvasWatch.SetActive(false);
            cutsceneScreen.SetActive(true);

            cutsceneActive = true;
            Time.timeScale = 0;

            GameManagerScript.WatchTutor(cutsceneIndex);
        }

    }

    void Update()
    {
        if (cutsceneActive && Input.GetKeyDown(KeyCode.Space))
        {
            EndCutscene();
        }
    }
}
