/*
 * On player contact, the block's Rigidbody is made non-kinematic, so physics takes over and it
 * falls.
 */
using UnityEngine;

public class WFFallBlock : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
