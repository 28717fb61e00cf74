/*
 * Breaks into a dust effect when hit by a ray while the rocket launcher is equipped; other weapons
 * leave it standing.
 */
using UnityEngine;

public class ChompGate : MonoBehaviour
{
    public GameObject dustPrefab;

    private void HitByRay()
    {
        if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.ROCKETLAUNCHER)
        {
            Instantiate(dustPrefab, this.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
