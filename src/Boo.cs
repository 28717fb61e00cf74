/*
 * Ghost enemy run by a three-state machine. It roams to random points inside its parent's box
 * collider and closes on the player when told the player is near. After touching the player it
 * deals 20 damage and retreats to a new random point. BooRoamingArea switches it between ROAM and
 * PLAYERNEAR; this class sets RETREAT itself and returns to ROAM. Only hits while the Poltergust
 * is selected hurt it. The king boo takes 15 hits and spawns a star; other boos vanish in one hit,
 * and hunt or merry-go-round boos count toward shared totals that spawn a star at 5 or 8.
 */
using UnityEngine;

public class Boo : MonoBehaviour
{
    float speed = 1.5f;
    float turnSpeed = 150;
    /// <summary>
    /// Only the king boo uses health, losing 1 per hit.
    /// </summary>
    float health = 15;

    [HideInInspector]
    public BooState state;

    public bool kingBoo, booHunt, merryGoRoundBoo;
    public GameObject dustPrefab, player;
    /// <summary>
    /// Shared by every Boo instance and reset to zero in each Boo's Start.
    /// </summary>
    static int booHuntCount, booMerryGoRoundCount;
    public Transform starSpawnPos;
    Vector3 roamPoint;
    /// <summary>
    /// True while travelling to roamPoint. It is cleared on arrival so ROAM picks a new point.
    /// </summary>
    bool roamingToPoint;

    void HitByRay()
    {
        if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.POLTERGUST)
        {
            if (kingBoo)
            {
                health--;
                AudioManager.Instance.Play("EnemyDown1");

                if (health <= 0)
                {
                    GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(starSpawnPos.position, Quaternion.identity, 4);
                    Instantiate(dustPrefab, transform.position, Quaternion.identity);
                    Destroy(gameObject);
                }
            }
            else
            {
                if (booHunt)
                {
                    booHuntCount++;
                    // Only exactly the fifth kill spawns the star, passing 0 to StartSpawnStar.
                    // Later kills go past 5 and spawn nothing.
                    if (booHuntCount == 5)
                    {
                        GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(starSpawnPos.position, Quaternion.identity, 0);
                    }

                    AudioManager.Instance.Play("Boo");
                    Instantiate(dustPrefab, transform.position, Quaternion.identity);
                    Destroy(gameObject);
                }
                else if (merryGoRoundBoo)
                {
                    booMerryGoRoundCount++;
                    // Likewise, only the eighth merry-go-round kill spawns a star, passing 1.
                    if (booMerryGoRoundCount == 8)
                    {
                        GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(starSpawnPos.position, Quaternion.identity, 1);
                    }

                    AudioManager.Instance.Play("Boo");
                    Instantiate(dustPrefab, transform.position, Quaternion.identity);
                    Destroy(gameObject);
                }
                else
                {
                    AudioManager.Instance.Play("Boo");
                    Instantiate(dustPrefab, transform.position, Quaternion.identity);
                    Destroy(gameObject);
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-20));
            AudioManager.Instance.Play("MarioPain");

            // The retreat target is a random point within the parent box collider's world bounds.
            roamPoint = new Vector3(Random.Range(GetComponentInParent<BoxCollider>().bounds.min.x, GetComponentInParent<BoxCollider>().bounds.max.x),
                Random.Range(GetComponentInParent<BoxCollider>().bounds.min.y, GetComponentInParent<BoxCollider>().bounds.max.y),
                Random.Range(GetComponentInParent<BoxCollider>().bounds.min.z, GetComponentInParent<BoxCollider>().bounds.max.z));

            state = BooState.RETREAT;
        }
    }

    void Start()
    {
        booHuntCount = 0;
        booMerryGoRoundCount = 0;
        // Every boo begins roaming; the roaming area moves it to PLAYERNEAR.
        state = BooState.ROAM;
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        switch (state)
        {
            case BooState.ROAM:
                if (!roamingToPoint)
                {
                    roamPoint = new Vector3(Random.Range(GetComponentInParent<BoxCollider>().bounds.min.x, GetComponentInParent<BoxCollider>().bounds.max.x),
                        Random.Range(GetComponentInParent<BoxCollider>().bounds.min.y, GetComponentInParent<BoxCollider>().bounds.max.y),
                        Random.Range(GetComponentInParent<BoxCollider>().bounds.min.z, GetComponentInParent<BoxCollider>().bounds.max.z));

                    roamingToPoint = true;
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, roamPoint, speed * Time.deltaTime);

                    // Turning is capped at 150 degrees per second, and only the yaw of the look
                    // rotation is applied, so the current pitch and roll are kept.
                    Quaternion rot = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(roamPoint - transform.position), turnSpeed * Time.deltaTime);
                    transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, rot.eulerAngles.y, transform.rotation.eulerAngles.z);

                    // MoveTowards ends exactly on the target, so equality detects arrival.
                    if (transform.position == roamPoint)
                    {
                        roamingToPoint = false;
                    }
                }
                break;
            case BooState.PLAYERNEAR:
                // Vector3.Angle ranges from 0 to 180, so this holds when the two forward vectors
                // are within 45 degrees of opposite, meaning boo and player roughly face each
                // other. At 150 degrees, |150−180| = 30 < 45 and a normal boo stays still; at 120
                // degrees, 60 ≥ 45 and it approaches. The king boo always approaches.
                if (Mathf.Abs(Vector3.Angle(transform.forward, player.transform.forward) - 180) < 45 && !kingBoo)
                {
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);

                    Quaternion rot = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(player.transform.position - transform.position), turnSpeed * Time.deltaTime);
                    transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, rot.eulerAngles.y, transform.rotation.eulerAngles.z);
                }
                break;
            case BooState.RETREAT:
                //If it's the king boo, don't retreat
                if (kingBoo)
                {
                    // The king boo switches to PLAYERNEAR but still takes this frame's step toward
                    // roamPoint below.
                    state = BooState.PLAYERNEAR;
                }

                transform.position = Vector3.MoveTowards(transform.position, roamPoint, speed * Time.deltaTime);

                // Turns 2.5 times faster while fleeing, 375 degrees per second.
                Quaternion rot2 = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(roamPoint - transform.position), turnSpeed * 2.5f * Time.deltaTime);
                transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, rot2.eulerAngles.y, transform.rotation.eulerAngles.z);

                if (transform.position == roamPoint)
                {
                    // roamingToPoint keeps its earlier value, so ROAM may first settle on this
                    // point before picking a new one.
                    state = BooState.ROAM;
                }
                break;
            default:
                break;
        }
    }
}
