// Stand-in for UnityEngine.PlayerPrefs (engine stand-in): kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool dirty;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            values.Clear();
            dirty = false;
            if (!File.Exists(FilePath)) return;
            foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement[]>>(File.ReadAllText(FilePath)))
            {
                string kind = p.Value[0].GetString();
                JsonElement v = p.Value[1];
                values[p.Key] = kind == "i" ? v.GetInt32() : kind == "f" ? v.GetSingle() : v.GetString();
            }
        }

        internal static void Flush() { if (dirty) Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var typed = new Dictionary<string, object[]>();
            foreach (var p in values) typed[p.Key] = new[] { p.Value is int ? "i" : p.Value is float ? "f" : "s", p.Value };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(typed));
            dirty = false;
        }

        static void Set(string key, object value) { values[key] = value; dirty = true; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out object v) && (v is float || v is int) ? Convert.ToSingle(v) : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
    }
}
