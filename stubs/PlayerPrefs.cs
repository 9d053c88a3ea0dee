// Stand-in for UnityEngine.PlayerPrefs: int, float and string values, each keeping its type,
// kept in PlayerPrefs.json in the working folder (read at first use, written by Save).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// All values live in one Store that Values reads from the file on first use. The file changes
    /// only when Save is called, whereas Unity also writes its prefs to disk by itself when the
    /// application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static Store store;

        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store Values
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FileName) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FileName), options) : new Store();
                }
                return store;
            }
        }

        public static void SetInt(string key, int value)
        {
            DeleteKey(key);
            Values.ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key);
            Values.floats[key] = value;
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            Values.strings[key] = value;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ints.ContainsKey(key) || Values.floats.ContainsKey(key) || Values.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.ints.Remove(key);
            Values.floats.Remove(key);
            Values.strings.Remove(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
        }

        public static void Save()
        {
            File.WriteAllText(FileName, JsonSerializer.Serialize(Values, options));
        }
    }
}
