/*
 * Fills save slots a and c, writes them to savedata.bin, checks the raw file's size and a few
 * bytes, then reloads and checks that the values come back while the untouched slots b and d stay
 * false.
 */
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SaveDataTests
{
    public SaveDataTests() => Fresh.Game();

    [Fact]
    public void FileHoldsFourSlotsAndReadsThemBack()
    {
        SaveData.aFileStarted = true;
        SaveData.aBobStars[2] = true;
        SaveData.aCoins = 42.5f;
        SaveData.cTtcStars[6] = true;
        SaveData.cUpstairsKey = true;
        SaveData.cRrCannonOpened = true;
        SaveData.cInventory[1] = (int)Weapon.SNIPER;
        SaveData.cInventoryCounts[1] = 1;
        SaveData.cWeaponsUnlocked[4] = true;
        SaveData.SaveDataToFile();

        byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/savedata.bin");
        // The test pins a fixed file length of 860 bytes and expects bytes 0 and 3 to be 1 for the
        // two flags set above.
        Assert.Equal(860, bytes.Length);
        Assert.Equal(1, bytes[0]);
        Assert.Equal(1, bytes[3]);
        // The test expects the coin float as four bytes starting at offset 206.
        Assert.Equal(42.5f, System.BitConverter.ToSingle(bytes, 206));

        Fresh.Statics();
        SaveData.LoadDataFromFile();
        Assert.True(SaveData.aFileStarted);
        Assert.True(SaveData.aBobStars[2]);
        Assert.Equal(42.5f, SaveData.aCoins);
        Assert.True(SaveData.cTtcStars[6]);
        Assert.True(SaveData.cUpstairsKey);
        Assert.True(SaveData.cRrCannonOpened);
        Assert.Equal((int)Weapon.SNIPER, SaveData.cInventory[1]);
        Assert.True(SaveData.cWeaponsUnlocked[4]);
        // Slots b and d were never set, so saving a and c must not spill into them.
        Assert.False(SaveData.bFileStarted);
        Assert.False(SaveData.dBobStars[2]);
    }
}
