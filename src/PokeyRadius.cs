/*
 * Makes the parent Pokey chase the player while the player is inside this trigger, and sends it
 * back to picking wander points when the player leaves.
 */
using UnityEngine;

public class PokeyRadius : MonoBehaviour
{
    private Pokey pokey;

    private void Start()
    {
        pokey = GetComponentInParent<Pokey>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            pokey.state = PokeyState.TRACKPLAYER;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Uses FINDWANDERPOS rather than WANDER, so a fresh wander destination replaces the
            // chase target.
            pokey.state = PokeyState.FINDWANDERPOS;
        }
    }
}
