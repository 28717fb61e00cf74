using UnityEngine;

public class BullyBoss : MonoBehaviour
{
    private Bully bully;

    private void Start()
    {
        bully = GetComponent<Bully>();
    }

    /// <summary>
    /// Checks which weapon is equipped when a ray hits. Only SHOTGUN and M16 are singled out.
    /// </summary>
    private void HitByRay()
    {
        if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.SHOTGUN)
        {

        }
        else if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.M16)
        {

        }
    }
}
