// Stands in for Unity's engine: Application, Debug, Resources (the placeholder assets), PlayerPrefs and UnityException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // Loads at the end of the frame.
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        /// <summary>
        /// This only sets a flag for the engine loop, while Unity ends the running player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Only the parameterless constructor exists here, unlike Unity's UnityException, which also
    /// takes a message.
    /// </summary>
    public class UnityException : Exception
    {
    }

    // Reads Resources/<path>.prefab (one renderer part a line), .mat and .wav beside the program; null if missing.
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path), name = Path.GetFileName(path);
            // The .mat and .wav files are only checked for existence and their content is never
            // read, whereas Unity loads the asset's data.
            if (File.Exists(file + ".prefab")) asset = LoadModel(file + ".prefab", name);
            else if (File.Exists(file + ".mat")) asset = new Material(name);
            else if (File.Exists(file + ".wav")) asset = new AudioClip { name = name };
            else return null;
            return loaded[path] = asset;
        }

        static GameObject LoadModel(string file, string name)
        {
            GameObject root = null;
            foreach (string line in File.ReadAllLines(file))
            {
                string part = line.Trim();
                if (part.Length == 0 || part.StartsWith("#")) continue;
                if (root == null) { root = new GameObject(name, typeof(Renderer)); continue; }
                new GameObject(part, typeof(Renderer)).transform.Attach(root.transform);
            }
            return Engine.AsAsset(root ?? new GameObject(name, typeof(Renderer)));
        }
    }

    // Kept in $FIREWALL_DATA/prefs.txt (FIREWALL_DATA defaults to ~/.firewall), written by Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

        public static void SetString(string key, string value) { Values[key] = value; }

        public static void SetFloat(string key, float value) { Values[key] = value; }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(kind + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, lines);
        }

        // Read again from the file at the next access.
        internal static void Reload() { values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string text = Uri.UnescapeDataString(p[2]);
                    values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                        : p[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                }
                return values;
            }
        }

        static string FilePath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("FIREWALL_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".firewall");
                return Path.Combine(dir, "prefs.txt");
            }
        }
    }
}
