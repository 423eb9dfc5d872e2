/*
 * Shows the forward map while the clock runs forward and the backward map otherwise. The local
 * timeForward copy means the two objects are toggled only on the frame the direction changes, not
 * every frame.
 */
using UnityEngine;

public class TimeFlowManager : MonoBehaviour
{
    [SerializeField] private ClockScript clockScript;
    [SerializeField] private GameObject forwardMap;
    [SerializeField] private GameObject backwardMap;

    private bool timeForward = true;

    void Start()
    {
        forwardMap.SetActive(true);
        backwardMap.SetActive(false);
    }

    void Update()
    {
        if (clockScript.IsTimeForward())
        {
            if (!timeForward)
            {
                timeForward = true;
                forwardMap.SetActive(true);
                backwardMap.SetActive(false);
            }
        } 
        else
        {
            if (timeForward)
            {
                timeForward = false;
                backwardMap.SetActive(true);
                forwardMap.SetActive(false);
            }
        }
    }
}
