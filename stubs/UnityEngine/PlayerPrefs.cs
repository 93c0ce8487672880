// Part of the Unity engine stand-in: PlayerPrefs, kept in a JSON file at EngineHost.PlayerPrefsPath (written on every change).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// None of these members checks the calling thread. Unity throws when PlayerPrefs is used off
    /// the main thread.
    /// </summary>
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_Store;
        static string s_LoadedFrom;

        internal static void Unload()
        {
            s_Store = null;
            s_LoadedFrom = null;
        }

        static Store Data
        {
            get
            {
                string path = EngineHost.PlayerPrefsPath;
                if (s_Store == null || s_LoadedFrom != path)
                {
                    s_LoadedFrom = path;
                    s_Store = null;
                    try
                    {
                        if (File.Exists(path))
                            s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("PlayerPrefs: " + path + " could not be read: " + e.Message);
                    }
                    s_Store = s_Store ?? new Store();
                }
                return s_Store;
            }
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            Data.floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.strings[key] = value ?? "";
            Save();
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return Data.ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float v;
            return Data.floats.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Data.strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            Store d = Data;
            return d.ints.ContainsKey(key) || d.floats.ContainsKey(key) || d.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Store d = Data;
            d.ints.Clear();
            d.floats.Clear();
            d.strings.Clear();
            Save();
        }

        public static void Save()
        {
            string path = EngineHost.PlayerPrefsPath;
            try
            {
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                File.WriteAllText(path, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: " + path + " could not be written: " + e.Message);
            }
        }

        static void Remove(string key)
        {
            Store d = Data;
            d.ints.Remove(key);
            d.floats.Remove(key);
            d.strings.Remove(key);
        }
    }
}
