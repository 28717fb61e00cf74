/*
 * Checks the title, file select and mission select scenes by loading them by build index, calling
 * their public handlers or faking mouse input. Each test then checks the window, sounds, save
 * file, GameData fields and the scene that becomes active. Fresh.Game in the constructor gives
 * each test an empty temporary save folder.
 */
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MenuTests
{
    public MenuTests() => Fresh.Game();

    [Fact]
    public void TitleScreenSetsTheWindowPlaysItsSoundsAndOpensFileSelect()
    {
        Scene.Load(0);
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
        Assert.False(Screen.fullScreen);

        TitleScreen title = Scene.Get<TitleScreen>("TitleScreen");
        title.PlayCoinSound();
        title.PlayMarioSound();
        Assert.True(title.coin.isPlaying);
        Assert.True(title.mario.isPlaying);

        title.LoadFileSelect();
        Host.Step();
        Assert.Equal(1, Scene.Active);
    }

    [Fact]
    public void ChoosingASlotPutsItIntoTheGame()
    {
        // Fills save slot B, writes it to disk and then resets every static. The values can then
        // reach GameData only by being read back from the file, and the three star flags set here
        // are why three stars are expected.
        SaveData.bBobStars[0] = true;
        SaveData.bTtcStars[3] = true;
        SaveData.bBitsStar = true;
        SaveData.bCoins = 23;
        SaveData.bInventory[1] = (int)Weapon.SHOTGUN;
        SaveData.bInventoryCounts[1] = 1;
        SaveData.SaveDataToFile();
        Fresh.Statics();

        Scene.Load(1);
        Scene.Get<FileSelect>("FileSelect").SelectFile("B");
        Host.Step();

        Assert.Equal('B', GameData.file);
        Assert.True(SaveData.bFileStarted);
        Assert.Equal(23, GameData.coins);
        Assert.Equal(Weapon.SHOTGUN, GameData.inventory[1]);
        Assert.Equal(3, GameData.stars);
        Assert.Equal(2, Scene.Active);
    }

    [Fact]
    public void FileSelectCreatesAMissingSave()
    {
        // The save folder starts empty, so loading file select must write a new savedata.bin of
        // 860 bytes.
        Scene.Load(1);
        Assert.Equal(860, new FileInfo(Application.persistentDataPath + "/savedata.bin").Length);
    }

    [Fact]
    public void MissionSelectShowsTheStarUnderTheMouseAndEntersTheStage()
    {
        GameData.currentStageID = 7;
        GameData.stageName = "Bob-omb Battlefield";
        GameData.missionNames = GameData.bobMissionNames;
        GameData.bobMissionNames[0] = "Big Bob-omb on the Summit";
        Scene.Load(36);
        Assert.Equal("Bob-omb Battlefield", Scene.Get<TextMeshProUGUI>("StageName").text);
        Assert.True(Cursor.visible);

        // The mouse at the screen centre is over the first star, so its mission name shows. The
        // click then picks star 1 and loads build index 7, taken from currentStageID.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Host.Step();
        Assert.Equal("Big Bob-omb on the Summit", Scene.Get<TextMeshProUGUI>("MissionName").text);

        Input.SetMouseButton(0, true);
        Host.Step();
        Assert.Equal(1, GameData.currentStar);
        Assert.Equal(7, Scene.Active);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void MissionSelectIgnoresAClickOffTheStars()
    {
        GameData.currentStageID = 7;
        GameData.missionNames = GameData.bobMissionNames;
        Scene.Load(36);
        // A click at the corner hits no star, so the scene stays at 36 and currentStar keeps its
        // reset value of 0.
        Input.mousePosition = new Vector3(0, 0, 0);
        Input.SetMouseButton(0, true);
        Host.Step();
        Assert.Equal(36, Scene.Active);
        Assert.Equal(0, GameData.currentStar);
    }
}
