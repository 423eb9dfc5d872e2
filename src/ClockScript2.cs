/*
 * A simpler clock: Space flips the sign of timestep and the time counter follows it. The dial
 * angle is taken from real time since startup at 45 degrees per second, mirrored by the current
 * direction.
 */
using UnityEngine;

public class ClockScript2 : MonoBehaviour
{
    private bool timeForward = true;
    private float timestep = 1;
    private Transform clockTransform;
    private float timeSinceStart = 0;

    private const KeyCode timeChangeKey = KeyCode.Space;

    public bool IsTimeForward()
    {
        return timeForward;
    }

    public float GetTimeSinceStart()
    {
        return timeSinceStart;
    }

    void Start()
    {
    }

    void Update()
    {
        this.transform.eulerAngles = new Vector3(0,0,timestep * -Time.realtimeSinceStartup * 45);
        if (Input.GetKeyDown(timeChangeKey))
        {
            Debug.Log("here");
            timestep = -timestep;
            timeForward = ! timeForward;
        }
        timeSinceStart += timestep * Time.deltaTime;
    }
}
