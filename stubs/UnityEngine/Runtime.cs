// Stand-in for the Unity engine's Time, Input, Debug, Application, Screen, Cursor, RenderSettings
// and SceneManager. Values the engine would read from the device are set by the host program.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float time;
        public static float timeScale = 1f;

        internal static void BeginFrame(float frame)
        {
            // fixedDeltaTime is overwritten with the unscaled frame length each frame, so a value
            // set by a script does not last, unlike Unity, where it holds the fixed step until it
            // is changed.
            fixedDeltaTime = frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0;
            deltaTime = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode { E, G, P, Q, V, Space, Tab, LeftShift, LeftControl }

    /// <summary>The host holds keys, buttons and axes down; "Down" is true only in the frame of the press.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> previous = new HashSet<string>();
        static HashSet<string> frame = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static void SetKey(KeyCode key, bool down) => Set("key:" + key, down);
        public static void SetButton(string button, bool down) => Set("button:" + button, down);
        public static void SetMouseButton(int button, bool down) => Set("mouse:" + button, down);
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        static void Set(string name, bool down) { if (down) held.Add(name); else held.Remove(name); }

        internal static void BeginFrame() => frame = new HashSet<string>(held);
        internal static void EndFrame() => previous = frame;

        internal static void Reset()
        {
            held.Clear();
            previous.Clear();
            frame.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        static bool Down(string n) => frame.Contains(n) && !previous.Contains(n);
        static bool Up(string n) => !frame.Contains(n) && previous.Contains(n);

        public static bool GetKey(KeyCode key) => frame.Contains("key:" + key);
        public static bool GetKeyDown(KeyCode key) => Down("key:" + key);
        public static bool GetButtonDown(string button) => Down("button:" + button);
        public static bool GetButtonUp(string button) => Up("button:" + button);
        public static bool GetMouseButtonDown(int button) => Down("mouse:" + button);
        internal static float GetAxis(string axis) => axes.TryGetValue(axis, out float v) ? v : 0f;
    }

    public static class Debug
    {
        /// <summary>Nothing reads the console here, so the message is dropped.</summary>
        public static void Log(object message) { }
    }

    public static class Application
    {
        /// <summary>Set by the host (a temporary folder in tests).</summary>
        public static string persistentDataPath = System.IO.Path.GetTempPath();
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;
        /// <summary>
        /// This is a fixed list, not the display's own modes as in Unity.
        /// </summary>
        public static readonly Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 },
        };

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }

        internal static void Reset() => SetResolution(1920, 1080, true);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
    }

    public static class RenderSettings
    {
        public static float fogDensity = 0.01f;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Ends this frame's scene; the host's builder for the index makes the next one.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
    }
}
