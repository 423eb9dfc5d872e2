/*
 * Moves a physics body between two marker objects on a timed event and plays the motion back when
 * the clock reverses. Once the clock passes EventTime in forward time, a force pushes the body
 * from pos1 toward pos2. On arrival the body is snapped in place and the clock time is saved as
 * dropTime. With time running back below dropTime, a force sends it back to pos1. A change of
 * direction while the body moves flips both its velocity and its state.
 */
using UnityEngine;

public class MovingObjectScript : MonoBehaviour
{

    [SerializeField] private ClockScript clock;
    [SerializeField] private GameObject pos1;
    [SerializeField] private GameObject pos2;
    [SerializeField] private Rigidbody2D movingObject;

    public enum MoveState
    {
        StandingPos1,
        MovingTo2,
        StandingPos2,
        MovingTo1
    }
    [SerializeField] private float EventTime = 3;
    bool GoingToSecond = true;
    MoveState moveState = MoveState.StandingPos1;
    [SerializeField] private float forceMultiplier = 12;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    float dropTime = float.MinValue;
    bool lastUpdateTimeForward = true;
    public void FixedUpdate()
    {
        // lastUpdateTimeForward holds the previous step's direction, so this runs once per flip
        // and only while the body is moving.
        if(lastUpdateTimeForward != clock.IsTimeForward() && movingObject.velocity != Vector2.zero)
        {
            movingObject.velocity = movingObject.velocity * -1;
            if(moveState == MoveState.MovingTo2)
            {
                moveState = MoveState.MovingTo1;
            }
            else
            {
                moveState = MoveState.MovingTo2;
            }
        }
        lastUpdateTimeForward = clock.IsTimeForward();

        if(clock.GetTimeSinceStart() > EventTime && moveState == MoveState.StandingPos1 && clock.IsTimeForward())
        {
            // The force is applied for a single step, giving a push whose size grows with the
            // distance between the markers.
            movingObject.AddForce((pos2.transform.position - pos1.transform.position) * forceMultiplier, ForceMode2D.Force);
            moveState = MoveState.MovingTo2;
        }
        else if (clock.GetTimeSinceStart() < dropTime && moveState == MoveState.StandingPos2 && !clock.IsTimeForward())
        {
            movingObject.AddForce((pos1.transform.position - pos2.transform.position) * forceMultiplier, ForceMode2D.Force);
            moveState = MoveState.MovingTo1;
        }
        else if(movingObject.velocity != Vector2.zero)
        {
            if (moveState == MoveState.MovingTo2)
            {
                // Arrival means within 0.02 units. The body is then placed exactly on the marker
                // and stopped.
                if((movingObject.transform.position - pos2.transform.position).magnitude < 0.02f)
                {
                    movingObject.transform.position = pos2.transform.position;
                    movingObject.velocity = Vector2.zero;
                    moveState = MoveState.StandingPos2;
                    dropTime = clock.GetTimeSinceStart();
                }
            }
            if (moveState == MoveState.MovingTo1)
            {
                if ((movingObject.transform.position - pos1.transform.position).magnitude < 0.02f)
                {
                    movingObject.transform.position = pos1.transform.position;
                    movingObject.velocity = Vector2.zero;
                    moveState = MoveState.StandingPos1;
                }
            }
        }
    }
}
