/*
 * Moves an enemy directly by transform, without a NavMesh: it wanders to random points inside the
 * area box and turns toward them, or homes in on the player while CheepChompArea holds it in
 * CHASE. Touching the player opens its mouth, stops the music, locks controls, shows the crushed
 * panel and, three seconds later, deals 1000 damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheepChomp : MonoBehaviour
{
    public CheepChompState state;
    public Animator animator;
    private TestFPS player;
    public Vector3 wanderPos;
    public BoxCollider area;
    /// <summary>
    /// Units per second, since it is scaled by Time.deltaTime; at 0.1 a 1-unit gap takes 10
    /// seconds.
    /// </summary>
    public float moveSpeed = 0.1f;
    /// <summary>
    /// Degrees per second of turning.
    /// </summary>
    public float rotSpeed = 100.0f;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            animator.SetTrigger("openMouth");
            AudioManager.Instance.Play("MarioBurned");
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
            other.GetComponent<TestFPS>().lockControls = true;
            other.GetComponent<TestFPS>().crushedPanel.SetActive(true);
            StartCoroutine(WaitToKillPlayer());
        }
    }

    private IEnumerator WaitToKillPlayer()
    {
        // The kill waits three seconds, leaving the mouth animation and crushed panel on screen
        // first.
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().UpdateHealth(-1000.0f));
    }

    void Start()
    {
        animator = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    void Update()
    {
        switch (state)
        {
            case CheepChompState.FINDWANDERPOS:
                // The target can be anywhere in the box, including its full height, since y is
                // randomised too.
                wanderPos = new Vector3(Random.Range(area.bounds.min.x, area.bounds.max.x),
                    Random.Range(area.bounds.min.y, area.bounds.max.y),
                    Random.Range(area.bounds.min.z, area.bounds.max.z));
                state = CheepChompState.WANDER;
                break;
            case CheepChompState.WANDER:
                transform.position = Vector3.MoveTowards(transform.position, wanderPos, moveSpeed * Time.deltaTime);
                transform.rotation = Quaternion.RotateTowards(transform.rotation,
                    Quaternion.LookRotation(wanderPos - transform.position),
                    rotSpeed * Time.deltaTime);
                // Exact equality is reached because MoveTowards returns the target itself once it
                // is within one step.
                if (transform.position == wanderPos)
                {
                    state = CheepChompState.FINDWANDERPOS;
                }
                break;
            case CheepChompState.CHASE:
                transform.position = Vector3.MoveTowards(transform.position, player.transform.position,
                    moveSpeed * Time.deltaTime);
                transform.rotation = Quaternion.RotateTowards(transform.rotation,
                    Quaternion.LookRotation(player.transform.position - transform.position),
                    rotSpeed * Time.deltaTime);
                break;
        }
    }
}
