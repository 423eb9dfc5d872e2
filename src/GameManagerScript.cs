/*
 * Holds game-wide state that survives scene loads: static flags set by the fridges, and a record
 * of which tutorials have been shown. It also owns one audio player for the start and
 * post-explosion music, reached through the static instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManagerScript : MonoBehaviour
{
    private static bool[] tutorSeen = new bool[10];

    public static bool fridgeReached = false;

    public static bool discardWatch = false;

    public static GameManagerScript instance;

    private AudioSource source;
    [SerializeField] private AudioClip startClip;
    [SerializeField] private AudioClip postClip;

    void Start()
    {
        // The last object to run Start becomes the instance; a duplicate loaded with a later scene
        // replaces it, and the one it replaces is destroyed.
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = this;

        DontDestroyOnLoad(this);

        source = GetComponent<AudioSource>();
        if(source != null)
        {
            source.clip = startClip;
            source.Play();
        }

    }

    /// <summary>
    /// Uses instance.source directly, so Start must already have run on an instance that has an
    /// AudioSource.
    /// </summary>
    public static void PlayApo()
    {
        instance.source.Stop();
        instance.source.clip = instance.postClip;
        instance.source.Play();
    }

    public static void PlayStart()
    {
        instance.source.Stop();
        instance.source.clip = instance.startClip;
        instance.source.Play();
    }

    public static void WatchTutor(int index)
    {
        // Indexes start at 1: tutorial 1 is slot 0, so valid values are 1 to 10.
        tutorSeen[index - 1] = true;
    }

    public static bool SeenTutor(int index)
    {
        return tutorSeen[index - 1];
    }
}
