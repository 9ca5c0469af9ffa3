// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only
// what the game's scripts call, plus Engine, the part of the engine that runs a scene on simulated
// time for the start program and the tests. Nothing is drawn or played: sounds, URLs and scene
// loads are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the behaviours of one scene: Awake and Start once, then frame by frame each Update,
    /// coroutine and tween, on simulated time.
    /// </summary>
    public static class Engine
    {
        public const float FRAME = 0.02f;
        public static readonly List<string> Said = new List<string>();
        public static Action<string> SceneLoader;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Func<bool>> running = new List<Func<bool>>();
        static string nextScene;

        public static void Say(string text)
        {
            Said.Add(text);
            Console.WriteLine(text);
        }

        /// <summary>Runs step once a frame while it returns true.</summary>
        public static void Run(Func<bool> step) => running.Add(step);

        public static void Open(string scene)
        {
            behaviours.Clear();
            running.Clear();
            nextScene = null;
            SceneLoader(scene);
        }

        internal static void Load(string scene) => nextScene = scene;

        public static void Start(params MonoBehaviour[] list)
        {
            behaviours.AddRange(list);
            foreach (MonoBehaviour b in list) Call(b, "Awake");
            foreach (MonoBehaviour b in list) Call(b, "Start");
        }

        static void Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);

        public static void Frame()
        {
            Time.deltaTime = FRAME;
            Time.time += FRAME;
            foreach (MonoBehaviour b in behaviours.ToArray()) Call(b, "Update");
            foreach (Func<bool> step in running.ToArray()) if (!step()) running.Remove(step);
            if (nextScene != null) Open(nextScene);
        }

        public static void Advance(float seconds)
        {
            for (float t = 0; t < seconds; t += FRAME) Frame();
        }

        /// <summary>Advances until no coroutine or tween runs and no scene waits to load.</summary>
        public static void Settle()
        {
            while (running.Count > 0 || nextScene != null) Frame();
        }
    }

    public class GameObject
    {
        public string name;
        public Transform transform = new Transform();
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) { this.name = name; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public void SetActive(bool value) => active = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));

        /// <summary>Runs the routine up to its first yield now, then on the engine's frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            float wait = 0;
            Func<bool> step = () =>
            {
                if ((wait -= Time.deltaTime) > 0.001f) return true;
                if (!routine.MoveNext()) return false;
                wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                return true;
            };
            if (step()) Engine.Run(step);
        }
    }

    public class Transform
    {
        public Quaternion localRotation;
        public Vector3 localPosition;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Only the Euler angles are kept and returned exactly as set, so negative angles stay
        /// negative; Unity stores x, y, z, w and its eulerAngles come back in the 0 to 360 range.
        /// </summary>
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Time
    {
        /// <summary>
        /// Plain fields that Engine.Frame steps by the fixed FRAME; in Unity both are read-only and
        /// follow real frame time.
        /// </summary>
        public static float deltaTime;
        public static float time;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Reads a local file's bytes.</summary>
    public class WWW
    {
        public readonly byte[] bytes;
        /// <summary>
        /// The bytes are read at once from a local path, so they are ready on construction; Unity's
        /// WWW fetches the URL in the background.
        /// </summary>
        public WWW(string url) { bytes = File.ReadAllBytes(url); }
    }

    public class AudioClip
    {
        public string name;
        /// <summary>
        /// Every clip lasts one second here whatever it holds; in Unity length is the clip's real
        /// duration.
        /// </summary>
        public float length = 1.0f;
    }

    public class Sprite { public string name; }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1.0f;
        float endTime;

        public bool isPlaying => Time.time < endTime;

        public void Stop()
        {
            endTime = 0;
            Engine.Say("stop");
        }

        public void PlayOneShot(AudioClip clip)
        {
            endTime = Time.time + clip.length;
            Engine.Run(() => isPlaying);
            Engine.Say("♪ " + clip.name + " (volume " + volume.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
        }
    }

    /// <summary>Keeps its values in a plain text file, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Load() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        static void Save(Dictionary<string, int> values) => File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));

        public static int GetInt(string key, int defaultValue) => Load().TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Each SetInt rewrites the whole file at once; Unity keeps changes in memory and writes
        /// them on PlayerPrefs.Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Load();
            values[key] = value;
            Save(values);
        }

        public static void DeleteAll() => Save(new Dictionary<string, int>());
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>UNITY_PERSISTENT_DATA_PATH, else a folder beside the program.</summary>
        public static string persistentDataPath =>
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName;

        public static void OpenURL(string url) => Engine.Say("open " + url);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : Component { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.Say("load " + sceneName);
            Engine.Load(sceneName);
        }
    }
}

namespace UnityEngine.Networking { }
