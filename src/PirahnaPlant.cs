/*
 * Takes weapon damage in HitByRay and wakes up if it was asleep. At zero health it plays a sound,
 * drops a blue coin and blood, and destroys itself. Touching the player starts a 25-point damage
 * coroutine on the player.
 */
using UnityEngine;

public class PirahnaPlant : MonoBehaviour
{
    public PirahnaPlantState state;
    private float health = 100f;
    public GameObject bloodPrefab, blueCoinPrefab;

    private void HitByRay()
    {
        if(state == PirahnaPlantState.SLEEP)
        {
            state = PirahnaPlantState.WAKE;
        }

        // Damage depends on the weapon in the current slot, and any weapon not listed does no
        // damage. For example, a sniper takes health from 100 to 30 and then to -40, so it kills
        // in two hits, while the pistol needs five.
        switch(GameData.inventory[GameData.currentWeaponIndex])
        {
            case Weapon.PISTOL:
                health -= 20.0f;
                break;
            case Weapon.SHOTGUN:
                health -= 80f;
                break;
            case Weapon.SNIPER:
                health -= 70f;
                break;
            case Weapon.M16:
                health -= 30f;
                break;
            case Weapon.ROCKETLAUNCHER:
                health -= 100f;
                break;
        }

        if (health <= 0.0f)
        {
            AudioManager.Instance.Play("EnemyDown1");
            Instantiate(blueCoinPrefab, transform.position, Quaternion.identity);
            Instantiate(bloodPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The coroutine runs on this plant, so it stops if the plant is destroyed or disabled
            // first.
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-25f));
            AudioManager.Instance.Play("MarioPain");
        }
    }

    private void Update()
    {
        switch(state)
        {
            case PirahnaPlantState.SLEEP:
                break;
            case PirahnaPlantState.WAKE:
                break;
            case PirahnaPlantState.ATTACK:
                break;
        }
    }
}
