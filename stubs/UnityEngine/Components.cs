// Stand-in for the Unity engine's Animator, audio, camera, renderers, materials and particle systems.
// Nothing is drawn or heard: each keeps the state the scripts set, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps parameters; the current state is what the host last set with Play (the controller's part).</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>Every trigger set, in order.</summary>
        public List<string> triggers = new List<string>();
        string state = "";

        public void SetTrigger(string name) { parameters[name] = true; triggers.Add(name); }
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        internal override void EngineCloned()
        {
            parameters = new Dictionary<string, object>(parameters);
            triggers = new List<string>();
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        internal bool paused { get; private set; }
        /// <summary>How many times Play or PlayOneShot was called.</summary>
        public int plays;

        public void Play() { isPlaying = true; paused = false; plays++; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        public void PlayOneShot(AudioClip oneShot) => plays++;

        internal override void EngineAwake() { if (playOnAwake) Play(); }
        internal override void EngineCloned() { isPlaying = false; paused = false; plays = 0; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        /// <summary>A ray from the camera through a screen point, from the screen size and the vertical field of view.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float x = (pos.x / Screen.width * 2f - 1f) * h * aspect;
            float y = (pos.y / Screen.height * 2f - 1f) * h;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => offsets["_MainTex"] = value; }
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>The renderer's material slots; the host sizes them as the mesh has them.</summary>
        public Material[] materials = { new Material() };
        public Material material => materials[0];
        public Material sharedMaterial => materials[0];
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    /// <summary>Plays for its duration; plays on awake as the engine's default does.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool playOnAwake = true;
        float endTime = float.NegativeInfinity;
        public bool isPlaying => Time.time < endTime;
        public void Play() => endTime = Time.time + duration;
        internal override void EngineAwake() { if (playOnAwake) Play(); }
    }
}
