/*
 * Keeps the public flag playerInTrigger true while the player is inside this trigger volume.
 */
using UnityEngine;

public class BattleTrigger : MonoBehaviour
{
    //is the player in the trigger loooll
    public bool playerInTrigger;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
            playerInTrigger = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
            playerInTrigger = false;
    }


}
