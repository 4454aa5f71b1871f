// Stand-in for the Unity engine's services (not rebuilt): time, input, logging, application,
// device, saved preferences and resources; drawing and sound are held, not done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 with no setter in this stub, unlike Unity, where Time.fixedDeltaTime can
        /// be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { Escape, UpArrow, DownArrow }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key) || Engine.down.Contains(key);

        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public enum SystemLanguage { English, German }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>German when LANG starts with "de", else English.</summary>
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("de") ? SystemLanguage.German : SystemLanguage.English;

        /// <summary>
        /// Only prints the address in this stub, unlike Unity, which opens it in the system's
        /// browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);

        /// <summary>
        /// Only sets a flag in this stub, unlike Unity, where Quit ends the running player.
        /// </summary>
        public static void Quit() => Engine.quitRequested = true;
    }

    public static class SystemInfo
    {
        /// <summary>A stable id of this machine, from its name.</summary>
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    /// <summary>Kept in memory; Save writes them to the file PLAYERPREFS_FILE names, read back on first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string file => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");

        static Dictionary<string, string> prefs => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static void SetString(string key, string value) => prefs[key] = value;

        public static string GetString(string key) => prefs.TryGetValue(key, out string v) ? v : "";

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        public static void DeleteAll() => prefs.Clear();

        public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
    }

    public class Resources
    {
        /// <summary>A Sprite when Resources/path.png lies beside the program, else null.</summary>
        public static T Load<T>(string path) where T : Object =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Sprite { name = path } as T : null;
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        static readonly List<string> ids = new List<string>();

        /// <summary>The shaders the host made available.</summary>
        public static readonly HashSet<string> available = new HashSet<string>();

        public static Shader Find(string name) => available.Contains(name) ? new Shader { name = name } : null;

        public static int PropertyToID(string name)
        {
            if (!ids.Contains(name)) ids.Add(name);
            return ids.IndexOf(name);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        /// <summary>
        /// The shader argument is ignored in this stub, unlike Unity, where the new material uses
        /// that shader.
        /// </summary>
        public Material(Shader shader) { }

        public void SetFloat(int id, float value) => floats[id] = value;

        public float GetFloat(int id) => floats.TryGetValue(id, out float v) ? v : 0;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material(null);
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1;
        bool playing;
        float playedAt;

        /// <summary>A loop plays until stopped; a single sound until the next frame.</summary>
        public bool isPlaying => playing && (loop || playedAt == Time.time);

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
        }

        public void Stop() => playing = false;
    }
}
