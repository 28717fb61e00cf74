/*
 * When hit while the rocket launcher is selected, the wall plays the explosion sound, leaves a
 * dust effect and removes itself.
 */
using UnityEngine;

public class BlastAwayWall : MonoBehaviour
{
    public GameObject dustPrefab;
    public bool spawnStar;

    void HitByRay()
    {
        if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.ROCKETLAUNCHER)
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("Explosion");
            Instantiate(dustPrefab, transform.position, Quaternion.identity);
            AudioManager.Instance.Play("Explosion");
            Destroy(gameObject);
        }
    }
}
