/*
 * Enemy that patrols random navmesh points near radius and chases the player at speed 9 once they
 * enter its trigger. It explodes after 5 seconds of chasing, when shot, or when hit by a mine. The
 * explosion damages the player only if they are still inside the trigger, then spawns a blood
 * effect and removes the enemy.
 */
using UnityEngine;
using UnityEngine.AI;

public class BobOmb : MonoBehaviour
{
    public NavMeshAgent agent;
    public Transform playerTransform;

    public Animator animator;
    public AudioSource source;
    public AudioClip explosion;
    public ParticleSystem ps;
    public AudioManager audioManager;

    public Transform radius;
    public float speed;

    /// <summary>
    /// Never cleared once set, so the chase lasts until the explosion.
    /// </summary>
    bool seen;
    float accumulatedTime;
    const float maxTime = 5;

    public GameObject bloodPS;

    bool inRange;

    void Start()
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        animator.SetTrigger("patrol");
    }

    void HitByRay()
    {
        Explode();
    }

    void Update()
    {
        //seek player if player is seen
        if (seen)
        {
            agent.speed = 9;
            agent.SetDestination(playerTransform.position);

            accumulatedTime += Time.deltaTime;
            if (accumulatedTime >= maxTime)
                Explode();
        }
        else if (!agent.pathPending && agent.remainingDistance <= 0.1)
        {
            // Patrol the area
            NavMeshHit hit;
            // Picks a random point within 5 units of radius and snaps it to the nearest navmesh
            // point within 5 units. A new point is chosen only after the agent reaches the last
            // one.
            NavMesh.SamplePosition(Random.insideUnitSphere * 5 + radius.position, out hit, 5, NavMesh.AllAreas);
            agent.SetDestination(hit.position);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            seen = true;
            animator.SetBool("seen", true);
            source.Play();
            ps.Play();

            inRange = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
            inRange = false;
    }

    void Explode()
    {
        //explosion damage to the player if in range
        if (inRange)
        {
            // inRange follows the trigger, so a player who left before the fuse ran out takes no
            // damage.
            TestFPS player = playerTransform.GetComponent<TestFPS>();
            player.StartCoroutine(player.UpdateHealth(-20));
            AudioManager.Instance.Play("MarioPain");
        }

        Instantiate(bloodPS, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    void HitByMine()
    {
        Explode();
    }
}
