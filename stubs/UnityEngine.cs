// Stand-in for the Unity engine's API (UnityEngine): a plain replacement, not the engine, with only
// the members the game's scripts and the host call. Engine.cs beside it runs the frames. The world
// has no rotation in positions; the main camera looks along +z and maps one screen pixel to one
// unit, centred on the camera. Rays pass through triggers (queries that hit triggers are off).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public override string ToString() => $"{(int)(r * 255):x2}{(int)(g * 255):x2}{(int)(b * 255):x2}";
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Created(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active) return;
            List<GameObject> tree = transform.Tree().Select(t => t.gameObject).ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            active = value;
            Engine.ActiveChanged(tree, before);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public Renderer renderer => GetComponent<Renderer>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 angles;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // A parent's scale is ignored here; in Unity, the parent's scale and rotation also
            // apply to the child's offset.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Keeps localPosition, so the world position moves with the new parent; in Unity,
                // setting parent keeps the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Gives the direction back unchanged even when eulerAngles is set; Unity turns it by the
        /// inverse rotation.
        /// </summary>
        public Vector3 InverseTransformDirection(Vector3 direction) => direction;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.SelectMany(c => c.Tree()));
    }

    public class Texture2D : Object { }

    public class Material
    {
        public Texture2D mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class AudioSource : Component
    {
        float level = 1;
        public float volume { get => level; set => level = Math.Clamp(value, 0, 1); }
        /// <summary>
        /// Stays true until Stop; in Unity it turns false once the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    /// <summary>A box of size centred on its object; a trigger only raises trigger events.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) < (size.x + other.size.x) / 2 && Math.Abs(d.y) < (size.y + other.size.y) / 2
                && Math.Abs(d.z) < (size.z + other.size.z) / 2;
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// The first active camera, with no tag check; Unity returns the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Active<Camera>().FirstOrDefault();

        public Ray ScreenPointToRay(Vector3 point) =>
            new Ray(new Vector3(point.x - Screen.width / 2f, point.y - Screen.height / 2f, 0) + transform.position, Vector3.forward);
    }

    public static class Physics
    {
        /// <summary>The nearest solid box along a ray cast down the view axis.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            foreach (Collider c in Engine.Active<Collider>().Where(c => !c.isTrigger))
            {
                Vector3 p = c.transform.position;
                // A box containing the origin is hit at distance 0; Unity's Raycast does not
                // detect colliders the ray starts inside.
                float distance = Math.Max(0, p.z - c.size.z / 2 - ray.origin.z);
                bool inside = Math.Abs(ray.origin.x - p.x) <= c.size.x / 2 && Math.Abs(ray.origin.y - p.y) <= c.size.y / 2;
                if (inside && p.z + c.size.z / 2 >= ray.origin.z && distance <= maxDistance && (hit.transform == null || distance < hit.distance))
                    hit = new RaycastHit { transform = c.transform, distance = distance };
            }
            return hit.transform != null;
        }
    }

    public enum KeyCode { None = 0, Space = 32 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum RuntimePlatform { Android = 11 }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector3 position;
    }

    /// <summary>What the current frame reads; the host feeds it (Press, Release, Tap) before a frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<int> mouseUp = new HashSet<int>();
        static Touch[] touched = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touched.Length;
        public static Touch[] touches => touched;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonUp(int button) => mouseUp.Contains(button);

        public static void Press(KeyCode key) => down.Add(key);
        public static void Release(KeyCode key) => up.Add(key);
        /// <summary>A finger lifted at a point: its touch ends, and the device, simulating the mouse with
        /// touches as it does by default, reports a left mouse release there too.</summary>
        public static void Tap(Vector3 at)
        {
            touched = new[] { new Touch { phase = TouchPhase.Ended, position = at } };
            mouseUp.Add(0);
            mousePosition = at;
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); mouseUp.Clear(); touched = new Touch[0]; }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one 60th of a second, whatever the frame really took; in Unity it varies each
        /// frame.
        /// </summary>
        public static float deltaTime => 1 / 60f;
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        /// <summary>From min up to max, max left out; given min above max, from above max up to min.</summary>
        public static int Range(int min, int max) =>
            min < max ? generator.Next(min, max) : min > max ? generator.Next(max + 1, min + 1) : min;
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static void LoadLevel(string name) => Engine.LoadLevel(name);
        public static void OpenURL(string url) => Console.WriteLine("[Application] opens " + url);
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 800;
    }

    /// <summary>Kept in a file (env GAME_PREFS, else PlayerPrefs.txt here), read and written on each call.</summary>
    public static class PlayerPrefs
    {
        public class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static string Path => Environment.GetEnvironmentVariable("GAME_PREFS") ?? "PlayerPrefs.txt";
        static Store Load() => File.Exists(Path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(Path)) : new Store();
        static void Save(Action<Store> change) { Store s = Load(); change(s); File.WriteAllText(Path, JsonSerializer.Serialize(s)); }

        public static int GetInt(string key, int defaultValue = 0) => Load().Ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Load().Strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Save(s => s.Ints[key] = value);
        public static void SetString(string key, string value) => Save(s => s.Strings[key] = value);
        public static void DeleteAll() => Save(s => { s.Ints.Clear(); s.Strings.Clear(); });
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}
