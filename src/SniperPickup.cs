/*
 * A sniper pickup that is removed when the scene starts if the active save file has already
 * unlocked it. When the player touches it, the sniper goes into the first empty inventory slot.
 * The unlock is then recorded for the file and saved to disk, and a message is shown.
 */
using UnityEngine;

public class SniperPickup : MonoBehaviour
{
    void Start()
    {
        // The save files are 'A' to 'D'. Any other value leaves this false, so the pickup stays.
        bool haveWeapon = false;
        switch (GameData.file)
        {
            case 'A':
                // Index 1 of each file's unlock array is the one this pickup reads and writes.
                haveWeapon = SaveData.aWeaponsUnlocked[1];
                break;
            case 'B':
                haveWeapon = SaveData.bWeaponsUnlocked[1];
                break;
            case 'C':
                haveWeapon = SaveData.cWeaponsUnlocked[1];
                break;
            case 'D':
                haveWeapon = SaveData.dWeaponsUnlocked[1];
                break;
        }
        if (haveWeapon)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // If no slot is NONE, the sniper is not added, but it is still marked as unlocked and
            // saved below.
            for (int i = 0; i < GameData.inventory.Length; i++)
            {
                if (GameData.inventory[i] == Weapon.NONE)
                {
                    GameData.inventory[i] = Weapon.SNIPER;
                    GameData.inventoryCount[i] = 1;
                    break;
                }
            }
            switch (GameData.file)
            {
                case 'A':
                    SaveData.aWeaponsUnlocked[1] = true;
                    break;
                case 'B':
                    SaveData.bWeaponsUnlocked[1] = true;
                    break;
                case 'C':
                    SaveData.cWeaponsUnlocked[1] = true;
                    break;
                case 'D':
                    SaveData.dWeaponsUnlocked[1] = true;
                    break;
            }
            // GameData is copied into SaveData before the write, so the file holds the current
            // session state.
            SaveData.PullFromGameData();
            SaveData.SaveDataToFile();
            // Destroy takes effect at the end of the frame, so the Talk call below still runs.
            Destroy(gameObject);
            GameObject.Find("TextManager").GetComponent<TextManager>().Talk("You found a sniper! Cycle through your inventory with Q");
        }

    }
}
