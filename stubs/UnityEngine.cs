// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.EventSystems, UnityEngine.Analytics): the members the game's scripts call, and
// Engine, which does the player's work for a host: scenes, frames, messages, coroutines and
// timers. Nothing is drawn or heard; each scene load, sound, opened URL, analytics event and
// saved preference is printed as a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal virtual bool Alive => !destroyed;

        // As in Unity, a destroyed object counts as null and an object converts to bool.
        public static implicit operator bool(Object o) => !(o is null) && o.Alive;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object o)
        {
            if (o is GameObject g) g.Kill();
            else if (o) o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) =>
            type.IsInstanceOfType(transform) ? transform : components.FirstOrDefault(c => c && type.IsInstanceOfType(c));

        public IEnumerable<Component> Components => components.Where(c => c);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Like Unity's, sees only objects that are active in the hierarchy.
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal void Kill()
        {
            destroyed = true;
            foreach (var child in transform.children) child.gameObject.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Alive => !destroyed && gameObject.Alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void Invoke(string methodName, float time) => Engine.After(this, time, () => Engine.Send(this, methodName));
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // No rotation or scale: a position is the sum of the local positions up the hierarchy.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public IEnumerable<Transform> Children => children.Where(c => c);

        // A direct child by name, active or not.
        public Transform Find(string n) => Children.FirstOrDefault(c => c.name == n);
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.#}, {y:0.#})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Collider2D : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Engine.Log("music: " + clip);
        public void Stop() => Engine.Log("music stopped");
        public void PlayOneShot(AudioClip sound) => Engine.Log("sound: " + sound);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MultilineAttribute : Attribute { }
    public class SerializeField : Attribute { }

    public static class Resources
    {
        public static Object Load(string path) => Load<TextAsset>(path);

        // A text file under Resources/ loads as a TextAsset, and a missing one as null. Art and
        // sound are not shipped: any other asset is a blank placeholder named after its path.
        public static T Load<T>(string path) where T : Object, new()
        {
            if (typeof(T) != typeof(TextAsset)) return new T { name = path };
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            Engine.Log($"saved: {key} = {value}");
        }
    }

    public enum SystemLanguage { Japanese, English, ChineseSimplified, ChineseTraditional, Korean, Unknown }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // The device language is the machine's locale (LANG).
        public static SystemLanguage systemLanguage
        {
            get
            {
                var l = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('.')[0].Replace('_', '-');
                return l.StartsWith("ja") ? SystemLanguage.Japanese
                    : l.StartsWith("en") ? SystemLanguage.English
                    : l.StartsWith("zh-CN") || l.StartsWith("zh-Hans") ? SystemLanguage.ChineseSimplified
                    : l.StartsWith("zh-TW") || l.StartsWith("zh-Hant") ? SystemLanguage.ChineseTraditional
                    : l.StartsWith("ko") ? SystemLanguage.Korean
                    : SystemLanguage.Unknown;
            }
        }

        // The setting GAME_NETWORK=offline takes the device off the network.
        public static NetworkReachability internetReachability =>
            Environment.GetEnvironmentVariable("GAME_NETWORK") == "offline"
                ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => Engine.Log("open URL: " + url);
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();

        // No renderer: screen and world points are the same.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>
    /// The player's part for a host: it registers each scene's builder in Scenes, loads the first
    /// scene and calls Step for each fixed step of 1/50 s (FixedUpdate, timers, Update, then a
    /// pending scene load) and Flush after anything it calls itself.
    /// </summary>
    public static class Engine
    {
        public const int StepsPerSecond = 50;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, int due, Action run)> timers = new List<(MonoBehaviour, int, Action)>();
        internal static string sceneName, pendingScene;
        static int step;

        public static void Log(string line) => Console.WriteLine(line);

        public static List<GameObject> Objects => objects.Where(g => g).ToList();

        // The scripts that get messages: enabled, on objects active in the hierarchy.
        public static List<MonoBehaviour> Behaviours =>
            Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        // Calls a message by name, private ones too, if the component has it. As in Unity, an
        // exception is printed and the game goes on.
        public static void Send(Component target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            Try(() => method?.Invoke(target, args));
        }

        static void Try(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException t ? t.InnerException : e;
                Log($"exception: {inner.GetType().Name}: {inner.Message}");
            }
        }

        internal static void After(MonoBehaviour owner, float seconds, Action run) =>
            timers.Add((owner, step + Math.Max(1, (int)Math.Ceiling(seconds * StepsPerSecond - 0.001)), run));

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            Try(() => more = routine.MoveNext());
            if (more) After(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0f, () => Resume(owner, routine));
        }

        // Awake, then Start, for scripts that are newly active.
        static void Wake()
        {
            foreach (var b in Behaviours.Where(b => !b.awoken)) { b.awoken = true; if (b) Send(b, "Awake"); }
            foreach (var b in Behaviours.Where(b => !b.started)) { b.started = true; if (b) Send(b, "Start"); }
        }

        public static void Step()
        {
            Wake();
            foreach (var b in Behaviours) if (b) Send(b, "FixedUpdate");
            step++;
            foreach (var t in timers.Where(t => t.due <= step).ToList())
            {
                timers.Remove(t);
                if (t.owner) t.run();
            }
            foreach (var b in Behaviours) if (b) Send(b, "Update");
            Flush();
        }

        // Carries out a pending scene load: all but the objects kept by DontDestroyOnLoad go, and
        // the new scene is built and woken.
        public static void Flush()
        {
            if (pendingScene == null) return;
            sceneName = pendingScene;
            pendingScene = null;
            foreach (var g in Objects.Where(g => !g.kept)) Object.Destroy(g);
            objects.RemoveAll(g => !g);
            timers.RemoveAll(t => !t.owner);
            Log("scene: " + sceneName);
            Scenes[sceneName]();
            Wake();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Font font;
        public int fontSize;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Takes effect at the end of the current step, so the caller's code after it still runs.
        public static void LoadScene(string sceneName)
        {
            if (Engine.Scenes.ContainsKey(sceneName)) Engine.pendingScene = sceneName;
            else Engine.Log($"error: Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger : Behaviour { }
    public class PointerEventData { }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void Custom(string customEventName, IDictionary<string, object> eventData) =>
            Engine.Log($"analytics: {customEventName} " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}
