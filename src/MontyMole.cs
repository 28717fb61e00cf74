/*
 * Runs an enemy that turns toward the player and throws a rock every 2 seconds while its child
 * trigger reports the player in range. It also hurts the player on contact and takes weapon damage
 * through HitByRay. From 100 health it dies to three pistol or M16 hits, two shotgun or sniper
 * hits, or one rocket, leaving three coins and blood.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MontyMole : MonoBehaviour
{
    public GameObject rockPrefab;
    /// <summary>
    /// MontyMoleAttackTrigger sets and clears this flag.
    /// </summary>
    public bool inRange;

    public GameObject bloodPrefab;
    public GameObject coinPrefab;

    float health = 100;

    /// <summary>
    /// The timer starts at 0, so the first throw begins on the first frame in range.
    /// </summary>
    float timer;
    
    TestFPS player;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AudioManager.Instance.Play("MarioPain");
            StartCoroutine(player.UpdateHealth(-20));
        }
    }

    /// <summary>
    /// Damage depends on the weapon in the current inventory slot, and any weapon not listed does
    /// nothing. For example, two sniper hits take health from 100 to 50 to 0, and 0 counts as dead.
    /// </summary>
    void HitByRay()
    {
        switch (GameData.inventory[GameData.currentWeaponIndex])
        {
            case Weapon.PISTOL:
                health -= 35;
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
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);

            Instantiate(bloodPrefab, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    // Update is called once per frame
    void Update()
    {
        if (inRange)
        {
            // Only the yaw toward the player is used, and it turns at most 100 degrees per second.
            transform.rotation = Quaternion.RotateTowards(transform.rotation,
            Quaternion.Euler(transform.eulerAngles.x,
            Quaternion.LookRotation(player.transform.position - transform.position).eulerAngles.y,
            transform.eulerAngles.z), 100 * Time.deltaTime);

            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                GetComponent<Animator>().SetTrigger("throw");
                StartCoroutine(ThrowRock());
                // The timer resets to 2 while the coroutine waits 1.25 s. So throws begin every 2
                // s, and each rock leaves 1.25 s after its animation trigger.
                timer = 2;
            }
        }
    }

    IEnumerator ThrowRock()
    {
        yield return new WaitForSeconds(1.25f);
        // The direction is taken when the rock is released, aiming at where the player is after
        // the delay. If the mole is destroyed during the wait, the coroutine stops and no rock
        // spawns.
        Instantiate(rockPrefab, transform.position, Quaternion.identity).GetComponent<DirectionalProjectile>().direction = (player.transform.position - transform.position).normalized;

    }
}
