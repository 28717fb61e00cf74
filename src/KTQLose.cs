/*
 * The finish trigger for the KoopaTheQuick race: when that racer reaches it, it marks the race
 * finished and enables the racer's LookAtRadius component.
 */
using UnityEngine;

public class KTQLose : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("KoopaTheQuick"))
        {
            other.GetComponent<KoopaTheQuick>().raceFinished = true;
            other.GetComponent<LookAtRadius>().enabled = true;
        }
    }
}
