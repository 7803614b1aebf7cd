// Stand-in for the Unity engine's PlayerPrefs: saved to a text file (env var UNITY_PLAYERPREFS, or PlayerPrefs.txt
// beside the program) on every change, one "type key value" line per key, key and value URI-escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split(' ');
                            if (parts.Length != 3)
                                continue;
                            string key = Uri.UnescapeDataString(parts[1]);
                            string value = Uri.UnescapeDataString(parts[2]);
                            if (parts[0] == "int")
                                values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                            else if (parts[0] == "float")
                                values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                            else
                                values[key] = value;
                        }
                    }
                }
                return values;
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(type + " " + Uri.EscapeDataString(pair.Key) + " " + Uri.EscapeDataString(value));
            }
            File.WriteAllLines(FilePath, lines);
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Unity keeps changes in memory and writes them on Save or when the application quits.
            // This stub rewrites the whole file on every set.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        // Forgets what was read; the next call reads the file again (its path may have changed).
        internal static void Reset()
        {
            values = null;
        }
    }
}
