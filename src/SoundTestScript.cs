using UnityEngine;

public class SoundTestScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        source.clip = clip;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(HonkKey) && source != null)
        {
            source.Play();
        }
    }

    AudioSource source;

    [SerializeField] KeyCode HonkKey = KeyCode.H;
    [SerializeField] AudioClip clip;
}
