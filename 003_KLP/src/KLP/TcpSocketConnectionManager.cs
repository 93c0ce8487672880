using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace KLP
{

/// <summary>
/// Plain TCP: one socket, a MessageReceiver and a MessageSender thread on it.
/// </summary>
public class TcpSocketConnectionManager : IConnectionManager
{
    private readonly SocketConditionManager conditionManager;
    private readonly KLPClient client;
    /// <summary>
    /// Guards only the socket field, which a connect thread sets and CloseSocket clears.
    /// </summary>
    private readonly object socketLock = new object();
    private Socket socket;

    public TcpSocketConnectionManager(SocketConditionManager conditionManager, KLPClient client)
    {
        this.conditionManager = conditionManager;
        this.client = client;
    }

    public static string Scheme()
    {
        return "tcp";
    }

    public string CurrentScheme()
    {
        return Scheme();
    }

    public bool TryConnect(string url)
    {
        return TryConnect(new string[] { url });
    }

    public bool TryConnect(string[] urls)
    {
        return StartConnect(urls, false);
    }

    /// <summary>
    /// Called on the receiver thread (PrivateMessageHandler), so the new connection is made on a
    /// thread of its own, which waits for the old receiver to end.
    /// </summary>
    public bool TryReconnect(string url)
    {
        // Deactivated on the calling thread. If BeginConnecting then refuses, nothing is tried and
        // no event is pushed.
        conditionManager.Deactivating(false, false);
        Thread reconnectThread = new Thread(() =>
        {
            if (conditionManager.BeginConnecting())
            {
                RunConnect(new string[] { url }, true);
            }
        });
        reconnectThread.IsBackground = true;
        reconnectThread.Name = "KLPReconnectThread";
        reconnectThread.Start();
        // True only means the thread was started; the outcome arrives later as events or a new
        // login.
        return true;
    }

    public void TryClose(bool graceful)
    {
        conditionManager.Deactivating(graceful);
    }

    private bool StartConnect(string[] urls, bool reconnect)
    {
        if (!conditionManager.BeginConnecting())
        {
            client.Logger.Error("Can't connect: the client is not idle");
            return false;
        }

        Thread connectThread = new Thread(() => RunConnect(urls, reconnect));
        connectThread.IsBackground = true;
        connectThread.Name = "KLPConnectThread";
        connectThread.Start();
        return true;
    }

    private void RunConnect(string[] urls, bool reconnect)
    {
        // Reported only when the url list is empty; every failed url replaces it.
        Exception lastError = new SocketException((int)SocketError.HostNotFound);
        // Urls are tried in order; the first that connects wins and the rest are skipped.
        foreach (string url in urls)
        {
            string host;
            int port;
            try
            {
                KLPClient.ConvertUrlToIp(url, out host, out port);
            }
            catch (Exception e)
            {
                lastError = e;
                continue;
            }

            Socket newSocket = null;
            try
            {
                client.Logger.Debug("Connecting to " + host + ":" + port);
                newSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                newSocket.NoDelay = true;
                IAsyncResult pending = newSocket.BeginConnect(host, port, null, null);
                // Seconds to milliseconds: 2.5 gives 2500. Zero or less waits without limit.
                int timeout = (int)(client.ConfigConnectionTimeOutSeconds * 1000);
                if (!pending.AsyncWaitHandle.WaitOne(timeout > 0 ? timeout : Timeout.Infinite))
                {
                    throw new SocketException((int)SocketError.TimedOut);
                }
                // EndConnect raises the connect error, if any, so the catch below handles it.
                newSocket.EndConnect(pending);
            }
            catch (Exception e)
            {
                client.Logger.Debug("Connect to " + url + " failed: " + e.Message);
                lastError = e;
                if (newSocket != null)
                {
                    newSocket.Close();
                }
                continue;
            }

            lock (socketLock)
            {
                // Stored before Establish so the close callback can find and clear it.
                socket = newSocket;
            }
            if (!conditionManager.Establish(() => CloseSocket(newSocket)))
            {
                newSocket.Close();
                return;
            }

            client.Logger.Info("Connected to " + host + ":" + port);
            conditionManager.SetWorkers(new MessageReceiver(client, conditionManager, newSocket), new MessageSender(client, conditionManager, newSocket));

            // A reconnect logs in again instead of telling the application; only a first connect
            // pushes Connected.
            if (reconnect)
            {
                client.Auth();
            }
            else
            {
                KLPEvent connected;
                if (KLPEventFactory.MakeKLPEvent(KLPEventType.Connected, host, port, out connected))
                {
                    client.PushEvent(connected);
                }
            }
            return;
        }

        // State is updated before ErrorConnect is pushed, so the application sees it already idle.
        conditionManager.ConnectFailed();
        KLPEvent failed;
        if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorConnect, lastError, out failed))
        {
            client.PushEvent(failed);
        }
    }

    private void CloseSocket(Socket closing)
    {
        try
        {
            closing.Shutdown(SocketShutdown.Both);
        }
        catch (Exception)
        {
            // Already reset by the peer.
        }
        closing.Close();
        lock (socketLock)
        {
            // Cleared only if it is still this socket, so closing an old one leaves a newer
            // connection in place.
            if (socket == closing)
                socket = null;
        }
    }
}

}
