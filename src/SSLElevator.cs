/*
 * When the player enters its trigger, sets its path's move speed to 3.
 */
using UnityEngine;

public class SSLElevator : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GetComponent<PathController>().moveSpeed = 3;
        }
    }
}
