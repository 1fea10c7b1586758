// Stand-in for the Unity engine (UnityEngine): Debug, Time, Application, PlayerPrefs, Screen, SystemInfo, Input,
// QualitySettings and Gizmos.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always false in this stub, while Unity gives true in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild => false;

        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    // Advanced by EngineHost.Step: scaled time follows timeScale, unscaled and "real" time follow the frames' deltas.
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void ResetTime()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static string persistentDataPath => EngineHost.PersistentDataPath;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static string identifier => "local.client";

        /// <summary>
        /// Only logs the link in this stub, unlike Unity, which opens it in the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        // The host decides what to do about it (EngineHost.QuitRequested).
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            Debug.Log("Application.Quit");
        }
    }

    // Kept in memory, written to <persistentDataPath>/PlayerPrefs.json by Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (_values != null)
                    return _values;
                _values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var pair in JObject.Parse(File.ReadAllText(FilePath)))
                        _values[pair.Key] = pair.Value.Type == JTokenType.Integer ? pair.Value.Value<int>()
                            : pair.Value.Type == JTokenType.Float ? pair.Value.Value<float>()
                            : (object)pair.Value.Value<string>();
                return _values;
            }
        }

        internal static void ClearCache() => _values = null;

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 in this stub, whatever the display, unlike Unity, which reports the
        /// current screen or window size; Camera's screen-to-world mapping uses these values.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed 4096 megabytes in this stub, unlike Unity, which reports the device's actual
        /// memory.
        /// </summary>
        public static int systemMemorySize => 4096;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Always these three names in this stub, unlike Unity, which lists the quality levels set
        /// up in the project.
        /// </summary>
        public static string[] names => new[] { "Low", "Medium", "High" };
    }

    public enum KeyCode
    {
        Escape = 27,
        LeftShift = 304,
        LeftControl = 306,
        LeftAlt = 308
    }

    public enum TouchPhase
    {
        Began = 0
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // No input device: nothing is ever pressed or touched.
    public static class Input
    {
        public static int touchCount => 0;
        public static Vector3 mousePosition => Vector3.zero;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetButtonDown(string buttonName) => false;
        public static float GetAxisRaw(string axisName) => 0f;
    }

    // Debug drawing in the scene view: nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
