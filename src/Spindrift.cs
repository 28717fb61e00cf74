/*
 * An enemy whose top part spins all the time. It wanders NavMesh points inside its radius collider
 * and chases the player while its state is GOTOPLAYER, a state that SpindriftRadius sets. Touching
 * the player deals 20 damage at once and again every 2 seconds while the player stays in contact.
 * HitByRay takes health off by the current weapon and calls Kill at zero.
 */
using UnityEngine;
using UnityEngine.AI;

public class Spindrift : MonoBehaviour
{
    public Transform top;
    public GameObject bloodPS;
    public GameObject coinPrefab;

    public SpindriftState state;
    /// <summary>
    /// Set in the inspector. Its radius and center bound the wander points.
    /// </summary>
    public SphereCollider radius;

    private NavMeshAgent agent;
    private float health = 100f;
    private TestFPS player;
    /// <summary>
    /// Counts down the seconds to the next damage tick while the player stays in contact. It only
    /// counts while checkForDamage is true.
    /// </summary>
    private float timer;
    private bool checkForDamage;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-20f));
            AudioManager.Instance.Play("MarioPain");
            // If the player enters at time 0 and stays, they take damage at 0, about 2 and about 4
            // seconds.
            timer = 2f;
            checkForDamage = true;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (checkForDamage)
            {
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-20f));
                    AudioManager.Instance.Play("MarioPain");
                    timer = 2f;
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Stops the countdown. The next entry deals damage at once and restarts the timer.
            checkForDamage = false;
        }
    }

    void HitByRay()
    {

        // Health starts at 100. A shotgun needs two hits, a sniper three (45*3=135), an M16 four
        // (30*4=120) and a pistol five. A rocket launcher needs one.
        switch (GameData.inventory[GameData.currentWeaponIndex])
        {
            case Weapon.PISTOL:
                health -= 20f;
                break;
            case Weapon.SHOTGUN:
                health -= 60f;
                break;
            case Weapon.SNIPER:
                health -= 45f;
                break;
            case Weapon.M16:
                health -= 30f;
                break;
            case Weapon.ROCKETLAUNCHER:
                health -= 100f;
                break;
        }

        if (health <= 0f)
        {
            Kill();
        }
    }

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    // Update is called once per frame
    void Update()
    {
        // Spins the top at 150 degrees per second, in every state.
        top.Rotate(Vector3.up, 150f * Time.deltaTime);
        switch (state)
        {
            case SpindriftState.FINDWANDERPOS:
                NavMeshHit navHit;
                // Takes a random point inside the sphere and snaps it to the nearest NavMesh point
                // within the radius. State then switches at once to WANDER.
                NavMesh.SamplePosition(Random.insideUnitSphere * radius.radius + radius.transform.position, out navHit, radius.radius, NavMesh.AllAreas);
                agent.SetDestination(navHit.position);
                state = SpindriftState.WANDER;
                break;
            case SpindriftState.WANDER:
                if (!agent.pathPending && agent.remainingDistance <= 0.1f)
                {
                    state = SpindriftState.FINDWANDERPOS;
                }
                break;
            case SpindriftState.GOTOPLAYER:
                // The target is reset every frame so the chase follows the player as they move.
                agent.SetDestination(player.transform.position);
                break;
        }
    }


    /// <summary>
    /// Plays the death sound and spawns blood and four coins using this enemy's rotation, then
    /// destroys it.
    /// </summary>
    private void Kill()
    {
        AudioManager.Instance.Play("EnemyDown2");
        Instantiate(bloodPS, transform.position, transform.rotation);
        Instantiate(coinPrefab, transform.position, transform.rotation);
        Instantiate(coinPrefab, transform.position, transform.rotation);
        Instantiate(coinPrefab, transform.position, transform.rotation);
        Instantiate(coinPrefab, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
