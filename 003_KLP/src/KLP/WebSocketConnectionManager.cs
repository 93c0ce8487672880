using System;
using System.Threading;
using WebSocketSharp;

namespace KLP
{

/// <summary>
/// The gateway over a WebSocket: each binary message is one datagram, with no length field.
/// MessageSender writes to it; what arrives is decoded here as MessageReceiver decodes a frame.
/// </summary>
public class WebSocketConnectionManager : IConnectionManager
{
    private readonly SocketConditionManager conditionManager;
    private readonly KLPClient client;
    private WebSocket webSocket;

    public WebSocketConnectionManager(SocketConditionManager conditionManager, KLPClient client)
    {
        this.conditionManager = conditionManager;
        this.client = client;
    }

    public static string Scheme()
    {
        return "ws";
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

    public bool TryReconnect(string url)
    {
        // Deactivates the current connection first, so that BeginConnecting below can find the
        // client idle.
        conditionManager.Deactivating(false, false);
        return StartConnect(new string[] { url }, true);
    }

    public void TryClose(bool graceful)
    {
        conditionManager.Deactivating(graceful);
    }

    private bool StartConnect(string[] urls, bool reconnect)
    {
        // Only one connect may run at a time. When the client is not idle, this returns false and
        // no thread is started.
        if (!conditionManager.BeginConnecting())
        {
            client.Logger.Error("Can't connect: the client is not idle");
            return false;
        }

        // The connect runs on a background thread, so this call returns at once. The outcome
        // arrives later as an event or as Auth.
        Thread connectThread = new Thread(() => RunConnect(urls, reconnect));
        connectThread.IsBackground = true;
        connectThread.Name = "KLPConnectThread";
        connectThread.Start();
        return true;
    }

    private void RunConnect(string[] urls, bool reconnect)
    {
        // With an empty url array the loop never runs, and this message is what ErrorConnect
        // carries.
        Exception lastError = new Exception("no url to connect to");
        foreach (string url in urls)
        {
            WebSocket ws = new WebSocket(url);
            string error = null;
            ws.OnError += (s, e) => { error = e.Message; };
            ws.OnMessage += (s, e) => OnMessage(e);
            // Passing ws lets OnClosed ignore closes from sockets that are no longer current.
            ws.OnClose += (s, e) => OnClosed(ws);
            try
            {
                ws.Connect();
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            // Urls are tried in order. The first one that opens wins, and the error of the last
            // failure is kept.
            if (ws.ReadyState != WebSocketState.Open)
            {
                lastError = new Exception(error != null ? error : "connect to " + url + " failed");
                continue;
            }

            webSocket = ws;
            // If Establish refuses, the socket is closed and neither Connected nor ErrorConnect is
            // pushed.
            if (!conditionManager.Establish(() => ws.Close()))
            {
                ws.Close();
                return;
            }

            conditionManager.SetWorkers(null, new MessageSender(client, conditionManager, ws));
            // A reconnect authenticates again instead of pushing Connected.
            if (reconnect)
            {
                client.Auth();
            }
            else
            {
                Uri uri = new Uri(url);
                KLPEvent connected;
                if (KLPEventFactory.MakeKLPEvent(KLPEventType.Connected, uri.Host, uri.Port, out connected))
                {
                    client.PushEvent(connected);
                }
            }
            return;
        }

        conditionManager.ConnectFailed();
        KLPEvent failed;
        if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorConnect, lastError, out failed))
        {
            client.PushEvent(failed);
        }
    }

    private void OnMessage(MessageEventArgs e)
    {
        // Text messages and frames without data are dropped and do not count as activity.
        if (!e.IsBinary || e.RawData == null)
        {
            return;
        }

        conditionManager.Alive();
        client.AddRecvPacketSize(e.RawData.Length);
        if (!MessageReceiver.MessageDeserializeAndHandle(client, e.RawData, e.RawData.Length))
        {
            client.Logger.Error("Deserializing failed");
        }
    }

    /// <summary>
    /// The server closed the socket: the client closes too, which pushes Disconnected.
    /// </summary>
    private void OnClosed(WebSocket ws)
    {
        // A close counts only for the current socket while established. Closes of failed attempts
        // do nothing.
        if (ws == webSocket && conditionManager.IsEstablished())
        {
            client.Logger.Info("The socket closed by peer(host)");
            client.Close(false);
        }
    }
}

}
