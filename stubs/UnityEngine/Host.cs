// Stand-in for the Unity engine's player loop, as the host program drives it: scene builders,
// frame stepping, message dispatch, coroutines, Instantiate and Destroy. Plain own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static int pendingScene = -1;
        internal static int activeScene = -1;

        /// <summary>Seconds of one frame (and one physics step).</summary>
        public static float frameTime = 0.02f;
        /// <summary>Exceptions thrown by scripts, kept while the frames go on, as the engine goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static void RegisterScene(int buildIndex, Action builder) => builders[buildIndex] = builder;

        /// <summary>Clears the scene, time, input, physics and screen state (not the game's statics).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear();
            pendingAwake.Clear();
            toDestroy.Clear();
            errors.Clear();
            building = 0;
            pendingScene = -1;
            activeScene = -1;
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            AudioListener.pause = false;
            Screen.Reset();
        }

        /// <summary>Loads a scene now, through its registered builder.</summary>
        public static void LoadScene(int buildIndex)
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear();
            toDestroy.Clear();
            Physics.Reset();
            activeScene = buildIndex;
            // A scene with no builder stays empty.
            if (builders.TryGetValue(buildIndex, out Action builder)) Build(builder);
        }

        /// <summary>Creates objects as a scene file would: fields are wired before any Awake runs.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { EndBuild(); }
        }

        static void EndBuild()
        {
            if (--building > 0) return;
            while (pendingAwake.Count > 0)
            {
                Component[] list = pendingAwake.ToArray();
                pendingAwake.Clear();
                foreach (Component c in list) TryAwake(c);
            }
        }

        /// <summary>Takes an object (and its children) out of the scene as a template for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isTemplate = true;
            return go;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step()
        {
            Input.BeginFrame();
            Time.BeginFrame(frameTime);
            RunStarts();
            if (Time.timeScale > 0)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                // FixedUpdate and Physics.Step run exactly once per frame whenever timeScale is
                // above zero, unlike Unity, which runs as many fixed steps as the elapsed scaled
                // time calls for, which can be none or several in one frame.
                foreach (MonoBehaviour mb in Behaviours()) Call(mb, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.deltaTime = frameTime * Time.timeScale;
            }
            RunStarts();
            foreach (MonoBehaviour mb in Behaviours()) Call(mb, "Update");
            foreach (Component c in AllComponents()) if (c is UnityEngine.AI.NavMeshAgent agent) agent.Tick(Time.deltaTime);
            // Coroutines go on while their behaviour is disabled; an inactive object stops them.
            foreach (MonoBehaviour mb in Behaviours(true))
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (!co.done && co.waitUntil <= Time.time) Run(() => co.Advance());
            foreach (MonoBehaviour mb in Behaviours(true)) mb.coroutines.RemoveAll(co => co.done);
            foreach (MonoBehaviour mb in Behaviours()) Call(mb, "LateUpdate");
            FlushDestroys();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
            Input.EndFrame();
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.started || !mb.awoken) continue;
                    mb.started = true;
                    any = true;
                    Call(mb, "Start");
                }
            }
        }

        internal static void RequestScene(int buildIndex) => pendingScene = buildIndex;

        internal static void Register(GameObject go) => objects.Add(go);

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.inScene) yield return go;
        }

        internal static IEnumerable<Component> AllComponents()
        {
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (!c.destroyed) yield return c;
        }

        /// <summary>Enabled (or all) behaviours on active scene objects, as a snapshot.</summary>
        static List<MonoBehaviour> Behaviours(bool disabledToo = false)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in AllComponents())
                if (c is MonoBehaviour mb && (mb.enabled || disabledToo)) list.Add(mb);
            return list;
        }

        internal static void ComponentAdded(Component c)
        {
            if (building > 0) pendingAwake.Add(c);
            else TryAwake(c);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building > 0) { pendingAwake.AddRange(go.GetComponentsInChildren<Component>()); return; }
            foreach (Component c in go.GetComponentsInChildren<Component>()) TryAwake(c);
        }

        static void TryAwake(Component c)
        {
            if (c.awoken || c.destroyed || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            c.EngineAwake();
            // Only Awake is sent here, and OnEnable never follows it, unlike Unity, which calls
            // OnEnable right after Awake on an enabled behaviour.
            if (c is MonoBehaviour mb) Call(mb, "Awake");
        }

        internal static void ScheduleDestroy(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }

        static void FlushDestroys()
        {
            while (toDestroy.Count > 0)
            {
                Object[] list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in list)
                {
                    // Destroyed objects and components get no OnDisable or OnDestroy message,
                    // unlike Unity, which sends them. Destroying a Transform is silently skipped
                    // here, where Unity refuses it with an error.
                    if (o is GameObject go) { go.transform.parent?.children.Remove(go.transform); Kill(go); }
                    else if (o is Component c && !(c is Transform)) { c.destroyed = true; c.gameObject.components.Remove(c); }
                }
            }
            objects.RemoveAll(g => g.destroyed);
        }

        static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
        }

        /// <summary>Copies a tree with its components and points references inside it at the copies.</summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> copies = new List<Component>();
            building++;
            GameObject root;
            try
            {
                root = CopyTree(source, null, map, copies);
                root.name = source.name + "(Clone)";
                root.transform.position = position;
                root.transform.rotation = rotation;
                foreach (Component c in copies) Remap(c, map);
                pendingAwake.AddRange(copies);
            }
            finally { EndBuild(); }
            return root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, activeSelf_ = src.activeSelf_ };
            map[src] = go;
            Transform t = go.transform, st = src.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (parent != null) t.SetParent(parent, false);
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)c.CloneMembers();
                copy.gameObject = go;
                copy.awoken = false;
                copy.EngineCloned();
                go.components.Add(copy);
                map[c] = copy;
                copies.Add(copy);
            }
            foreach (Transform child in st.children) CopyTree(child.gameObject, t, map, copies);
            return go;
        }

        static void Remap(object target, Dictionary<Object, Object> map, int depth = 0)
        {
            // Each instance field, private and non-serialized ones included, gets its references
            // into the copied tree rewritten. Unity's Instantiate carries over and remaps only
            // serialized fields.
            for (Type type = target.GetType(); type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)) continue;
                    object value = f.GetValue(target);
                    object mapped = MapValue(value, map, depth);
                    if (!ReferenceEquals(mapped, value)) f.SetValue(target, mapped);
                }
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 4) return value;
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : value;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(MapValue(item, map, depth + 1));
                return copy;
            }
            Type t = value.GetType();
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate))
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                Remap(copy, map, depth + 1);
                return copy;
            }
            return value;
        }

        /// <summary>Calls a message on every behaviour of the object.</summary>
        internal static void SendMessage(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Call(mb, name, arg);
        }

        /// <summary>Invokes a message method (private ones too); an IEnumerator result runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null || mb.destroyed) return;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            Run(() =>
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            });
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
            methods[(type, name)] = m;
            return m;
        }

        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                errors.Add(e);
            }
        }
    }
}
