using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Static fields hold every slot, so all four slots live in memory at once, shared across scenes,
/// and no instance of this component is needed to read or change them. Each slot is a fixed block
/// of 215 bytes in the save file, and the slots are written in the order A, B, C, D. Slot A starts
/// at byte 0, B at 215, C at 430 and D at 645, so a full file is 860 bytes.
/// </summary>
[Serializable]
public class SaveData : MonoBehaviour
{
    //File A
    public static bool aFileStarted = false;
    /// <summary>
    /// Each course keeps exactly seven star flags. Save and load loop over this length, so changing
    /// it moves every later field in the file for every slot. An older file would then be read out
    /// of step.
    /// </summary>
    public static bool[] aBobStars = new bool[7];
    public static bool[] aWfStars = new bool[7];
    public static bool[] aJrbStars = new bool[7];
    public static bool[] aCcmStars = new bool[7];
    public static bool[] aBbhStars = new bool[7];
    public static bool[] aHmcStars = new bool[7];
    public static bool[] aLllStars = new bool[7];
    public static bool[] aSslStars = new bool[7];
    public static bool[] aDddStars = new bool[7];
    public static bool[] aWdwStars = new bool[7];
    public static bool[] aThiStars = new bool[7];
    public static bool[] aTtmStars = new bool[7];
    public static bool[] aSlStars = new bool[7];
    public static bool[] aRrStars = new bool[7];
    public static bool[] aTtcStars = new bool[7];
    /// <summary>
    /// The three single star flags follow the fifteen course arrays in the file. Course stars take
    /// bytes 1 to 105 of a slot, and these three take bytes 106 to 108.
    /// </summary>
    public static bool aBitdwStar = false;
    public static bool aBitfsStar = false;
    public static bool aBitsStar = false;
    /// <summary>
    /// The two keys sit at bytes 109 and 110 of a slot, right after the three single stars.
    /// </summary>
    public static bool aDownstairsKey = false;
    public static bool aUpstairsKey = false;

    /// <summary>
    /// The fifteen cannon flags follow the keys, at bytes 111 to 125 of a slot. They are written in
    /// the same course order as the star arrays.
    /// </summary>
    public static bool aBobCannonOpened = false;
    public static bool aWfCannonOpened = false;
    public static bool aJrbCannonOpened = false;
    public static bool aCcmCannonOpened = false;
    public static bool aBbhCannonOpened = false;
    public static bool aHmcCannonOpened = false;
    public static bool aLllCannonOpened = false;
    public static bool aSslCannonOpened = false;
    public static bool aDddCannonOpened = false;
    public static bool aWdwCannonOpened = false;
    public static bool aThiCannonOpened = false;
    public static bool aTtmCannonOpened = false;
    public static bool aSlCannonOpened = false;
    public static bool aRrCannonOpened = false;
    public static bool aTtcCannonOpened = false;

    /// <summary>
    /// Slot 0 starts as 1 with a count of 1, so a fresh slot begins with one entry already held.
    /// The other nine start empty. Each value is cast to Weapon when pushed into the game, so it
    /// must be a value that enum accepts.
    /// </summary>
    public static int[] aInventory = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// This array runs parallel to the inventory array, one count per entry. Ten ints each for
    /// items and counts take 80 bytes, at bytes 126 to 205 of a slot.
    /// </summary>
    public static int[] aInventoryCounts = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// Coins are a float, written as 4 bytes at bytes 206 to 209 of a slot.
    /// </summary>
    public static float aCoins = 0;
    /// <summary>
    /// The five weapon flags close each slot at bytes 210 to 214. The total is 131 one-byte bools
    /// plus 21 four-byte values, which gives 215 bytes.
    /// </summary>
    public static bool[] aWeaponsUnlocked = new bool[] { false, false, false, false, false };

    //File B
    public static bool bFileStarted = false;
    public static bool[] bBobStars = new bool[7];
    public static bool[] bWfStars = new bool[7];
    public static bool[] bJrbStars = new bool[7];
    public static bool[] bCcmStars = new bool[7];
    public static bool[] bBbhStars = new bool[7];
    public static bool[] bHmcStars = new bool[7];
    public static bool[] bLllStars = new bool[7];
    public static bool[] bSslStars = new bool[7];
    public static bool[] bDddStars = new bool[7];
    public static bool[] bWdwStars = new bool[7];
    public static bool[] bThiStars = new bool[7];
    public static bool[] bTtmStars = new bool[7];
    public static bool[] bSlStars = new bool[7];
    public static bool[] bRrStars = new bool[7];
    public static bool[] bTtcStars = new bool[7];
    public static bool bBitdwStar = false;
    public static bool bBitfsStar = false;
    public static bool bBitsStar = false;
    public static bool bDownstairsKey = false;
    public static bool bUpstairsKey = false;

