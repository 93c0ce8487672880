using System;
using System.Threading;

namespace KLP
{

/// <summary>
/// State of the client's one connection, shared by the sender, the receiver and the connection
/// manager: Idle → Connecting → Established → (ClosingGraceful →) Closing → Idle.
/// It also watches the keep-alive: while established, a connection that has received nothing for
/// the keep-alive time-out (or, while asleep, for the sleep time) is closed. A time-out of 0 turns
/// the watch off.
/// </summary>
public class SocketConditionManager
{
    private enum Condition
    {
        Idle,
        Connecting,
        Established,
        ClosingGraceful,
        Closing,
    }

    private readonly KLPClient client;
    private readonly object conditionLock = new object();
    private Condition condition = Condition.Idle;

    private double keepAliveTimeOutSeconds = 0;
    private double sleepSeconds = 0;
    private bool sleeping = false;
    private DateTime lastAlive = DateTime.Now;
    private Timer keepAliveTimer;
    private MessageReceiver receiver;
    private MessageSender sender;

    /// <summary>
    /// Closes the socket of the current connection. The connection manager sets it when it
    /// establishes a connection.
    /// </summary>
    private Action closeSocket;

    public SocketConditionManager(KLPClient client)
    {
        this.client = client;
    }

    public bool IsIdle()            { lock (conditionLock) { return condition == Condition.Idle; } }
    public bool IsConnecting()      { lock (conditionLock) { return condition == Condition.Connecting; } }
    public bool IsEstablished()     { lock (conditionLock) { return condition == Condition.Established; } }
    public bool IsClosingGraceful() { lock (conditionLock) { return condition == Condition.ClosingGraceful; } }
    public bool IsClosing()         { lock (conditionLock) { return condition == Condition.Closing; } }

    /// <summary>
    /// Idle → Connecting. False when the client is not idle. The threads of the previous connection
    /// end once they see the idle state, and are waited for first, so that none of them takes a
    /// message queued for the new connection.
    /// </summary>
    public bool BeginConnecting()
    {
        if (!IsIdle())
            return false;

        JoinWorkers();

        lock (conditionLock)
        {
            if (condition != Condition.Idle)
                return false;
            condition = Condition.Connecting;
            return true;
        }
    }

    /// <summary>
    /// The threads of the established connection (the receiver is null for a WebSocket).
    /// </summary>
    public void SetWorkers(MessageReceiver receiver, MessageSender sender)
    {
        lock (conditionLock)
        {
            this.receiver = receiver;
            this.sender = sender;
        }
    }

    /// <summary>
    /// A thread never waits for itself: a receiver that handles a redirect reconnects from a thread
    /// of its own.
    /// </summary>
    private void JoinWorkers()
    {
        MessageReceiver oldReceiver;
        MessageSender oldSender;
        lock (conditionLock)
        {
            oldReceiver = receiver;
            oldSender = sender;
            receiver = null;
            sender = null;
        }

        string current = Thread.CurrentThread.Name;
        if (oldSender != null && current != "KLPMessageSendThread")
        {
            oldSender.Stop();
        }
        if (oldReceiver != null && current != "KLPMessageReceiveThread")
        {
            oldReceiver.Stop();
        }
    }

    /// <summary>
    /// Connecting → Established with the action that closes this connection's socket.
    /// False when the connect was abandoned meanwhile.
    /// </summary>
    public bool Establish(Action closeSocket)
    {
        lock (conditionLock)
        {
            if (condition != Condition.Connecting)
                return false;
            condition = Condition.Established;
            this.closeSocket = closeSocket;
            sleeping = false;
            lastAlive = DateTime.Now;
        }
        StartKeepAliveWatch();
        return true;
    }

    /// <summary>
    /// Connecting → Idle after a failed connect.
    /// </summary>
    public void ConnectFailed()
    {
        lock (conditionLock)
        {
            if (condition == Condition.Connecting)
                condition = Condition.Idle;
        }
    }

