// Stand-in for Unity's PlayerPrefs: string keys kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
    public static class PlayerPrefs {
        static Dictionary<string, string> s_Values;
        static string s_File;

        static Dictionary<string, string> Values {
            get {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (s_Values == null || s_File != file) {
                    s_File = file;
                    s_Values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        /// <summary>
        /// Only Save writes the file: unlike Unity, which also saves on quit, changes made without
        /// Save are lost when the process ends.
        /// </summary>
        public static void Save() { string json = JsonSerializer.Serialize(Values); File.WriteAllText(s_File, json); }
    }
}
