/*
 * A trigger sphere on a parent object that controls its child ScuttleBug. While the player is
 * inside, the bug chases at run speed with the "run" animation. When the player leaves, it goes
 * back to roaming at walk speed with "walk".
 */
using UnityEngine;

public class ScuttleBugRadius : MonoBehaviour
{
    private ScuttleBug scuttleBug;

    void Start()
    {
        scuttleBug = GetComponentInChildren<ScuttleBug>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The child may already have been destroyed on death, and then this reference compares
            // equal to null.
            if (scuttleBug != null)
            {
                scuttleBug.state = ScuttleBugState.ATTACKPLAYER;
                scuttleBug.agent.speed = scuttleBug.runSpeed;
                scuttleBug.animator.SetTrigger("run");
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (scuttleBug != null)
            {
                scuttleBug.state = ScuttleBugState.FINDROAMPOINT;
                scuttleBug.agent.speed = scuttleBug.walkSpeed;
                scuttleBug.animator.SetTrigger("walk");
            }
        }
    }
}
