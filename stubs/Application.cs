// Stand-in for the Unity engine: the application, log, preferences, randomness, time and screen.
// Paths lie beside the build output, so each build reads and writes its own copy of Assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "PersistentData");

        /// <summary>There is no browser or mail client here, so the address is printed.</summary>
        public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }

        internal static void Log(string message) { logMessageReceived?.Invoke(message, "", LogType.Log); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
            Application.Log(message?.ToString());
        }
    }

    /// <summary>Kept as JSON in a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Values()
        {
            if (values == null)
                values = System.IO.File.Exists(File)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                    : new Dictionary<string, string>();
            return values;
        }

        public static string GetString(string key) => Values().TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) { Values()[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values()));
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        /// <summary>An integer from minInclusive up to, not including, maxExclusive.</summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        /// <summary>Set by the host before each frame.</summary>
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }
}
