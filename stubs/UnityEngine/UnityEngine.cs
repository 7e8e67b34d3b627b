// A plain stand-in for Unity's engine, not Unity itself: only what the game's scripts call, and what
// the host (example/) needs to lay out scenes, hand on input and messages, and run frames.
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
    }

    public class GameObject
    {
        internal static List<GameObject> all = new();
        internal readonly List<Component> components = new();
        public string name, tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;

        public GameObject(string name) { this.name = name; transform = new Transform { gameObject = this }; all.Add(this); }
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here: no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Unity's Find: the first active object of that name.
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A component without the method is skipped silently here, whereas Unity by default logs
        /// an error when no component receives the message.
        /// </summary>
        public void SendMessage(string methodName, params object[] args) { foreach (var c in components.ToList()) c.Call(methodName, args); }
    }

    public class Transform
    {
        public GameObject gameObject;
        public Transform parent;
        public Vector3 position, localScale = Vector3.one;
        public void SetParent(Transform parent) => this.parent = parent;
    }

    public class Component
    {
        public GameObject gameObject;
        public bool enabled = true;
        internal bool started;
        public Transform transform => gameObject.transform;
        internal bool running => enabled && gameObject.activeInHierarchy;
        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class MonoBehaviour : Component { }

    public class Camera : Component
    {
        const float size = 5, aspect = 800f / 600f;

        // The active camera tagged MainCamera; orthographic, size 5, on an 800x600 screen.
        public static Camera main => GameObject.all.FirstOrDefault(g => g.activeInHierarchy && g.CompareTag("MainCamera"))?.GetComponent<Camera>();

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            var at = transform.position;
            return new Vector3(at.x + (p.x - 0.5f) * 2 * size * aspect, at.y + (p.y - 0.5f) * 2 * size, at.z + p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / 800, p.y / 600, p.z));
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }

        // One frame: Start once, then Update, on each enabled script of each active object; then the
        // keys of the frame are forgotten and a scene load asked for is applied (returns whether one was).
        public static bool Frame(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            // Only Start and Update are called here; Unity would also run Awake, OnEnable,
            // FixedUpdate and LateUpdate.
            var scripts = GameObject.all.SelectMany(g => g.components).ToList();
            foreach (var s in scripts.Where(s => s.running && !s.started)) { s.started = true; s.Call("Start"); }
            foreach (var s in scripts.Where(s => s.running)) s.Call("Update");
            Input.keys.Clear();
            return SceneManagement.SceneManager.Apply();
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> keys = new();
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Application
    {
        public static string persistentDataPath;
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    // Kept as key=value lines in a file under Application.persistentDataPath; Save writes what was set.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> unsaved = new();
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, float> Saved() => !File.Exists(file) ? new()
            : File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture));

        public static float GetFloat(string key, float defaultValue) =>
            unsaved.TryGetValue(key, out var v) || Saved().TryGetValue(key, out v) ? v : defaultValue;
        /// <summary>
        /// Set values stay in memory until Save; Unity also writes PlayerPrefs on quit, and this
        /// stub does not.
        /// </summary>
        public static void SetFloat(string key, float value) => unsaved[key] = value;
        public static void Save()
        {
            var saved = Saved();
            foreach (var p in unsaved) saved[p.Key] = p.Value;
            unsaved.Clear();
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, saved.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // The build list: each scene's name and the code that lays out its objects.
        public static List<(string name, Action layout)> scenes = new();
        static int active = -1, requested = -1;

        /// <summary>
        /// An unknown name gives -1, which Apply treats as no request, so nothing loads; Unity logs
        /// an error instead.
        /// </summary>
        public static void LoadScene(string name) => requested = scenes.FindIndex(s => s.name == name);
        public static void LoadScene(int index) => requested = index;
        public static Scene GetActiveScene() => new Scene { buildIndex = active, name = active < 0 ? null : scenes[active].name };

        internal static bool Apply()
        {
            if (requested < 0) return false;
            GameObject.all.Clear();
            active = requested;
            requested = -1;
            scenes[active].layout();
            return true;
        }
    }
}
