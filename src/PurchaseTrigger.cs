/*
 * Sells an item for coins when the player stands in this object's trigger and presses E. Start
 * sets purchased if the active save slot's unlock flag for the item is already set. Update speaks
 * the offer through TextManager, and once that dialog is no longer active and the player has at
 * least price coins, it opens the confirmation panel, frees the cursor and sets the player's
 * buying flag. Purchase and DontPurchase both close the panel and lock the cursor; Purchase also
 * spends the coins, records the unlock, adds the item and saves.
 */
using UnityEngine;
using TMPro;

public class PurchaseTrigger : MonoBehaviour
{
    public Weapon item;
    public int amount;

    private bool inRange;
    /// <summary>
    /// Set when E starts the dialog and cleared on the frame the dialog ends, so the panel check
    /// runs once per press.
    /// </summary>
    private bool engaged;
    /// <summary>
    /// True once bought, either from the save slot at Start or from Purchase; with
    /// canPurchaseMultipleTimes it only switches which message is shown.
    /// </summary>
    private bool purchased;

    public bool canPurchaseMultipleTimes;
    public string purchasedText;
    public float price;
    public string text;
    public string notEnoughText;

    public GameObject panel;
    public string purchaseTextStr;
    public string itemTextStr;
    public TextMeshProUGUI purchaseText;
    public TextMeshProUGUI itemText;

    TextManager tm;

    void Start()
    {
        // Requires a scene object named exactly "TextManager" carrying that component; otherwise
        // Start throws.
        tm = GameObject.Find("TextManager").GetComponent<TextManager>();

        switch (item)
        {
            case Weapon.SHOTGUN:

                switch (GameData.file)
                {
                    case 'A':
                        // Index 0 of the slot's weapon unlock array belongs to SHOTGUN;
                        // ROCKETLAUNCHER uses 3 and POLTERGUST 4, the same indices Purchase
                        // writes.
                        if (SaveData.aWeaponsUnlocked[0])
                            purchased = true;
                        break;

                    case 'B':
                        if (SaveData.bWeaponsUnlocked[0])
                            purchased = true;
                        break;

                    case 'C':
                        if (SaveData.cWeaponsUnlocked[0])
                            purchased = true;
                        break;

                    case 'D':
                        if (SaveData.dWeaponsUnlocked[0])
                            purchased = true;
                        break;
                }

                break;

            case Weapon.ROCKETLAUNCHER:

                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aWeaponsUnlocked[3])
                            purchased = true;
                        break;

                    case 'B':
                        if (SaveData.bWeaponsUnlocked[3])
                            purchased = true;
                        break;

                    case 'C':
                        if (SaveData.cWeaponsUnlocked[3])
                            purchased = true;
                        break;

                    case 'D':
                        if (SaveData.dWeaponsUnlocked[3])
                            purchased = true;
                        break;
                }

                break;

