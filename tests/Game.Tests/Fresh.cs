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

    static readonly Type[] stateful = { typeof(SaveData), typeof(GameData), typeof(Warp), typeof(AudioManager) };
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

    public static void Click(string button)
    {
        Input.SetButton(button, true);
        Host.Step();
        Input.SetButton(button, false);
        Host.Step();
    }
}

/// <summary>Places a job's objects into the loaded scene, as the stages place them.</summary>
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
}