    public static bool bBobCannonOpened = false;
    public static bool bWfCannonOpened = false;
    public static bool bJrbCannonOpened = false;
    public static bool bCcmCannonOpened = false;
    public static bool bBbhCannonOpened = false;
    public static bool bHmcCannonOpened = false;
    public static bool bLllCannonOpened = false;
    public static bool bSslCannonOpened = false;
    public static bool bDddCannonOpened = false;
    public static bool bWdwCannonOpened = false;
    public static bool bThiCannonOpened = false;
    public static bool bTtmCannonOpened = false;
    public static bool bSlCannonOpened = false;
    public static bool bRrCannonOpened = false;
    public static bool bTtcCannonOpened = false;

    public static int[] bInventory = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    public static int[] bInventoryCounts = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    public static float bCoins = 0;
    public static bool[] bWeaponsUnlocked = new bool[] { false, false, false, false, false };

    //File C
    public static bool cFileStarted = false;
    public static bool[] cBobStars = new bool[7];
    public static bool[] cWfStars = new bool[7];
    public static bool[] cJrbStars = new bool[7];
    public static bool[] cCcmStars = new bool[7];
    public static bool[] cBbhStars = new bool[7];
    public static bool[] cHmcStars = new bool[7];
    public static bool[] cLllStars = new bool[7];
    public static bool[] cSslStars = new bool[7];
    public static bool[] cDddStars = new bool[7];
    public static bool[] cWdwStars = new bool[7];
    public static bool[] cThiStars = new bool[7];
    public static bool[] cTtmStars = new bool[7];
    public static bool[] cSlStars = new bool[7];
    public static bool[] cRrStars = new bool[7];
    public static bool[] cTtcStars = new bool[7];
    public static bool cBitdwStar = false;
    public static bool cBitfsStar = false;
    public static bool cBitsStar = false;
    public static bool cDownstairsKey = false;
    public static bool cUpstairsKey = false;

    public static bool cBobCannonOpened = false;
    public static bool cWfCannonOpened = false;
    public static bool cJrbCannonOpened = false;
    public static bool cCcmCannonOpened = false;
    public static bool cBbhCannonOpened = false;
    public static bool cHmcCannonOpened = false;
    public static bool cLllCannonOpened = false;
    public static bool cSslCannonOpened = false;
    public static bool cDddCannonOpened = false;
    public static bool cWdwCannonOpened = false;
    public static bool cThiCannonOpened = false;
    public static bool cTtmCannonOpened = false;
    public static bool cSlCannonOpened = false;
    public static bool cRrCannonOpened = false;
    public static bool cTtcCannonOpened = false;

    public static int[] cInventory = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    public static int[] cInventoryCounts = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    public static float cCoins = 0;
    public static bool[] cWeaponsUnlocked = new bool[] { false, false, false, false, false };

    //File D
    public static bool dFileStarted = false;
    public static bool[] dBobStars = new bool[7];
    public static bool[] dWfStars = new bool[7];
    public static bool[] dJrbStars = new bool[7];
    public static bool[] dCcmStars = new bool[7];
    public static bool[] dBbhStars = new bool[7];
    public static bool[] dHmcStars = new bool[7];
    public static bool[] dLllStars = new bool[7];
    public static bool[] dSslStars = new bool[7];
    public static bool[] dDddStars = new bool[7];
    public static bool[] dWdwStars = new bool[7];
    public static bool[] dThiStars = new bool[7];
    public static bool[] dTtmStars = new bool[7];
    public static bool[] dSlStars = new bool[7];
    public static bool[] dRrStars = new bool[7];
    public static bool[] dTtcStars = new bool[7];
    public static bool dBitdwStar = false;
    public static bool dBitfsStar = false;
    public static bool dBitsStar = false;
    public static bool dDownstairsKey = false;
    public static bool dUpstairsKey = false;

    public static bool dBobCannonOpened = false;
    public static bool dWfCannonOpened = false;
    public static bool dJrbCannonOpened = false;
    public static bool dCcmCannonOpened = false;
    public static bool dBbhCannonOpened = false;
    public static bool dHmcCannonOpened = false;
    public static bool dLllCannonOpened = false;
    public static bool dSslCannonOpened = false;
    public static bool dDddCannonOpened = false;
    public static bool dWdwCannonOpened = false;
    public static bool dThiCannonOpened = false;
    public static bool dTtmCannonOpened = false;
    public static bool dSlCannonOpened = false;
    public static bool dRrCannonOpened = false;
    public static bool dTtcCannonOpened = false;

    public static int[] dInventory = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    public static int[] dInventoryCounts = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    public static float dCoins = 0;
    public static bool[] dWeaponsUnlocked = new bool[] { false, false, false, false, false };

