using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// An enemy that wanders at random near its radius, chases the player while inside it, and drops
/// five coins when killed.
/// </summary>
public class Pokey : MonoBehaviour
{
    public PokeyState state;
    public SphereCollider radius;
    private float health = 100f;
    public NavMeshAgent agent;
    private TestFPS player;
    public GameObject bloodPrefab, coinPrefab;

    private void HitByRay()
    {
        switch(GameData.inventory[GameData.currentWeaponIndex])
        {
            case Weapon.PISTOL:
                health -= 15.0f;
                break;
            case Weapon.SHOTGUN:
                health -= 70f;
                break;
            case Weapon.M16:
                health -= 30f;
                break;
            case Weapon.SNIPER:
                health -= 65f;
                break;
            case Weapon.ROCKETLAUNCHER:
                health -= 100f;
                break;
        }

        // From 100 health, a rocket kills in one hit and a pistol needs seven.
        if (health <= 0.0f)
        {
            Instantiate(bloodPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A mine hit costs 50 health; two mines, or one after enough ray hits, kill the enemy.
    /// </summary>
    private void HitByMine()
    {
        health -= 50.0f;
        if (health <= 0.0f)
        {
            // HitByRay's death check drops the blood and coins.
            HitByRay();
        }
    }

    private void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
        radius = GetComponentInChildren<SphereCollider>();
    }

    private void Update()
    {
        Debug.Log(state);
        switch (state)
        {
            case PokeyState.FINDWANDERPOS:
                NavMeshHit hit;
                // Samples a NavMesh point within 5 units of a random spot up to 5 units from the
                // radius centre. A failed sample is tried again next frame.
                if (!NavMesh.SamplePosition(UnityEngine.Random.insideUnitSphere * 5f + radius.transform.position, out hit, 5f, NavMesh.AllAreas))
                {
                    break;
                }
                agent.SetDestination(hit.position);
                Debug.Log(hit.position);
                state = PokeyState.WANDER;
                break;
            case PokeyState.WANDER:
                // remainingDistance is only read once the path has been calculated.
                if(!agent.pathPending && agent.remainingDistance <= 0.1)
                {
                    state = PokeyState.FINDWANDERPOS;
                }
                break;
            case PokeyState.TRACKPLAYER:
                // Sets a new destination every frame for as long as the player stays in the
                // radius.
                agent.SetDestination(player.transform.position);
                break;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AudioManager.Instance.Play("MarioPain");
            StartCoroutine(player.UpdateHealth(-30f));
        }
    }
}
