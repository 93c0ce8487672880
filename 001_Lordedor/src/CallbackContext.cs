/*
 * Tracks native download requests and routes their completion back to the CachedWWW objects that
 * started them. SharedInstance lazily creates a single persistent GameObject hosting this
 * component. DoQuery sends each request to the native CachedWWW class, passing this object's name,
 * the callback method name and a fresh key. It then stores the returned native context with its
 * caller under that key. OnComplete later receives the key, hands the context to the caller's
 * SetDone and drops the entry, so the dictionary holds only pending requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A context object persists during the application runtime. 
/// Do not create this class instance directly. 
/// Use CachedWWW instead.
/// </summary>
/// <seealso cref="CachedWWW"/>
internal partial class CallbackContext : MonoBehaviour
{
    /// <summary>
    /// Method name passed to the native side; it must match the OnComplete method below.
    /// </summary>
    const string CALLBACK_METHOD = "OnComplete";

    static CallbackContext instance;

    public static string GenerateUUID() { return System.Guid.NewGuid().ToString(); }

    Dictionary<string, Pair<AndroidJavaObject, CachedWWW>> mCallers;

    public static CallbackContext SharedInstance
    {
        get
        {
            if (instance == null)
            {
                // The GUID suffix makes the GameObject name unique, and that name (this.name) is
                // what DoQuery hands to the native side to address callbacks.
                string name = "CachedWWW.CallbackContext." + GenerateUUID();
                GameObject container = new GameObject(name);
                instance = container.AddComponent<CallbackContext>();
                instance.Prepare(container);
            }
            return instance;
        }
    }

    void Prepare(GameObject container)
    {
        // Keeps the container alive across scene loads so pending requests can still be delivered;
        // mCallers must exist before the first StartQuery.
        DontDestroyOnLoad(container);
        mCallers = new Dictionary<string, Pair<AndroidJavaObject, CachedWWW>>();
    }

    public void StartQuery(CachedWWW caller, string url, Hashtable headers, bool ignoreCache)
    {
        DoQuery(caller, url, headers, ignoreCache);
    }

    void DoQuery(CachedWWW caller, string url, Hashtable headers, bool ignoreCache)
    {
        using(AndroidJavaObject request = new AndroidJavaObject("com.selledor.unity3d.CachedWWW"))
        using(AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            if(headers == null)
            {
                headers = new Hashtable();
            }
            
            // When a caller passes its own table, this adds into that table, and Hashtable.Add
            // throws if it already holds this key.
            headers.Add("X-Unity-Version", Application.unityVersion);

            string key = CachedWWW.GenerateKey();
            AndroidJavaObject nativeMap = HashtableToAndroid(headers);

            // The returned native context is kept in mCallers while request, player and activity
            // are disposed when the using blocks end.
            AndroidJavaObject ctx = request.Call<AndroidJavaObject>("queryData"
                                                                  , activity
                                                                  , this.name
                                                                  , CALLBACK_METHOD
                                                                  , key
                                                                  , url
                                                                  , nativeMap
                                                                  , ignoreCache);
            // Only a non-null context is tracked, so only tracked requests can be reached by
            // OnComplete and OnDestroy.
            if (ctx != null)
            {
                mCallers.Add(key, new Pair<AndroidJavaObject, CachedWWW>(ctx, caller));
            }

            // The converted header map is only needed for the queryData call, so it is released
            // right after.
            if(nativeMap != null)
            {
                nativeMap.Dispose();
            }
        }
    }

    void OnComplete(string key)
    {
        Pair<AndroidJavaObject, CachedWWW> pair = mCallers[key]; 
        if (pair != null)
        {
            AndroidJavaObject ctx = pair.First; 
            CachedWWW caller = pair.Second;
            // SetDone takes the native context: it stores it on a caller not yet done, or disposes
            // it if the caller is already done.
            caller.SetDone(ctx);
        }

        // Removing the key after delivery keeps the dictionary limited to requests still in
        // flight.
        mCallers.Remove(key);
    }

    void OnDestroy()
    {

        if (mCallers == null) 
        {
            return;
        }

        // On teardown each pending request is cancelled, its native context released and its
        // caller disposed, which marks that caller done.
        foreach (KeyValuePair<string, Pair<AndroidJavaObject, CachedWWW>> entry in mCallers)
        {
            AndroidJavaObject ctx = entry.Value.First;

            ctx.Call<bool>("cancel", true);
            ctx.Dispose();
            entry.Value.Second.Dispose();
        }
        
        mCallers.Clear();
    }
}
