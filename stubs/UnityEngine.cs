// Stand-in for the Unity engine: only the members that the game's scripts call, and FrameLoop, the
// frame loop that Unity runs (scene loads, Awake, OnEnable, Start, Update, timed Invokes and
// coroutines), for the host alone. It draws, plays and simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity members that the game's scripts use. Each GameObject adds itself to
    /// FrameLoop.objects when it is constructed. FrameLoop.Frame runs one frame: it kills the
    /// objects that are not kept and builds a pending scene, calls Start once and Update on live
    /// scripts, and advances Time.time by scaled time. It then fires due timers, which carry
    /// Invoke, InvokeRepeating, coroutine steps and delayed Destroy. PlayerPrefs persist in a
    /// tab-separated file beside the program.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public override string ToString() => name;

        /// <summary>Copies the name, tag, placement and active flag; the copy has no parent.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Unity clones every component and child; this copy gets only a fresh Transform with
            // the same placement, plus the name, tag and active flag.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = original.transform.position;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            copy.transform.localScale = original.transform.localScale;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        /// <summary>Takes effect at the end of the frame, or once t seconds of scaled time have passed.</summary>
        public static void Destroy(Object obj, float t = 0f) => FrameLoop.Schedule(obj, null, t, 0f);

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).Keep();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            FrameLoop.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity also treats a name containing slashes as a path; this matches whole names only.
        /// </summary>
        public static GameObject Find(string name) => FrameLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                behaviour.Enable();
            return component;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Changed(value);
        }

        void Changed(bool on)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (on)
                    behaviour.Enable();
                else if (behaviour.enabled)
                    behaviour.Call("OnDisable");
            }
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.Changed(on);
        }

        /// <summary>Calls the named method on every script of this object, with value when it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Unity by default logs an error when no script has the method; here nothing happens.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Call(methodName, value);
        }

        internal void Keep() => transform.root.gameObject.kept = true;

        internal void Kill()
        {
            destroyed = true;
            FrameLoop.objects.Remove(this);
            foreach (var component in components)
                component.destroyed = true;
            foreach (var child in transform.children)
                child.gameObject.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public override string ToString() => gameObject.name + " (" + GetType().Name + ")";
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field, unlike Unity's world position: moving a parent does not move its
        /// children.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => FrameLoop.Schedule(this, methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => FrameLoop.Schedule(this, methodName, time, repeatRate);

        public void CancelInvoke() => FrameLoop.Cancel(this);

        /// <summary>Runs the routine up to its first yield; a WaitForSeconds resumes it after that much scaled time.</summary>
        public void StartCoroutine(IEnumerator routine) => FrameLoop.Resume(this, routine);

        public static void print(object message) => Debug.Log(message);

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled)
                Call("OnEnable");
        }

        /// <summary>Calls a method by name, as Unity calls its messages; an exception is logged, as Unity logs it.</summary>
        internal void Call(string methodName, object value = null)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    /// <summary>The frame loop that Unity runs. Only the host calls it.</summary>
    public static class FrameLoop
    {
        class Timer
        {
            public Object target;
            public string method;
            public IEnumerator routine;
            public float due, rate;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static Action<string> build;
        internal static string scene, pending;
        internal static KeyCode? key;

        /// <summary>Ends everything that runs, kept objects too, and loads the first scene at the next frame.</summary>
        public static void Start(string firstScene, Action<string> sceneBuilder)
        {
            foreach (var o in objects.ToArray())
                o.Kill();
            timers.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            build = sceneBuilder;
            pending = firstScene;
        }

        /// <summary>One frame: a pending scene load, Start, Update, then deltaTime of scaled time with its timers.</summary>
        public static void Frame(float deltaTime, KeyCode? pressed = null)
        {
            key = pressed;
            if (pending != null)
            {
                foreach (var o in objects.Where(o => !o.transform.root.gameObject.kept).ToArray())
                    o.Kill();
                scene = pending;
                pending = null;
                build(scene);
            }
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
            foreach (var behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in live)
                if (behaviour && behaviour.started)
                    behaviour.Call("Update");
            Time.time += deltaTime * Time.timeScale;
            for (Timer next; (next = timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).FirstOrDefault()) != null;)
            {
                if (next.rate > 0f)
                    next.due += next.rate;
                else
                    timers.Remove(next);
                if (!next.target)
                    timers.Remove(next);
                else if (next.routine != null)
                    Resume((MonoBehaviour)next.target, next.routine);
                else if (next.method == null)
                    (next.target as GameObject)?.Kill();
                else
                    ((MonoBehaviour)next.target).Call(next.method);
            }
            key = null;
        }

        internal static void Schedule(Object target, string method, float delay, float rate, IEnumerator routine = null) =>
            timers.Add(new Timer { target = target, method = method, routine = routine, due = Time.time + delay, rate = rate });

        internal static void Resume(MonoBehaviour target, IEnumerator routine)
        {
            if (routine.MoveNext())
                Schedule(target, null, (routine.Current as WaitForSeconds)?.seconds ?? 0f, 0f, routine);
        }

        internal static void Cancel(MonoBehaviour target) => timers.RemoveAll(t => t.target == target && t.method != null);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;
    }

    public static class Application
    {
        public static string loadedLevelName => FrameLoop.scene;

        /// <summary>
        /// Only logs, where Unity opens the address.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Open URL " + url);
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum KeyCode
    {
        S,
        Z,
        Delete
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => FrameLoop.key == key;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    /// <summary>Kept in a file beside the program, so that progress and dates survive a restart.</summary>
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, string> prefs = File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) =>
            prefs.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : defaultValue;

        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
            // Written to disk on every set, where Unity writes on PlayerPrefs.Save or when the
            // application quits.
            Save();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(path, prefs.Select(pair => pair.Key + "\t" + pair.Value));
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Button : Component
    {
        public bool interactable = true;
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
        /// <summary>Takes effect at the next frame.</summary>
        public static void LoadScene(string sceneName) => FrameLoop.pending = sceneName;

        public static Scene GetActiveScene() => new Scene { name = FrameLoop.scene };
    }
}
