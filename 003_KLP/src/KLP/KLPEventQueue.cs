using System;
using System.Net.Sockets;
using System.Collections.Generic;

namespace KLP
{
// Receive 받은 데이터를 큐에 저장한 다음 App에서 getEvent() 라는 함수를 호출해서 수신 정보를 얻어갈 수 있도록 하기 위해 수신 데이터를 저장할 큐 객체.
public class KLPEventQueue
{
    private delegate void InitEventFunc(IKLPEvent e);

    // Event 인스턴스 재활용을 위한 풀
    static Queue<IKLPEvent> eventRecyclingPool = new Queue<IKLPEvent>();
    // 풀 보호를 위한 락
    static Object recyclingPoolLock = new Object();

    private CountingQueue<IKLPEvent> queue;


    /// <summary>
    /// Capacity is held by the CountingQueue. MaxKlpCount can be changed later through
    /// ConfigReceiveQueueSize.
    /// </summary>
    public KLPEventQueue(int maxKlpCount)
    {
        this.queue = new CountingQueue<IKLPEvent>(maxKlpCount);
        MaxKlpCount = maxKlpCount;
    }

    public int MaxKlpCount
    {
        get
        {
            return this.queue.MaxCount;
        }
        set
        {
            queue.MaxCount = value;
        }
    }

    public int KlpCount
    {
        get
        {
            return this.queue.Count;
        }
    }

    // if full then return true
    public bool IsFull
    {
        get { return this.queue.IsFull; }
    }

    public void Clear()
    {
        this.queue.Clear();
    }

    public IKLPEvent Dequeue()
    {
        return this.queue.Dequeue();
    }

    /// <summary>
    /// KLPClient checks IsFull through IsEventAvailable before calling this.
    /// </summary>
    public void Enqueue(IKLPEvent e)
    {
        this.queue.Enqueue( e );
    }
}

}
