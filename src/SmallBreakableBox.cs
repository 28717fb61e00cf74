/*
 * A small box that reacts to hits. A pistol pushes it away from the player. Any other weapon plays
 * a break sound, spawns three coins and destroys the box.
 */
using UnityEngine;

public class SmallBreakableBox : MonoBehaviour
{
    public AudioManager audioManager;
    public GameObject coinPrefab;

    void Start()
    {
        // Start replaces any AudioManager assigned in the inspector with the object found by name.
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }

    void HitByRay()
    {
        if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.PISTOL)
        {
            // The push direction runs from the player position stored in GameData to the box. It
            // is normalized so the impulse is always 10, whatever the distance.
            Vector3 pushDir = transform.position - GameData.playerPos;
            pushDir.Normalize();
            GetComponent<Rigidbody>().AddForce(pushDir * 10, ForceMode.Impulse);
        }
        else
        {
            audioManager.Play("BreakableBox");
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Instantiate(coinPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

}
