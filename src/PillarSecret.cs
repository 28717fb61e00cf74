/*
 * Counts one secret when the player touches it, then destroys itself so it counts only once.
 */
using UnityEngine;

public class PillarSecret : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            PyramidTop.secrets++;
            Destroy(gameObject);
        }
    }
}
