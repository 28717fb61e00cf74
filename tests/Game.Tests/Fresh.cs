using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a new game: engine state cleared, statics re-initialised, an empty save folder.</summary>
public static class Fresh
{
    public static void Game()
    {
        Host.Reset();
        Statics();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        UnityEngine.Random.InitState(1);
    }

    static readonly Type[] stateful = { typeof(SaveData), typeof(GameData), typeof(Warp), typeof(AudioManager), typeof(InvisibleWarp), typeof(WaterFogCheck), typeof(PyramidTop) };
    static Dictionary<FieldInfo, object> initial;

    /// <summary>Puts the game's statics back to their values at start, as a new run of the game would have them.</summary>
    public static void Statics()
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Type t in stateful)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
        }
        foreach (KeyValuePair<FieldInfo, object> entry in initial) entry.Key.SetValue(null, Copy(entry.Value));
    }

    static object Copy(object value) => value is Array a ? a.Clone() : value;
}

/// <summary>Looks up what the example's scene builders made, and drives the frame loop.</summary>
public static class Scene
{
    public static void Load(int buildIndex)
    {
        Scenes.Register();
        Host.LoadScene(buildIndex);
        Host.Step();
    }

    /// <summary>A stage with no warps or enemies of its own: the player, managers and a floor at 0.</summary>
    public static void Plain()
    {
        Host.RegisterScene(10, () => Scenes.Playable(0f));
        Load(10);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static TestFPS Player => GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();

    public static int Active => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

    /// <summary>Holds a key for one frame.</summary>
    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Host.Step();
        Input.SetKey(key, false);
        Host.Step();
    }

    /// <summary>Turns the dialogue's pages with Space until it closes.</summary>
    public static void CloseDialogue()
    {
        TextManager tm = Get<TextManager>("TextManager");
        for (int i = 0; i < 30 && tm.textActive; i++) Press(KeyCode.Space);
        Host.Step();
    }

    public static void Click(string button)
    {
        Input.SetButton(button, true);
        Host.Step();
        Input.SetButton(button, false);
        Host.Step();
    }
}

/// <summary>Places a test's objects into the loaded scene, as the stages place them.</summary>
public static class Place
{
    public static T Trigger<T>(string name, Vector3 position, Vector3 size, System.Action<T> wire = null) where T : MonoBehaviour, new()
    {
        T result = null;
        Host.Build(() =>
        {
            GameObject go = Scenes.Obj(name, null, position);
            Scenes.With<BoxCollider>(go, c => { c.isTrigger = true; c.size = size; });
            result = Scenes.With(go, wire);
        });
        return result;
    }

    /// <summary>A template whose copies can be counted by its tag.</summary>
    public static GameObject Tagged(string name)
    {
        GameObject go = Host.Prefab(Scenes.Obj(name));
        go.tag = name;
        return go;
    }

    public static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>A detection radius: a sphere trigger with the radius script.</summary>
    public static GameObject Radius(string name, Vector3 at, float radius, Transform parent = null)
    {
        GameObject go = Scenes.Obj(name, parent, at);
        Scenes.With<SphereCollider>(go, c => { c.isTrigger = true; c.radius = radius; });
        return go;
    }

    /// <summary>An enemy body tagged Enemy: a solid box to shoot, a larger trigger box to touch, an Animator.</summary>
    public static GameObject Body(string name, Vector3 at, Transform parent = null, bool agent = false)
    {
        GameObject go = Scenes.Obj(name, parent, at);
        go.tag = "Enemy";
        Scenes.With<BoxCollider>(go);
        Scenes.With<BoxCollider>(go, c => { c.isTrigger = true; c.size = new Vector3(1.6f, 1.6f, 1.6f); });
        Scenes.With<Animator>(go);
        Scenes.With<AudioSource>(go);
        if (agent) Scenes.With<UnityEngine.AI.NavMeshAgent>(go);
        return go;
    }

    public static AudioSource Sound(string name) => System.Array.Find(AudioManager.Instance.sounds, s => s.name == name).source;

    /// <summary>How many HitByRay messages each weapon takes to remove a fresh enemy (0: none within 20).</summary>
    public static void HitsToKill(System.Func<GameObject> spawn, params (Weapon weapon, int hits)[] table)
    {
        foreach ((Weapon weapon, int hits) in table)
        {
            GameObject enemy = null;
            Host.Build(() => enemy = spawn());
            Host.Step();
            GameData.inventory[GameData.currentWeaponIndex] = weapon;
            int n = 0;
            while (enemy != null && n < 20)
            {
                enemy.SendMessage("HitByRay");
                Host.Step();
                n++;
            }
            Assert.True((enemy == null ? n : 0) == hits, weapon + " took " + (enemy == null ? n : 0) + " hits, not " + hits);
            if (enemy != null) UnityEngine.Object.Destroy(enemy.transform.root.gameObject);
            Host.Step();
        }
    }
}