    /// <summary>
    /// Copies coins, inventory and counts from the slot named by GameData.file into the running
    /// game. Stars, keys, cannons and weapon flags are not copied here. Any value other than 'A' to
    /// 'D' matches no case and leaves the game data as it was.
    /// </summary>
    public static void PushIntoGameData()
    {
        // The slot letter is compared as an upper-case char, so 'a' matches no case.
        switch (GameData.file)
        {
            case 'A':
                GameData.coins = aCoins;
                // The loop runs over the slot array's length and writes into GameData.inventory at
                // the same index. The game-side array must therefore hold at least ten entries, or
                // this line throws IndexOutOfRangeException.
                for (int i = 0; i < aInventory.Length; i++) { GameData.inventory[i] = (Weapon)aInventory[i]; }
                // Counts are copied index for index with the items above, so item i and count i
                // stay paired.
                for (int i = 0; i < aInventoryCounts.Length; i++) { GameData.inventoryCount[i] = aInventoryCounts[i]; }
                break;
            case 'B':
                GameData.coins = bCoins;
                for (int i = 0; i < bInventory.Length; i++) { GameData.inventory[i] = (Weapon)bInventory[i]; }
                for (int i = 0; i < bInventoryCounts.Length; i++) { GameData.inventoryCount[i] = bInventoryCounts[i]; }
                break;
            case 'C':
                GameData.coins = cCoins;
                for (int i = 0; i < cInventory.Length; i++) { GameData.inventory[i] = (Weapon)cInventory[i]; }
                for (int i = 0; i < cInventoryCounts.Length; i++) { GameData.inventoryCount[i] = cInventoryCounts[i]; }
                break;
            case 'D':
                GameData.coins = dCoins;
                for (int i = 0; i < dInventory.Length; i++) { GameData.inventory[i] = (Weapon)dInventory[i]; }
                for (int i = 0; i < dInventoryCounts.Length; i++) { GameData.inventoryCount[i] = dInventoryCounts[i]; }
                break;
        }
    }

    /// <summary>
    /// This is the reverse of PushIntoGameData. It copies coins, inventory and counts from the
    /// running game back into the active slot. It must run before SaveDataToFile, or the file gets
    /// the slot's older values.
    /// </summary>
    public static void PullFromGameData()
    {
        switch (GameData.file)
        {
            case 'A':
                aCoins = GameData.coins;
                // The Weapon value is stored as its underlying int, so the file does not depend on
                // enum names. Reordering the enum members changes what saved numbers mean.
                for (int i = 0; i < aInventory.Length; i++) { aInventory[i] = (int)GameData.inventory[i]; }
                // Only the first ten game-side counts are read. Any longer game array is cut to
                // the slot's length.
                for (int i = 0; i < aInventoryCounts.Length; i++) { aInventoryCounts[i] = GameData.inventoryCount[i]; }
                break;
            case 'B':
                bCoins = GameData.coins;
                for (int i = 0; i < bInventory.Length; i++) { bInventory[i] = (int)GameData.inventory[i]; }
                for (int i = 0; i < bInventoryCounts.Length; i++) { bInventoryCounts[i] = GameData.inventoryCount[i]; }
                break;
            case 'C':
                cCoins = GameData.coins;
                for (int i = 0; i < cInventory.Length; i++) { cInventory[i] = (int)GameData.inventory[i]; }
                for (int i = 0; i < cInventoryCounts.Length; i++) { cInventoryCounts[i] = GameData.inventoryCount[i]; }
                break;
            case 'D':
                dCoins = GameData.coins;
                for (int i = 0; i < dInventory.Length; i++) { dInventory[i] = (int)GameData.inventory[i]; }
                for (int i = 0; i < dInventoryCounts.Length; i++) { dInventoryCounts[i] = GameData.inventoryCount[i]; }
                break;
        }
    }

