/*
 * Explodes on the first Enemy-tagged collider it meets: it sends HitByMine to that object, plays
 * the explosion sound, and destroys itself.
 */
using UnityEngine;

public class MushroomMine : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            // SendMessage requires a receiver by default, so an Enemy without a HitByMine method
            // logs an error.
            other.SendMessage("HitByMine");
            AudioManager.Instance.Play("Explosion");
            Destroy(this.gameObject);
        }
    }
}
