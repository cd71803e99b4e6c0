// Stand-in for Unity's static services: Time, Application, SceneManager, PlayerPrefs, Input, Debug,
// Screen, QualitySettings, RenderSettings, Handheld, GUI and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
            unscaledTime += step;
        }
        internal static void Restart() { timeScale = 1; deltaTime = time = unscaledTime = 0; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.loading = new AsyncOperation { scene = Engine.SceneIndex(name) }; }
        /// <summary>
        /// This only prints the address; unlike Unity, nothing is opened.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }
        /// <summary>
        /// This only prints; Unity closes the running player.
        /// </summary>
        public static void Quit() { Engine.Print("Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message?.ToString()); }
    }

    /// <summary>Prefs in memory, written to a file when the host names one.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
                values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : (object)parts[2];
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            // This rewrites the whole file on every set, whereas Unity writes prefs to disk only
            // on PlayerPrefs.Save or on quit.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static IEnumerable<string> Keys { get { return values.Keys.OrderBy(k => k); } }
    }

    public enum KeyCode { Escape, UpArrow }

    /// <summary>Keys the host presses for one frame: "escape", "up", "right", "left".</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return GetKey(key.ToString().Replace("Arrow", "")); }
        public static bool GetKey(string name) { return Engine.keys.Contains(name.ToLowerInvariant()); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            Engine.Print("Resolution " + w + "x" + h + (full ? " fullscreen" : ""));
        }
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class RenderSettings
    {
        static readonly Color sceneAmbient = new Color(0.2f, 0.2f, 0.2f);
        public static Color ambientLight = sceneAmbient;
        /// <summary>Each loaded scene brings its own lighting.</summary>
        internal static void Reset() { ambientLight = sceneAmbient; }
    }

    public enum FullScreenMovieControlMode { CancelOnInput }

    public static class Handheld
    {
        /// <summary>
        /// This only prints the path; Unity plays the movie full screen.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode) { Engine.Print("Movie " + path); }
    }

    /// <summary>Immediate-mode GUI: what OnGUI drew this frame.</summary>
    public static class GUI
    {
        public static readonly List<string> labels = new List<string>();
        /// <summary>
        /// The rect is ignored and nothing is drawn. The text is only recorded, with [box] in front
        /// for boxes.
        /// </summary>
        public static void Box(Rect position, string text) { labels.Add("[box]" + text); }
        public static void Label(Rect position, string text) { labels.Add(text); }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    public class HideInInspector : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
    }
}
