/*
 * Builds each scene's objects and wires the game components' fields, for Host to instantiate by
 * build index. Register maps the six scene numbers to builder methods. Obj and With are the
 * building blocks: Obj creates and places an object, and With adds a component, then runs a wiring
 * callback on it. The hub and stage builders share Playable, which adds the managers, HUD, pause
 * menu and floor and ends with PlayerRig. The goomba, star, coin, rocket, mine and blood templates
 * are created through Host.Prefab, then copied from when the game spawns them.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// The engine's part: builds each scene's objects with the game's components and wires their fields
/// as the scene files would. Prefabs are templates kept out of the scene.
/// </summary>
public static class Scenes
{
    /// <summary>Every name the scripts play through AudioManager.</summary>
    public static readonly string[] SoundNames =
    {
        "Boo", "BowserKeyGrab", "BreakableBox", "Burn", "CoinCollect", "Deagle", "EnemyDown1", "EnemyDown2",
        "Explosion", "InvisibleWarp", "M16", "MarioBurned", "MarioPain", "MarioWa", "Poltergust", "RedCoin1",
        "RedCoin2", "RedCoin3", "RedCoin4", "RedCoin5", "RedCoin6", "RedCoin7", "RedCoin8", "RocketLauncher",
        "Secret", "Shotgun", "Sniper", "StarGet", "StarSpawn", "Stomp",
    };

    /// <summary>
    /// Only these six build indices have a builder.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene(0, Title);
        Host.RegisterScene(1, FileSelectScene);
        Host.RegisterScene(2, CastleGrounds);
        Host.RegisterScene(3, Castle);
        Host.RegisterScene(7, Stage7);
        Host.RegisterScene(36, MissionSelectScene);
    }

    /// <summary>
    /// Parents without keeping world position, then sets localPosition, so position is relative to
    /// the parent when one is given. It defaults to the zero vector.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>
    /// The wiring callback runs after AddComponent returns, and the same component is returned so
    /// callers can keep a reference to it.
    /// </summary>
    public static T With<T>(GameObject go, Action<T> wire = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        wire?.Invoke(c);
        return c;
    }

    public static TextMeshProUGUI Label(string name, Transform parent) => With<TextMeshProUGUI>(Obj(name, parent));

    /// <summary>
    /// The clip is a new AudioClip named by clip, and playOnAwake defaults to false.
    /// </summary>
    public static AudioSource Source(GameObject go, string clip, bool playOnAwake = false) =>
        With<AudioSource>(go, s => { s.clip = new AudioClip(clip); s.playOnAwake = playOnAwake; });

    public static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // Scene 0: the title screen.
    static void Title()
    {
        GameObject title = Obj("TitleScreen");
        With<TitleScreen>(title, t =>
        {
            // Both sources are children of the title object, each with a clip named like its
            // child.
            t.coin = Source(Obj("Coin", title.transform), "Coin");
            t.mario = Source(Obj("Mario", title.transform), "Mario");
        });
    }

    // Scene 1: the file select.
    static void FileSelectScene() => With<FileSelect>(Obj("FileSelect"));

    // Scene 36: the mission (star) select, looked at through its camera along +z; the first star is in the middle.
    static void MissionSelectScene()
    {
        GameObject cam = Obj("MissionSelectCamera");
        With<Camera>(cam);
        TextMeshProUGUI stageName = Label("StageName", cam.transform);
        TextMeshProUGUI missionName = Label("MissionName", cam.transform);
        With<MissionSelect>(cam, m => m.stageName = stageName);
        // Stars go at x 0, 3, ... 18 and z 20, with starID 0 to 6; they share the one MissionName
        // label.
        for (int i = 0; i < 7; i++)
        {
            GameObject star = Obj("MissionStar" + (i + 1), null, new Vector3(i * 3f, 0, 20));
            star.tag = "MissionStar";
            With<SphereCollider>(star, c => c.radius = 1f);
            int id = i;
            With<MissionSelectStar>(star, s => { s.starID = id; s.missionName = missionName; s.starTransform = star.transform; });
        }
    }

    /// <summary>A hub or stage: the player rig, the managers, the HUD, the pause menu and a floor whose top is at floorY.</summary>
    public static GameObject Playable(float floorY)
    {
        // The floor is centred half a unit below floorY, so with a height of 1 its top is at
        // floorY. It is 2000 by 2000 wide.
        GameObject floor = Obj("Floor", null, new Vector3(0, floorY - 0.5f, 0));
        floor.tag = "LevelMesh";
        With<MeshCollider>(floor, c => c.size = new Vector3(2000, 1, 2000));

        GameObject music = Obj("Music");
        Source(music, "Music", true);

        GameObject audio = Obj("AudioManager");
        AudioManager audioManager = With<AudioManager>(audio, a =>
        {
            List<Sound> sounds = new List<Sound>();
            foreach (string n in SoundNames) sounds.Add(new Sound { name = n, clip = new AudioClip(n), volume = 1, pitch = 1 });
            a.sounds = sounds.ToArray();
        });

        GameObject canvas = Obj("Canvas");
        // The dialogue panel starts inactive; TextManager, HideMessageBox and the player all get
        // this same panel, and the first two the same Text.
        GameObject dialogue = Inactive(Obj("DialoguePanel", canvas.transform));
        With<Animator>(dialogue);
        Text dialogueText = With<Text>(Obj("Text", dialogue.transform));
        TextManager textManager = With<TextManager>(Obj("TextManager"), t => { t.panel = dialogue; t.text = dialogueText; });
        With<HideMessageBox>(dialogue, h => { h.textManager = textManager; h.panel = dialogue; });

        // Wipe and star panels also start inactive, each handed to its manager.
        GameObject wipe = Inactive(Obj("Wipe", canvas.transform));
        With<Animator>(wipe);
        With<WipeManager>(Obj("WipeManager"), w => w.wipe = wipe);

        GameObject starPanel = Inactive(Obj("StarGetPanel", canvas.transform));
        // Each playable scene builds its own star template for StarManager.
        With<StarManager>(Obj("StarManager"), s => { s.panel = starPanel; s.starPrefab = StarPrefab(); });

        GameObject hud = Obj("HUD", canvas.transform);
        // The HUD writes to the Coins and Stars labels, which the session reads back by name.
        With<HUD>(hud, h => { h.coins = Label("Coins", hud.transform); h.stars = Label("Stars", hud.transform); });

        PauseMenu(canvas.transform);
        // The player spawns one unit above the floor's top.
        return PlayerRig(audioManager, textManager, dialogue, dialogueText, new Vector3(0, floorY + 1, 0));
    }

    static void PauseMenu(Transform canvas)
    {
        GameObject pause = Obj("PauseManager", canvas);
        GameObject progress = Inactive(Obj("ProgressScreen", pause.transform));
        With<ProgressScreen>(progress, p =>
        {
            // One label per course field, plus three single-star labels, all under the inactive
            // progress screen.
            p.bobStars = Label("Bob", progress.transform); p.wfStars = Label("Wf", progress.transform);
            p.jrbStars = Label("Jrb", progress.transform); p.ccmStars = Label("Ccm", progress.transform);
            p.bbhStars = Label("Bbh", progress.transform); p.hmcStars = Label("Hmc", progress.transform);
            p.lllStars = Label("Lll", progress.transform); p.sslStars = Label("Ssl", progress.transform);
            p.dddStars = Label("Ddd", progress.transform); p.wdwStars = Label("Wdw", progress.transform);
            p.thiStars = Label("Thi", progress.transform); p.ttmStars = Label("Ttm", progress.transform);
            p.slStars = Label("Sl", progress.transform); p.rrStars = Label("Rr", progress.transform);
            p.ttcStars = Label("Ttc", progress.transform); p.darkWorldStar = Label("DarkWorld", progress.transform);
            p.fireSeaStar = Label("FireSea", progress.transform); p.skyStar = Label("Sky", progress.transform);
        });
        GameObject options = Inactive(Obj("Options", pause.transform));
        TMP_Dropdown dropdown = With<TMP_Dropdown>(Obj("Resolution", options.transform));
        With<PauseManager>(pause, p =>
        {
            // Every pause panel starts inactive.
            p.menu = Inactive(Obj("Menu", pause.transform));
            p.progress = progress;
            p.controls = Inactive(Obj("Controls", pause.transform));
            p.options = options;
            p.resolutionDropdown = dropdown;
        });
    }

    /// <summary>The player: TestFPS on an object tagged Player, its camera, weapons, canvases and panels.</summary>
    public static GameObject PlayerRig(AudioManager audioManager, TextManager textManager, GameObject dialogue, Text dialogueText, Vector3 position)
    {
        GameObject player = Obj("Player", null, position);
        player.tag = "Player";
        With<CharacterController>(player);
        With<AudioSource>(player);

        // Both cameras sit 0.8 above the player's origin. Only the main one is tagged MainCamera,
        // so Camera.main finds it.
        GameObject cam = Obj("MainCamera", player.transform, new Vector3(0, 0.8f, 0));
        cam.tag = "MainCamera";
        With<Camera>(cam);
        GameObject gunCam = Obj("GunCamera", player.transform, new Vector3(0, 0.8f, 0));
        With<Camera>(gunCam);
        GameObject crosshairCanvas = Obj("CrosshairCanvas", player.transform);
        GameObject crosshair = Obj("Crosshair", crosshairCanvas.transform);
        GameObject sniperCrosshair = Inactive(Obj("SniperCrosshair", crosshairCanvas.transform));

        // Each weapon starts inactive under the main camera at (0.3, -0.3, 0.5). A flare is
        // created only when withFlare is set; it does not play on awake and lasts 0.1 s. Otherwise
        // flare is null.
        GameObject Weapon(string name, bool withFlare, out ParticleSystem flare)
        {
            GameObject w = Inactive(Obj(name, cam.transform, new Vector3(0.3f, -0.3f, 0.5f)));
            With<Animator>(w);
            With<SkinnedMeshRenderer>(Obj(name + "Mesh", w.transform));
            flare = withFlare ? With<ParticleSystem>(Obj("MuzzleFlare", w.transform), p => { p.playOnAwake = false; p.duration = 0.1f; }) : null;
            return w;
        }

        GameObject firePoint = Obj("RocketFirePoint", cam.transform, new Vector3(0, 0, 1f));
        // The fire point is one unit ahead of the camera, turned 180 degrees about y.
        firePoint.transform.localRotation = Quaternion.Euler(0, 180, 0);

        GameObject canvas = Obj("PlayerCanvas", player.transform);
        // Both blood overlays start with alpha 0, so they are invisible until their colour
        // changes.
        RawImage blood = With<RawImage>(Obj("BloodSplatter", canvas.transform), r => r.color = new Color(1, 0, 0, 0));
        RawImage critical = With<RawImage>(Obj("BloodSplatterCritical", canvas.transform), r => r.color = new Color(1, 0, 0, 0));
        GameObject crushed = Inactive(Obj("CrushedPanel", canvas.transform));
        AudioSource wingCap = Source(Obj("WingCapMusic", player.transform), "WingCap");

        // Walk and run speeds are 5 and 10. The look is a fresh MouseLook, which Aim reads
        // XSensitivity from.
        With<TestFPS>(player, t =>
        {
            t.m_IsWalking = true;
            t.m_WalkSpeed = 5f;
            t.m_RunSpeed = 10f;
            t.m_RunstepLenghten = 0.7f;
            t.m_JumpSpeed = 10f;
            t.m_StickToGroundForce = 10f;
            t.m_GravityMultiplier = 2f;
            t.m_MouseLook = new MouseLook();
            t.m_UseFovKick = true;
            t.m_UseHeadBob = true;
            t.m_StepInterval = 5f;
            t.m_FootstepSounds = new[] { new AudioClip("Footstep1"), new AudioClip("Footstep2") };
            t.m_JumpSound = new AudioClip("Jump");
            t.m_LandSound = new AudioClip("Land");
            t.textManager = textManager;
            t.audioManager = audioManager;
            t.panel = dialogue;
            t.text = dialogueText;
            t.raycastTransform = cam.transform;
            t.pistolShot = new AudioClip("PistolShot");
            // Only the pistol, shotgun, M16 and Poltergust get a muzzle flare; the rest pass a
            // discard.
            t.pistolObject = Weapon("Pistol", true, out t.pistolMuzzleFlare);
            t.shotgunObject = Weapon("Shotgun", true, out t.shotgunMuzzleFlare);
            t.mushroomMineObject = Weapon("MushroomMine", false, out _);
            t.m16Object = Weapon("M16", true, out t.m16MuzzleFlare);
            t.rocketLauncherObject = Weapon("RocketLauncher", false, out _);
            t.sniperObject = Weapon("Sniper", false, out _);
            t.poltergustObject = Weapon("Poltergust", true, out t.poltergustMuzzleFlare);
            t.crosshair = crosshair;
            t.sniperCrosshair = sniperCrosshair;
            t.rocketPrefab = RocketPrefab();
            t.rocketFirePoint = firePoint.transform;
            t.mushroomMinePrefab = MinePrefab();
            t.bloodSplatter = blood;
            t.bloodSplatterCritical = critical;
            t.wingCapMusic = wingCap;
            t.crushedPanel = crushed;
        });
        return player;
    }

    static GameObject RocketPrefab()
    {
        GameObject rocket = Host.Prefab(Obj("Rocket"));
        // The rocket's body ignores gravity, and its collider is a trigger of radius 0.3.
        With<Rigidbody>(rocket, r => r.useGravity = false);
        With<SphereCollider>(rocket, c => { c.isTrigger = true; c.radius = 0.3f; });
        With<Rocket>(rocket);
        return rocket;
    }

    static GameObject MinePrefab()
    {
        GameObject mine = Host.Prefab(Obj("MushroomMine"));
        mine.tag = "Mine";
        With<SphereCollider>(mine, c => { c.isTrigger = true; c.radius = 1f; });
        // The mine's trigger is radius 1 and its body is kinematic, and it is tagged Mine.
        With<Rigidbody>(mine, r => r.isKinematic = true);
        With<MushroomMine>(mine);
        return mine;
    }

    public static GameObject StarPrefab()
    {
        GameObject star = Host.Prefab(Obj("Star"));
        // The template star has id 0.
        Star(star, 0);
        return star;
    }

    /// <summary>Makes an object a collectable star with the given id.</summary>
    public static Star Star(GameObject star, int id)
    {
        With<SphereCollider>(star, c => { c.isTrigger = true; c.radius = 1f; });
        GameObject model = Obj("Model", star.transform);
        // Adds a trigger of radius 1 and a child Model, which becomes starTransform. The object
        // itself stays where the caller placed it.
        return With<Star>(star, s => { s.id = id; s.starTransform = model.transform; });
    }

    public static GameObject CoinPrefab(CoinType type = CoinType.GOLD_COIN)
    {
        GameObject coin = Host.Prefab(Obj("Coin"));
        Coin(coin, type);
        return coin;
    }

    public static Coin Coin(GameObject coin, CoinType type)
    {
        With<SphereCollider>(coin, c => { c.isTrigger = true; c.radius = 0.5f; });
        GameObject model = Obj("Model", coin.transform);
        // Like Star, but with a 0.5 trigger and the coin type set.
        return With<Coin>(coin, c => { c.coinType = type; c.coinTransform = model.transform; });
    }

    public static GameObject BloodPrefab()
    {
        GameObject blood = Host.Prefab(Obj("Blood"));
        ParticleSystem ps = With<ParticleSystem>(blood);
        // BloodCleanup is handed the particle system on the same object.
        With<BloodCleanup>(blood, b => b.ps = ps);
        return blood;
    }

    /// <summary>A goomba with its hit box and its detection radius, as the stages place them.</summary>
    public static Goomba Goomba(Vector3 position, float radius = 6f)
    {
        // The detection sphere is a separate root object, so it stays at the spawn point while the
        // agent moves the body.
        GameObject area = Obj("GoombaRadius", null, position);
        SphereCollider sphere = With<SphereCollider>(area, c => { c.isTrigger = true; c.radius = radius; });
        GameObject body = Obj("Goomba", null, position);
        body.tag = "Enemy";
        With<BoxCollider>(body, c => c.size = new Vector3(1.5f, 2f, 1.5f));
        With<NavMeshAgent>(body);
        With<Animator>(body);
        // Each goomba gets its own blood and coin templates, and the coin template is gold.
        Goomba goomba = With<Goomba>(body, g => { g.radius = sphere; g.bloodPS = BloodPrefab(); g.coinPrefab = CoinPrefab(); });
        GameObject hit = Obj("Hit", body.transform);
        // The Hit child is a 0.7 trigger that forwards to this goomba; the body itself has a 1.5
        // by 2 by 1.5 box.
        With<SphereCollider>(hit, c => { c.isTrigger = true; c.radius = 0.7f; });
        With<GoombaHit>(hit, h => h.goomba = goomba);
        With<GoombaRadius>(area, r => r.goomba = goomba);
        return goomba;
    }

    public static Warp Warp(Vector3 position, int warpID, bool starSelect)
    {
        GameObject warp = Obj("Warp" + warpID, null, position);
        // The warp is a 2 by 3 by 1 trigger; warpID and starSelect decide where it leads.
        With<BoxCollider>(warp, c => { c.isTrigger = true; c.size = new Vector3(2, 3, 1); });
        return With<Warp>(warp, w => { w.warpID = warpID; w.starSelect = starSelect; });
    }

    // Scene 2: the castle grounds, with the castle door ahead of the player.
    static void CastleGrounds()
    {
        Playable(0f);
        // The door is six units ahead of the spawn at the origin; it is warp 3 and does not open a
        // star select.
        Warp(new Vector3(0, 1, 6), 3, false);
    }

    // Scene 3: the castle, with the star-select warp of stage 7 ahead of where the grounds' door leads.
    static void Castle()
    {
        Playable(29.88f);
        // The warp's y of 30.88 is one unit above this floor's top of 29.88, the height the player
        // spawns at.
        Warp(new Vector3(-1.68f, 30.88f, 158f), 7, true);
    }

    // Scene 7: a stage with coins, a goomba and the stage's star, ahead of the player along +z.
    static void Stage7()
    {
        Playable(0f);
        With<ResetStageData>(Obj("ResetStageData"));
        // Gold coins at z 3, 5 and 7.
        for (int i = 0; i < 3; i++) Coin(Obj("Coin" + i, null, new Vector3(0, 1, 3 + i * 2)), CoinType.GOLD_COIN);
        // The goomba is at z 25 with a detection radius of 2, and the star further on at z 40,
        // with id 0.
        Goomba(new Vector3(0, 1f, 25), 2f);
        Star(Obj("Star", null, new Vector3(0, 1.5f, 40)), 0);
    }
}
