/*
 * Size-bounded cache that evicts least recently used entries, built on LinkedHashMap. Sizes come
 * from the OnSizeOf delegate, with negative results clamped to zero. Every Put and every change of
 * maxSize trims from the oldest end until the total fits, calling OnEvicted for each removed
 * entry.
 */
using System.Collections.Generic;

/// <summary>
/// LruCache<K, V> implement Android class of same name.
/// </summary>
public class LruCache<K, V>
{
    public delegate int OnSizeOfFunc(K key, V value);
    public delegate void OnEvictedFunc(K key, V value);

    OnSizeOfFunc OnSizeOf;
    OnEvictedFunc OnEvicted;

    LinkedHashMap<K, V> mMap;
    int mSize;
    int mMaxSize;

    int mPutCount;
    int mEvictionCount;
    int mHitCount;
    int mMissCount;

    public LruCache(int maxSize, OnSizeOfFunc onSizeOf, OnEvictedFunc onEvicted)
    {
        mMaxSize = maxSize;
        mMap = new LinkedHashMap<K, V>();
        OnSizeOf = onSizeOf;
        OnEvicted = onEvicted;
    }

    public int size             { get { return mSize; } }
    /// <summary>
    /// Setting a smaller limit trims at once.
    /// </summary>
    public int maxSize          { get { return mMaxSize; } set { TrimToSize(mMaxSize = value); } }
    public int putCount         { get { return mPutCount; } }
    public int evictionCount    { get { return mEvictionCount; } }
    public int hitCount         { get { return mHitCount; } }
    public int missCount        { get { return mMissCount; } }

    public V Get(K key)
    {
        V value = mMap.Get(key);
        // A stored null value counts as a miss.
        if (value != null)
        {
            mHitCount++;
        }
        else
        {
            mMissCount++;
        }

        return value;
    }

    public V Put(K key, V value)
    {
        mPutCount++;
        // The new value's size is added before a replaced value's size is subtracted. Example:
        // limit 100, entry a of size 60, Put b of size 50 gives 110, so a is evicted and size
        // returns to 50.
        mSize += SizeOf(key, value);

        V previous = mMap.Put(key, value);
        if (previous != null)
        {
            mSize -= SizeOf(key, previous);
        }

        TrimToSize(mMaxSize);
        return previous;
    }

    public V Remove(K key)
    {
        V removed = mMap.Remove(key);
        if (removed != null)
        {
            mSize -= SizeOf(key, removed);
        }

        return removed;
    }

    public void Clear()
    {
        // Since sizes never go below zero, size > -1 always holds, so the loop evicts until the
        // map is empty, calling OnEvicted for each entry.
        TrimToSize(-1);
    }

    int SizeOf(K key, V value)
    {
        int result = OnSizeOf(key, value);
        if (result < 0)
        {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// The IsEmpty and null checks end the loop even if the recorded size stays above the limit.
    /// </summary>
    void TrimToSize(int maxSize)
    {
        while (mSize > maxSize && !mMap.IsEmpty)
        {
            Pair<K, V> pair = mMap.Last;
            if (pair == null)
            {
                break;
            }

            K key = pair.First;
            V value = pair.Second;

            mMap.Remove(key);
            mSize -= SizeOf(key, value);
            mEvictionCount++;

            OnEvicted(key, value);
        }
    }

    public void DebugDump()
    {
        mMap.DebugDump();
    }
}
