/*
 * An enemy that wanders to random NavMesh points around its parent's SphereCollider. It picks a
 * new point when it arrives, or after 10 seconds if it has not arrived. HitByRay takes health off
 * by the current weapon; at zero it spawns five coins and blood and destroys itself. Touching the
 * player takes 20 off the player's health.
 */
using UnityEngine;
using UnityEngine.AI;

public class Skeeter : MonoBehaviour
{
    private NavMeshAgent agent;
    private float health = 100f;
    /// <summary>
    /// Starts as true so the first Update picks a destination.
    /// </summary>
    private bool findPos = true;
    /// <summary>
    /// Reset to 10 with every new destination. If it counts down to zero, a new point is picked
    /// even if the agent has not arrived.
    /// </summary>
    private float stuckTimer = 10f;
    public GameObject bloodPrefab;
    public GameObject coinPrefab;

    /// <summary>
    /// Health starts at 100. A sniper needs two hits, an M16 three (35*3=105) and a pistol five. A
    /// rocket launcher needs one.
    /// </summary>
    void HitByRay()
    {

        switch (GameData.inventory[GameData.currentWeaponIndex])
        {
            case Weapon.PISTOL:
                health -= 20f;
                break;
            case Weapon.SHOTGUN:
                health -= 60f;
                break;
            case Weapon.SNIPER:
                health -= 50f;
                break;
            case Weapon.M16:
                health -= 35f;
                break;
            case Weapon.ROCKETLAUNCHER:
                health -= 100f;
                break;
        }

        if (health <= 0f)
        {
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(bloodPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AudioManager.Instance.Play("MarioPain");
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-20f));
        }
    }

    void Start()
    {
        // The agent is looked up on this object or its children.
        agent = GetComponentInChildren<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if (findPos)
        {
            NavMeshHit navHit;
            // The center and radius come from the parent SphereCollider, but the NavMesh search
            // distance is fixed at 5 units.
            NavMesh.SamplePosition(Random.insideUnitSphere * GetComponentInParent<SphereCollider>().radius + GetComponentInParent<SphereCollider>().transform.position, out navHit, 5f, NavMesh.AllAreas);
            agent.SetDestination(navHit.position);
            findPos = false;
            stuckTimer = 10f;
        }
        else
        {
            stuckTimer -= Time.deltaTime;
            // Either arriving or running out of time triggers a new point on the next frame.
            if ((!agent.pathPending && agent.remainingDistance <= 0.1f) || stuckTimer <= 0f)
            {
                findPos = true;
            }
        }
    }
}
