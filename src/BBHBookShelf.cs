/*
 * When shot while the rocket launcher is selected, the shelf spawns a dust effect and removes
 * itself.
 */
using UnityEngine;

public class BBHBookShelf : MonoBehaviour
{
    public GameObject dustPrefab;

    void HitByRay()
    {
        if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.ROCKETLAUNCHER)
        {
            Instantiate(dustPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
