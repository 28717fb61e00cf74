/*
 * A boss fight driven by trigger contacts and a per-frame state machine. The player's first entry
 * while IDLE starts the dialogue and intro music. When the text closes, the main music starts and
 * the boss stomps, then alternates 4 seconds of following with either another stomp (30%) or a
 * volley of three bullet bills (70%). Each Mine touching it costs 1 of its 3 health and plays a
 * hit animation. At zero it speaks, and once the dialogue closes it explodes and asks the
 * StarManager to spawn a star.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class KingBomb : MonoBehaviour
{
    /// <summary>
    /// Each mine removes 1, so the default of 3 takes three mines.
    /// </summary>
    public float health = 3;
    public KingBombState state;
    public BattleTrigger bt;
    public Transform starSpawnPos;
    Animator animator;
    TextManager tm;
    TestFPS player;
    NavMeshAgent agent;

    public AudioSource bossMusic;
    public AudioSource bossMusicIntro;

    /// <summary>
    /// Seconds of following left before the next attack; set to 4 each time FOLLOW is entered from
    /// STOMP, SHOOT or HIT.
    /// </summary>
    float timer;
    public GameObject bulletBillPrefab;
    public Transform spawnPos;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Only IDLE reacts, so touching the boss later does not restart the dialogue.
            if (state == KingBombState.IDLE)
            {
                tm.Talk("Mario!!! Soon you'll be dead-io...;Listen, I've been working on my stand-up routine!;Your opinion won't matter when you're in the ground;Prepare to die! Is that what generic bosses are saying nowadays?");
                GameObject.Find("Music").GetComponent<AudioSource>().Pause();
                bossMusicIntro.Play();
                state = KingBombState.TALK;
            }
        }
        // Mines count in any state; the mine is destroyed on contact and the agent stays stopped
        // until the hit animation returns to Walk.
        if (other.CompareTag("Mine"))
        {
            state = KingBombState.HIT;
            health -= 1;
            animator.SetTrigger("hit");
            GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("Explosion");
            Destroy(other.gameObject);
            agent.isStopped = true;
        }
    }

    void Start()
    {
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        tm = GameObject.Find("TextManager").GetComponent<TextManager>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    void Update()
    {
        switch (state)
        {
            case KingBombState.TALK:
                if (transform.rotation != Quaternion.LookRotation(player.transform.position - transform.position))
                {
                    // Turns only around the vertical axis toward the player, easing by 3 ×
                    // deltaTime per frame and keeping the current x and z angles.
                    transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(player.transform.position - transform.position), 3 * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
                }
                if (tm.textActive == false)
                {
                    bossMusicIntro.Stop();
                    bossMusic.Play();
                    animator.SetTrigger("finishDialogue");
                    state = KingBombState.STOMP;
                }
                break;
            case KingBombState.STOMP:
                // STOMP lasts until the animator's base layer reaches a state named Walk, then
                // following begins.
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
                {
                    state = KingBombState.FOLLOW;
                    timer = 4;
                }
                break;
            case KingBombState.FOLLOW:
                agent.SetDestination(player.transform.position);
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    // Random.value below 0.3 gives about a 30% chance of stomping and 70% of
                    // shooting.
                    if (Random.value < 0.3f)
                    {
                        animator.SetTrigger("stomp");
                        state = KingBombState.STOMP;
                    }
                    else
                    {
                        animator.SetTrigger("shoot");
                        // The coroutine runs independently of state, so all three bullets spawn
                        // even if a mine hit interrupts SHOOT.
                        StartCoroutine(SpawnBulletBills());
                        state = KingBombState.SHOOT;
                    }
                }
                break;
            case KingBombState.SHOOT:
                // The volley started on entering SHOOT; this only waits for the animator to return
                // to Walk.
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
                {
                    state = KingBombState.FOLLOW;
                    timer = 4;
                }
                break;
            case KingBombState.HIT:
                // At or below zero, so a mine that lands after the last one still ends the fight.
                if (health <= 0)
                {
                    // This runs once, because the state moves to KILLED on the same frame.
                    tm.Talk("You beat me like an egg!;Darn, the jokes still aren't connecting.;MOTHER FLYGUY!");
                    state = KingBombState.KILLED;
                }
                else
                {
                    if (animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
                    {
                        state = KingBombState.FOLLOW;
                        timer = 4;
                        agent.isStopped = false;
                    }
                }
                break;
            case KingBombState.KILLED:
                if (tm.textActive == false)
                {
                    // Destroy is deferred to the end of the frame, so the explosion sound and star
                    // spawn below still run.
                    Destroy(gameObject);
                    GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("Explosion");
                    GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(starSpawnPos.position, starSpawnPos.rotation, 0);
                }
                break;
        }
    }

    /// <summary>
    /// Spawns three bullet bills at spawnPos half a second apart, about one second in all, each
    /// using spawnPos's position and rotation at that moment.
    /// </summary>
    IEnumerator SpawnBulletBills()
    {
        Instantiate(bulletBillPrefab, spawnPos.position, spawnPos.rotation);
        yield return new WaitForSeconds(0.5f);
        Instantiate(bulletBillPrefab, spawnPos.position, spawnPos.rotation);
        yield return new WaitForSeconds(0.5f);
        Instantiate(bulletBillPrefab, spawnPos.position, spawnPos.rotation);
    }
}
