/*
 * Keeps a wind zone in step with the clock: each frame it compares IsTimeForward with the cached
 * timeGoingForward and, only on a change, flips the cache, negates the AreaEffector2D force and
 * swaps the active particle object. Start shows forward particles without touching the force, so
 * the configured force counts as forward.
 */
using UnityEngine;

public class WindFlowScript : MonoBehaviour
{
    [SerializeField] ClockScript clockScript;
    [SerializeField] AreaEffector2D effector;
    [SerializeField] GameObject forwardParticles;
    [SerializeField] GameObject backwardParticles;

    /// <summary>
    /// If the clock starts out running backward, the first Update flips this and the force.
    /// </summary>
    bool timeGoingForward = true;

    // Start is called before the first frame update
    void Start()
    {
        SwitchParticles(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (clockScript.IsTimeForward())
        {
            if (!timeGoingForward)
            {
                timeGoingForward = !timeGoingForward;
                SwitchCurrent();
                SwitchParticles(timeGoingForward);
            }
        }
        else
        {
            if (timeGoingForward)
            {
                timeGoingForward = !timeGoingForward;
                SwitchCurrent();
                SwitchParticles(timeGoingForward);
            }
        }
    }

    void SwitchCurrent()
    {
        // Negation keeps the magnitude: 5 becomes -5, then 5 again on the next flip.
        effector.forceMagnitude = -1.0f * effector.forceMagnitude;
    }

    void SwitchParticles(bool timeIsForward)
    {
        forwardParticles.SetActive(timeIsForward);
        backwardParticles.SetActive(!timeIsForward);
    }
}