    /// <summary>
    /// Starts closing. With graceful the sender first sends what is queued and then calls
    /// Deactivating(false) itself. Without, the socket is closed now, the state returns to Idle, and
    /// a Disconnected event is pushed if the connection had been established. Returns false when
    /// there was nothing to close.
    /// </summary>
    public bool Deactivating(bool graceful)
    {
        return Deactivating(graceful, true);
    }

    /// <summary>
    /// As Deactivating(graceful); notify false leaves out the Disconnected event (a redirect to
    /// another gateway is no disconnection for the application).
    /// </summary>
    public bool Deactivating(bool graceful, bool notify)
    {
        Action close;
        bool wasOpen;
        lock (conditionLock)
        {
            if (condition == Condition.Idle || condition == Condition.Closing)
                return false;

            if (graceful && condition == Condition.Established)
            {
                condition = Condition.ClosingGraceful;
                return true;
            }

            wasOpen = condition == Condition.Established || condition == Condition.ClosingGraceful;
            condition = Condition.Closing;
            close = closeSocket;
            closeSocket = null;
        }

        StopKeepAliveWatch();
        if (close != null)
        {
            try
            {
                close();
            }
            catch (Exception e)
            {
                client.Logger.Warning("closing socket: " + e.Message);
            }
        }

        lock (conditionLock)
        {
            condition = Condition.Idle;
        }

        if (wasOpen && notify)
        {
            client.Logger.Info("Disconnected");
            KLPEvent disconnected;
            if (KLPEventFactory.MakeKLPEvent(KLPEventType.Disconnected, out disconnected))
            {
                client.PushEvent(disconnected);
            }
        }
        return true;
    }

    /// <summary>
    /// Something arrived from the server.
    /// </summary>
    public void Alive()
    {
        lock (conditionLock)
        {
            lastAlive = DateTime.Now;
        }
    }

    /// <summary>
    /// The server's keep-alive Ping: answered with a Pong carrying the same time stamp.
    /// </summary>
    public void NotifyAliveToServer(long timeStamp)
    {
        Alive();
        Pong pong = new Pong();
        pong.TimeStamp = timeStamp;
        client.Send(pong);
    }

    public void SetKeepAliveTimeOutSeconds(double seconds)
    {
        lock (conditionLock)
        {
            keepAliveTimeOutSeconds = Math.Max(0, seconds);
        }
        if (IsEstablished())
        {
            StartKeepAliveWatch();
        }
    }

    /// <summary>
    /// Goes to sleep (the application is paused): until WakeUp the connection is kept for this many
    /// seconds of silence instead of the keep-alive time-out.
    /// </summary>
    public void SetSleepTime(double seconds)
    {
        lock (conditionLock)
        {
            sleepSeconds = Math.Max(0, seconds);
            sleeping = true;
            lastAlive = DateTime.Now;
        }
    }

    public void WakeUp()
    {
        lock (conditionLock)
        {
            sleeping = false;
            lastAlive = DateTime.Now;
        }
    }

    public bool IsSleeping()
    {
        lock (conditionLock)
        {
            return sleeping;
        }
    }

    private void StartKeepAliveWatch()
    {
        lock (conditionLock)
        {
            if (keepAliveTimer == null)
            {
                keepAliveTimer = new Timer(CheckKeepAlive, null, 1000, 1000);
            }
        }
    }

    private void StopKeepAliveWatch()
    {
        Timer timer;
        lock (conditionLock)
        {
            timer = keepAliveTimer;
            keepAliveTimer = null;
        }
        if (timer != null)
        {
            timer.Dispose();
        }
    }

    private void CheckKeepAlive(object state)
    {
        double limit;
        double silence;
        lock (conditionLock)
        {
            if (condition != Condition.Established)
                return;
            limit = sleeping ? sleepSeconds : keepAliveTimeOutSeconds;
            silence = (DateTime.Now - lastAlive).TotalSeconds;
        }

        if (limit > 0 && silence > limit)
        {
            client.Logger.Warning("Keep-alive time-out: nothing received for " + (int)silence + " seconds");
            KLPEvent newEvent;
            if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorRecv, new TimeoutException("keep-alive time-out"), out newEvent))
            {
                client.PushEvent(newEvent);
            }
            client.Close(false);
        }
    }
}

}
