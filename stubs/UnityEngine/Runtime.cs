// Stand-in for the engine's runtime services: Time, Input, Application, PlayerPrefs, Debug, Resources,
// SceneManager, LayerMask and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1;
        internal static double now;

        public static float deltaTime { get; private set; }
        public static float time => (float)now;
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0, value); }

        internal static void Advance(float step)
        {
            deltaTime = step * scale;
            now += deltaTime;
            unscaledTime += step;
            frameCount++;
        }

        internal static void Reset()
        {
            scale = 1;
            now = 0;
            deltaTime = unscaledTime = 0;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        Escape = 27, J = 106, P = 112, RightControl = 305, LeftControl = 306
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>Sets a key's state from outside; GetKeyDown reports a press during the next frame run.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
        }
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(AppContext.BaseDirectory, "persistent");

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // The setter has no counterpart in Unity, where persistentDataPath is read-only;
            // reading it here also creates the folder if it is missing.
            set => dataPath = value;
        }

        public static string identifier = "com.example.game";

        /// <summary>
        /// Only prints the URL, unlike Unity, which hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("[url] " + url);
    }

    /// <summary>Kept in PlayerPrefs.json in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> data = new Dictionary<string, string>();
        internal static string loadedFrom;

        private static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Data
        {
            get
            {
                if (loadedFrom != Application.persistentDataPath)
                {
                    loadedFrom = Application.persistentDataPath;
                    data = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
                }
                return data;
            }
        }

        private static void Set(string key, string value)
        {
            Data[key] = value;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(data));
        }

        private static string Get(string key, char kind) => Data.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(1) : null;

        public static void SetInt(string key, int value) => Set(key, "i" + value);
        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v) : defaultValue;
        public static bool HasKey(string key) => Data.ContainsKey(key);

        /// <summary>
        /// Does nothing in this stub because every Set call already rewrites the file, unlike
        /// Unity, where Save writes changed prefs to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Out.WriteLine("Exception: " + e);
        /// <summary>
        /// Only prints, unlike Unity, which pauses the Editor.
        /// </summary>
        public static void Break() => Console.Out.WriteLine("[Debug.Break] pause requested");
    }

    /// <summary>Reads Resources/&lt;path&gt;.json (prefab or asset) or .txt (TextAsset) under the output folder.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            bool text = type == typeof(TextAsset);
            string key = (text ? "t:" : "o:") + path;
            if (!cache.TryGetValue(key, out Object obj))
            {
                if (!text && System.IO.File.Exists(file + ".json")) obj = Loader.LoadAsset(file + ".json", Path.GetFileName(path));
                else if (System.IO.File.Exists(file + ".txt")) obj = new TextAsset { name = Path.GetFileName(path), text = System.IO.File.ReadAllText(file + ".txt") };
                else if (text && System.IO.File.Exists(file + ".json")) obj = new TextAsset { name = Path.GetFileName(path), text = System.IO.File.ReadAllText(file + ".json") };
                cache[key] = obj;
            }
            return type.IsInstanceOfType(obj) ? obj : null;
        }
    }

    public struct LayerMask
    {
        private static string[] layers;
        private static string[] tags;
        public int value;

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static int NameToLayer(string name) => Array.IndexOf(Layers, name);
        public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);

        private static string[] Layers => layers ?? Settings().layers;
        internal static string[] Tags => tags ?? Settings().tags;

        private static (string[] layers, string[] tags) Settings()
        {
            using var doc = JsonDocument.Parse(System.IO.File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Settings", "TagManager.json")));
            layers = doc.RootElement.GetProperty("layers").EnumerateArray().Select(e => e.GetString()).ToArray();
            tags = doc.RootElement.GetProperty("tags").EnumerateArray().Select(e => e.GetString()).ToArray();
            return (layers, tags);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// The text is dropped, unlike Unity's HeaderAttribute, which keeps it in a public header
        /// field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// The bounds are dropped, unlike Unity's RangeAttribute, which keeps them in public min
        /// and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";

        /// <summary>Applied at the start of the next frame run.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
