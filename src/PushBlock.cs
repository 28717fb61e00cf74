/*
 * Shoves its own Rigidbody away from the player on contact, with a force of 1000 along the
 * normalized player-to-block direction.
 */
using UnityEngine;

public class PushBlock : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Player")
        {
            float strength = 1000;

            Vector3 direction = transform.position - collision.transform.position;
            direction.Normalize();

            gameObject.GetComponent<Rigidbody>().AddForce(direction * strength);
        }
    }
}
