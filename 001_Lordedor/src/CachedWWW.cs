using System.Collections;

using UnityEngine;

/// <summary>
/// WWW implementation that performs a caching.
/// </summary>
public class CachedWWW : System.IDisposable
{
    AndroidJavaObject mContext;
    internal delegate void OnComplete(byte[] data);
    OnComplete onCompleteCallback;
    byte[] mData;
    Texture2D mTexture;
    string mText;

    public CachedWWW(string url) : this(url, null, false, null)
    {
    }

    public CachedWWW(string url, Hashtable headers) : this(url, headers, false, null)
    {
    }

    public CachedWWW(string url, bool ignoreCache) : this(url, null, ignoreCache, null)
    {
    }

    public CachedWWW(string url, Hashtable headers, bool ignoreCache) : this(url, headers, ignoreCache, null)
    {
    }

    /// <summary>
    /// The native query starts immediately. The callback later receives the data on success, or
    /// null when an error was recorded.
    /// </summary>
    internal CachedWWW(string url, Hashtable headers, bool ignoreCache, OnComplete callback)
    {
        this.onCompleteCallback = callback;
        CallbackContext.SharedInstance.StartQuery(this, url, headers, ignoreCache);
        this.url = url;
    }
    /// <summary>
    /// Returns the URL of loaded WWW object.
    /// </summary>
    /// <value>The url.</value>
    /// <seealso cref="http://docs.unity3d.com/Documentation/ScriptReference/WWW-url.html">WWW.url at Unity Script Reference</seealso>
    public string url { get; private set; }

    /// <summary>
    /// WWW.error equivalent.<see cref="http://docs.unity3d.com/Documentation/ScriptReference/WWW-error.html"/>
    /// </summary>
    /// <value>The error.</value>
    public string error { get; private set; }

    /// <summary>
    /// WWW.isDone equivalent.<see cref="http://docs.unity3d.com/Documentation/ScriptReference/WWW-isDone.html"/>
    /// </summary>
    /// <value><c>true</c> if is done; otherwise, <c>false</c>.</value>
    public bool isDone { get; private set; }

    /// <summary>
    /// CachedWWW platform specific initialization.
    /// This method must be called to use caching feature for the first time,
    /// </summary>
    public static bool Open()
    {
        // The native cache is opened with the current Android activity. MemoryContext.Awake calls
        // this before any image is requested through it.
        using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaClass cls_CachedWWW = new AndroidJavaClass("com.selledor.unity3d.CachedWWW"))
        {
            return cls_CachedWWW.CallStatic<bool>("open", activity);
        }
    }


    /// <summary>
    /// CachedWWW platform specific termination.
    /// </summary>
    public static void Close()
    {
        using (AndroidJavaClass cls_CachedWWW = new AndroidJavaClass("com.selledor.unity3d.CachedWWW"))
        {
            cls_CachedWWW.CallStatic("close");
        }        
    }

    /// <summary>
    /// CachedWWW platform specific flush - called by Unity pauseListener.
    /// </summary>
    public static void Flush()
    {

        using (AndroidJavaClass cls_CachedWWW = new AndroidJavaClass("com.selledor.unity3d.CachedWWW"))
        {
            cls_CachedWWW.CallStatic("flush");
        }
    }

    /// <summary>
    /// Clears the cached data stored in platform specific storage area.
    /// </summary>
    public static void Clear()
    {
        using (AndroidJavaClass cls_CachedWWW = new AndroidJavaClass("com.selledor.unity3d.CachedWWW"))
        {
            cls_CachedWWW.CallStatic("delete");
        }
    }

    /// <summary>
    /// The key is a prefix plus a fresh GUID, such as "CachedWWW.&lt;guid&gt;", so every query gets
    /// its own callback key.
    /// </summary>
    internal static string GenerateKey()
    {
        return "CachedWWW." + CallbackContext.GenerateUUID();
    }

    /// <summary>
    /// Release all resource in used.
    /// </summary>
    public void Dispose()
    {
        // Disposing the context also sets isDone. A completion that arrives afterwards is then
        // ignored by SetDone, which only disposes the context it was given.
        DisposeContext();

        mData = null;
        url = null;
        error = null;

        mTexture = null;
        mText = null;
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
            int result;

            if (mData != null)
            {
                result = mData.Length;
            }
            else
            {
                result = 0;
            }

            return result;
        }
    }

    
    /// <summary>
    /// WWW.textureNonReadable equivalent. 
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
                // The 2x2 size is only a starting point, because LoadImage resizes the texture to
                // the image. If decoding fails nothing is stored, so the next access tries again
                // with a new texture.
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
    /// WWW.text equivalent.
    /// </summary>
    /// <value>The downloaded data in Base64 encoded string.</value>
    public string text
    {
        get
        {
            if (mData == null) 
            {
                return string.Empty;
            }

            if (mText == null)
            {
                // The text is the Base64 of the raw bytes, not decoded characters. It is computed
                // once and reused until Dispose.
                mText = System.Convert.ToBase64String(mData);
            }

            return mText;
        }
    }

    /// <summary>
    /// CachedWWW specific method.
    /// </summary>
    /// <value><c>true</c> if the data hits the cache; otherwise, <c>false</c>.</value>
    /// <seealso cref="http://developer.android.com/reference/android/net/http/HttpResponseCache.html#getHitCount()>getHitCount()</seealso>
    public bool cached
    {
        get
        {
            // This is false until the native context arrives, and again after Dispose.
            if (mContext == null)
            {
                return false;
            }
            return mContext.Call<bool>("isCached");
        }
    }

    /// <summary>
    /// CallbackContext.OnComplete calls this. It takes effect at most once per instance: a repeat
    /// call, or a call after Dispose, only disposes the passed context.
    /// </summary>
    internal void SetDone(AndroidJavaObject context)
    {
        if (isDone)
        {
            if (context != null)
            {
                context.Dispose();
            }

            return;
        }
        
        mContext = context;

        // A null context marks the query done with neither data nor error, and the callback is not
        // invoked.
        if (mContext != null) 
        {
            if (mContext.Call<bool>("hasData")) 
            {
                mData = mContext.Call<byte[]>("getData");
            }
            else
            {
                int status = mContext.Call<int>("getStatusCode");
                // The status code and message are combined, so 404 with "Not Found" gives "404 Not
                // Found". mData stays null in this case.
                error = status + " " + mContext.Call<string>("getMessage");
            }

            if (onCompleteCallback != null)
            {
                // The callback receives null whenever an error was recorded.
                onCompleteCallback(error == null ? mData : null);
            }
        }

        isDone = true;
    }

    void DisposeContext()
    {
        if (mContext != null)
        {
            mContext.Dispose();
            mContext = null;
        }

        isDone = true;
    }

}
