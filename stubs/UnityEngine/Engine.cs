// Stand-in for Unity: application, time, input, screen, logging, PlayerPrefs and Resources.
// Input comes from what the host feeds through Host; PlayerPrefs live in a plain text file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get { return Host.loadedScene; } }
        public static bool isLoadingLevel { get { return Host.pendingScene != null; } }
        public static void LoadLevel(string name) { Host.pendingScene = name; }
        public static void Quit() { Host.Quit(); }
        /// <summary>
        /// Writes the text picture to the file instead of the image Unity saves.
        /// </summary>
        public static void CaptureScreenshot(string filename) { File.WriteAllText(filename, Host.Picture()); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        /// <summary>
        /// Every frame counts as exactly 1/60 second times timeScale here, whereas Unity measures
        /// the real length of the last frame.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600, whereas Unity reports the current window or display size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
    }

    public enum KeyCode
    {
        None, Backspace, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> hostHeld = new HashSet<KeyCode>(), hostPressed = new HashSet<KeyCode>();
        internal static List<Touch> touches = new List<Touch>();
        internal static string[] joysticks = new string[0];
        internal static string typed = "";

        internal static void BeginFrame()
        {
            held = new HashSet<KeyCode>(hostHeld);
            pressed = new HashSet<KeyCode>(hostPressed);
            hostPressed.Clear();
        }

        internal static void Clear() { hostHeld.Clear(); hostPressed.Clear(); held.Clear(); pressed.Clear(); touches.Clear(); typed = ""; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool anyKeyDown { get { return pressed.Count > 0; } }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }
    }

    public class Event
    {
        public static Event current;
        public bool isKey;
        public KeyCode keyCode;
    }

    public static class Debug
    {
        static void Write(string kind, object message)
        {
            string line = kind + message;
            Host.log.Add(line);
            Console.WriteLine(line);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }

    /// <summary>Kept in a text file, one "kind key value" line each; the path comes from
    /// Host.Reset, else the PLAYERPREFS_FILE environment variable, else the user's data folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string path;

        internal static void Open(string file)
        {
            path = file ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            if (string.IsNullOrEmpty(path))
                path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-standin", "PlayerPrefs.txt");
            values = new Dictionary<string, object>();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string v = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
                if (p[0] == "i") values[p[1]] = int.Parse(v);
                else if (p[0] == "f") values[p[1]] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
                else values[p[1]] = v;
            }
        }

        static Dictionary<string, object> Values()
        {
            if (values == null) Open(null);
            return values;
        }

        public static void SetInt(string key, int value) { Values()[key] = value; }
        public static void SetFloat(string key, float value) { Values()[key] = value; }
        public static void SetString(string key, string value) { Values()[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values().TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values().TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void DeleteKey(string key) { Values().Remove(key); }
        public static void DeleteAll() { Values().Clear(); }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values())
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string v = pair.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
                lines.Add(kind + "\t" + pair.Key + "\t" + v.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t"));
            }
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            File.WriteAllLines(path, lines);
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.bytes beside the program; null when there is none.</summary>
        public static Object Load(string path)
        {
            // Only .bytes files beside the program are found, and each comes back as a TextAsset;
            // Unity loads any asset type built from Resources folders.
            string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
            return File.Exists(file) ? new TextAsset { name = path, bytes = File.ReadAllBytes(file) } : null;
        }
    }
}
