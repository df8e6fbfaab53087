// Stand-in for the Unity engine: PlayerPrefs kept in a JSON file under Application.persistentDataPath,
// written on every change so the values survive a restart. Plain code; not a rebuilt engine.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        internal static string loadedFrom;
        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        // (Re)reads the file when first used, after EngineLoop.Reset, or when persistentDataPath changed.
        static Store Data
        {
            get
            {
                string path = FilePath;
                if (store == null || loadedFrom != path)
                {
                    store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                    loadedFrom = path;
                }
                return store;
            }
        }

        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented)); }

        static void Set<T>(Dictionary<string, T> d, string key, T value)
        {
            var s = Data;
            s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key);
            d[key] = value;
            Save();
        }
        static T Get<T>(Dictionary<string, T> d, string key, T fallback) { T v; return d.TryGetValue(key, out v) ? v : fallback; }

        public static void SetInt(string key, int value) { Set(Data.ints, key, value); }
        public static void SetString(string key, string value) { Set(Data.strings, key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(Data.ints, key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(Data.floats, key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(Data.strings, key, defaultValue); }
    }
}
