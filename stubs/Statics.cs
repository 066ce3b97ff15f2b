// Stand-in for Unity's static services (UnityEngine): Time, Debug, Random, Application,
// PlayerPrefs (kept in a small file beside the program), and the legacy Input with its KeyCodes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// LogWarning and LogError print exactly as Log does, with no level mark, whereas Unity
        /// records them as warnings and errors.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        /// <summary>A number from 0 to 1, both included.</summary>
        public static float value => generator.Next(0, (1 << 24) + 1) / (float)(1 << 24);
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + value * (maxInclusive - minInclusive);
    }

    public static class Application
    {
        public static void Quit() => Engine.quitRequested = true;
    }

    /// <summary>
    /// Only float entries exist in this stub; Unity's PlayerPrefs also stores ints and strings.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, float> values;

        static Dictionary<string, float> Values()
        {
            if (values != null)
                return values;
            values = new Dictionary<string, float>();
            if (File.Exists(file))
                foreach (var line in File.ReadAllLines(file))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0)
                        values[line.Substring(0, eq)] = float.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
                }
            return values;
        }

        public static bool HasKey(string key) => Values().ContainsKey(key);
        public static float GetFloat(string key, float defaultValue = 0f) => Values().TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetFloat(string key, float value)
        {
            Values()[key] = value;
            var lines = new List<string>();
            foreach (var pair in values)
                lines.Add(pair.Key + "=" + pair.Value.ToString("R", CultureInfo.InvariantCulture));
            // Every SetFloat rewrites the whole file at once, whereas Unity keeps changes in
            // memory and writes them on PlayerPrefs.Save or when the application quits.
            File.WriteAllLines(file, lines);
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, float>();
            File.Delete(file);
        }
    }

    public enum KeyCode
    {
        None, Alpha1, Alpha2, Alpha3, A, B, C, D, E, L, N, R, S, T, V, W, X, Z,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Escape, Mouse0
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        internal static bool GetKey(KeyCode key) => held.Contains(key);

        internal static bool Set(KeyCode key, bool down)
        {
            if (!down)
                return held.Remove(key);
            pressed.Add(key);
            return held.Add(key);
        }

        internal static void EndFrame() => pressed.Clear();

        internal static void Clear()
        {
            held.Clear();
            pressed.Clear();
        }
    }
}
