/*
 * Runs an eye enemy whose state is set by MrIRadius. ROTATING spins it, TRACKINGPLAYER faces the
 * player and fires a projectile every 3.5 seconds, and RETREAT turns it back to its starting
 * rotation and then resumes ROTATING. It hurts the player on contact and takes weapon damage
 * through HitByRay. A boss starts at 300 health and spawns a star on death; otherwise it has 100
 * health and drops a blue coin.
 */
using UnityEngine;

public class MrI : MonoBehaviour
{
    public GameObject projectilePrefab;
    public GameObject blueCoinPrefab;
    public GameObject bloodPrefab;
    public MrIState state;
    Quaternion defaultRot;

    TestFPS player;

    /// <summary>
    /// This is public so MrIRadius can set it to 3.5 when tracking begins.
    /// </summary>
    public float attackTimer;

    float health;

    public bool isBoss;

    void HitByRay()
    {
        // For example, a boss with 300 health takes six sniper hits or three rockets, and a normal
        // eye takes five pistol hits.
        switch (GameData.inventory[GameData.currentWeaponIndex])
        {
            case Weapon.PISTOL:
                health -= 20;
                break;
            case Weapon.SHOTGUN:
                health -= 60;
                break;
            case Weapon.SNIPER:
                health -= 50;
                break;
            case Weapon.M16:
                health -= 35;
                break;
            case Weapon.ROCKETLAUNCHER:
                health -= 100;
                break;
        }

        if (health <= 0)
        {
            if (isBoss)
            {
                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(transform.position, Quaternion.identity, 5);
            }
            else
            {
                Instantiate(blueCoinPrefab, transform.position, Quaternion.identity);
            }
            // Blood spawns on every death, boss or not.
            Instantiate(bloodPrefab, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-20));
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        defaultRot = transform.rotation;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
        if (isBoss)
        {
            health = 300;
        }
        else
        {
            health = 100;
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case MrIState.ROTATING:
                transform.Rotate(transform.up, 30 * Time.deltaTime);
                break;
            case MrIState.TRACKINGPLAYER:
                attackTimer -= Time.deltaTime;
                if (attackTimer <= 0)
                {
                    // The projectile spawns at the eye with identity rotation, and no direction is
                    // passed to it here.
                    Instantiate(projectilePrefab, transform.position, Quaternion.identity);
                    attackTimer = 3.5f;
                }
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(player.transform.position - transform.position), 100 * Time.deltaTime);
                break;
            case MrIState.RETREAT:
                transform.rotation = Quaternion.RotateTowards(transform.rotation, defaultRot, 100 * Time.deltaTime);
                // RETREAT ends only when the rotation matches defaultRot within the tolerance of
                // quaternion equality.
                if (transform.rotation == defaultRot)
                {
                    state = MrIState.ROTATING;
                }
                break;   
        }
    }
}
