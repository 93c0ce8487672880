// Stand-in for the device side of the SDK's caching downloader (the Java class
// com.selledor.unity3d.CachedWWW that CachedWWW and CallbackContext reach through
// AndroidJavaObject), and for java.util.HashMap, which carries its request headers. A query
// downloads the address over HTTP on a worker thread, keeps the bytes in a cache for the
// process, and answers by UnitySendMessage(object, method, key) as the Java side does. It is not
// a sign-in or billing service.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using UnityEngine;

namespace Platform
{
    /// <summary>java.util.HashMap, as far as the game uses it: put.</summary>
    public sealed class JavaHashMap
    {
        public const string JavaClassName = "java.util.HashMap";

        public readonly Dictionary<string, string> Entries = new Dictionary<string, string>();

        public object put(string key, string value)
        {
            string previous;
            Entries.TryGetValue(key, out previous);
            Entries[key] = value;
            return previous;
        }
    }

    /// <summary>com.selledor.unity3d.CachedWWW</summary>
    public sealed class CachedWWWJava
    {
        public const string JavaClassName = "com.selledor.unity3d.CachedWWW";

        private static readonly HttpClient client = new HttpClient();
        private static readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();

        public bool open(object activity)
        {
            return true;
        }

        public void close()
        {
        }

        public void flush()
        {
        }

        public void delete()
        {
            lock (cache)
                cache.Clear();
        }

        /// <summary>
        /// Starts the download and gives its context at once; objectName.method(key) is sent when
        /// it ends, unless it was cancelled. A cached address answers from the cache unless
        /// ignoreCache is set.
        /// </summary>
        public Context queryData(object activity, string objectName, string method, string key, string url, JavaHashMap headers, bool ignoreCache)
        {
            Context context = new Context();
            byte[] cached = null;
            if (!ignoreCache)
            {
                lock (cache)
                    cache.TryGetValue(url, out cached);
            }

            if (cached != null)
            {
                context.Finish(cached, 200, "OK", true);
                EngineHost.UnitySendMessage(objectName, method, key);
                return context;
            }

            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        if (headers != null)
                        {
                            foreach (KeyValuePair<string, string> header in headers.Entries)
                                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                        using (HttpResponseMessage response = client.SendAsync(request, context.Token).GetAwaiter().GetResult())
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                byte[] data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                                lock (cache)
                                    cache[url] = data;
                                context.Finish(data, (int)response.StatusCode, response.ReasonPhrase, false);
                            }
                            else
                            {
                                context.Finish(null, (int)response.StatusCode, response.ReasonPhrase, false);
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                catch (Exception e)
                {
                    context.Finish(null, 0, e.Message, false);
                }

                if (!context.Cancelled)
                    EngineHost.UnitySendMessage(objectName, method, key);
            });
            return context;
        }

        /// <summary>The Java side's query context: the answer of one download.</summary>
        public sealed class Context
        {
            private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
            private byte[] data;
            private int statusCode;
            private string message;
            private bool fromCache;

            internal CancellationToken Token
            {
                get { return cancellation.Token; }
            }

            internal bool Cancelled
            {
                get { return cancellation.IsCancellationRequested; }
            }

            internal void Finish(byte[] data, int statusCode, string message, bool fromCache)
            {
                lock (this)
                {
                    this.data = data;
                    this.statusCode = statusCode;
                    this.message = message ?? string.Empty;
                    this.fromCache = fromCache;
                }
            }

            public bool hasData()
            {
                lock (this)
                    return data != null;
            }

            public byte[] getData()
            {
                lock (this)
                    return data;
            }

            public int getStatusCode()
            {
                lock (this)
                    return statusCode;
            }

            public string getMessage()
            {
                lock (this)
                    return message;
            }

            public bool isCached()
            {
                lock (this)
                    return fromCache;
            }

            public bool cancel(bool mayInterruptIfRunning)
            {
                cancellation.Cancel();
                return true;
            }
        }
    }
}
