/*
 * Switches the MrI in a child object between tracking and retreating as the player enters and
 * leaves this radius.
 */
using UnityEngine;

public class MrIRadius : MonoBehaviour
{
    MrI eye;

    // Start is called before the first frame update
    void Start()
    {
        eye = GetComponentInChildren<MrI>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Resetting the timer makes the first shot come 3.5 s after entry.
            eye.attackTimer = 3.5f;
            eye.state = MrIState.TRACKINGPLAYER;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // If the eye has left tracking while the player is still inside, this resumes it
            // without resetting the timer on every physics step.
            if (eye.state != MrIState.TRACKINGPLAYER)
            {
                eye.attackTimer = 3.5f;
                eye.state = MrIState.TRACKINGPLAYER;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            eye.state = MrIState.RETREAT;
        }
    }
}