    /// <summary>
    /// Writes all four slots in one pass, not just the active one. The write order here is the file
    /// format: LoadDataFromFile reads the same fields in the same order. Any field added, removed
    /// or reordered here must change there in step.
    /// </summary>
    public static void SaveDataToFile()
    {
        // The path is built under Application.persistentDataPath, so it stays writable on each
        // platform Unity targets. Save and load must use the same file name.
        BinaryWriter writer = new BinaryWriter(File.OpenWrite(Application.persistentDataPath + "/savedata.bin"));

        //File A
        // First file started flag
        writer.Write(aFileStarted);
        // All of the bools related to bobomb battlefield save data
        foreach (bool obj in aBobStars)
            writer.Write(obj);
        // All of the bools related to whomp's fortress save data
        foreach (bool obj in aWfStars)
            writer.Write(obj);
        // All of the bools related to jolly roger bay save data
        foreach (bool obj in aJrbStars)
            writer.Write(obj);
        // All of the bools related to cool cool mountain save data
        foreach (bool obj in aCcmStars)
            writer.Write(obj);
        // All of the bools related to big boos haunt save data
        foreach (bool obj in aBbhStars)
            writer.Write(obj);
        // All of the bools related to hazy maze cave save data
        foreach (bool obj in aHmcStars)
            writer.Write(obj);
        // All of the bools related to lethal lava land save data
        foreach (bool obj in aLllStars)
            writer.Write(obj);
        // All of the bools related to shifting sand land save data
        foreach (bool obj in aSslStars)
            writer.Write(obj);
        // All of the bools related to dire dire docks save data
        foreach (bool obj in aDddStars)
            writer.Write(obj);
        // All of the bools related to wet dry world save data
        foreach (bool obj in aWdwStars)
            writer.Write(obj);
        // All of the bools related to tiny huge island save data
        foreach (bool obj in aThiStars)
            writer.Write(obj);
        // All of the bools related to tall tall mountain save data
        foreach (bool obj in aTtmStars)
            writer.Write(obj);
        // All of the bools related to snowman's land save data
        foreach (bool obj in aSlStars)
            writer.Write(obj);
        // All of the bools related to the rainbow ride save data
        foreach (bool obj in aRrStars)
            writer.Write(obj);
        // All of the bools related to the tick tock clock save data
        foreach (bool obj in aTtcStars)
            writer.Write(obj);
        // Bool checks for the three bowser stars
        writer.Write(aBitdwStar);
        writer.Write(aBitfsStar);
        writer.Write(aBitsStar);
        // Bool checks for downstairs and upstairs key
        writer.Write(aDownstairsKey);
        writer.Write(aUpstairsKey);

        // Bool checks for the cannon openings
        writer.Write(aBobCannonOpened);
        writer.Write(aWfCannonOpened);
        writer.Write(aJrbCannonOpened);
        writer.Write(aCcmCannonOpened);
        writer.Write(aBbhCannonOpened);
        writer.Write(aHmcCannonOpened);
        writer.Write(aLllCannonOpened);
        writer.Write(aSslCannonOpened);
        writer.Write(aDddCannonOpened);
        writer.Write(aWdwCannonOpened);
        writer.Write(aThiCannonOpened);
        writer.Write(aTtmCannonOpened);
        writer.Write(aSlCannonOpened);
        writer.Write(aRrCannonOpened);
        writer.Write(aTtcCannonOpened);

        // Inventory
        foreach (int obj in aInventory)
            writer.Write(obj);
        // Counts come right after all ten items, not interleaved with them. Load reads all items
        // first, then all counts.
        foreach (int obj in aInventoryCounts)
            writer.Write(obj);
        // BinaryWriter picks the overload by static type. Coins are a float, so this writes 4
        // bytes, and load must use ReadSingle to match.
        writer.Write(aCoins);

        // Weapon flags are written after coins. The slot array is filled from the file on load but
        // is not pushed into the running game.
        foreach (bool obj in aWeaponsUnlocked)
            writer.Write(obj);

        //File B
        // First file started flag
        writer.Write(bFileStarted);
        // All of the bools related to bobomb battlefield save data
        foreach (bool obj in bBobStars)
            writer.Write(obj);
        // All of the bools related to whomp's fortress save data
        foreach (bool obj in bWfStars)
            writer.Write(obj);
        // All of the bools related to jolly roger bay save data
        foreach (bool obj in bJrbStars)
            writer.Write(obj);
        // All of the bools related to cool cool mountain save data
        foreach (bool obj in bCcmStars)
            writer.Write(obj);
        // All of the bools related to big boos haunt save data
        foreach (bool obj in bBbhStars)
            writer.Write(obj);
        // All of the bools related to hazy maze cave save data
        foreach (bool obj in bHmcStars)
            writer.Write(obj);
        // All of the bools related to lethal lava land save data
        foreach (bool obj in bLllStars)
            writer.Write(obj);
        // All of the bools related to shifting sand land save data
        foreach (bool obj in bSslStars)
            writer.Write(obj);
        // All of the bools related to dire dire docks save data
        foreach (bool obj in bDddStars)
            writer.Write(obj);
        // All of the bools related to wet dry world save data
        foreach (bool obj in bWdwStars)
            writer.Write(obj);
        // All of the bools related to tiny huge island save data
        foreach (bool obj in bThiStars)
            writer.Write(obj);
        // All of the bools related to tall tall mountain save data
        foreach (bool obj in bTtmStars)
            writer.Write(obj);
        // All of the bools related to snowman's land save data
        foreach (bool obj in bSlStars)
            writer.Write(obj);
        // All of the bools related to the rainbow ride save data
        foreach (bool obj in bRrStars)
            writer.Write(obj);
        // All of the bools related to the tick tock clock save data
        foreach (bool obj in bTtcStars)
            writer.Write(obj);
        // Bool checks for the three bowser stars
        writer.Write(bBitdwStar);
        writer.Write(bBitfsStar);
        writer.Write(bBitsStar);
        // Bool checks for downstairs and upstairs key
        writer.Write(bDownstairsKey);
        writer.Write(bUpstairsKey);

        // Bool checks for the cannon openings
        writer.Write(bBobCannonOpened);
        writer.Write(bWfCannonOpened);
        writer.Write(bJrbCannonOpened);
        writer.Write(bCcmCannonOpened);
        writer.Write(bBbhCannonOpened);
        writer.Write(bHmcCannonOpened);
        writer.Write(bLllCannonOpened);
        writer.Write(bSslCannonOpened);
        writer.Write(bDddCannonOpened);
        writer.Write(bWdwCannonOpened);
        writer.Write(bThiCannonOpened);
        writer.Write(bTtmCannonOpened);
        writer.Write(bSlCannonOpened);
        writer.Write(bRrCannonOpened);
        writer.Write(bTtcCannonOpened);

        // Inventory
        foreach (int obj in bInventory)
            writer.Write(obj);
        foreach (int obj in bInventoryCounts)
            writer.Write(obj);
        writer.Write(bCoins);

        foreach (bool obj in bWeaponsUnlocked)
            writer.Write(obj);

        //File C
        // First file started flag
        writer.Write(cFileStarted);
        // All of the bools related to bobomb battlefield save data
        foreach (bool obj in cBobStars)
            writer.Write(obj);
        // All of the bools related to whomp's fortress save data
        foreach (bool obj in cWfStars)
            writer.Write(obj);
        // All of the bools related to jolly roger bay save data
        foreach (bool obj in cJrbStars)
            writer.Write(obj);
        // All of the bools related to cool cool mountain save data
        foreach (bool obj in cCcmStars)
            writer.Write(obj);
        // All of the bools related to big boos haunt save data
        foreach (bool obj in cBbhStars)
            writer.Write(obj);
        // All of the bools related to hazy maze cave save data
        foreach (bool obj in cHmcStars)
            writer.Write(obj);
        // All of the bools related to lethal lava land save data
        foreach (bool obj in cLllStars)
            writer.Write(obj);
        // All of the bools related to shifting sand land save data
        foreach (bool obj in cSslStars)
            writer.Write(obj);
        // All of the bools related to dire dire docks save data
        foreach (bool obj in cDddStars)
            writer.Write(obj);
        // All of the bools related to wet dry world save data
        foreach (bool obj in cWdwStars)
            writer.Write(obj);
        // All of the bools related to tiny huge island save data
        foreach (bool obj in cThiStars)
            writer.Write(obj);
        // All of the bools related to tall tall mountain save data
        foreach (bool obj in cTtmStars)
            writer.Write(obj);
        // All of the bools related to snowman's land save data
        foreach (bool obj in cSlStars)
            writer.Write(obj);
        // All of the bools related to the rainbow ride save data
        foreach (bool obj in cRrStars)
            writer.Write(obj);
        // All of the bools related to the tick tock clock save data
        foreach (bool obj in cTtcStars)
            writer.Write(obj);
        // Bool checks for the three bowser stars
        writer.Write(cBitdwStar);
        writer.Write(cBitfsStar);
        writer.Write(cBitsStar);
        // Bool checks for downstairs and upstairs key
        writer.Write(cDownstairsKey);
        writer.Write(cUpstairsKey);

        // Bool checks for the cannon openings
        writer.Write(cBobCannonOpened);
        writer.Write(cWfCannonOpened);
        writer.Write(cJrbCannonOpened);
        writer.Write(cCcmCannonOpened);
        writer.Write(cBbhCannonOpened);
        writer.Write(cHmcCannonOpened);
        writer.Write(cLllCannonOpened);
        writer.Write(cSslCannonOpened);
        writer.Write(cDddCannonOpened);
        writer.Write(cWdwCannonOpened);
        writer.Write(cThiCannonOpened);
        writer.Write(cTtmCannonOpened);
        writer.Write(cSlCannonOpened);
        writer.Write(cRrCannonOpened);
        writer.Write(cTtcCannonOpened);

        // Inventory
        foreach (int obj in cInventory)
            writer.Write(obj);
        foreach (int obj in cInventoryCounts)
            writer.Write(obj);
        writer.Write(cCoins);

        foreach (bool obj in cWeaponsUnlocked)
            writer.Write(obj);

        //File D
        // First file started flag
        writer.Write(dFileStarted);
        // All of the bools related to bobomb battlefield save data
        foreach (bool obj in dBobStars)
            writer.Write(obj);
        // All of the bools related to whomp's fortress save data
        foreach (bool obj in dWfStars)
            writer.Write(obj);
        // All of the bools related to jolly roger bay save data
        foreach (bool obj in dJrbStars)
            writer.Write(obj);
        // All of the bools related to cool cool mountain save data
        foreach (bool obj in dCcmStars)
            writer.Write(obj);
        // All of the bools related to big boos haunt save data
        foreach (bool obj in dBbhStars)
            writer.Write(obj);
        // All of the bools related to hazy maze cave save data
        foreach (bool obj in dHmcStars)
            writer.Write(obj);
        // All of the bools related to lethal lava land save data
        foreach (bool obj in dLllStars)
            writer.Write(obj);
        // All of the bools related to shifting sand land save data
        foreach (bool obj in dSslStars)
            writer.Write(obj);
        // All of the bools related to dire dire docks save data
        foreach (bool obj in dDddStars)
            writer.Write(obj);
        // All of the bools related to wet dry world save data
        foreach (bool obj in dWdwStars)
            writer.Write(obj);
        // All of the bools related to tiny huge island save data
        foreach (bool obj in dThiStars)
            writer.Write(obj);
        // All of the bools related to tall tall mountain save data
        foreach (bool obj in dTtmStars)
            writer.Write(obj);
        // All of the bools related to snowman's land save data
        foreach (bool obj in dSlStars)
            writer.Write(obj);
        // All of the bools related to the rainbow ride save data
        foreach (bool obj in dRrStars)
            writer.Write(obj);
        // All of the bools related to the tick tock clock save data
        foreach (bool obj in dTtcStars)
            writer.Write(obj);
        // Bool checks for the three bowser stars
        writer.Write(dBitdwStar);
        writer.Write(dBitfsStar);
        writer.Write(dBitsStar);
        // Bool checks for downstairs and upstairs key
        writer.Write(dDownstairsKey);
        writer.Write(dUpstairsKey);

        // Bool checks for the cannon openings
        writer.Write(dBobCannonOpened);
        writer.Write(dWfCannonOpened);
        writer.Write(dJrbCannonOpened);
        writer.Write(dCcmCannonOpened);
        writer.Write(dBbhCannonOpened);
        writer.Write(dHmcCannonOpened);
        writer.Write(dLllCannonOpened);
        writer.Write(dSslCannonOpened);
        writer.Write(dDddCannonOpened);
        writer.Write(dWdwCannonOpened);
        writer.Write(dThiCannonOpened);
        writer.Write(dTtmCannonOpened);
        writer.Write(dSlCannonOpened);
        writer.Write(dRrCannonOpened);
        writer.Write(dTtcCannonOpened);

        // Inventory
        foreach (int obj in dInventory)
            writer.Write(obj);
        foreach (int obj in dInventoryCounts)
            writer.Write(obj);
        writer.Write(dCoins);

        foreach (bool obj in dWeaponsUnlocked)
            writer.Write(obj);

        // Closing flushes the buffered bytes to disk. Without it, the end of slot D may never
        // reach the file.
        writer.Close();
    }

