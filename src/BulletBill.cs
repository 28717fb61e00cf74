/*
 * Homing projectile that moves at 5 units per second toward the player while turning to face them.
 * On contact it deals 30 damage and explodes. It disappears when shot or after 4 seconds.
 */
using UnityEngine;

public class BulletBill : MonoBehaviour
{
    float moveSpeed = 5;
    float rotSpeed = 5;
    float life = 4;

    public Transform player;

    void HitByRay()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TestFPS player = other.GetComponent<TestFPS>();
            player.StartCoroutine(player.UpdateHealth(-30));
            GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("Explosion");
            Destroy(gameObject);
        }
    }
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        life -= Time.deltaTime;

        transform.position = Vector3.MoveTowards(transform.position, player.position, moveSpeed * Time.deltaTime);
        // Slerp with factor 5 × deltaTime eases the facing toward the player, closing about 8% of
        // the gap per frame at 60 fps.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(player.position - transform.position), rotSpeed * Time.deltaTime);

        if (life <= 0)
        {
            Destroy(gameObject);
        }
    }
}
