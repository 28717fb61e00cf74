/*
 * When the player enters this trigger while the elevator is parked at the top, it snaps the
 * elevator to the bottom and marks the last trip as down, so the next ride goes up.
 */
using UnityEngine;

public class HMCElevatorBottomTrigger : MonoBehaviour
{
    public HMCElevator elevator;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && elevator.transform.position == elevator.topPos.position)
        {
            elevator.goingUp = false;
            elevator.transform.position = elevator.bottomPos.position;
        }
    }
}