    /// <summary>
    /// Fills all four slots from the file. When there is no file, it writes one from the current
    /// in-memory values instead. At first launch those are the field initialisers above.
    /// </summary>
    public static void LoadDataFromFile()
    {
        string path = Application.persistentDataPath + "/savedata.bin";
        // Logs where the file is kept, which differs per platform.
        Debug.Log(path);

        if (File.Exists(path))
        {
            // Reads must match the write order byte for byte: bool as 1 byte, int as 4, float as
            // 4. A file shorter than 860 bytes makes a read throw EndOfStreamException partway
            // through. Slots read before that point are then already overwritten, and the reader
            // is still released.
            using BinaryReader reader = new BinaryReader(File.OpenRead(path));

            //File A
            aFileStarted = reader.ReadBoolean();
            // Array lengths decide how many bytes each loop reads. These must match the lengths in
            // use when the file was written.
            for (int i = 0; i < aBobStars.Length; i++)
                aBobStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aWfStars.Length; i++)
                aWfStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aJrbStars.Length; i++)
                aJrbStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aCcmStars.Length; i++)
                aCcmStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aBbhStars.Length; i++)
                aBbhStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aHmcStars.Length; i++)
                aHmcStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aLllStars.Length; i++)
                aLllStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aSslStars.Length; i++)
                aSslStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aDddStars.Length; i++)
                aDddStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aWdwStars.Length; i++)
                aWdwStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aThiStars.Length; i++)
                aThiStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aTtmStars.Length; i++)
                aTtmStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aSlStars.Length; i++)
                aSlStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aRrStars.Length; i++)
                aRrStars[i] = reader.ReadBoolean();
            for (int i = 0; i < aTtcStars.Length; i++)
                aTtcStars[i] = reader.ReadBoolean();
            aBitdwStar = reader.ReadBoolean();
            aBitfsStar = reader.ReadBoolean();
            aBitsStar = reader.ReadBoolean();
            aDownstairsKey = reader.ReadBoolean();
            aUpstairsKey = reader.ReadBoolean();

            aBobCannonOpened = reader.ReadBoolean();
            aWfCannonOpened = reader.ReadBoolean();
            aJrbCannonOpened = reader.ReadBoolean();
            aCcmCannonOpened = reader.ReadBoolean();
            aBbhCannonOpened = reader.ReadBoolean();
            aHmcCannonOpened = reader.ReadBoolean();
            aLllCannonOpened = reader.ReadBoolean();
            aSslCannonOpened = reader.ReadBoolean();
            aDddCannonOpened = reader.ReadBoolean();
            aWdwCannonOpened = reader.ReadBoolean();
            aThiCannonOpened = reader.ReadBoolean();
            aTtmCannonOpened = reader.ReadBoolean();
            aSlCannonOpened = reader.ReadBoolean();
            aRrCannonOpened = reader.ReadBoolean();
            aTtcCannonOpened = reader.ReadBoolean();

            // The ints come back into the inventory as raw numbers. They are only cast to Weapon
            // later, in PushIntoGameData.
            for (int i = 0; i < aInventory.Length; i++)
                aInventory[i] = reader.ReadInt32();
            for (int i = 0; i < aInventoryCounts.Length; i++)
                aInventoryCounts[i] = reader.ReadInt32();
            // Coins are read as a 4-byte float, matching the write in SaveDataToFile.
            aCoins = reader.ReadSingle();
            for (int i = 0; i < aWeaponsUnlocked.Length; i++)
                aWeaponsUnlocked[i] = reader.ReadBoolean();

            //File B
            bFileStarted = reader.ReadBoolean();
            // Slot B starts at byte 215. It is read only after all of slot A, so a size error in A
            // shifts every field of B, C and D.
            for (int i = 0; i < bBobStars.Length; i++)
                bBobStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bWfStars.Length; i++)
                bWfStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bJrbStars.Length; i++)
                bJrbStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bCcmStars.Length; i++)
                bCcmStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bBbhStars.Length; i++)
                bBbhStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bHmcStars.Length; i++)
                bHmcStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bLllStars.Length; i++)
                bLllStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bSslStars.Length; i++)
                bSslStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bDddStars.Length; i++)
                bDddStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bWdwStars.Length; i++)
                bWdwStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bThiStars.Length; i++)
                bThiStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bTtmStars.Length; i++)
                bTtmStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bSlStars.Length; i++)
                bSlStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bRrStars.Length; i++)
                bRrStars[i] = reader.ReadBoolean();
            for (int i = 0; i < bTtcStars.Length; i++)
                bTtcStars[i] = reader.ReadBoolean();
            bBitdwStar = reader.ReadBoolean();
            bBitfsStar = reader.ReadBoolean();
            bBitsStar = reader.ReadBoolean();
            bDownstairsKey = reader.ReadBoolean();
            bUpstairsKey = reader.ReadBoolean();

            bBobCannonOpened = reader.ReadBoolean();
            bWfCannonOpened = reader.ReadBoolean();
            bJrbCannonOpened = reader.ReadBoolean();
            bCcmCannonOpened = reader.ReadBoolean();
            bBbhCannonOpened = reader.ReadBoolean();
            bHmcCannonOpened = reader.ReadBoolean();
            bLllCannonOpened = reader.ReadBoolean();
            bSslCannonOpened = reader.ReadBoolean();
            bDddCannonOpened = reader.ReadBoolean();
            bWdwCannonOpened = reader.ReadBoolean();
            bThiCannonOpened = reader.ReadBoolean();
            bTtmCannonOpened = reader.ReadBoolean();
            bSlCannonOpened = reader.ReadBoolean();
            bRrCannonOpened = reader.ReadBoolean();
            bTtcCannonOpened = reader.ReadBoolean();

            for (int i = 0; i < bInventory.Length; i++)
                bInventory[i] = reader.ReadInt32();
            for (int i = 0; i < bInventoryCounts.Length; i++)
                bInventoryCounts[i] = reader.ReadInt32();
            bCoins = reader.ReadSingle();
            for (int i = 0; i < bWeaponsUnlocked.Length; i++)
                bWeaponsUnlocked[i] = reader.ReadBoolean();

            //File C
            cFileStarted = reader.ReadBoolean();
            // Slot C starts at byte 430.
            for (int i = 0; i < cBobStars.Length; i++)
                cBobStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cWfStars.Length; i++)
                cWfStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cJrbStars.Length; i++)
                cJrbStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cCcmStars.Length; i++)
                cCcmStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cBbhStars.Length; i++)
                cBbhStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cHmcStars.Length; i++)
                cHmcStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cLllStars.Length; i++)
                cLllStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cSslStars.Length; i++)
                cSslStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cDddStars.Length; i++)
                cDddStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cWdwStars.Length; i++)
                cWdwStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cThiStars.Length; i++)
                cThiStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cTtmStars.Length; i++)
                cTtmStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cSlStars.Length; i++)
                cSlStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cRrStars.Length; i++)
                cRrStars[i] = reader.ReadBoolean();
            for (int i = 0; i < cTtcStars.Length; i++)
                cTtcStars[i] = reader.ReadBoolean();
            cBitdwStar = reader.ReadBoolean();
            cBitfsStar = reader.ReadBoolean();
            cBitsStar = reader.ReadBoolean();
            cDownstairsKey = reader.ReadBoolean();
            cUpstairsKey = reader.ReadBoolean();

            cBobCannonOpened = reader.ReadBoolean();
            cWfCannonOpened = reader.ReadBoolean();
            cJrbCannonOpened = reader.ReadBoolean();
            cCcmCannonOpened = reader.ReadBoolean();
            cBbhCannonOpened = reader.ReadBoolean();
            cHmcCannonOpened = reader.ReadBoolean();
            cLllCannonOpened = reader.ReadBoolean();
            cSslCannonOpened = reader.ReadBoolean();
            cDddCannonOpened = reader.ReadBoolean();
            cWdwCannonOpened = reader.ReadBoolean();
            cThiCannonOpened = reader.ReadBoolean();
            cTtmCannonOpened = reader.ReadBoolean();
            cSlCannonOpened = reader.ReadBoolean();
            cRrCannonOpened = reader.ReadBoolean();
            cTtcCannonOpened = reader.ReadBoolean();

            for (int i = 0; i < cInventory.Length; i++)
                cInventory[i] = reader.ReadInt32();
            for (int i = 0; i < cInventoryCounts.Length; i++)
                cInventoryCounts[i] = reader.ReadInt32();
            cCoins = reader.ReadSingle();
            for (int i = 0; i < cWeaponsUnlocked.Length; i++)
                cWeaponsUnlocked[i] = reader.ReadBoolean();

            //File D
            dFileStarted = reader.ReadBoolean();
            // Slot D starts at byte 645 and is the last block in the file.
            for (int i = 0; i < dBobStars.Length; i++)
                dBobStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dWfStars.Length; i++)
                dWfStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dJrbStars.Length; i++)
                dJrbStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dCcmStars.Length; i++)
                dCcmStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dBbhStars.Length; i++)
                dBbhStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dHmcStars.Length; i++)
                dHmcStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dLllStars.Length; i++)
                dLllStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dSslStars.Length; i++)
                dSslStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dDddStars.Length; i++)
                dDddStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dWdwStars.Length; i++)
                dWdwStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dThiStars.Length; i++)
                dThiStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dTtmStars.Length; i++)
                dTtmStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dSlStars.Length; i++)
                dSlStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dRrStars.Length; i++)
                dRrStars[i] = reader.ReadBoolean();
            for (int i = 0; i < dTtcStars.Length; i++)
                dTtcStars[i] = reader.ReadBoolean();
            dBitdwStar = reader.ReadBoolean();
            dBitfsStar = reader.ReadBoolean();
            dBitsStar = reader.ReadBoolean();
            dDownstairsKey = reader.ReadBoolean();
            dUpstairsKey = reader.ReadBoolean();

            dBobCannonOpened = reader.ReadBoolean();
            dWfCannonOpened = reader.ReadBoolean();
            dJrbCannonOpened = reader.ReadBoolean();
            dCcmCannonOpened = reader.ReadBoolean();
            dBbhCannonOpened = reader.ReadBoolean();
            dHmcCannonOpened = reader.ReadBoolean();
            dLllCannonOpened = reader.ReadBoolean();
            dSslCannonOpened = reader.ReadBoolean();
            dDddCannonOpened = reader.ReadBoolean();
            dWdwCannonOpened = reader.ReadBoolean();
            dThiCannonOpened = reader.ReadBoolean();
            dTtmCannonOpened = reader.ReadBoolean();
            dSlCannonOpened = reader.ReadBoolean();
            dRrCannonOpened = reader.ReadBoolean();
            dTtcCannonOpened = reader.ReadBoolean();

            for (int i = 0; i < dInventory.Length; i++)
                dInventory[i] = reader.ReadInt32();
            for (int i = 0; i < dInventoryCounts.Length; i++)
                dInventoryCounts[i] = reader.ReadInt32();
            dCoins = reader.ReadSingle();
            for (int i = 0; i < dWeaponsUnlocked.Length; i++)
                dWeaponsUnlocked[i] = reader.ReadBoolean();

            // Closing releases the file handle, so a later SaveDataToFile can open the same path
            // for writing.
            reader.Close();
        }
        else
        {
            Debug.Log("Save file doesn't exist! Creating one");
            // Writing the defaults right away means the next load finds a full file with all four
            // slots in place.
            SaveDataToFile();
        }
    }
}
