using UnityEngine;

public class SoundTestScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The source is never assigned here, so the key has no effect unless it gets set.
        if(Input.GetKeyDown(HonkKey) && source != null)
        {
            source.Play();
        }
    }

    AudioSource source;

    [SerializeField] KeyCode HonkKey = KeyCode.H;
    [SerializeField] AudioClip clip;
}
