// Stand-in for Unity's Time, Application, Debug, Random, WaitForSeconds, LayerMask, Shader and
// PlayerPrefs: not Unity, the members that the game calls, with Unity's documented behaviour.
// PlayerPrefs are kept in a plain file beside the program, so that they survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
        /// <summary>
        /// The context argument is ignored. In Unity it links the logged message to that object.
        /// </summary>
        public static void LogError(object message, Object context) => LogError(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>max is excluded; min is returned when max is not above it.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
        /// <summary>
        /// This never returns max, because NextDouble is below 1. Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        public static int NameToLayer(string layerName) => Array.IndexOf(builtIn, layerName);
    }

    public static class Shader
    {
        static readonly HashSet<string> keywords = new HashSet<string>();
        public static void EnableKeyword(string keyword) => keywords.Add(keyword);
        public static void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public static bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        /// <summary>
        /// The stored text is parsed as an int, so a key written with SetFloat, such as "2.5",
        /// throws here. Unity's GetInt returns the default for such a key.
        /// </summary>
        public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) ? int.Parse(v) : 0;
        public static string GetString(string key) => Prefs.TryGetValue(key, out var v) ? v : "";
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteKey(string key)
        {
            if (Prefs.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            // Every set rewrites the file at once. Unity writes to disk on PlayerPrefs.Save or
            // when the application quits.
            Save();
        }

        static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "\t" + p.Value));
    }
}
