/*
 * Trigger volume that switches the linked CheepChomp to CHASE while the player is inside and back
 * to picking a wander point when the player leaves.
 */
using UnityEngine;

public class CheepChompArea : MonoBehaviour
{
    public CheepChomp cheepChomp;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            cheepChomp.state = CheepChompState.CHASE;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            cheepChomp.state = CheepChompState.FINDWANDERPOS;
        }
    }
}
