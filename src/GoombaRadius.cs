/*
 * A detection trigger: the player entering makes the linked goomba run and turn to chase, and
 * leaving returns it to walking speed and wandering.
 */
using UnityEngine;

public class GoombaRadius : MonoBehaviour
{
    public Goomba goomba;

    private void OnTriggerEnter(Collider other)
    {
        // The goomba may have been destroyed while this trigger remains, so each handler checks
        // for it first.
        if (goomba != null)
        {
            if (other.CompareTag("Player"))
            {
                goomba.agent.speed = goomba.runSpeed;
                goomba.state = GoombaState.SPOTTED;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (goomba != null)
        {
            if (other.CompareTag("Player"))
            {
                goomba.agent.speed = goomba.walkSpeed;
                // Stopping and then resuming in the same call leaves the agent unstopped, and
                // FINDWANDERPOSITION then picks a new destination.
                goomba.agent.isStopped = true;
                goomba.agent.isStopped = false;
                goomba.animator.SetTrigger("idle");
                goomba.state = GoombaState.FINDWANDERPOSITION;
            }
        }
    }
}
