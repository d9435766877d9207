// Stand-in for Unity's runtime services (not Unity itself): Time, PlayerPrefs, Application, Resources,
// Debug, Input, GUI, Screen, math types, audio, CanvasGroup and Social, with only the members the game
// calls plus what the host needs to drive them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double clock;

        public static float time { get { return (float)clock; } }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    /// <summary>Kept in memory; the host loads and saves them in the file <see cref="path"/> names.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string path;

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }

        public static void Save()
        {
            if (path != null)
                File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value.GetType().Name + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static void Load(string file)
        {
            path = file;
            if (!File.Exists(file))
                return;
            foreach (var parts in File.ReadAllLines(file).Select(l => l.Split('\t')))
                values[parts[0]] = Convert.ChangeType(parts[2], Type.GetType("System." + parts[1]), CultureInfo.InvariantCulture);
        }
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public enum SystemLanguage { Chinese, ChineseSimplified, English }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>The device's language, read from this machine's culture.</summary>
        public static SystemLanguage systemLanguage =
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.ChineseSimplified : SystemLanguage.English;

        public static event Action quitting;

        /// <summary>
        /// Only logs and raises quitting, whereas Unity's Quit shuts the player down.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }

        /// <summary>
        /// Only logs the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class Resources
    {
        /// <summary>A prefab from Resources/&lt;path&gt;.prefab (null where there is none), or a blank clip.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(AudioClip))
                return (T)(Object)new AudioClip { name = path };
            // Any other type gives null here, whereas Unity loads an asset of that type when one
            // exists at the path.
            return typeof(T) == typeof(GameObject) ? (T)(Object)Engine.LoadPrefab(path) : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { Escape }

    /// <summary>The host sets a key, a released touch or a GUI button label for the next frame.</summary>
    public static class Input
    {
        static KeyCode? key;
        static bool released;
        internal static string guiButton;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode code) { return key == code; }
        /// <summary>
        /// Only button 0 can report a release here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && released; }

        public static void PressKey(KeyCode code) { key = code; }
        public static void PressButton(string label) { guiButton = label; }

        public static void ReleaseTouch(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            released = true;
        }

        internal static void Clear()
        {
            key = null;
            released = false;
            guiButton = null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes here; Unity gives the real screen's pixel size.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public struct Rect
    {
        /// <summary>
        /// Keeps none of its arguments, unlike Unity's Rect, which stores position and size.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public static class GUI
    {
        /// <summary>
        /// Ignores position and style and is true only when the host pressed a button with this
        /// label, where Unity's is true when the player clicks it.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) { return text == Input.guiButton; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min is greater than max; Unity's Mathf.Clamp does not throw.
        /// </summary>
        public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Rigidbody2D : Component { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class AudioClip : Object { }

    /// <summary>Prints what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;

        public void Play() { Debug.Log("AudioSource plays " + clip.name + (loop ? " (loop)" : "") + " volume " + volume + " pitch " + pitch); }

        public void PlayOneShot(AudioClip shot) { Debug.Log("AudioSource plays " + shot.name + " volume " + volume + " pitch " + pitch); }
    }

    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: local user signed in");
            callback(true);
        }
    }

    /// <summary>Stands in for Game Center / Play Games: keeps each board's best score.</summary>
    public static class Social
    {
        internal static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        public static LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            boards[board] = Math.Max(score, boards.TryGetValue(board, out var best) ? best : 0);
            Debug.Log("Social.ReportScore " + score + " to " + board);
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social leaderboards: " + string.Join(", ", boards.Select(b => b.Key + " " + b.Value)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
