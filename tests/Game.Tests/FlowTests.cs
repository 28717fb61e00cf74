/*
 * Drives whole scenes step by step to check gameplay flow: warps between scenes, the pause menu
 * and its screens, the HUD, sign and talk dialogue, and audio and music swaps. Each test class is
 * in the "Engine" collection, so xUnit runs their tests one at a time rather than in parallel.
 * Each class calls Fresh.Game in its constructor, which xUnit runs before every test. Tests load a
 * scene, add objects through Host.Build, advance time with Host.Step or Host.Run, and then read
 * the results from static game state or named scene objects.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class WarpTests
{
    public WarpTests() => Fresh.Game();

    /// <summary>
    /// Holds forward input until the wanted scene is active, capped at 500 steps; if the scene
    /// never loads, the loop just ends and the caller's assert on Scene.Active fails.
    /// </summary>
    static void WalkUntilScene(int scene)
    {
        Input.SetAxis("Vertical", 1f);
        for (int i = 0; i < 500 && Scene.Active != scene; i++) Host.Step();
        // The input is released and one more step is taken, so the test's asserts read a frame in
        // which the player has stopped moving.
        Input.SetAxis("Vertical", 0f);
        Host.Step();
    }

    [Fact]
    public void DoorWarpLoadsItsSceneAndPlacesThePlayerByTheWarpTheyCameFrom()
    {
        Scene.Load(2);
        WalkUntilScene(3);
        Assert.Equal(3, Scene.Active);
        // The warp IDs track the scene numbers here: the scene left (2) is the previous ID and the
        // scene entered (3) is the current one.
        Assert.Equal(2, Warp.previousWarpID);
        Assert.Equal(3, Warp.currentWarpID);
        Vector3 p = Scene.Player.transform.position;
        // The position is compared to two decimal places, so small float drift in the placement
        // still passes.
        Assert.Equal(-1.68f, p.x, 2);
        Assert.Equal(152.76f, p.z, 2);
    }

    [Fact]
    public void StarSelectWarpNamesTheStageAndOpensMissionSelect()
    {
        // These values match what the door-warp test leaves behind on arriving in scene 3. The
        // nonzero coin and secret counts make their reset to zero visible.
        Warp.previousWarpID = 2;
        GameData.accumulatedCoins = 5;
        GameData.secrets = 2;
        Scene.Load(3);
        WalkUntilScene(36);
        Assert.Equal(0, GameData.accumulatedCoins);
        Assert.Equal(0, GameData.secrets);
        Assert.Equal(36, Scene.Active);
        Assert.Equal(7, GameData.currentStageID);
        Assert.Equal("Bob-omb Battlefield", GameData.stageName);
        // Assert.Same checks that it is the same array object, not just an array with equal
        // contents.
        Assert.Same(GameData.bobMissionNames, GameData.missionNames);
    }

    [Fact]
    public void SpecialWarpTriggerChoosesWhereTheNextStageStarts()
    {
        // Scene 17 is registered so that the warp built below has a playable scene to load.
        Host.RegisterScene(17, () => Scenes.Playable(0f));
        Scene.Load(2);
        Host.Build(() =>
        {
            // The trigger sits at z 3, before the warp at z 4.5, so walking forward crosses it
            // first and sets the ID before the scene changes.
            GameObject special = Scenes.Obj("SpecialWarp", null, new Vector3(0, 1, 3));
            Scenes.With<BoxCollider>(special, c => c.isTrigger = true);
            Scenes.With<SpecialWarpTrigger>(special, s => s.specialWarpID = 1);
            Scenes.Warp(new Vector3(0, 1, 4.5f), 17, false);
        });
        WalkUntilScene(17);
        Assert.Equal(1, GameData.specialWarpID);
        Assert.Equal(new Vector3(110.16f, 210.2f, -64.16f), Scene.Player.transform.position);
    }

    [Fact]
    public void InvisibleWarpFreezesAStillPlayerAndWarpPlayerMovesThemToThePair()
    {
        Scene.Load(2);
        TestFPS player = Scene.Player;
        GameObject panel = null;
        WarpPlayer warpPlayer = null;
        Host.Build(() =>
        {
            GameObject target = Scenes.Obj("OtherWarp", null, new Vector3(50, 1, 50));
            // The panel starts inactive, so the later assert shows that the invisible warp is what
            // turned it on.
            panel = Scenes.Inactive(Scenes.Obj("WarpPanel"));
            warpPlayer = Scenes.With<WarpPlayer>(panel, w =>
            {
                w.audioManager = AudioManager.Instance;
                w.playerTransform = player.transform;
                w.otherWarpTransform = target.transform;
                w.player = player.gameObject;
            });
            GameObject zone = Scenes.Obj("InvisibleWarp", null, new Vector3(0, 1, 0));
            // The 3-unit trigger around the origin is meant to contain the player without any
            // input, so only standing inside it is tested.
            Scenes.With<BoxCollider>(zone, c => { c.isTrigger = true; c.size = new Vector3(3, 3, 3); });
            Scenes.With<InvisibleWarp>(zone, w => { w.audioManager = AudioManager.Instance; w.player = player.gameObject; w.panel = panel; });
        });
        Host.Run(0.2f);
        Assert.True(player.frozen);
        Assert.True(panel.activeSelf);

        // The panel's animation calls these two events.
        warpPlayer.TeleportPlayer();
        Assert.Equal(new Vector3(50, 1, 50), player.transform.position);
        warpPlayer.EndTeleport();
        Assert.False(player.frozen);
        Assert.False(panel.activeSelf);
    }
}

[Collection("Engine")]
public class PauseTests
{
    public PauseTests() => Fresh.Game();

    [Fact]
    public void TabPausesAndResumes()
    {
        Scene.Load(2);
        Host.Step();
        PauseManager pause = Scene.Get<PauseManager>("PauseManager");
        Scene.Press(KeyCode.Tab);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // Pausing is checked on time, audio, cursor and player freeze together. On resume the
        // cursor lock state is not checked again.
        Assert.True(Scene.Player.frozen);
        Assert.True(pause.menu.activeSelf);

        Scene.Press(KeyCode.Tab);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.False(Cursor.visible);
        Assert.False(Scene.Player.frozen);
        Assert.False(pause.menu.activeSelf);
    }

    [Fact]
    public void TabInASubScreenLeavesEveryScreenHidden()
    {
        Scene.Load(2);
        PauseManager pause = Scene.Get<PauseManager>("PauseManager");
        Scene.Press(KeyCode.Tab);
        pause.OptionsButton();
        Assert.True(pause.options.activeSelf);
        Assert.False(pause.menu.activeSelf);
        // Tab pressed while the options screen is open resumes play directly: both screens are
        // hidden and time scale is back to 1.
        Scene.Press(KeyCode.Tab);
        Assert.False(pause.options.activeSelf);
        Assert.False(pause.menu.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Scene.Press(KeyCode.Tab);
        pause.ControlsButton();
        pause.ControlsScreenBackButton();
        Assert.True(pause.menu.activeSelf);
        Assert.False(pause.controls.activeSelf);
    }

    [Fact]
    public void ResolutionListAndFullscreenToggle()
    {
        Scene.Load(2);
        PauseManager pause = Scene.Get<PauseManager>("PauseManager");
        Assert.Equal(new[] { "1280 x 720", "1600 x 900", "1920 x 1080" }, pause.resolutionDropdown.options.ConvertAll(o => o.text));
        // The dropdown starts on index 2, the last entry, "1920 x 1080".
        Assert.Equal(2, pause.resolutionDropdown.value);

        pause.resolutionDropdown.value = 1;
        pause.SetResolution(1);
        Assert.Equal(1600, Screen.width);
        Assert.Equal(900, Screen.height);

        // Fullscreen is forced off first, so the toggle must change it for the assert to pass.
        Screen.fullScreen = false;
        pause.ToggleFullscreen();
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void ExitsLoadTheCastleAndTheMainMenuAfterTheFade()
    {
        Scene.Load(2);
        Scene.Press(KeyCode.Tab);
        Scene.Get<PauseManager>("PauseManager").ExitToCastleButton();
        // The exit only sets the wipe's "sceneComplete" trigger at first; the scene changes later.
        Assert.Contains("sceneComplete", Scene.Get<WipeManager>("WipeManager").wipe.GetComponent<Animator>().triggers);
        Host.Run(0.5f);
        // After 0.5 s scene 2 is still active and after 0.9 s scene 3 is, so the castle load
        // happens within that window.
        Assert.Equal(2, Scene.Active);
        Host.Run(0.4f);
        Assert.Equal(3, Scene.Active);
        Assert.Equal(2, Warp.previousWarpID);

        Host.Step();
        // The main-menu exit is called without pausing first, and loads scene 1 within 0.9 s,
        // resetting previousWarpID to 1.
        Scene.Get<PauseManager>("PauseManager").ExitToMainMenuButton();
        Host.Run(0.9f);
        Assert.Equal(1, Scene.Active);
        Assert.Equal(1, Warp.previousWarpID);
    }

    [Fact]
    public void ProgressScreenShowsTheActiveSlotsStars()
    {
        GameData.file = 'C';
        SaveData.cBobStars[1] = true;
        SaveData.cRrStars[6] = true;
        SaveData.cBitfsStar = true;
        // This star is set for slot A while slot C is active, so the all-dash Wf line shows that
        // only the active slot is read.
        SaveData.aWfStars[0] = true;
        Scene.Load(3);
        PauseManager pause = Scene.Get<PauseManager>("PauseManager");
        Scene.Press(KeyCode.Tab);
        pause.ProgressButton();
        Host.Step();
        // Each stage line has one character per star, and '*' marks a collected index. For
        // example, cBobStars[1] gives "-*-----" and cRrStars[6] gives "------*".
        Assert.Equal("-*-----", Scene.Get<TextMeshProUGUI>("Bob").text);
        Assert.Equal("-------", Scene.Get<TextMeshProUGUI>("Wf").text);
        Assert.Equal("------*", Scene.Get<TextMeshProUGUI>("Rr").text);
        // Single-star stages show one character: cBitfsStar set gives "*", and the unset Sky star
        // gives "-".
        Assert.Equal("*", Scene.Get<TextMeshProUGUI>("FireSea").text);
        Assert.Equal("-", Scene.Get<TextMeshProUGUI>("Sky").text);
        pause.ProgressScreenBack();
        Assert.False(pause.progress.activeSelf);
    }
}

[Collection("Engine")]
public class HudDialogueSoundTests
{
    public HudDialogueSoundTests() => Fresh.Game();

    [Fact]
    public void HudShowsCoinsAndStars()
    {
        Scene.Load(2);
        GameData.coins = 12;
        GameData.stars = 4;
        // The values are set after loading and shown only after a step, so the HUD text refreshes
        // during a frame and not on assignment.
        Host.Step();
        Assert.Equal("12", Scene.Get<TextMeshProUGUI>("Coins").text);
        Assert.Equal("4", Scene.Get<TextMeshProUGUI>("Stars").text);
    }

    [Fact]
    public void SignTalksInPagesThatSpaceTurnsAndCloses()
    {
        Scene.Load(2);
        TextManager textManager = Scene.Get<TextManager>("TextManager");
        Host.Build(() =>
        {
            GameObject sign = Scenes.Obj("Sign", null, new Vector3(0, 1, 0));
            Scenes.With<BoxCollider>(sign, c => c.isTrigger = true);
            // The ';' in the message splits it into two pages, "Welcome" and "to the castle".
            Scenes.With<SignTalk>(sign, s => { s.message = "Welcome;to the castle"; s.textManager = textManager; });
        });
        Host.Step();
        Scene.Press(KeyCode.E);
        Text text = Scene.Get<Text>("Text");
        Assert.True(textManager.textActive);
        Assert.True(textManager.panel.activeSelf);
        Assert.Equal("Welcome", text.text);

        Scene.Press(KeyCode.Space);
        Assert.Equal("to the castle", text.text);
        Scene.Press(KeyCode.Space);
        // Space on the last page ends the text and sets the animator's "textFinished" bool, but
        // the panel stays active until its closing event runs.
        Assert.False(textManager.textActive);
        Assert.True(textManager.panel.GetComponent<Animator>().GetBool("textFinished"));

        // The panel's closing animation calls this event.
        textManager.panel.GetComponent<HideMessageBox>().DeactivateMessageBox();
        Assert.False(textManager.panel.activeSelf);
    }

    [Fact]
    public void TalkTriggerNeedsThePlayerInsideAndAutoTalkSwapsMusicOnce()
    {
        Scene.Load(2);
        TextManager textManager = Scene.Get<TextManager>("TextManager");
        AudioSource autoMusic = null;
        Host.Build(() =>
        {
            GameObject talk = Scenes.Obj("Toad", null, new Vector3(0, 1, 20));
            Scenes.With<BoxCollider>(talk, c => c.isTrigger = true);
            Scenes.With<TalkTrigger>(talk, t => t.text = "Hi");
            GameObject auto = Scenes.Obj("Auto", null, new Vector3(20, 1, 0));
            Scenes.With<BoxCollider>(auto, c => c.isTrigger = true);
            autoMusic = Scenes.Source(auto, "Theme");
            Scenes.With<AutoTalkTrigger>(auto, a => { a.text = "Look out"; a.changeMusic = true; });
        });
        Host.Step();
        Scene.Press(KeyCode.E);
        // The E press before the player reaches the Toad trigger opens nothing.
        Assert.False(textManager.textActive);

        Scene.Player.transform.position = new Vector3(0, 1, 20);
        // The step after each move lets the trigger register contact before the key press or the
        // asserts.
        Host.Step();
        Scene.Press(KeyCode.E);
        Assert.Equal("Hi", textManager.activeTextStrings[0]);

        Scene.Player.transform.position = new Vector3(20, 1, 0);
        Host.Step();
        Assert.Equal("Look out", textManager.activeTextStrings[0]);
        Assert.False(Scene.Get<AudioSource>("Music").isPlaying);
        Assert.True(autoMusic.isPlaying);
        Assert.Equal(1, autoMusic.plays);

        Scene.Player.transform.position = new Vector3(0, 1, 0);
        Host.Step();
        Scene.Player.transform.position = new Vector3(20, 1, 0);
        Host.Step();
        // Leaving and re-entering the auto-talk zone does not play the theme again, so its play
        // count stays at 1.
        Assert.Equal(1, autoMusic.plays);
    }

    [Fact]
    public void AudioManagerPlaysNamedSoundsMusicTriggerSwapsOnceAndTheWipeShowsAtTheStart()
    {
        Scene.Load(2);
        AudioManager.Instance.Play("Stomp");
        Assert.True(System.Array.Find(AudioManager.Instance.sounds, s => s.name == "Stomp").source.isPlaying);
        // Only the named sound's source starts; the other sound stays silent.
        Assert.False(System.Array.Find(AudioManager.Instance.sounds, s => s.name == "Secret").source.isPlaying);

        AudioSource track = null;
        Host.Build(() =>
        {
            GameObject trigger = Scenes.Obj("MusicTrigger", null, new Vector3(0, 1, 10));
            Scenes.With<BoxCollider>(trigger, c => c.isTrigger = true);
            track = Scenes.Source(trigger, "Cave");
            Scenes.With<MusicTrigger>(trigger);
        });
        AudioSource music = Scene.Get<AudioSource>("Music");
        Assert.True(music.isPlaying);
        Scene.Player.transform.position = new Vector3(0, 1, 10);
        Host.Step();
        Assert.False(music.isPlaying);
        Assert.True(track.isPlaying);
        Scene.Player.transform.position = new Vector3(0, 1, 0);
        Host.Step();
        // Music is restarted by hand before re-entering, so the unchanged play count and playing
        // Music show that the trigger swaps only once.
        music.Play();
        Scene.Player.transform.position = new Vector3(0, 1, 10);
        Host.Step();
        Assert.True(music.isPlaying);
        Assert.Equal(1, track.plays);

        WipeManager wipe = Scene.Get<WipeManager>("WipeManager");
        // The wipe object is active right after the scene loads.
        Assert.True(wipe.wipe.activeSelf);
    }
}
