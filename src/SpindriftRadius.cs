/*
 * A trigger sphere on a parent object that switches its child Spindrift to chasing when the player
 * enters. When the player leaves, it switches the child back to picking a new wander point. Speed
 * and animation are left unchanged.
 */
using UnityEngine;

public class SpindriftRadius : MonoBehaviour
{
    private Spindrift spindrift;

    // Start is called before the first frame update
    void Start()
    {
        spindrift = GetComponentInChildren<Spindrift>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            spindrift.state = SpindriftState.GOTOPLAYER;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            spindrift.state = SpindriftState.FINDWANDERPOS;
        }
    }
}
