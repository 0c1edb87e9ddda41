// Stand-in of the Unity engine, written from what the game's scripts call: the host's frame loop
// (messages, coroutines, Invoke, audio, end-of-frame destruction and scene loading), the project
// settings, and the static engine classes (Time, Application, Input, Debug, SceneManager, ...).
// The members of Host are the few that the start uses to play Unity's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly HashSet<string> tags = new HashSet<string> { "Untagged" };
        public static readonly string[] layers = new string[32];
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool quit;

        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static string pendingScene, activeScene;
        internal static long frame;
        internal static double time;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // Destroys every object, kept ones too, and puts time, input and settings back.
        public static void Reset()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) Remove(root);
            routines.Clear();
            invokes.Clear();
            destroying.Clear();
            keys.Clear();
            buttons.Clear();
            axes.Clear();
            quit = false;
            pendingScene = null;
            frame = 0;
            time = 0;
            Time.timeScale = 1;
            Application.targetFrameRate = -1;
            QualitySettings.vSyncCount = 1;
            Cursor.lockState = CursorLockMode.None;
        }

        // Destroys the objects not kept by DontDestroyOnLoad, builds the scene, then wakes it.
        public static void Load(string scene)
        {
            pendingScene = null;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Remove(root);
            activeScene = scene;
            loading = true;
            scenes[scene]();
            loading = false;
            foreach (GameObject go in objects.ToList()) WakeOne(go);
        }

        public static void Frame()
        {
            frame++;
            // Each frame lasts a fixed 1/60 s, or 1/targetFrameRate when that is above 0, unlike
            // Unity, which measures real frame time.
            Time.unscaledDeltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            time += Time.deltaTime;

            List<MonoBehaviour> starting;
            while ((starting = Live<MonoBehaviour>().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in starting)
                {
                    if (b.started || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (Rigidbody body in Live<Rigidbody>()) body.Step(Time.deltaTime);
            // Only Update is sent each frame, with no FixedUpdate or LateUpdate, unlike Unity.
            // Rigidbodies step once per frame by deltaTime rather than on a fixed physics step.
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            }
            foreach (var call in invokes.Where(i => time >= i.at).ToList())
            {
                invokes.Remove(call);
                if (call.target) Send(call.target, call.method);
            }
            foreach (Coroutine routine in routines.ToList())
            {
                // A coroutine stops with its object, destroyed or deactivated.
                if (!routine.owner.gameObject.activeInHierarchy) routine.done = true;
                if (!routine.done && routine.frame < frame && time >= routine.until) routine.Step();
            }
            routines.RemoveAll(r => r.done);
            foreach (AudioSource source in Live<AudioSource>()) source.Advance(Time.unscaledDeltaTime);

            while (destroying.Count > 0)
            {
                Object doomed = destroying[0];
                destroying.RemoveAt(0);
                Remove(doomed);
            }
            if (pendingScene != null) Load(pendingScene);
            keys.Clear();
            buttons.Clear();
        }

        internal static List<T> Live<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>()
                .Where(c => !(c is Behaviour b) || b.isActiveAndEnabled).ToList();

        // Awake, once, for the components of active objects; deferred while a scene is built.
        internal static void Wake(GameObject go)
        {
            WakeOne(go);
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void WakeOne(GameObject go)
        {
            if (loading) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken || !go.activeInHierarchy) continue;
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        static void Remove(Object doomed)
        {
            if (!doomed) return;
            if (doomed is Component component)
            {
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
                component.destroyed = true;
                return;
            }
            var go = (GameObject)doomed;
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
            go.transform.SetParent(null, false);
            go.destroyed = true;
            objects.Remove(go);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
            {
                if (b.awoken) Send(b, "OnDestroy");
            }
            foreach (Component c in go.components) c.destroyed = true;
        }

        // Messages are methods found by name, private ones too.
        internal static void Send(Component target, string message, object argument = null)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                messages[key] = method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        internal static void SendAll(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) Send(b, message, argument);
        }

        // Copies the serialized state of a component; the engine's own bookkeeping stays fresh.
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> clones)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly) continue;
                    object value = field.GetValue(from);
                    field.SetValue(to, value is Object o && clones.TryGetValue(o, out Object clone) ? clone : value);
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void Quit() => Host.quit = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    /// <summary>
    /// Only these eight keys exist, unlike Unity's full KeyCode list.
    /// </summary>
    public enum KeyCode
    {
        None,
        A,
        D,
        R,
        Escape,
        RightArrow,
        LeftArrow,
        Mouse0
    }

    // Pressed keys and buttons last one frame; axes hold what the host set.
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);

        public static bool GetButtonDown(string buttonName) => Host.buttons.Contains(buttonName);

        public static bool GetMouseButtonDown(int button) => Host.keys.Contains(KeyCode.Mouse0 + button);

        /// <summary>
        /// Returns the value the host set, with no smoothing, unlike Unity's keyboard axes, which
        /// ramp by sensitivity and gravity.
        /// </summary>
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(Host.layers, layerName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.Error.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    /// <summary>
    /// Empty here, unlike Unity's, which reports progress and isDone.
    /// </summary>
    public class AsyncOperation
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Host.pendingScene = sceneName;
            return new AsyncOperation();
        }

        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
