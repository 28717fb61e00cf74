/*
 * An enemy that wakes when the player enters its trigger. It plays the attack animation, walks
 * toward where the player was at that moment and repeats its sound every 10 seconds. When the
 * player leaves, it goes idle and stops. Only a rocket launcher hit destroys it.
 */
using UnityEngine;
using UnityEngine.AI;

public class KillerPiano : MonoBehaviour
{
    public Animator animator;
    public NavMeshAgent agent;
    public TestFPS player;
    bool attack = false;
    float soundTimer;
    public GameObject coinPrefab;
    public GameObject dustPrefab;

    private void HitByRay()
    {
        // Hits from any other weapon have no effect.
        if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.ROCKETLAUNCHER)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    void Update()
    {
        if (attack == true)
        {
            soundTimer -= Time.deltaTime;
            if (soundTimer <= 0)
            {
                GetComponent<AudioSource>().Play();
                soundTimer = 10;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Zero makes the sound play on the very next Update, then every 10 seconds.
            soundTimer = 0;
            animator.SetTrigger("attack");
            agent.isStopped = false;
            // The destination is set once on entry, not every frame, so the piano heads for where
            // the player stood then.
            agent.SetDestination(player.transform.position);
            attack = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            animator.SetTrigger("idle");
            // Stopping the agent keeps it still until the player enters again.
            agent.isStopped = true;
            attack = false;
        }
    }
}
