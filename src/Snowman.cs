/*
 * An enemy that does not move. HitByRay takes health off by the current weapon. At zero it plays a
 * sound, spawns dust and five coins, and destroys itself.
 */
using UnityEngine;

public class Snowman : MonoBehaviour
{
    private float health = 100f;
    public GameObject dustPrefab;
    public GameObject coinPrefab;

    /// <summary>
    /// Health starts at 100. A shotgun (80) and a sniper (70) need two hits, an M16 three (105) and
    /// a pistol five. A rocket launcher needs one.
    /// </summary>
    void HitByRay()
    {

        switch (GameData.inventory[GameData.currentWeaponIndex])
        {
            case Weapon.PISTOL:
                health -= 20f;
                break;
            case Weapon.SHOTGUN:
                health -= 80f;
                break;
            case Weapon.SNIPER:
                health -= 70f;
                break;
            case Weapon.M16:
                health -= 35f;
                break;
            case Weapon.ROCKETLAUNCHER:
                health -= 100f;
                break;
        }

        if (health <= 0f)
        {
            AudioManager.Instance.Play("EnemyDown1");
            Instantiate(dustPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
