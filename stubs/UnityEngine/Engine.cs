// Stands in for Unity's engine: its loop (scene loads, frames, messages, input), driven by the example and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        public static Action<string> SceneBuilder;
        public static string SceneName;
        public static bool QuitRequested;

        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static List<MonoBehaviour> deferred;
        internal static string pendingLevel;
        static readonly List<GameObject> clicks = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Every live scene object, children included.
        public static IEnumerable<GameObject> Objects { get { return live.ToArray(); } }

        // Destroys what DontDestroyOnLoad did not keep, builds the scene, then runs the deferred Awakes in creation order.
        public static void LoadScene(string name)
        {
            foreach (GameObject go in live.ToArray()) if (go != null && go.transform.parent == null && !go.keep) Object.Destroy(go);
            SceneName = name;
            deferred = new List<MonoBehaviour>();
            try { SceneBuilder?.Invoke(name); }
            finally
            {
                List<MonoBehaviour> list = deferred;
                deferred = null;
                foreach (MonoBehaviour b in list) b.TryAwake();
            }
        }

        // One frame: Start, Update, OnGUI, clicks, a pending LoadLevel; then time moves on and the input is cleared.
        public static void Frame()
        {
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all) if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in all) if (Runs(b) && b.started) Send(b, "Update");
            var events = new List<Event>();
            foreach (KeyCode key in Input.keysDown) events.Add(new Event { isKey = true, keyCode = key });
            if (events.Count == 0) events.Add(new Event());
            foreach (Event e in events)
            {
                Event.current = e;
                foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Send(b, "OnGUI");
            }
            Event.current = null;
            GameObject[] clicked = clicks.ToArray();
            clicks.Clear();
            foreach (GameObject go in clicked)
                if (go != null && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b && Runs(b)) Send(b, "OnMouseDown");
            if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
            Time.time += Time.deltaTime;
            Input.keysDown.Clear();
        }

        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        public static void Click(GameObject go) { clicks.Add(go); }

        // OnApplicationQuit of every behaviour; PlayerPrefs are saved, as Unity does on quitting.
        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // Takes an object built out of the scene (with its children) as an asset: a prefab.
        public static GameObject AsAsset(GameObject go)
        {
            go.asset = true;
            live.Remove(go);
            foreach (Transform child in go.transform.children) AsAsset(child.gameObject);
            return go;
        }

        // For tests: no objects, time 0, no input, no pending load.
        public static void Reset()
        {
            foreach (GameObject go in live.ToArray()) if (go != null && go.transform.parent == null) Object.Destroy(go);
            live.Clear();
            deferred = null;
            pendingLevel = null;
            SceneName = null;
            QuitRequested = false;
            Time.time = 0;
            Input.keysDown.Clear();
            clicks.Clear();
            PlayerPrefs.Reload();
        }

        // Calls a parameterless instance method of that name (any visibility, inherited too); an exception is printed.
        internal static void Send(MonoBehaviour b, string message)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(b.GetType(), message)] = m;
            }
            try { m?.Invoke(b, null); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        static bool Runs(MonoBehaviour b) { return b != null && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            var all = new List<MonoBehaviour>();
            foreach (GameObject go in live) foreach (Component c in go.components) if (c is MonoBehaviour b) all.Add(b);
            return all;
        }
    }
}
