using System.Collections;

using UnityEngine;

/// <summary>
/// Changed CachedWWW implementation that caches an image.
/// </summary>
public class ImageCache : System.IDisposable
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ImageCache"/> class.
    /// </summary>
    /// <param name="url">The download URL.</param>
    public ImageCache(string url, bool ignoreCache) : this(url, null, ignoreCache)
    {
    }

    /// <summary>
    /// Unless ignoreCache is set, the memory cache is checked first, and a hit completes
    /// synchronously without downloading. Downloaded data is stored in memory even when ignoreCache
    /// is set.
    /// </summary>
    public ImageCache(string url, Hashtable headers, bool ignoreCache)
    {
        this.url = url;
        if (!ignoreCache)
        {
            if ((mData = MemoryContext.SharedInstance.Get(url)) != null)
            {
                isDone = true;
                return;
            }
        }

        // The variable is declared before assignment so the anonymous delegate can capture it and
        // dispose it when done.
        CachedWWW www = null;
        www = new CachedWWW(url, headers, ignoreCache, delegate(byte[] data) {
            if (data != null)
            {
                // This replaces any earlier bytes for this url and makes the entry the most
                // recently used.
                MemoryContext.SharedInstance.Put(url, mData = data);
            }
            else
            {
                error = www.error;
            }
            isDone = true;
            
            www.Dispose();
        });
    }
    /// <summary>
    /// Returns the URL of loaded image.
    /// </summary>
    /// <value>The url.</value>
    public string url { get; private set; }

    /// <summary>
    /// Error while CachedWWW fetching data from server.
    /// </summary>
    /// <value>The error.</value>
    public string error { get; private set; }

    /// <summary>
    /// isDone will return true when Unity WWW done to fetch the resource.
    /// </summary>
    /// <value><c>true</c> if is done; otherwise, <c>false</c>.</value>
    public bool isDone { get; private set; }

    /// <summary>
    /// Caching image are stored in a least recently used (LRU) cache 
    /// in RAM for fast loading.
    /// Amount of memory to store the downloaded images is specifiable.
    /// </summary>
    /// <value>Memory size in byte.</value>
    public static int MaxSize
    {
        // Setting this on a live cache evicts entries immediately down to the new limit.
        get { return MemoryContext.MaxSize; }
        set { MemoryContext.MaxSize = value; }
    }
    

    /// <summary>
    /// WWW#LoadImageIntoTexture equivalent.<see cref="http://docs.unity3d.com/Documentation/ScriptReference/WWW.LoadImageIntoTexture.html"/>
    /// </summary>
    /// <param name="tex">The texture to load image into.</param>
    public void LoadImageIntoTexture(Texture2D tex)
    {
        if (mData != null)
        {
            tex.LoadImage(mData);
        }
    }

    /// <summary>
    /// WWW.bytes equivalent.
    /// </summary>
    /// <value>The downloaded data in byte array.</value>
    public byte[] bytes
    {
        get
        {
            return mData;
        }
    }

    /// <summary>
    /// WWW.bytesDownloaded equivalent.
    /// </summary>
    /// <value>The downloaded data size in byte.</value>
    public int bytesDownloaded
    {
        get
        {
            if (mData != null)
            {
                return mData.Length;
            }
            else 
            {
                return 0;
            }
        }
    }

    byte[] mData;
    Texture2D mTexture;
    /// <summary>
    /// WWW.texture equivalent. 
    /// WARN: Create new Texture2D and loads cached data every function call.
    /// </summary>
    /// <value>The texture object which represents image in cache data.</value>
    public Texture2D texture
    {
        get
        {
            if (mData == null)
            {
                return null;
            }

            if (mTexture == null)
            {
                Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
                if (tex.LoadImage(mData))
                {
                    mTexture = tex;
                }
            }
            return mTexture;
       }
    }

    /// <summary>
    /// Release all resource in used.
    /// </summary>
    public void Dispose()
    {
        // This only drops this object's references; the bytes remain in the shared memory cache.
        mData = null;
        mTexture = null;
    }

    /// <summary>
    /// Dump statistical information
    /// </summary>
    public static void DumpLRU()
    {
        MemoryContext.SharedInstance.DebugDump();
    }
}
