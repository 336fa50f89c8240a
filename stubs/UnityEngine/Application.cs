// A stand-in for Unity's Time, Screen, PlayerPrefs, QualitySettings, Application and Debug, not
// the real engine: written from the calls the game makes. A frame lasts 0.02 s of game time; the
// screen is 800 x 600; PlayerPrefs live in memory and in the file that Host names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameTime = 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime => FrameTime * timeScale;
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever the machine; Unity reports the platform the
        /// player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Only prints the URL; Unity hands it to the system to open, for example in a browser.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
    }

    public static class QualitySettings
    {
        internal static int level;

        /// <summary>
        /// Only records the index; applyExpensiveChanges is ignored and nothing is applied, whereas
        /// Unity switches its rendering settings to that level.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    // Saved one entry a line: key TAB i|s TAB value (tabs, newlines and backslashes escaped).
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, (bool isInt, string value)> entries = new Dictionary<string, (bool, string)>();
        internal static string path;

        public static int GetInt(string key, int defaultValue) =>
            entries.TryGetValue(key, out var e) && e.isInt ? int.Parse(e.value) : defaultValue;

        public static void SetInt(string key, int value) => entries[key] = (true, value.ToString());

        public static string GetString(string key, string defaultValue) =>
            entries.TryGetValue(key, out var e) && !e.isInt ? e.value : defaultValue;

        public static void SetString(string key, string value) => entries[key] = (false, value ?? "");

        public static void DeleteKey(string key) => entries.Remove(key);

        internal static void Clear()
        {
            entries.Clear();
            path = null;
        }

        internal static void Load(string file)
        {
            path = file;
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] f = line.Split('\t');
                if (f.Length != 3 || (f[1] != "i" && f[1] != "s")) continue;
                if (f[1] == "i" && !int.TryParse(f[2], out _)) continue;
                entries[Unescape(f[0])] = (f[1] == "i", Unescape(f[2]));
            }
        }

        internal static void Save()
        {
            if (path == null) return;
            var sb = new StringBuilder();
            foreach (var (key, e) in entries)
                sb.Append(Escape(key)).Append('\t').Append(e.isInt ? 'i' : 's').Append('\t').Append(Escape(e.value)).Append('\n');
            File.WriteAllText(path, sb.ToString());
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
