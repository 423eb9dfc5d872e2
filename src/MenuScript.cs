/*
 * Button handlers for the main menu, which shows one of three panels at a time: main, settings or
 * credits. Each back handler turns the main panel on and hides only its own panel. Starting loads
 * the next scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    [SerializeField] private GameObject mainPart;
    [SerializeField] private GameObject settingsPart;
    [SerializeField] private GameObject creditsPart;

    void Start()
    {
        mainPart.SetActive(true);
        settingsPart.SetActive(false);
        creditsPart.SetActive(false);
    }
    public void LoadFirstLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void ExitGame()
    {
        Debug.Log("Game Quit...");
        Application.Quit();
    }
    public void Settings()
    {
        mainPart.SetActive(false);
        settingsPart.SetActive(true);
    }
    public void Back()
    {
        mainPart.SetActive(true);
        settingsPart.SetActive(false);
    }
    public void CreditsBack()
    {
        mainPart.SetActive(true);
        creditsPart.SetActive(false);
    }
    public void Credits()
    {
        mainPart.SetActive(false);
        creditsPart.SetActive(true);
    }
}
