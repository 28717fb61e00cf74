/*
 * Runs an enemy as a per-frame state machine on a NavMeshAgent: it wanders between random NavMesh
 * points inside roamArea, chases the player, plays a hit sound when shot, and pauses briefly after
 * touching the player. The state field is public and is also set from outside, as BullyAggroRadius
 * does when the player enters or leaves its trigger. Start caches the Animator, agent, AudioSource
 * and the TestFPS on the object tagged Player, and Update reads them.
 */
using UnityEngine;
using UnityEngine.AI;

public class Bully : MonoBehaviour
{
    public BoxCollider roamArea;
    public NavMeshAgent agent;
    public Animator animator;
    private AudioSource hitSound;

    /// <summary>
    /// Static, so every Bully shares one walk and one run speed; BullyAggroRadius copies them into
    /// agent.speed when it changes state.
    /// </summary>
    public static float walkSpeed = 1.25f;
    public static float runSpeed = 5.0f;

    private TestFPS player;
    public BullyState state;

    private float hitTimer;
    private float wanderTimer;

    /// <summary>
    /// Touching the player starts a one-second HITPLAYER pause and locks the player's controls with
    /// a 0.75-second timer.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("MarioPain");
            hitTimer = 1.0f;
            state = BullyState.HITPLAYER;
            player.lockControls = true;
            player.lockControlsTimer = 0.75f;
        }
    }

    private void HitByRay()
    {
        state = BullyState.SHOT;
    }

    void Start()
    {
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        hitSound = GetComponent<AudioSource>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    void Update()
    {
        switch (state)
        {
            case BullyState.FINDWANDERPOSITION:
                // Picks a random point inside the roam box and snaps it to the NavMesh within 5
                // units.
                if (!NavMesh.SamplePosition(new Vector3(Random.Range(roamArea.bounds.min.x, roamArea.bounds.max.x),
                    Random.Range(roamArea.bounds.min.y, roamArea.bounds.max.y),
                    Random.Range(roamArea.bounds.min.z, roamArea.bounds.max.z)), out NavMeshHit hit, 5.0f, NavMesh.AllAreas))
                {
                    // No NavMesh point within 5 units: another point is tried next frame.
                    break;
                }
                agent.isStopped = false;
                agent.SetDestination(hit.position);
                // Caps each wander leg at 20 seconds, after which a new point is picked even if
                // the agent never arrives.
                wanderTimer = 20.0f;
                state = BullyState.WANDER;
                break;
            case BullyState.WANDER:
                wanderTimer -= Time.deltaTime;
                // remainingDistance is only read once the path is no longer pending.
                if ((!agent.pathPending && agent.remainingDistance <= 0.1f) || wanderTimer <= 0.0f)
                {
                    state = BullyState.FINDWANDERPOSITION;
                }
                break;
            case BullyState.CHASE:
                agent.isStopped = false;
                agent.SetDestination(player.transform.position);
                break;
            case BullyState.SHOT:
                // SHOT lasts a single frame: the sound plays once and the bully switches to
                // chasing.
                hitSound.Play();
                state = BullyState.CHASE;
                break;
            case BullyState.HITPLAYER:
                agent.isStopped = true;
                hitTimer -= Time.deltaTime;
                if (hitTimer <= 0.0f)
                {
                    agent.isStopped = false;
                    state = BullyState.CHASE;
                }
                break;
        }
    }
}
