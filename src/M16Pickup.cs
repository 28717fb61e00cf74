/*
 * Handles a one-time weapon pickup tied to the active save file. At start it removes itself if
 * that file's unlock at index 2 is already set. On player contact it adds the M16 to the
 * inventory, sets the unlock, saves, and shows a message. GameData.file picks one of four per-file
 * arrays, 'A' to 'D'.
 */
using UnityEngine;

public class M16Pickup : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        bool available = false;

        // Any other file letter leaves available false, so the pickup stays in the scene.
        switch (GameData.file)
        {
            case 'A':
                available = SaveData.aWeaponsUnlocked[2];
                break;
            case 'B':
                available = SaveData.bWeaponsUnlocked[2];
                break;
            case 'C':
                available = SaveData.cWeaponsUnlocked[2];
                break;
            case 'D':
                available = SaveData.dWeaponsUnlocked[2];
                break;
        }

        if (available)
        {
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The M16 fills the first NONE slot. If no slot is empty, nothing is added but the
            // unlock is still saved.
            for (int i = 0; i < GameData.inventory.Length; i++)
            {
                if (GameData.inventory[i] == Weapon.NONE)
                {
                    GameData.inventory[i] = Weapon.M16;
                    // The slot's count is set to 1 along with the weapon.
                    GameData.inventoryCount[i] = 1;

                    break;
                }
            }

            // Index 2 is the same entry that Start checks, so after this save the pickup no longer
            // appears for this file.
            switch (GameData.file)
            {
                case 'A':
                    SaveData.aWeaponsUnlocked[2] = true;
                    break;
                case 'B':
                    SaveData.bWeaponsUnlocked[2] = true;
                    break;
                case 'C':
                    SaveData.cWeaponsUnlocked[2] = true;
                    break;
                case 'D':
                    SaveData.dWeaponsUnlocked[2] = true;
                    break;
            }
            
            // These calls run after the unlock flag is set, so the write that follows includes it.
            SaveData.PullFromGameData();
            SaveData.SaveDataToFile();

            // Destroy takes effect at the end of the frame, so the Talk call below still runs.
            Destroy(this.gameObject);
            GameObject.Find("TextManager").GetComponent<TextManager>().Talk("You found an M16! Cycle through your inventory with Q");
        }
    }
}
