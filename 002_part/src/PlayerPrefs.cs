/*
 * Static class with the same name as Unity's PlayerPrefs that forwards each call with Postfix
 * appended to the key, so every environment keeps separate stored values. Postfix is read once
 * from the environment's PrefsPostfix and cached. A later change of environment does not affect it
 * unless Postfix is reassigned.
 */
using UnityEngine;

public static class PlayerPrefs {
    private static string postfix;
    public static string Postfix {
        get {
            // Checks for null rather than empty, so an empty postfix stays cached; assigning null
            // forces a fresh read on the next access.
            if(postfix == null)
                postfix = GalvelioEnvironment.Instance.Value.PrefsPostfix;
            return postfix;
        }
        set {
            postfix = value;
        }
    }

    public static string GetString(string key) {
        return UnityEngine.PlayerPrefs.GetString(key+Postfix);
    }
    public static string GetString(string key, string defaultValue) {
        return UnityEngine.PlayerPrefs.GetString(key+Postfix, defaultValue);
    }

    public static int GetInt(string key) {
        return UnityEngine.PlayerPrefs.GetInt(key+Postfix);
    }
    public static int GetInt(string key, int defaultValue) {
        return UnityEngine.PlayerPrefs.GetInt(key+Postfix, defaultValue);
    }

    public static float GetFloat(string key) {
        return UnityEngine.PlayerPrefs.GetFloat(key+Postfix);
    }
    public static float GetFloat(string key, float defaultValue) {
        return UnityEngine.PlayerPrefs.GetFloat(key+Postfix, defaultValue);
    }

    public static void SetString(string key, string value) {
        UnityEngine.PlayerPrefs.SetString(key+Postfix, value);
    }
    public static void SetInt(string key, int value) {
        UnityEngine.PlayerPrefs.SetInt(key+Postfix, value);
    }

    public static void SetFloat(string key, float value){
        UnityEngine.PlayerPrefs.SetFloat(key+Postfix, value);
    }

    public static bool HasKey(string key) {
        return UnityEngine.PlayerPrefs.HasKey(key+Postfix);
    }

    /// <summary>
    /// Not suffixed: clears keys of all environments.
    /// </summary>
    public static void DeleteAll() {
        UnityEngine.PlayerPrefs.DeleteAll();
    }

    public static void DeleteKey(string key) {
        UnityEngine.PlayerPrefs.DeleteKey(key+Postfix);
    }
    /// <summary>
    /// Uses the given postfix verbatim, bypassing the cached Postfix.
    /// </summary>
    public static void DeleteKey(string key, string postfix) {
        UnityEngine.PlayerPrefs.DeleteKey(key+postfix);
    }

    public static void Save() {
        UnityEngine.PlayerPrefs.Save();
    }
    
}
