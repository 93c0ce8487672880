/*
 * Ordered map with recency ordering: a Dictionary gives key lookup to nodes of a LinkedList that
 * holds the pairs. Put and Get move the entry to the front, so First is the most recently used
 * pair and Last the least recently used one.
 */
using System.Collections.Generic;

/// <summary>
/// LinkedHashMap<K, V> implement Java class of same name.
/// http://docs.oracle.com/javase/1.4.2/docs/api/java/util/LinkedHashMap.html
/// </summary>
internal class LinkedHashMap<K, V>
{
    public LinkedHashMap()
    {
        mMap = new Dictionary<K, LinkedListNode<Pair<K, V>>>();
        mList = new LinkedList<Pair<K, V>>();
    }

    /// <summary>
    /// Each value is the list node itself, so a node can be unlinked or moved without searching the
    /// list.
    /// </summary>
    Dictionary<K, LinkedListNode<Pair<K, V>>> mMap;
    LinkedList<Pair<K, V>> mList;

    public bool IsEmpty
    {
        get { return mMap.Count == 0; }
    }

    public int Count
    {
        get { return mMap.Count; }
    }

    /// <summary>
    /// Replacing a key unlinks the old node and returns its value; a new key returns default(V).
    /// </summary>
    public V Put(K key, V value)
    {
        V oldValue = default(V);

        if (mMap.ContainsKey(key))
        {
            LinkedListNode<Pair<K, V>> oldNode = mMap[key];
            if (oldNode != null)
            {
                mList.Remove(oldNode);
                oldValue = oldNode.Value.Second;
            } 
        }

        // Both new and replaced entries go to the front as the newest.
        mMap[key] = mList.AddFirst(new Pair<K, V>(key, value));

        return oldValue;
    }
    
    public V Get(K key)
    {
        if (mMap.ContainsKey(key))
        {
            LinkedListNode<Pair<K, V>> node = mMap[key];
            if (node != null)
            {
                mList.Remove(node);
                // The same node is moved to the front, so the map entry stays valid without being
                // reassigned.
                mList.AddFirst(node);

                return node.Value.Second;
            }
        }

        return default(V);
    }

    /// <summary>
    /// Returns default(V) when the key is missing.
    /// </summary>
    public V Remove(K key)
    {
        V removed = default(V);

        if (mMap.ContainsKey(key))
        {
            LinkedListNode<Pair<K, V>> node = mMap[key];
            if (node != null)
            {
                removed = node.Value.Second;
                mList.Remove(node);
            }
            mMap.Remove(key);
        }

        return removed;
    }

    public Pair<K, V> First
    {
        get
        {
            return mList.Count > 0 ? mList.First.Value : null;
        }
    }

    /// <summary>
    /// LruCache evicts from here; null when empty.
    /// </summary>
    public Pair<K, V> Last
    {
        get
        {
            return mList.Count > 0 ? mList.Last.Value : null;
        }
    }

    public void DebugDump()
    {
        foreach(Pair<K, V> p in mList)
        {
        }
    }
}
