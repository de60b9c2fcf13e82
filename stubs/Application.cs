// Stand-in for the Unity engine's player loop and services (Application with its level loading and one
// frame at a time, Time, Screen, Input, PlayerPrefs, Resources, Debug). The host sets the screen and
// the input before each frame, loads its scenes and calls Frame; Unity itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
    public enum ScreenOrientation { Landscape }
    public enum KeyCode { Space, Escape }
    public enum TouchPhase { Began, Moved, Ended }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string[] levels = new string[0];
        public static Action<string> loader;
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; }
        static string pending;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void LoadLevel(string name) { pending = name; }
        public static void LoadLevel(int index) { pending = levels[index]; }

        public static void Frame(float seconds)
        {
            if (pending != null)
            {
                foreach (GameObject go in GameObject.all.ToList()) go.DestroyNow();
                MonoBehaviour.StopAll();
                Object.destroyQueue.Clear();
                loadedLevelName = pending;
                loadedLevel = Array.IndexOf(levels, pending);
                pending = null;
                loader(loadedLevelName);
            }
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Awake runs here in the first Frame after a component is added, for objects active at
            // that point; Unity calls Awake during AddComponent on an active object.
            foreach (Behaviour b in Live().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            RaycastHit hit;
            if (Input.GetMouseButtonDown(0) && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                hit.collider.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            foreach (Behaviour b in Live().Where(b => !b.started)) if (b && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            foreach (Behaviour b in Live().Where(b => b.started)) if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            MonoBehaviour.ResumeCoroutines();
            Object.DestroyDue();
            GUI.drawn.Clear();
            foreach (Behaviour b in Live().Where(b => b.started)) if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnGUI");
        }

        public static void Quit()
        {
            // Quit here only sends OnApplicationQuit; Unity's Quit also ends the player and writes
            // PlayerPrefs on quit, while here they reach the file only through Save.
            foreach (Behaviour b in Live()) Call(b, "OnApplicationQuit");
        }

        static List<Behaviour> Live()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
        }

        static void Call(Behaviour b, string message)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.ContainsKey(key))
            {
                MethodInfo found = null;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = found;
            }
            return methods[key];
        }

        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        public static int frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is 800 by 480 unless the host sets it; Unity reports the real display size.
        /// </summary>
        public static int width = 800, height = 480;
        public static ScreenOrientation orientation { get; set; }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseHeld, mouseUp;
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        public static List<Touch> touches = new List<Touch>();

        /// <summary>
        /// Only button 0 is ever reported here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    // The values are kept by Save in a file, one key=value a line, in the directory the program runs from,
    // and read back from it the first time PlayerPrefs is used.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        /// <summary>
        /// Only ints are kept here; Unity's PlayerPrefs also holds floats and strings.
        /// </summary>
        public static SortedDictionary<string, int> saved = new SortedDictionary<string, int>();

        static PlayerPrefs()
        {
            if (File.Exists(path))
                foreach (string[] pair in File.ReadAllLines(path).Select(line => line.Split('='))) saved[pair[0]] = int.Parse(pair[1]);
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return saved.ContainsKey(key) ? saved[key] : defaultValue; }
        public static void SetInt(string key, int value) { saved[key] = value; }
        public static void Save() { File.WriteAllLines(path, saved.Select(pair => pair.Key + "=" + pair.Value)); }
        public static void DeleteAll() { saved.Clear(); }
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // The host places its assets here; a GameObject placed is an asset, outside every scene.
        public static void Add(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null) Unlist(go.transform);
            assets[path] = asset;
        }

        static void Unlist(Transform t)
        {
            GameObject.all.Remove(t.gameObject);
            foreach (Transform child in t.children) Unlist(child);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found;
            return assets.TryGetValue(path, out found) && systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }
    }

    public static class Debug
    {
        public static TextWriter log = Console.Error;

        public static void Log(object message) { log.WriteLine(message); }
        /// <summary>
        /// Draws nothing; Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
