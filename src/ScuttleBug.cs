/*
 * Drives an enemy that wanders the NavMesh inside a parent SphereCollider and chases the player
 * while its state is ATTACKPLAYER, a state that ScuttleBugRadius sets and clears. Update runs a
 * three-state loop: pick a random roam point, walk to it, then pick again. HitByRay takes health
 * off by the current weapon and, at zero, spawns blood and five coins and destroys the bug.
 * Touching the player takes 20 off the player's health.
 */
using UnityEngine;
using UnityEngine.AI;

public class ScuttleBug : MonoBehaviour
{
    public ScuttleBugState state;
    public NavMeshAgent agent;
    public Animator animator;
    /// <summary>
    /// ScuttleBugRadius applies these as the agent speed: runSpeed when the player enters its
    /// trigger and walkSpeed when the player leaves.
    /// </summary>
    public float walkSpeed = 0.5f, runSpeed = 2.5f;
    private float health = 100f;
    public GameObject bloodPS;
    public GameObject coinPrefab;
    /// <summary>
    /// Start replaces this with the first SphereCollider found on this object or a parent. Its
    /// radius and center bound where roam points are picked.
    /// </summary>
    public SphereCollider radius;
    private TestFPS player;

    /// <summary>
    /// Health starts at 100. A pistol needs five hits, a shotgun two (60+60), a sniper two and an
    /// M16 three (35*3=105). A rocket launcher needs one. Any weapon not listed deals no damage.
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
            AudioManager.Instance.Play("EnemyDown1");
            Instantiate(bloodPS, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The player reference is cached in Start, and the damage coroutine runs on this bug.
            StartCoroutine(player.UpdateHealth(-20f));
            AudioManager.Instance.Play("MarioPain");
        }
    }

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        radius = GetComponentInParent<SphereCollider>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case ScuttleBugState.FINDROAMPOINT:
                NavMeshHit navHit;
                // Takes a random point inside the sphere around the collider's center and snaps it
                // to the nearest NavMesh point no farther than the radius.
                NavMesh.SamplePosition(Random.insideUnitSphere * radius.radius + radius.transform.position, out navHit, radius.radius, NavMesh.AllAreas);
                agent.SetDestination(navHit.position);
                // Switching to ROAM at once means a new point is picked only once per leg, not on
                // every frame.
                state = ScuttleBugState.ROAM;
                break;
            case ScuttleBugState.ROAM:
                // The pathPending check stops a new point from being picked before the current
                // path has even been computed.
                if (!agent.pathPending && agent.remainingDistance <= 0.1f)
                {
                    state = ScuttleBugState.FINDROAMPOINT;
                }
                break;
            case ScuttleBugState.ATTACKPLAYER:
                // The target is reset every frame so the chase follows the player as they move.
                agent.SetDestination(player.transform.position);
                break;
        }
    }
}
