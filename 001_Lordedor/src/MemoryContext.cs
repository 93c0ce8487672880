/*
 * Persistent in-memory image store: an LRU cache of byte arrays keyed by URL, sized by array
 * length. SharedInstance creates it on first use, and Awake opens the native cache and builds the
 * LRU. MaxSize can change at any time and is applied to a live cache, trimming it immediately.
 * OnDestroy empties the cache, then flushes and closes the native store.
 */
using UnityEngine;


/// <summary>
/// A context object persists during the application runtime. 
/// Do not create this class instance directly. 
/// Use CachedWWW instead.
/// </summary>
/// <seealso cref="CachedWWW"/>
internal class MemoryContext : MonoBehaviour
{
    static MemoryContext instance;

    /// <summary>
    /// Default limit is 10 MiB, 10,485,760 bytes.
    /// </summary>
    static int maxMemorySize = 10 * 1024 * 1024;
    public static int MaxSize 
    {
        get { return maxMemorySize; }
        set 
        {
            maxMemorySize = value;
            if (instance != null)
            {
                instance.ApplyMaxSize();
            }
        }
    }

    LruCache<string, byte[]> mCache;

    public static MemoryContext SharedInstance
    {
        get
        {
            if (instance == null)
            {
                string name = "ImageCache.MemoryContext";
                GameObject container = new GameObject(name);
                DontDestroyOnLoad(container);
                // Awake runs during AddComponent, so mCache exists before this getter returns.
                instance = container.AddComponent<MemoryContext>();
            }
            return instance;
        }
    }

    void ApplyMaxSize()
    {
        if (mCache != null)
        {
            mCache.maxSize = maxMemorySize;
        }
    }

    void Awake()
    {
        bool success = CachedWWW.Open();

        // Each entry's size is its array length; evicted arrays are simply dropped.
        mCache = new LruCache<string, byte[]>(maxMemorySize, delegate(string key, byte[] value) {
            return value.Length;

        }, delegate(string key, byte[] value) {
        });
    }

    /// <summary>
    /// Flush precedes Close so native writes are completed before shutdown.
    /// </summary>
    void OnDestroy()
    {
        if (mCache != null)
        {
            mCache.Clear();
        }
        CachedWWW.Flush();
        CachedWWW.Close();
    }

    public byte[] Get(string url)
    {
        return mCache.Get(url);
    }

    public byte[] Put(string url, byte[] data)
    {
        return mCache.Put(url, data);
    }

    public void Clear()
    {
        mCache.Clear();
    }

    public void DebugDump()
    {
        mCache.DebugDump();
    }
}
