/*
 * Runs the level clock. Each frame it moves a time counter forward or back by the frame time,
 * turns the dial to match, and shows the explosion screen once the counter reaches explosionTime.
 * Space flips the direction of time, at most once per second, and swaps the watch sprite. The
 * counter cannot drop below zero; at zero time snaps back to forward. Other scripts poll
 * IsTimeForward and GetTimeSinceStart every frame, so the sign of timestep is the state they react
 * to. After the explosion, Space reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClockScript : MonoBehaviour
{
    /// <summary>
    /// Seconds of forward time before the explosion. Start divides by it to get the dial speed, so
    /// it must be non-zero.
    /// </summary>
    public float explosionTime = 30f;
    private bool timeForward = true;
    private float timestep = 1;
    private Transform clockTransform;
    private float degreesPerSecond;
    private float timeSinceStart = 0;
    private const KeyCode timeChangeKey = KeyCode.Space;
    private readonly KeyCode exitKey = KeyCode.Escape;
    private float flipCooldown = 0;

    //sprite
    [SerializeField] private UnityEngine.UI.Image parent;
    [SerializeField] private Sprite forwardSprite;
    [SerializeField] private Sprite backwardSprite;

    //explosion
    [SerializeField] private GameObject explosionScreen;
    private bool explosionActive = false;

    //timechange stuff
    [SerializeField] private AudioClip cooldownClip;
    [SerializeField] private AudioClip explosionClip;
    [SerializeField] private AudioClip timeFlipClip;
    private AudioSource source;


    public bool IsTimeForward()
    {
        // Reads the sign of timestep, which is what moves the counter. For example, right after a
        // flip timestep is -1 and this returns false.
        return timestep > 0;
    }

    public float GetTimeSinceStart()
    {
        return timeSinceStart;
    }

    void Start()
    {
        // Without an AudioSource every sound is skipped, but the clock still runs.
        source = GetComponent<AudioSource>();
        if (source == null)
        {
            Debug.Log("Audio source missing");
        }
        else
        {
            source.clip = cooldownClip;
        }
        // One full dial turn by the explosion, e.g. 30 s gives 12 degrees per second.
        degreesPerSecond = 360 / explosionTime;
        explosionScreen.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(exitKey))
        {
            SceneManager.LoadScene(0);
        }
        if (explosionActive)
        {
            if (Input.GetKeyDown(timeChangeKey))
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                explosionScreen.SetActive(false);
                explosionActive = false;
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("Game Quit");
                Application.Quit();
            }
        } 
        else
        {
            // The negative angle turns the dial clockwise. At 15 s into a 30 s fuse the angle is
            // -180 degrees.
            transform.eulerAngles = new Vector3(0, 0, -timeSinceStart * degreesPerSecond);
            if (Input.GetKeyDown(timeChangeKey))
            {
                // flipCooldown is in seconds; a press during it only plays the cooldown sound and
                // leaves the direction unchanged.
                if (flipCooldown > 0)
                {
                    if (source != null)
                    {
                        source.clip = cooldownClip;
                        source.Play();
                    }
                }
                else
                {
                    timestep = -timestep;
                    timeForward = !timeForward;
                    flipCooldown = 1;
                    if (source != null)
                    {
                        source.clip = timeFlipClip;
                        source.Play();
                    }
                    parent.sprite = timeForward ? forwardSprite : backwardSprite;
                }
            }
            // The counter moves by frame time times plus or minus one, so after a flip time runs
            // back at the same rate.
            timeSinceStart += timestep * Time.deltaTime;
            flipCooldown -= Time.deltaTime;
            // Running back past zero forces time forward again. timeForward is toggled here
            // because it was false while timestep was negative.
            if (timeSinceStart < 0)
            {
                if (source != null)
                {
                    source.clip = timeFlipClip;
                    source.Play();
                }
                timestep = 1;
                timeForward = !timeForward;
                parent.sprite = timeForward ? forwardSprite : backwardSprite;
            }
            // Reaching the fuse in forward time shows the explosion screen. From then on Update
            // only listens for the restart and exit keys.
            if (timeSinceStart >= explosionTime && !explosionActive)
            {
                TriggerExplosion();
            }
        }
    }

    public void ResetTime()
    {
        timeSinceStart = 0;
        timestep = 1;
        flipCooldown = 0;
        timeForward = true;
        parent.sprite = timeForward ? forwardSprite : backwardSprite;
    }

    private void TriggerExplosion()
    {
        if (source != null)
        {
            source.clip = explosionClip;
            source.Play();
        }
        explosionScreen.SetActive(true);
        explosionActive = true;
    }
}
