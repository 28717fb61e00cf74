/*
 * Trigger volume that makes its Bully run and chase at runSpeed when the player enters, and sends
 * it back to wandering at walkSpeed with the walk animation when the player leaves.
 */
using UnityEngine;

public class BullyAggroRadius : MonoBehaviour
{
    public Bully bully;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            bully.animator.SetTrigger("run");
            bully.state = BullyState.CHASE;
            bully.agent.speed = Bully.runSpeed;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            bully.animator.SetTrigger("walk");
            bully.state = BullyState.FINDWANDERPOSITION;
            bully.agent.speed = Bully.walkSpeed;
        }
    }
}
