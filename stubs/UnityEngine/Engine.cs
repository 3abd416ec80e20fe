// Stand-in for the Unity engine (not Unity): the frame that Unity runs, and the object model, time, input,
// player prefs and level loading that the scripts, the example and the tests call; nothing more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        public static List<string> log = new List<string>();
        public static Action<int> loadLevel;
        static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();

        public static void Log(string line) { log.Add(line); }

        public static void Reset()
        {
            Time.time = 0;
            PlayerPrefs.values.Clear();
            log.Clear();
        }

        // One frame, in Unity's order; tap is a touch at a screen pixel counted from the top left.
        public static void Frame(float deltaTime, Vector2? tap = null, KeyCode key = KeyCode.None)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.tap = tap;
            Input.key = key;
            // Only Start, Update and OnGUI are sent here; there is no Awake or OnEnable, which
            // Unity calls when a component is added or enabled.
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours())
                if (b) Send(b, "Update");
            foreach (var r in routines.ToList())
                if (Time.time > r.due && routines.Remove(r) && r.owner) Run(r.owner, r.routine);
            foreach (var d in destroys.Where(d => Time.time >= d.due).ToList())
                if (destroys.Remove(d) && d.obj is GameObject g && scene.Remove(g))
                {
                    Destroyed(g);
                    Log("removed " + g.name);
                }
            foreach (var a in scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<NavMeshAgent>()).ToList())
                if (a.enabled) a.Step();
            GUI.shown.Clear();
            foreach (var b in Behaviours())
                if (b) Send(b, "OnGUI");
            Input.tap = null;
            Input.key = KeyCode.None;
            if (Application.pending >= 0) Load(Application.pending);
        }

        // Loads a level anew: the old scene goes, and loadLevel builds the new one.
        public static void Load(int level)
        {
            Application.pending = -1;
            Application.loadedLevel = level;
            scene.ForEach(Destroyed);
            scene.Clear();
            routines.Clear();
            destroys.Clear();
            Log("loaded level " + level);
            loadLevel?.Invoke(level);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Destroyed(GameObject g)
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        // Unity's messages are private methods, called by name.
        static void Send(MonoBehaviour b, string message)
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var prefab = (GameObject)original;
            var clone = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // Components are copied field by field, so references to the prefab or its components
            // still point at the prefab, where Unity would remap them to the clone; the clone is
            // also always active, whereas Unity copies the original's active state.
            foreach (var c in prefab.components.Skip(1))
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            Engine.Log("spawned " + clone.name);
            return clone;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj) Engine.destroys.Add((obj, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name); }

        public void SetActive(bool value)
        {
            if (value != activeSelf) Engine.Log(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Animation animation { get { return gameObject.animation; } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward { get { return rotation * Vector3.forward; } }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (value != on) Engine.Log(gameObject.name + " " + GetType().Name + (value ? " on" : " off"));
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
        public static void print(object message) { Engine.Log("print: " + message); }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static Vector2? tap;
        internal static KeyCode key;

        public static int touchCount { get { return tap.HasValue ? 1 : 0; } }
        // Unity's touches count from the bottom left.
        public static Touch GetTouch(int index) { return new Touch { position = new Vector2(tap.Value.x, Screen.height - tap.Value.y) }; }
        public static bool GetKeyDown(KeyCode code) { return key == code; }
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    public static class Application
    {
        internal static int pending = -1;
        public static int loadedLevel = -1;

        // As in Unity, the level loads at the end of the frame.
        public static void LoadLevel(int index) { pending = index; }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key) { return values.GetValueOrDefault(key) as string ?? ""; }
        public static int GetInt(string key) { return values.GetValueOrDefault(key) as int? ?? 0; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void SetInt(string key, int value) { values[key] = value; }
        /// <summary>
        /// Nothing is written: values live only in memory until Engine.Reset clears them, whereas
        /// Unity writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public struct Color
    {
        public static Color red;
    }

    // Debug lines are drawn in the editor only.
    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
