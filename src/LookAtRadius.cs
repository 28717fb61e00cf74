/*
 * Turns the object about its vertical axis toward the player while the player stays inside its
 * trigger. It keeps the object's own x and z tilt.
 */
using UnityEngine;

public class LookAtRadius : MonoBehaviour
{
    public float turnSpeed = 2.5f;

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Only the y angle of the Slerp result is kept. At a 0.02 s step with turnSpeed 2.5,
            // each call covers 5% of the remaining turn.
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(other.transform.position - transform.position), turnSpeed * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
        }
    }
}