            case Weapon.POLTERGUST:

                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aWeaponsUnlocked[4])
                            purchased = true;
                        break;

                    case 'B':
                        if (SaveData.bWeaponsUnlocked[4])
                            purchased = true;
                        break;

                    case 'C':
                        if (SaveData.cWeaponsUnlocked[4])
                            purchased = true;
                        break;

                    case 'D':
                        if (SaveData.dWeaponsUnlocked[4])
                            purchased = true;
                        break;
                }

                break;

            // SNIPER has no unlock flag here, so purchased starts false for it, and Purchase
            // records no unlock for it either.
            case Weapon.SNIPER:
                break;
        }
    }

    void Update()
    {
        // The !engaged test stops a second E press from restarting the dialog while the first is
        // still pending.
        if (inRange && Input.GetKeyDown(KeyCode.E) && !engaged)
        {
            if (canPurchaseMultipleTimes)
            {
                if (purchased)
                {
                    engaged = true;

                    // With too few coins the not-enough message is appended after a semicolon; the
                    // coin check below then skips the panel.
                    if (GameData.coins < price) { tm.Talk(purchasedText + ";" + notEnoughText); }
                    else { tm.Talk(purchasedText); }
                }
                else
                {
                    engaged = true;

                    if (GameData.coins < price) { tm.Talk(text + ";" + notEnoughText); }
                    else { tm.Talk(text); }
                }
            }
            else
            {
                if (!purchased)
                {
                    engaged = true;

                    if (GameData.coins < price) { tm.Talk(text + ";" + notEnoughText); }
                    else { tm.Talk(text); }
                }
                else { tm.Talk(purchasedText); }
            }
        }
        
        // Waits for TextManager to report its dialog finished, so the panel appears only after the
        // offer has been shown.
        if (engaged && !tm.textActive)
        {
            // Coins are compared again at this moment, so the panel opens only if the player still
            // has at least price; either way engaged is cleared.
            if (GameData.coins >= price)
            {
                purchaseText.text = purchaseTextStr;
                itemText.text = itemTextStr;
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                panel.SetActive(true);
                GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().buying = true;
            }

            engaged = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) { inRange = true; }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player")) { inRange = false; }
    }

    public void Purchase()
    {
        // No coin check happens here; Purchase relies on the panel opening only after the check in
        // Update.
        GameData.coins -= price;

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        panel.SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().buying = false;

        tm.Talk("You've acquired " + itemTextStr + ". Press Q to cycle through your inventory.");

        purchased = true;

        switch (item)
        {
            case Weapon.SHOTGUN:

                switch (GameData.file)
                {
                    case 'A':
                        SaveData.aWeaponsUnlocked[0] = true;
                        break;

                    case 'B':
                        SaveData.bWeaponsUnlocked[0] = true;
                        break;

                    case 'C':
                        SaveData.cWeaponsUnlocked[0] = true;
                        break;

                    case 'D':
                        SaveData.dWeaponsUnlocked[0] = true;
                        break;
                }

                break;

            case Weapon.ROCKETLAUNCHER:

                switch (GameData.file)
                {
                    case 'A':
                        SaveData.aWeaponsUnlocked[3] = true;
                        break;

                    case 'B':
                        SaveData.bWeaponsUnlocked[3] = true;
                        break;

                    case 'C':
                        SaveData.cWeaponsUnlocked[3] = true;
                        break;

                    case 'D':
                        SaveData.dWeaponsUnlocked[3] = true;
                        break;
                }

                break;

            case Weapon.POLTERGUST:

                switch (GameData.file)
                {
                    case 'A':
                        SaveData.aWeaponsUnlocked[4] = true;
                        break;

                    case 'B':
                        SaveData.bWeaponsUnlocked[4] = true;
                        break;

                    case 'C':
                        SaveData.cWeaponsUnlocked[4] = true;
                        break;

                    case 'D':
                        SaveData.dWeaponsUnlocked[4] = true;
                        break;
                }

                break;
        }

        // Slots are scanned from index 0: the first slot already holding item gets amount added,
        // or the first NONE slot takes item with count amount, whichever comes first. Example:
        // inventory {SHOTGUN, NONE, ...} with item ROCKETLAUNCHER and amount 5 puts it in slot 1
        // with count 5. If every slot holds some other item, nothing is added.
        for (int i = 0; i < GameData.inventory.Length; i++)
        {
            if (GameData.inventory[i] == item)
            {
                GameData.inventoryCount[i] += amount;
                break;
            }
            else
            {
                if (GameData.inventory[i] == Weapon.NONE)
                {
                    GameData.inventory[i] = item;
                    GameData.inventoryCount[i] = amount;
                    break;
                }
            }
        }

        // Game state is copied into the save data before it is written to the file, so the unlock,
        // the coin change and the new item are all persisted.
        SaveData.PullFromGameData();
        SaveData.SaveDataToFile();
    }

    /// <summary>
    /// Closes the panel and returns control without touching coins or unlocks; engaged is already
    /// false, so pressing E again restarts the offer.
    /// </summary>
    public void DontPurchase()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        panel.SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().buying = false;
    }
}
