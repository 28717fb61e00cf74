/*
 * While the player is inside its trigger, it launches a bullet aimed at the player every 5
 * seconds.
 */
using UnityEngine;

public class BulletBillSpawner : MonoBehaviour
{
    public GameObject bulletBillPrefab;
    /// <summary>
    /// The countdown keeps its value when the player leaves, so re-entering resumes it rather than
    /// restarting. The first shot comes 5 seconds after first entry.
    /// </summary>
    float nextBullet = 5;
    bool inRange;

    Transform player;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
            inRange = true;
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
            inRange = false;
    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        if (inRange)
        {
            nextBullet -= Time.deltaTime;

            if (nextBullet <= 0)
            {
                Instantiate(bulletBillPrefab, transform.position, Quaternion.LookRotation(player.position - transform.position));
                nextBullet = 5;
            }
        }
    }
}
