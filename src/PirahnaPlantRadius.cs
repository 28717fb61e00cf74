/*
 * Wakes the child PirahnaPlant when the player enters this outer trigger and puts it back to sleep
 * on exit. Each time it fires the matching Animator trigger and sets the plant's state.
 */
using UnityEngine;

public class PirahnaPlantRadius : MonoBehaviour
{
    private PirahnaPlant plant;

    private void Start()
    {
        plant = GetComponentInChildren<PirahnaPlant>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // plant compares equal to null after the plant is destroyed or if no child had one, so
            // the radius keeps working after a kill.
            if(plant != null)
            {
                plant.GetComponent<Animator>().SetTrigger("wake");
                plant.state = PirahnaPlantState.WAKE;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if(plant != null)
            {
                plant.GetComponent<Animator>().SetTrigger("sleep");
                plant.state = PirahnaPlantState.SLEEP;
            }
        }
    }
}
