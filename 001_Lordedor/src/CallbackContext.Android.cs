using UnityEngine;
using System.Collections;

internal partial class CallbackContext
{
    /// <summary>
    /// Copies the headers into a new java.util.HashMap for the native query, keys and values as
    /// strings. A null value is sent as an empty string. The caller disposes the map.
    /// </summary>
    static AndroidJavaObject HashtableToAndroid(Hashtable table)
    {
        AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap");
        foreach (DictionaryEntry entry in table)
        {
            string value = entry.Value == null ? string.Empty : entry.Value.ToString();
            using (AndroidJavaObject previous = map.Call<AndroidJavaObject>("put", entry.Key.ToString(), value))
            {
            }
        }
        return map;
    }
}
