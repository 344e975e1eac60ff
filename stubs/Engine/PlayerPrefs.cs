// Stands in for UnityEngine.PlayerPrefs: ints and strings kept in a JSON file (EngineHost.PlayerPrefsPath),
// written through on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_store;
        static string s_loadedPath;

        // Loaded from the file on first use, and again when the host points PlayerPrefsPath elsewhere.
        static Store Data
        {
            get
            {
                string path = EngineHost.PlayerPrefsPath;
                if (s_store != null && s_loadedPath == path) return s_store;
                s_loadedPath = path;
                s_store = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                return s_store;
            }
        }

        static void Write()
        {
            // With PlayerPrefsPath null, values live only in memory and Save writes nothing,
            // whereas Unity's PlayerPrefs persist.
            if (s_loadedPath == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(s_loadedPath)));
            File.WriteAllText(s_loadedPath, JsonSerializer.Serialize(s_store));
        }

        static void Remove(string key) { Data.ints.Remove(key); Data.strings.Remove(key); }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Write(); }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value ?? ""; Write(); }
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
        public static void Save() => Write();

        internal static void Reset() { s_store = null; s_loadedPath = null; }
    }
}
