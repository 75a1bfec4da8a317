// Stand-in for Unity 4: the host's loop. Levels registered by the host, the loaded level's objects, the frame with its callbacks,
// Application and Time. Scene is a stand-in-only API the host program calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<string> levelNames = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> callbacks = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static string pendingLevel;

        // Host calls.
        public static void Register(string level, Action builder) { if (!levelNames.Contains(level)) levelNames.Add(level); builders[level] = builder; }
        public static void Reset()
        {
            objects.Clear(); toDestroy.Clear(); levelNames.Clear(); builders.Clear(); pendingLevel = null;
            Application.loadedLevel = -1; Application.loadedLevelName = ""; Application.quit = false;
            Time.time = 0; Time.timeSinceLevelLoad = 0; Time.deltaTime = 0.02f;
            Input.Clear(); GUI.Reset(); Camera.main = null;
        }
        public static GameObject Prefab(string name) { GameObject go = new GameObject(name, false); go.prefab = true; return go; }
        public static void Load(string level) { Application.LoadLevel(level); LoadPending(); }

        public static void Frame()
        {
            GUI.Reset();
            foreach (MonoBehaviour b in Behaviours()) if (!b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate and the physics step run once per frame with Time.deltaTime, while Unity
            // runs them zero or more times per frame on a fixed timestep.
            foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "FixedUpdate");
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "Update");
            foreach (GameObject go in Active()) { Animation a = go.GetComponent<Animation>(); if (a != null) a.Advance(); }
            foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "LateUpdate");
            // Called once per frame, while Unity calls OnGUI once per GUI event, layout and
            // repaint included.
            foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "OnGUI");
            DestroyPending();
            LoadPending();
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.EndFrame();
        }

        internal static List<GameObject> Active() { return objects.FindAll(go => !go.destroyed && go.activeInHierarchy); }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Active())
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.enabled && !b.destroyed) list.Add(b);
                }
            return list;
        }

        internal static void Join(GameObject go)
        {
            if (go.prefab) return;
            go.joined = true;
            objects.Add(go);
            foreach (Transform c in go.transform.children) Join(c.gameObject);
            foreach (Component c in go.components.ToArray()) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour && c.gameObject.activeInHierarchy) { Call(c, "Awake"); Call(c, "Main"); }
        }

        internal static void Call(Component c, string name)
        {
            if (c.destroyed || c.gameObject.destroyed) return;
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        static MethodInfo Method(Type t, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!callbacks.TryGetValue(t, out byName)) callbacks[t] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (!byName.TryGetValue(name, out m))
            {
                for (Type s = t; m == null && s != null && s != typeof(MonoBehaviour); s = s.BaseType)
                    m = s.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                byName[name] = m;
            }
            return m;
        }

        static void DestroyPending()
        {
            // No OnDestroy is called on what is removed here, unlike Unity.
            foreach (Object o in toDestroy.ToArray())
            {
                if (o.destroyed) continue;
                GameObject go = o as GameObject;
                if (go != null) DestroyTree(go);
                else { o.destroyed = true; ((Component) o).gameObject.components.Remove((Component) o); }
            }
            toDestroy.Clear();
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform c in go.transform.children.ToArray()) DestroyTree(c.gameObject);
            if (go.transform.parent != null && !go.transform.parent.destroyed) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        static void LoadPending()
        {
            if (pendingLevel == null) return;
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray()) if (!go.transform.root.gameObject.keep) DestroyTree(go);
            Application.loadedLevel = levelNames.IndexOf(level);
            Application.loadedLevelName = level;
            Time.timeSinceLevelLoad = 0;
            // OnLevelWasLoaded is not sent after the builder runs, unlike Unity.
            builders[level]();
        }

        internal static bool Known(string level) { return builders.ContainsKey(level); }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android, FlashPlayer }

    public static class Application
    {
        public static int loadedLevel = -1;
        public static string loadedLevelName = "";
        /// <summary>
        /// Fixed to LinuxPlayer whatever the machine, while Unity reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate = -1;
        public static bool quit;
        public static void LoadLevel(string name)
        {
            if (!Scene.Known(name)) { Console.Error.WriteLine("Level '" + name + "' couldn't be loaded: it is not registered."); return; }
            Scene.pendingLevel = name;
        }
        public static void Quit() { quit = true; }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step that only the host changes, while Unity measures the real time of each
        /// frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time, timeSinceLevelLoad;
    }

    public static class SystemInfo
    {
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
