using System;
using System.Collections.Generic;

namespace KLP
{

/// <summary>
/// FIFO queue that holds at most MaxCount items. Enqueue refuses an item while the queue is full,
/// and Dequeue returns the default value when it is empty. Lowering MaxCount keeps the items already
/// held; it only refuses new ones until the count drops below it.
/// </summary>
public class CountingQueue<T>
{
    private readonly Queue<T> queue = new Queue<T>();
    private int maxCount;

    public CountingQueue(int maxCount)
    {
        this.maxCount = maxCount;
    }

    public int MaxCount
    {
        get { return maxCount; }
        set { maxCount = value; }
    }

    public int Count
    {
        get { return queue.Count; }
    }

    public bool IsFull
    {
        get { return queue.Count >= maxCount; }
    }

    public bool Enqueue(T item)
    {
        if (IsFull)
        {
            return false;
        }

        queue.Enqueue(item);
        return true;
    }

    public T Dequeue()
    {
        if (queue.Count == 0)
        {
            return default(T);
        }

        return queue.Dequeue();
    }

    public void Clear()
    {
        queue.Clear();
    }
}

}
