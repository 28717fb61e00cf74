/*
 * Trigger around a Chuckya found on this object or its children that sends it toward the player at
 * runSpeed when the player enters and back to wandering at walkSpeed when the player leaves.
 */
using UnityEngine;

public class ChuckyaRadius : MonoBehaviour
{
    private Chuckya chuckya;

    private void Start()
    {
        chuckya = GetComponentInChildren<Chuckya>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            chuckya.state = ChuckyaState.GOTOPLAYER;
            chuckya.agent.speed = chuckya.runSpeed;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            chuckya.state = ChuckyaState.FINDPOS;
            chuckya.agent.speed = chuckya.walkSpeed;
        }
    }
}
