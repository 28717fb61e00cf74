/*
 * Checks the player controller, weapons and damage by loading the plain stage or scene 2 and
 * faking keys, buttons, axes and mouse movement. Each test then runs the frame loop and checks
 * positions, speeds, sounds, inventory slots and the scene that follows. Every constructor calls
 * Fresh.Game, and tests that loop over cases call it again for each case, so GameData, SaveData
 * and the save folder do not carry over between cases. Hazards and pickups are placed as trigger
 * boxes at set spots, and the player is moved onto them by setting its transform.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[Collection("Engine")]
public class MovementTests
{
    public MovementTests() => Fresh.Game();

    /// <summary>
    /// Loads the plain stage and runs 0.3 seconds so the player has come to rest on the floor
    /// before a test measures from its position.
    /// </summary>
    static TestFPS Settled()
    {
        Scene.Plain();
        Host.Run(0.3f);
        return Scene.Player;
    }

    [Fact]
    public void WalkRunLookJumpAndGroundPound()
    {
        TestFPS player = Settled();
        Vector3 start = player.transform.position;
        Input.SetAxis("Vertical", 1f);
        Host.Run(1f);
        // A full forward axis for one second moves about 5 units, matching the walk speed of 5
        // checked elsewhere. Holding LeftShift roughly doubles that to the run speed of 10 and
        // widens the field of view past 60.
        Assert.InRange(player.transform.position.z - start.z, 4.5f, 5.2f);

        Input.SetKey(KeyCode.LeftShift, true);
        start = player.transform.position;
        Host.Run(1f);
        Assert.InRange(player.transform.position.z - start.z, 9f, 10.2f);
        Assert.True(player.m_Camera.fieldOfView > 60f);
        Input.SetKey(KeyCode.LeftShift, false);
        Input.SetAxis("Vertical", 0f);

        // One frame of mouse input: 45 on Mouse X turns the body to 90°, and 100 on Mouse Y
        // pitches the camera to 270, which is −90.
        Input.SetAxis("Mouse X", 45f);
        Input.SetAxis("Mouse Y", 100f);
        Host.Step();
        Input.SetAxis("Mouse X", 0f);
        Input.SetAxis("Mouse Y", 0f);
        Assert.Equal(90f, player.transform.eulerAngles.y, 1);
        Assert.Equal(270f, player.m_Camera.transform.localEulerAngles.x, 1);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // Half a second lets the player stand still before the ground height is taken. Within 0.2
        // seconds the jump must rise more than 0.5 above it, and 1.5 seconds later the player must
        // be back within 0.01, with the clip changed from Jump to Land.
        Host.Run(0.5f);
        float ground = player.transform.position.y;
        Scene.Click("Jump");
        Host.Run(0.2f);
        Assert.True(player.transform.position.y > ground + 0.5f);
        Assert.Equal("Jump", player.GetComponent<AudioSource>().clip.name);
        Host.Run(1.5f);
        Assert.Equal(ground, player.transform.position.y, 2);
        Assert.Equal("Land", player.GetComponent<AudioSource>().clip.name);

        // A second jump, then LeftControl in the air, starts a ground pound that locks the
        // controls and plays MarioWa. On landing the pound ends and Stomp plays.
        Scene.Click("Jump");
        Host.Run(0.2f);
        Scene.Press(KeyCode.LeftControl);
        Assert.True(player.groundPounding);
        Assert.True(player.lockControls);
        Assert.True(Sound("MarioWa").isPlaying);
        Host.Run(1.5f);
        Assert.False(player.groundPounding);
        Assert.True(Sound("Stomp").isPlaying);
    }

    static AudioSource Sound(string name) => System.Array.Find(AudioManager.Instance.sounds, s => s.name == name).source;

    [Fact]
    public void SwimSpeedsHoldInWaterAndComeBackOnLeaving()
    {
        TestFPS player = Settled();
        // The 6-unit water box is centred on the player, so the player is inside it within two
        // frames. In the water the walk and run speeds become 4 and 6, and holding Space lifts the
        // player more than a unit in a second.
        Place.Trigger<Swim>("Water", new Vector3(0, 1, 0), new Vector3(6, 6, 6));
        Host.Step();
        Host.Step();
        Assert.True(player.swimming);
        Assert.Equal(4f, player.m_WalkSpeed);
        Assert.Equal(6f, player.m_RunSpeed);
        float y = player.transform.position.y;
        Input.SetKey(KeyCode.Space, true);
        Host.Run(1f);
        Input.SetKey(KeyCode.Space, false);
        Assert.True(player.transform.position.y > y + 1f);

        // Moving the player out of the box brings back a walk speed of 5 and a run speed of 10.
        player.transform.position = new Vector3(20, 1, 20);
        Host.Step();
        Assert.False(player.swimming);
        Assert.Equal(5f, player.m_WalkSpeed);
        Assert.Equal(10f, player.m_RunSpeed);
    }

    [Fact]
    public void JetpackFliesForItsTimeAndGivesTheMusicBack()
    {
        TestFPS player = Settled();
        // The jetpack lasts one second and carries a WingCap audio source. On pickup that source
        // must become the player's wing cap music while the stage Music stops.
        Jetpack jetpack = Place.Trigger<Jetpack>("Jetpack", new Vector3(0, 1, 0), Vector3.one, j =>
        {
            j.jetpackTime = 1f;
            Scenes.Source(j.gameObject, "WingCap");
        });
        Host.Step();
        AudioSource music = Scene.Get<AudioSource>("Music");
        Assert.Same(jetpack.GetComponent<AudioSource>(), player.wingCapMusic);
        Assert.True(player.wingCapMusic.isPlaying);
        Assert.False(music.isPlaying);

        // Holding Space for half a second lifts the player more than a unit. Another 0.6 seconds
        // passes the one-second flight time, so the wing cap music stops and the stage music plays
        // again.
        float y = player.transform.position.y;
        Input.SetKey(KeyCode.Space, true);
        Host.Run(0.5f);
        Assert.True(player.transform.position.y > y + 1f);
        Input.SetKey(KeyCode.Space, false);
        Host.Run(0.6f);
        Assert.False(player.wingCapMusic.isPlaying);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void SlideMegaMushroomPlatformAndWaterFog()
    {
        TestFPS player = Settled();
        // The slide and mega mushroom triggers share the player's spot. Together they give a walk
        // speed of 30 and a jump speed of 40, and moving away to x 30 restores 5, 10 and 10.
        Place.Trigger<SlideSpeedUp>("Slide", new Vector3(0, 1, 0), Vector3.one);
        Place.Trigger<MegaMushroom>("MegaMushroom", new Vector3(0, 1, 0), Vector3.one);
        Host.Step();
        Assert.True(player.slide);
        Assert.Equal(30f, player.m_WalkSpeed);
        Assert.Equal(40f, player.m_JumpSpeed);
        player.transform.position = new Vector3(30, 1, 0);
        Host.Step();
        Assert.False(player.slide);
        Assert.Equal(5f, player.m_WalkSpeed);
        Assert.Equal(10f, player.m_RunSpeed);
        Assert.Equal(10f, player.m_JumpSpeed);

        // The PlatformMovePlayer trigger rides on a sliding platform. Standing on it for one
        // second carries the player about 2 units toward −x, from 30 to near 28, as the slider in
        // the level tests moves from 70 to 68 in its first second.
        Place.Trigger<PlatformMovePlayer>("Platform", new Vector3(30, 0.5f, 10), new Vector3(6, 2, 6), p => Scenes.With<BITDWSlidingPlatform>(p.gameObject));
        Host.Step();
        player.transform.position = new Vector3(30, 1, 10);
        Host.Run(1f);
        Assert.InRange(player.transform.position.x, 27.8f, 28.3f);

        // Stores the fog density from before the lake is placed, so the test can check that
        // leaving the lake restores it exactly. Inside the lake box the density is 0.04.
        float fog = RenderSettings.fogDensity;
        Place.Trigger<WaterFogCheck>("Lake", new Vector3(28, 5, 10), new Vector3(10, 10, 10));
        Host.Step();
        Host.Step();
        Assert.Equal(0.04f, RenderSettings.fogDensity);
        player.transform.position = new Vector3(28, 20, 10);
        Host.Step();
        Assert.Equal(fog, RenderSettings.fogDensity);
    }
}

[Collection("Engine")]
public class WeaponTests
{
    public WeaponTests() => Fresh.Game();

    /// <summary>
    /// Puts the given weapons into the inventory from slot 0 upward, each with a count of 1. Slots
    /// past the list keep their reset values.
    /// </summary>
    static void Hold(params Weapon[] weapons)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            GameData.inventory[i] = weapons[i];
            GameData.inventoryCount[i] = 1;
        }
    }

    static AudioSource Sound(string name) => System.Array.Find(AudioManager.Instance.sounds, s => s.name == name).source;

    /// <summary>
    /// With the reset inventory the pistol is held. A shot 0.4 seconds after the first is ignored
    /// and one a further 0.2 seconds later is taken, so the cooldown ends between those times.
    /// Shots are counted by the fire triggers the Animator recorded.
    /// </summary>
    [Fact]
    public void PistolWaitsForItsCooldown()
    {
        Scene.Load(2);
        Host.Run(0.5f);
        Animator pistol = Scene.Player.pistolObject.GetComponent<Animator>();
        Scene.Click("Fire1");
        Assert.Single(pistol.triggers.FindAll(t => t == "fire"));
        Host.Run(0.4f);
        Scene.Click("Fire1");
        Assert.Single(pistol.triggers.FindAll(t => t == "fire"));
        Host.Run(0.2f);
        Scene.Click("Fire1");
        Assert.Equal(2, pistol.triggers.FindAll(t => t == "fire").Count);
    }

    [Fact]
    public void QCyclesTheInventoryAndShowsOnlyTheHeldWeapon()
    {
        Hold(Weapon.PISTOL, Weapon.SHOTGUN, Weapon.M16);
        Scene.Load(2);
        TestFPS player = Scene.Player;
        Assert.True(player.pistolObject.activeSelf);
        // With three weapons held, Q moves the index 0 → 1 → 2 → 0, wrapping after the last one,
        // and only the held weapon's object is active.
        Scene.Press(KeyCode.Q);
        Assert.Equal(1, GameData.currentWeaponIndex);
        Assert.True(player.shotgunObject.activeSelf);
        Assert.False(player.pistolObject.activeSelf);
        Scene.Press(KeyCode.Q);
        Assert.True(player.m16Object.activeSelf);
        Assert.False(player.shotgunObject.activeSelf);
        Scene.Press(KeyCode.Q);
        Assert.Equal(0, GameData.currentWeaponIndex);
        Assert.True(player.pistolObject.activeSelf);
        Assert.False(player.m16Object.activeSelf);
    }

    [Fact]
    public void EachGunHitsWhatItAimsAtAndKeepsItsCooldown()
    {
        (Weapon weapon, string sound, float cooldown)[] guns =
        {
            (Weapon.SHOTGUN, "Shotgun", 2f), (Weapon.POLTERGUST, "Poltergust", 1f), (Weapon.M16, "M16", 0f),
        };
        // Each gun gets its own fresh game and scene. The goomba is stopped and put 15 units
        // straight ahead, so one shot hits it, plays the gun's sound once and sets it to SPOTTED.
        // A second shot half a cooldown later must be refused, except with the M16, whose cooldown
        // of 0 lets it play twice.
        foreach ((Weapon weapon, string sound, float cooldown) in guns)
        {
            Fresh.Game();
            Hold(weapon);
            Scene.Load(2);
            Goomba goomba = null;
            Host.Build(() => goomba = Scenes.Goomba(new Vector3(0, 1, 15), 1f));
            Host.Run(0.5f);
            goomba.agent.isStopped = true;
            goomba.transform.position = new Vector3(0, 1, 15);
            Scene.Click("Fire1");
            Assert.Equal(1, Sound(sound).plays);
            Assert.Equal(GoombaState.SPOTTED, goomba.state);
            Host.Run(cooldown / 2);
            Scene.Click("Fire1");
            Assert.Equal(cooldown > 0 ? 1 : 2, Sound(sound).plays);
        }
    }

    [Fact]
    public void SniperZoomsOnFire2FiresZoomedAndUnzoomsOnRelease()
    {
        Hold(Weapon.SNIPER);
        Scene.Load(2);
        TestFPS player = Scene.Player;
        Host.Build(() =>
        {
            GameObject target = Scenes.Obj("Target", null, new Vector3(0, 1.8f, 30));
            target.tag = "Enemy";
            Scenes.With<BoxCollider>(target);
            Scenes.With<WFPlank>(target);
        });
        Host.Run(0.3f);
        Animator sniper = player.sniperObject.GetComponent<Animator>();
        // Without zoom, Fire1 does not fire the sniper.
        Scene.Click("Fire1");
        Assert.Equal(0, Sound("Sniper").plays);

        sniper.Play("Idle");
        // Holding Fire2 for 0.3 seconds zooms to a field of view of 15, shows the sniper crosshair
        // and hides the weapon mesh. A shot then plays and tips the target plank within a second.
        Input.SetButton("Fire2", true);
        Host.Run(0.3f);
        Assert.Equal(15f, player.m_Camera.fieldOfView);
        Assert.True(player.sniperCrosshair.activeSelf);
        Assert.False(player.sniperObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
        Scene.Click("Fire1");
        Assert.Equal(1, Sound("Sniper").plays);
        Host.Run(1f);
        Assert.NotEqual(0f, GameObject.Find("Target").transform.eulerAngles.x);

        // Releasing Fire2 with the animator in Aim brings back a field of view of 60 and the
        // normal crosshair.
        sniper.Play("Aim");
        Input.SetButton("Fire2", false);
        Host.Step();
        Assert.Equal(60f, player.m_Camera.fieldOfView);
        Assert.False(player.zoomedIn);
        Assert.True(player.crosshair.activeSelf);
    }

    [Fact]
    public void RocketFliesToWhatItReaches()
    {
        Hold(Weapon.ROCKETLAUNCHER);
        Scene.Load(2);
        GameObject shelf = null;
        Host.Build(() =>
        {
            // The bookshelf stands 12 units ahead at eye height and is tagged Breakable. Within a
            // second of firing, the rocket must destroy it and leave one Dust copy.
            shelf = Scenes.Obj("BookShelf", null, new Vector3(0, 1.8f, 12));
            shelf.tag = "Breakable";
            Scenes.With<BoxCollider>(shelf, c => c.size = new Vector3(3, 3, 1));
            Scenes.With<BBHBookShelf>(shelf, b => b.dustPrefab = Place.Tagged("Dust"));
        });
        Host.Run(0.3f);
        Scene.Click("Fire1");
        Assert.True(Sound("RocketLauncher").isPlaying);
        Host.Run(1f);
        Assert.True(shelf == null);
        Assert.Equal(1, Place.Count("Dust"));
    }

    [Fact]
    public void LandmineDropsMinesAndLeavesTheInventoryInOrder()
    {
        // Slot 1 holds two mines, and Q selects it. The first shot drops a mine and leaves one.
        // The second uses the last, so the slot is removed: the shotgun moves down to slot 1, NONE
        // fills slot 2 and the selection goes back to the pistol at 0.
        Hold(Weapon.PISTOL, Weapon.LANDMINE, Weapon.SHOTGUN);
        GameData.inventoryCount[1] = 2;
        Scene.Load(2);
        Host.Run(0.3f);
        Scene.Press(KeyCode.Q);
        Scene.Click("Fire1");
        Assert.Equal(1, GameData.inventoryCount[1]);
        Assert.NotNull(GameObject.Find("MushroomMine(Clone)"));
        Scene.Click("Fire1");
        Assert.Equal(new[] { Weapon.PISTOL, Weapon.SHOTGUN, Weapon.NONE }, GameData.inventory[..3]);
        Assert.Equal(0, GameData.currentWeaponIndex);
        Assert.True(Scene.Player.pistolObject.activeSelf);
    }

    [Fact]
    public void MineSetsOffOnAnEnemy()
    {
        Scene.Load(2);
        Goomba goomba = null;
        // The goomba and the mine are built at the same spot, z 10. Within 0.1 seconds the mine's
        // trigger of radius 1 must meet it, and both are removed as the explosion sound plays.
        Host.Build(() => goomba = Scenes.Goomba(new Vector3(0, 1, 10), 1f));
        Host.Build(() =>
        {
            GameObject mine = Scenes.Obj("Mine", null, new Vector3(0, 0.5f, 10));
            Scenes.With<SphereCollider>(mine, c => { c.isTrigger = true; c.radius = 1f; });
            Scenes.With<Rigidbody>(mine, r => r.isKinematic = true);
            Scenes.With<MushroomMine>(mine);
        });
        Host.Run(0.1f);
        Assert.True(goomba == null);
        Assert.True(GameObject.Find("Mine") == null);
        Assert.True(Sound("Explosion").isPlaying);
    }

    [Fact]
    public void PandVTogetherGiveEveryWeapon()
    {
        Scene.Load(2);
        Host.Run(0.3f);
        // Holding P and V in the same frame fills slots 0–6 with every weapon in this order and
        // sets the landmine count to 6.
        Input.SetKey(KeyCode.P, true);
        Input.SetKey(KeyCode.V, true);
        Host.Step();
        Assert.Equal(new[] { Weapon.PISTOL, Weapon.LANDMINE, Weapon.SHOTGUN, Weapon.POLTERGUST, Weapon.SNIPER, Weapon.M16, Weapon.ROCKETLAUNCHER }, GameData.inventory[..7]);
        Assert.Equal(6, GameData.inventoryCount[1]);
    }

    [Fact]
    public void PickupsAddTheirWeaponRecordTheUnlockAndSave()
    {
        // Slot B is selected, so the pickups save to it.
        GameData.file = 'B';
        Scene.Load(2);
        Place.Trigger<M16Pickup>("M16Pickup", new Vector3(0, 1, 5), Vector3.one);
        Place.Trigger<SniperPickup>("SniperPickup", new Vector3(0, 1, 8), Vector3.one);
        Host.Step();
        // Walking onto each pickup adds its weapon after the pistol, in the order touched, and
        // removes the pickup.
        Scene.Player.transform.position = new Vector3(0, 1, 5);
        Host.Step();
        Scene.Player.transform.position = new Vector3(0, 1, 8);
        Host.Step();
        Assert.Equal(new[] { Weapon.PISTOL, Weapon.M16, Weapon.SNIPER }, GameData.inventory[..3]);
        Assert.True(GameObject.Find("M16Pickup") == null);

        // Resetting the statics and reading the file back shows that both unlocks and the sniper
        // in inventory slot 2 were saved.
        Fresh.Statics();
        SaveData.LoadDataFromFile();
        Assert.True(SaveData.bWeaponsUnlocked[2]);
        Assert.True(SaveData.bWeaponsUnlocked[1]);
        Assert.Equal((int)Weapon.SNIPER, SaveData.bInventory[2]);

        // In a reloaded stage, with the unlock loaded from the file, the M16 pickup is gone after
        // one frame even though the player never touched it.
        GameData.file = 'B';
        Scene.Load(2);
        Place.Trigger<M16Pickup>("M16Pickup", new Vector3(0, 1, 5), Vector3.one);
        Host.Step();
        Assert.True(GameObject.Find("M16Pickup") == null);
    }
}

[Collection("Engine")]
public class HealthTests
{
    public HealthTests() => Fresh.Game();

    [Fact]
    public void DamageShowsBloodAndHealthComesBack()
    {
        Scene.Load(2);
        TestFPS player = Scene.Player;
        // Losing 50 of 100 health sets the blood overlay alpha to 0.5 and leaves the critical
        // overlay clear. Losing 30 more, down to 20, raises the critical overlay to about 0.333.
        player.StartCoroutine(player.UpdateHealth(-50));
        Assert.Equal(50f, player.health);
        Assert.Equal(0.5f, player.bloodSplatter.color.a, 3);
        Assert.Equal(0f, player.bloodSplatterCritical.color.a);
        player.StartCoroutine(player.UpdateHealth(-30));
        Assert.Equal(0.333f, player.bloodSplatterCritical.color.a, 2);
        // After 2.05 seconds health has climbed from 20 back to 30.
        Host.Run(2.05f);
        Assert.Equal(30f, player.health);
    }

    [Fact]
    public void DeathLoadsTheHubOfTheStage()
    {
        (int stage, int hub)[] hubs = { (7, 3), (15, 4), (16, 5), (24, 6), (2, 3) };
        // Each stage maps to a hub build index: stages 7 and 2 go to 3, 15 to 4, 16 to 5 and 24 to
        // 6. Lethal damage starts the wipe with sceneComplete. About 0.8 seconds later the hub is
        // active and previousWarpID holds the stage the player died in.
        foreach ((int stage, int hub) in hubs)
        {
            Fresh.Game();
            GameData.currentStageID = stage;
            Scene.Load(2);
            TestFPS player = Scene.Player;
            player.StartCoroutine(player.UpdateHealth(-100));
            Assert.Contains("sceneComplete", Scene.Get<WipeManager>("WipeManager").wipe.GetComponent<Animator>().triggers);
            Host.Run(0.8f);
            Assert.Equal(hub, Scene.Active);
            Assert.Equal(stage, Warp.previousWarpID);
        }
    }

    /// <summary>
    /// Places a 2-unit trigger cube named after the hazard's type, with an optional callback that
    /// wires its fields.
    /// </summary>
    static T Hazard<T>(Vector3 at, System.Action<T> wire = null) where T : MonoBehaviour, new() =>
        Place.Trigger<T>(typeof(T).Name, at, new Vector3(2, 2, 2), wire);

    [Fact]
    public void LethalRockMineLoadsTheHub()
    {
        GameData.currentStageID = 7;
        Scene.Load(2);
        // The player has 40 health and starts 2.5 units behind the rock mine. Walking and then
        // running forward reaches the mine, and its 40 damage is lethal, so stage 7 sends the
        // player to hub 3.
        Hazard<RockMine>(new Vector3(20, 1, 0), r => r.dustPrefab = Place.Tagged("Dust"));
        Host.Step();
        Scene.Player.health = 40f;
        Scene.Player.transform.position = new Vector3(20, 1, -2.5f);
        Input.SetAxis("Vertical", 1f);
        Host.Run(0.3f);
        Input.SetKey(KeyCode.LeftShift, true);
        Host.Run(0.8f);
        Assert.Equal(3, Scene.Active);
    }

    [Fact]
    public void HazardsTakeTheirDamage()
    {
        Scene.Load(2);
        TestFPS player = Scene.Player;
        Hazard<Sushi>(new Vector3(10, 1, 0));
        Hazard<RockMine>(new Vector3(20, 1, 0), r => r.dustPrefab = Place.Tagged("Dust"));
        Hazard<ChainChomp>(new Vector3(30, 1, 0));
        Hazard<Lava>(new Vector3(40, 1, 0));
        Hazard<ToxicMazeGas>(new Vector3(50, 1, 0));
        Host.Step();

        // Resets health to 100 and keeps the player in one hazard for the given time, then records
        // the loss. It ends by moving the player back to x 0, so each hazard is measured on its
        // own.
        float Touch(float x, float seconds)
        {
            player.health = 100f;
            player.transform.position = new Vector3(x, 1, 0);
            Host.Run(seconds);
            float lost = 100f - player.health;
            player.transform.position = new Vector3(0, 1, 0);
            Host.Step();
            return lost;
        }

        // The sushi and the rock mine take 40 each, and the rock mine then disappears and leaves
        // one Dust. The chain chomp takes 30 and the lava 20.
        Assert.Equal(40f, Touch(10, 0.1f));
        Assert.Equal(40f, Touch(20, 0.1f));
        Assert.True(GameObject.Find("RockMine") == null);
        Assert.Equal(1, Place.Count("Dust"));
        Assert.Equal(30f, Touch(30, 0.1f));
        Assert.Equal(20f, Touch(40, 0.1f));
        // Standing in lava for 1.05 seconds brings the Burn sound to three plays, counting the
        // earlier lava touch.
        Touch(40, 1.05f);
        Assert.Equal(3, System.Array.Find(AudioManager.Instance.sounds, s => s.name == "Burn").source.plays);
        // The toxic gas costs 10 over 1.05 seconds but nothing over half a second.
        Assert.Equal(10f, Touch(50, 1.05f));
        Assert.Equal(0f, Touch(50, 0.5f));
    }

    [Fact]
    public void AmpZapsAndLocksTheControlsWhileOrbiting()
    {
        Scene.Load(2);
        TestFPS player = Scene.Player;
        // The amp's centre is at x 5, 5 units from where the amp starts.
        Amp amp = Hazard<Amp>(new Vector3(10, 1, 0), a =>
        {
            a.point = Scenes.Obj("AmpCentre", null, new Vector3(5, 1, 0)).transform;
            Scenes.With<AudioSource>(a.gameObject);
        });
        // Steps until the first damage, for at most 100 frames. The zap takes 20, locks the
        // controls and plays the amp's sound.
        for (int i = 0; i < 100 && player.health == 100f; i++) Host.Step();
        Assert.Equal(80f, player.health);
        Assert.True(player.lockControls);
        Assert.True(amp.GetComponent<AudioSource>().isPlaying);
        // The amp stays put for one second, and by then the controls are free again. After 1.2
        // seconds more it has moved on, still 5 units from its centre.
        Vector3 held = amp.transform.position;
        Host.Run(1f);
        Assert.Equal(held, amp.transform.position);
        Assert.False(player.lockControls);
        Host.Run(1.2f);
        Assert.NotEqual(held, amp.transform.position);
        Assert.Equal(5f, Vector3.Distance(amp.transform.position, new Vector3(5, 1, 0)), 2);
    }

    [Fact]
    public void CrushingHazardsKillAfterThreeSeconds()
    {
        // Stage 18 makes the crush death load hub 5. Touching the wall trap locks the controls,
        // shows the crushed panel and silences the music. Health reaches 0 by 3.1 seconds, and the
        // hub is active one second later.
        GameData.currentStageID = 18;
        Scene.Load(2);
        TestFPS player = Scene.Player;
        LLLVolcanoWallTrap wall = Hazard<LLLVolcanoWallTrap>(new Vector3(0, 1, 0));
        Host.Step();
        Assert.True(player.lockControls);
        Assert.True(player.crushedPanel.activeSelf);
        Assert.False(Scene.Get<AudioSource>("Music").isPlaying);
        Host.Run(3.1f);
        Assert.True(player.health <= 0f);
        Host.Run(1f);
        Assert.Equal(5, Scene.Active);
    }

    [Fact]
    public void ClamSwapsItsHurtBoxesEveryFiveSeconds()
    {
        Scene.Load(2);
        GameObject upper = null, lower = null;
        Host.Build(() =>
        {
            GameObject clam = Scenes.Obj("Clam", null, new Vector3(0, 0, 20));
            Scenes.With<Animator>(clam);
            // The upper hurt box starts inactive and the lower one active. At 5.05 seconds they
            // have swapped, and at 10.05 they have swapped back.
            upper = Scenes.Inactive(Scenes.Obj("Upper", clam.transform));
            lower = Scenes.Obj("Lower", clam.transform);
            Scenes.With<Clam>(clam, c => { c.upperHurtBox = upper; c.lowerHurtBox = lower; });
        });
        Host.Run(5.05f);
        Assert.True(upper.activeSelf);
        Assert.False(lower.activeSelf);
        Host.Run(5f);
        Assert.False(upper.activeSelf);
        Assert.True(lower.activeSelf);
    }

    [Fact]
    public void PathSpawnerRollsChompsAlongThePathThatHurtAndVanishAtTheEnd()
    {
        Scene.Load(2);
        TestFPS player = Scene.Player;
        Host.Build(() =>
        {
            GameObject chomp = Place.Tagged("RollingChomp");
            Scenes.With<SphereCollider>(chomp, c => { c.isTrigger = true; c.radius = 1f; });
            Scenes.With<Rigidbody>(chomp, r => r.isKinematic = true);
            Transform a = Scenes.Obj("PathStart", null, new Vector3(0, 1, 10)).transform;
            Transform b = Scenes.Obj("PathEnd", null, new Vector3(0, 1, -10)).transform;
            // One chomp every 10 seconds moves at 10 units a second along a 20-unit path from z 10
            // to z −10, so each run takes 2 seconds.
            Scenes.With<PathSpawner>(Scenes.Obj("Spawner"), s =>
            {
                s.objectPrefab = chomp; s.spawnInverval = 10f; s.transforms = new[] { a, b };
                s.moveSpeed = 10f; s.rotationSpeed = 5f; s.rotation = true;
            });
        });
        // Just past 10 seconds the first chomp exists. 1.2 seconds later it has hit the player for
        // 30 health, and 2.4 seconds after spawning it has finished the 2-second path and is gone.
        Host.Run(10.05f);
        Assert.Equal(1, Place.Count("RollingChomp"));
        Host.Run(1.2f);
        Assert.Equal(70f, player.health);
        Host.Run(1.2f);
        Assert.Equal(0, Place.Count("RollingChomp"));
    }
}
