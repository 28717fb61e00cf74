/*
 * When hit while the pistol is selected, the penguin gets an impulse of 10 straight away from the
 * player's stored position.
 */
using UnityEngine;

public class BabyPenguin : MonoBehaviour
{
    void HitByRay()
    {
        if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.PISTOL)
        {
            Vector3 dir = transform.position - GameData.playerPos;
            dir.Normalize();
            GetComponent<Rigidbody>().AddForce(dir * 10, ForceMode.Impulse);
        }
    }
}
