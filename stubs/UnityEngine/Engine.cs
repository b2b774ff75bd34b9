// Stands in for the Unity engine: its services, math and plain components that the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
    /// <summary>
    /// The program around the game.
    /// </summary>
    public static class Application {
        /// <summary>
        /// True from the start until Quit.
        /// </summary>
        public static bool isPlaying { get; internal set; }
        /// <summary>
        /// The folder of the game's data: the program's own folder.
        /// </summary>
        public static string dataPath => Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);

        /// <summary>
        /// Ends the program's frame loop.
        /// </summary>
        public static void Quit() {
            isPlaying = false;
        }
    }

    /// <summary>
    /// The mouse cursor.
    /// </summary>
    public static class Cursor {
        /// <summary>
        /// Whether the cursor is shown.
        /// </summary>
        public static bool visible { get; set; } = true;
        /// <summary>
        /// Whether the cursor is held in place.
        /// </summary>
        public static CursorLockMode lockState { get; set; }
    }

    /// <summary>
    /// How the cursor is held.
    /// </summary>
    public enum CursorLockMode { None, Locked, Confined }

    /// <summary>
    /// Float math.
    /// </summary>
    public static class Mathf {
        /// <summary>
        /// The value, kept within min and max.
        /// </summary>
        public static float Clamp(float value, float min, float max) {
            return value < min ? min : value > max ? max : value;
        }

        /// <summary>
        /// The nearest whole number, halves to even.
        /// </summary>
        public static int RoundToInt(float f) {
            return (int)Math.Round(f);
        }

        /// <summary>
        /// t going up and down between 0 and length.
        /// </summary>
        public static float PingPong(float t, float length) {
            float repeated = t - MathF.Floor(t / (length * 2)) * length * 2;
            return length - Math.Abs(repeated - length);
        }
    }

    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// A whole number from min up to, not including, max.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    /// <summary>
    /// Values kept across runs, in a file in the data folder.
    /// </summary>
    public static class PlayerPrefs {
        static string file => Path.Combine(Application.dataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() {
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        /// <summary>
        /// The saved value, or defaultValue when the key has none.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) {
            return Read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        /// <summary>
        /// Saves the value under the key.
        /// </summary>
        public static void SetInt(string key, int value) {
            Dictionary<string, int> values = Read();
            values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// Writes objects as JSON.
    /// </summary>
    public static class JsonUtility {
        /// <summary>
        /// The object's public and [SerializeField] fields as JSON.
        /// </summary>
        public static string ToJson(object obj) {
            IEnumerable<FieldInfo> fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));
            return JsonSerializer.Serialize(fields.ToDictionary(f => f.Name, f => f.GetValue(obj)));
        }
    }

    /// <summary>
    /// The assets that the host registers by path, as a Resources folder holds them.
    /// </summary>
    public static class Resources {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Registers an asset under its path; a GameObject leaves the scene as a prefab that never wakes.
        /// </summary>
        public static void Add(string path, Object asset) {
            (asset as GameObject)?.MakeAsset();
            assets[path] = asset;
        }

        /// <summary>
        /// The asset at the path, or null.
        /// </summary>
        public static Object Load(string path) {
            return assets.GetValueOrDefault(path);
        }

        /// <summary>
        /// The asset of type T at the path, or null.
        /// </summary>
        public static T Load<T>(string path) where T : Object {
            return Load(path) as T;
        }
    }

    /// <summary>
    /// Plays a clip; no sound is put out, playing only marks the clip as playing.
    /// </summary>
    public class AudioSource : Behaviour {
        /// <summary>
        /// The clip to play.
        /// </summary>
        public AudioClip clip { get; set; }
        /// <summary>
        /// Whether a clip is playing.
        /// </summary>
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Plays the clip, if there is one.
        /// </summary>
        public void Play() {
            isPlaying = clip != null;
        }
    }

    /// <summary>
    /// Shows a sprite; nothing is drawn.
    /// </summary>
    public class SpriteRenderer : Component {
        /// <summary>
        /// The sprite shown.
        /// </summary>
        public Sprite sprite { get; set; }
    }

    /// <summary>
    /// Fades a group of UI together.
    /// </summary>
    public class CanvasGroup : Component {
        /// <summary>
        /// The group's opacity.
        /// </summary>
        public float alpha { get; set; } = 1;
    }
}
