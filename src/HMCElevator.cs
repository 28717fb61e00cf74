/*
 * An elevator that runs between bottomPos and topPos. A player entering its trigger while it is
 * still flips the direction and starts a trip. Update then moves it at speed units per second
 * until it sits exactly on the target and stops.
 */
using UnityEngine;

public class HMCElevator : MonoBehaviour
{
    public Transform topPos;
    public Transform bottomPos;
    public float speed = 5;
    /// <summary>
    /// Flipped before each trip, so it holds the direction of the current or last trip;
    /// HMCElevatorBottomTrigger also sets it.
    /// </summary>
    public bool goingUp;
    bool move;

    private void OnTriggerEnter(Collider other)
    {
        // Ignored while moving, so a trip cannot be reversed midway.
        if (other.CompareTag("Player") && move == false)
        {
            goingUp = !goingUp;
            move = true;
        }
    }

    void Start()
    {

    }

    void Update()
    {
        if (move == true)
        {
            if (goingUp == true)
            {
                transform.position = Vector3.MoveTowards(transform.position, topPos.position, speed * Time.deltaTime);
                // MoveTowards lands exactly on the target once it is within one step, so this
                // equality does end the trip.
                if (transform.position == topPos.position)
                {
                    move = false;
                }
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, bottomPos.position, speed * Time.deltaTime);
                if (transform.position == bottomPos.position)
                {
                    move = false;
                }
            }
        }
    }
}
