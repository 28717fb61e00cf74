/*
 * Plays one scripted session and reports it on the console. It points the save folder somewhere,
 * registers the scene builders, then loads scene 0. From there it alternates between setting input
 * through the Input setters and advancing frames through Host.Step or Host.Run. Say prints what
 * each stretch produced, read from the GameData statics, HUD labels and the save file. Walk and
 * Aim wrap the two moves most steps need, so later steps depend on where earlier ones left the
 * player.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays one session of the game on the engine stand-in with scripted input, printing each step:
/// title, file select, castle grounds, castle, mission select, a stage and back with its star.
/// Usage: dotnet run --project example [save folder]
/// </summary>
public static class Program
{
    /// <summary>
    /// Returns 0 only when Host.errors is empty after the run, so a failing script makes the exit
    /// code 1.
    /// </summary>
    public static int Main(string[] args)
    {
        // With no argument, each run gets a new folder named after a fresh GUID, so savedata.bin
        // does not exist until the file select writes it. Passing a folder reuses whatever save is
        // already there.
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-session-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        // Has to run before Host.LoadScene, because loading builds a scene from these registered
        // builders.
        Scenes.Register();
        // A fixed seed makes every Random draw the same across runs.
        UnityEngine.Random.InitState(7);

        Host.LoadScene(0);
        Host.Step();
        Say($"Title screen: {Screen.width}x{Screen.height}, fullscreen {Screen.fullScreen}");
        GameObject.Find("TitleScreen").GetComponent<TitleScreen>().LoadFileSelect();
        // FileSelect's Start loads the save, writing a fresh one when there is none; the check
        // after these steps reports whether that file now exists.
        Host.Step();
        Host.Step();
        Say("Save file at " + Application.persistentDataPath + "/savedata.bin: " + File.Exists(Application.persistentDataPath + "/savedata.bin"));

        // Marks slot A started, counts its stars into GameData, pushes the slot in and asks for
        // scene 2.
        GameObject.Find("FileSelect").GetComponent<FileSelect>().SelectFile("A");
        Host.Step();
        Say($"Slot {GameData.file}: coins {GameData.coins}, stars {GameData.stars}, weapon {GameData.inventory[0]}");

        // The grounds' warp is at z 6, straight ahead of the spawn, so walking forward reaches
        // scene 3; the second walk goes on to scene 36.
        Walk(3, 5f);
        Walk(36, 10f);
        Host.Step();
        Say($"Stage name {Text("StageName")}, missions {string.Join(", ", GameData.missionNames)}");

        // The mission camera sits at the origin facing +z, so the ray through the screen centre
        // heads along +z and meets the first star at (0, 0, 20).
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Host.Run(0.1f);
        Say("Pointing at the first star: " + Text("MissionName"));
        // Held for one frame and released on the next, so the press and the release fall in
        // different frames.
        Input.SetMouseButton(0, true);
        Host.Step();
        Input.SetMouseButton(0, false);
        Host.Step();
        Say($"Clicked: star {GameData.currentStar}, stage {GameData.currentStageID}");

        // The stage's three coins lie at z 3, 5 and 7 in front of the spawn.
        Input.SetAxis("Vertical", 1f);
        Host.Run(1.5f);
        Input.SetAxis("Vertical", 0f);
        Host.Step();
        Say("Coins on the HUD after walking over three: " + Text("Coins"));

        Goomba goomba = GameObject.Find("Goomba").GetComponent<Goomba>();
        int shots = 0;
        // Ends when the goomba reference compares equal to null, or after ten shots at most.
        while (goomba != null && shots < 10)
        {
            // Re-aimed before every shot because the goomba's agent can move it between shots.
            Aim(goomba.transform.position);
            Input.SetButton("Fire1", true);
            Host.Step();
            Input.SetButton("Fire1", false);
            Host.Run(0.7f);
            shots++;
        }
        Say($"Goomba down after {shots} pistol shots; coins dropped: {GameObject.Find("Coin(Clone)") != null}");

        // Touching the star returns the player to scene 3, which the walk waits for for up to 15
        // seconds.
        Aim(GameObject.Find("Star").transform.position);
        Walk(3, 15f);
        Host.Step();
        Say($"Back in the castle (scene {SceneManager.GetActiveScene().buildIndex}): star total {GameData.stars}, HUD stars {Text("Stars")}, coins {GameData.coins}");

        byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/savedata.bin");
        // The range 1..8 takes indices 1 to 7, seven bytes; the float is read from offset 206.
        Say($"savedata.bin slot A: started {bytes[0]}, Bob-omb Battlefield stars {string.Join("", bytes[1..8])}, coins {BitConverter.ToSingle(bytes, 206)}");
        foreach (Exception e in Host.errors) Console.WriteLine("script error: " + e.Message);
        return Host.errors.Count == 0 ? 0 : 1;
    }

    /// <summary>
    /// Pads the time to six characters with two decimals, e.g. "[  3.50s]".
    /// </summary>
    static void Say(string line) => Console.WriteLine($"[{Time.time,6:F2}s] {line}");

    /// <summary>
    /// Yields null when either the object or its TextMeshProUGUI is missing.
    /// </summary>
    static string Text(string name) => GameObject.Find(name)?.GetComponent<TextMeshProUGUI>()?.text;

    /// <summary>Turns the player toward a point with the mouse, as a player aims.</summary>
    static void Aim(Vector3 target)
    {
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        Vector3 to = target - player.position;
        // Atan2(x, z) measures yaw from +z toward +x, as eulerAngles.y does; a target straight
        // along +x gives 90.
        float delta = (float)Math.Atan2(to.x, to.z) * Mathf.Rad2Deg - player.eulerAngles.y;
        while (delta > 180f) delta -= 360f;
        while (delta < -180f) delta += 360f;
        // Dividing by the look's XSensitivity sets the axis for the full turn. It is held for
        // exactly one Step and then zeroed.
        Input.SetAxis("Mouse X", delta / player.GetComponent<TestFPS>().m_MouseLook.XSensitivity);
        Host.Step();
        Input.SetAxis("Mouse X", 0f);
    }

    /// <summary>Walks forward until the given scene is loaded.</summary>
    static void Walk(int scene, float maxSeconds)
    {
        Input.SetAxis("Vertical", 1f);
        // t adds up Host.frameTime per step, so maxSeconds caps simulated time, not the number of
        // loop passes.
        for (float t = 0; t < maxSeconds && SceneManager.GetActiveScene().buildIndex != scene; t += Host.frameTime) Host.Step();
        Input.SetAxis("Vertical", 0f);
        Say($"Scene {SceneManager.GetActiveScene().buildIndex} loaded");
    }
}
