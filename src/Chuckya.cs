/*
 * Drives a grabbing enemy as a state machine on a NavMeshAgent: it picks a random NavMesh point
 * within the surrounding sphere, turns to face it, then walks there, or follows the player while
 * in GOTOPLAYER. Touching the player stops the agent and runs CrushPlayer, which locks controls,
 * deals three hits, releases the player and then resumes chasing. ChuckyaRadius sets the state and
 * speed from outside when the player enters or leaves the sphere.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Chuckya : MonoBehaviour
{
    public ChuckyaState state;
    public NavMeshAgent agent;
    private Animator animator;
    private SphereCollider radius;
    private Vector3 wanderPos;
    private float rotSpeed = 50.0f;
    private TestFPS player;
    public float walkSpeed = 3.5f;
    public float runSpeed = 5.0f;
    private float wanderTimer;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            agent.isStopped = true;
            state = ChuckyaState.ATTACK;
            player.lockControls = true;
            StartCoroutine(CrushPlayer());
        }
    }

    /// <summary>
    /// Deals 15 damage at 1, 2 and 3 seconds, 45 in total, frees the player at 3.2 seconds and goes
    /// back to chasing at 4.2 seconds.
    /// </summary>
    IEnumerator CrushPlayer()
    {
        agent.isStopped = true;
        animator.SetTrigger("pickup");
        yield return new WaitForSeconds(1.0f);
        AudioManager.Instance.Play("MarioPain");
        StartCoroutine(player.UpdateHealth(-15.0f));
        yield return new WaitForSeconds(1.0f);
        AudioManager.Instance.Play("MarioPain");
        StartCoroutine(player.UpdateHealth(-15.0f));
        yield return new WaitForSeconds(1.0f);
        AudioManager.Instance.Play("MarioPain");
        StartCoroutine(player.UpdateHealth(-15.0f));
        yield return new WaitForSeconds(0.2f);
        player.lockControls = false;
        animator.SetTrigger("idle");
        yield return new WaitForSeconds(1.0f);
        state = ChuckyaState.GOTOPLAYER;
        agent.isStopped = false;
    }

    private void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        // GetComponentInParent checks this object first and then its parents, so this is the first
        // SphereCollider up the hierarchy; its radius bounds the wander points.
        radius = GetComponentInParent<SphereCollider>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    void Update()
    {
        switch (state)
        {
            case ChuckyaState.FINDPOS:
                // A random point in the sphere, snapped to the NavMesh within one radius; if none
                // is found, another point is tried next frame.
                if (!NavMesh.SamplePosition(Random.insideUnitSphere * radius.radius + radius.transform.position, out NavMeshHit hit, radius.radius, NavMesh.AllAreas))
                {
                    break;
                }
                wanderPos = hit.position;
                state = ChuckyaState.ROTATETOPOS;
                break;
            case ChuckyaState.ROTATETOPOS:
                // Turns only around y, keeping the current x and z tilt, at rotSpeed degrees per
                // second.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(transform.eulerAngles.x, Quaternion.LookRotation(wanderPos - transform.position).eulerAngles.y, transform.eulerAngles.z), rotSpeed * Time.deltaTime);
                // Facing counts as reached when both yaw values round to the same whole degree; at
                // 50 degrees per second a 180-degree turn takes 3.6 seconds.
                if (System.Math.Round(transform.eulerAngles.y, 0) == System.Math.Round(Quaternion.LookRotation(wanderPos - transform.position).eulerAngles.y, 0))
                {
                    wanderTimer = 20.0f;
                    state = ChuckyaState.MOVETOPOS;
                }
                break;
            case ChuckyaState.MOVETOPOS:
                wanderTimer -= Time.deltaTime;
                agent.SetDestination(wanderPos);
                if (wanderTimer <= 0.0f || (!agent.pathPending && agent.remainingDistance <= 0.1))
                {
                    state = ChuckyaState.FINDPOS;
                }
                break;
            case ChuckyaState.GOTOPLAYER:
                agent.SetDestination(player.transform.position);
                break;
            case ChuckyaState.ROTATETOPLAYER:
                break;
        }
    }
}
