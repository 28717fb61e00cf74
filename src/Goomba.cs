/*
 * Runs an enemy state machine. While idle, it samples a random NavMesh point within 5 units of the
 * radius collider, turns to face it and walks there, picking a new point on arrival or after 10
 * seconds. GoombaRadius and HitByRay switch it to SPOTTED, where it turns quickly to the player
 * before chasing. GoombaHit switches it to HITPLAYER, which retreats to a random nearby point and
 * then chases again. Weapon and mine hits reduce health, and at zero it leaves blood and two coins
 * and destroys itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class Goomba : MonoBehaviour
{
    /// <summary>
    /// Wander points are sampled around this collider's position, not the goomba's own.
    /// </summary>
    public SphereCollider radius;
    public GoombaState state;
    public NavMeshAgent agent;
    public Animator animator;
    public float walkSpeed = 1;
    public float runSpeed = 3;
    /// <summary>
    /// Degrees per second while turning toward a wander point; SPOTTED uses the faster
    /// spottedRotSpeed of 300.
    /// </summary>
    float rotSpeed = 35;
    float spottedRotSpeed = 300;
    Vector3 wanderPos;
    public Transform player;
    float health = 20;
    float wanderTime = 0;
    float rotTime = 0;
    public GameObject bloodPS;
    public GameObject coinPrefab;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        switch (state)
        {
            case GoombaState.FINDWANDERPOSITION:
                // The return value is ignored here; the next state treats an infinite x as a
                // failed sample and samples again.
                NavMesh.SamplePosition(Random.insideUnitSphere * 5 + radius.transform.position, out NavMeshHit wanderPosHit, 5, NavMesh.AllAreas);
                wanderPos = wanderPosHit.position;
                state = GoombaState.ROTATETOWARDSWANDERPOSITON;
                rotTime = 0;
                break;
            case GoombaState.ROTATETOWARDSWANDERPOSITON:
                if (float.IsInfinity(wanderPos.x))
                {
                    state = GoombaState.FINDWANDERPOSITION;
                    break;
                }
                Quaternion targetRotation = Quaternion.LookRotation(wanderPos - transform.position);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotSpeed * Time.deltaTime);
                rotTime += Time.deltaTime;
                // Gives up after 10 seconds of turning and samples a new point.
                if (rotTime >= 10)
                {
                    state = GoombaState.FINDWANDERPOSITION;
                }
                // Compares only the y components of the two quaternions rounded to whole numbers,
                // which lie in [-1, 1], so the turn counts as done once both round to the same
                // value of -1, 0 or 1.
                if (System.Math.Round(transform.rotation.y, 0) == System.Math.Round(targetRotation.y, 0))
                {
                    agent.SetDestination(wanderPos);
                    animator.SetTrigger("walk");
                    wanderTime = 0;
                    state = GoombaState.WANDER;
                }
                break;
            case GoombaState.WANDER:
                wanderTime += Time.deltaTime;
                // Caps a wander at 10 seconds in case the destination is never reached.
                if (wanderTime >= 10)
                {
                    state = GoombaState.FINDWANDERPOSITION;
                }
                // pathPending is checked first because remainingDistance is not meaningful until
                // the path has been computed.
                if (!agent.pathPending && agent.remainingDistance < 0.1f)
                {
                    animator.SetTrigger("idle");
                    state = GoombaState.FINDWANDERPOSITION;
                }
                break;
            case GoombaState.SPOTTED:
                Quaternion targetRotation2 = Quaternion.LookRotation(player.position - transform.position);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation2, spottedRotSpeed * Time.deltaTime);
                // The same rounded y test as the wander turn, reached faster at 300 degrees per
                // second.
                if (System.Math.Round(transform.rotation.y, 0) == System.Math.Round(targetRotation2.y, 0))
                {
                    animator.SetTrigger("run");
                    state = GoombaState.CHASE;
                }
                break;
            case GoombaState.CHASE:
                // Re-targets every frame; CHASE ends only when GoombaRadius or GoombaHit changes
                // the state or the goomba is killed.
                agent.SetDestination(player.position);
                break;
            case GoombaState.HITPLAYER:
                // After a hit the goomba backs off to a random nearby point, then resumes the
                // chase. A failed sample is tried again next frame.
                if (!NavMesh.SamplePosition(Random.insideUnitSphere * 5 + transform.position, out NavMeshHit hit, 5, NavMesh.AllAreas))
                {
                    break;
                }
                agent.SetDestination(hit.position);
                state = GoombaState.RETREAT;
                break;
            case GoombaState.RETREAT:
                // Being within 1 unit of the retreat point counts as arrived.
                if (!agent.pathPending && agent.remainingDistance <= 1)
                {
                    state = GoombaState.CHASE;
                }
                break;
        }
    }
    private void HitByRay()
    {
        // Damage against 20 health: pistol 4 (5 hits), M16 7 (3), sniper 8 (3), shotgun 10 (2),
        // rocket 20 (1). Unlisted weapons deal nothing but still set the goomba running toward the
        // player.
        switch (GameData.inventory[GameData.currentWeaponIndex])
        {
            case Weapon.PISTOL:
                health -= 4;
                break;
            case Weapon.SHOTGUN:
                health -= 10;
                break;
            case Weapon.SNIPER:
                health -= 8;
                break;
            case Weapon.ROCKETLAUNCHER:
                health -= 20;
                break;
            case Weapon.M16:
                health -= 7;
                break;
        }
        if (health <= 0)
        {
            Kill();
        }
        // After Kill, Destroy is deferred to the end of the frame, so these lines still run.
        agent.speed = runSpeed;
        state = GoombaState.SPOTTED;
    }

    void HitByMine()
    {
        // A mine kills outright, whatever the remaining health.
        Kill();
    }

    void Kill()
    {
        Instantiate(bloodPS, transform.position, transform.rotation);
        Instantiate(coinPrefab, transform.position, Quaternion.identity);
        Instantiate(coinPrefab, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
