using System;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Generic;

using bridetia.klp.protocol;
using bridetia.klp.protocol.client_to_user_gateway;
using bridetia.klp.protocol.user_gateway_to_client;
using bridetia.klp.protocol.user_gateway_to_client.credentials;

using Thrift.Protocol;
using Thrift;

namespace KLP
{
/// <summary>
/// Owns the send queue, which the connection manager drains through SafelyGetMessage, and the
/// bounded event queue, which the application drains through PopEvent. Instances come only from
/// CreateClient.
/// </summary>
public class KLPClient : IKLPClient
{
    private KLPEventQueue eventQueue;
    private SocketConditionManager socketConditionManager;
    private IConnectionManager connectionManager;
    private Logger logger;
    private KLPEventCallback eventCallback;

    /// <summary>
    /// Byte totals reported through AddSentPacketSize and AddRecvPacketSize. They are guarded by
    /// statisticsLock and reset to zero only by the Reset methods.
    /// </summary>
    private int sentPacketSize = 0;
    private int recvPacketSize = 0;
    private int sequence = 0;
    private Queue<IMessage> sendQueue = new Queue<IMessage>();
    /// <summary>
    /// PopEvent sets this after every pop. IsEventAvailable waits on it while the event queue is
    /// full, so a producer blocks until the application takes an event.
    /// </summary>
    private AutoResetEvent klpPopEvent = new AutoResetEvent( false );
    /// <summary>
    /// Send sets this on every enqueue, so SafelyGetMessage wakes before its 10 ms wait runs out.
    /// </summary>
    private AutoResetEvent klpSendEvent = new AutoResetEvent( false );

    /// <summary>
    /// Holds the last login request passed to Send(IRequest), which Auth replays. It stays null
    /// until the application sends a login.
    /// </summary>
    private ReqLogin userInfo = null;

    // thread lock를 위한 객체
    private Object threadLock = new Object();
    private Object addressLock = new Object();
    private Object stateLock = new Object();
    private Object closingStateLock = new Object();
    private Object sendQueueLock = new Object();
    private Object eventQueueLock = new Object();
    private Object disconnectLock = new Object();
    private Object statisticsLock = new Object();
    private Object optionalDictLock = new Object();

    /// <summary>
    /// Milliseconds that Pause waits for the send queue to empty after the pause notice.
    /// </summary>
    private const int PAUSE_SEND_WAIT_LIMIT = 1000;

    // 환경변수
    private float connectionTimeOutSeconds = 5.0f;
    private ThreadPriority threadPriority = ThreadPriority.Highest;

    /// <summary>
    /// The event queue starts with room for 100 events. ConfigReceiveQueueSize can change this
    /// later.
    /// </summary>
    private KLPClient()
    {
        Initialize();

        socketConditionManager = new SocketConditionManager( this );
        CompositeLogger logger = new CompositeLogger();
        logger.AddLogger( new ConsoleLogger() );
        this.logger = logger;

        eventQueue = new KLPEventQueue(100);
    }

    /// <summary>
    /// When the client is collected, any remaining connection is closed with graceful set to false.
    /// </summary>
    ~KLPClient()
    {
        if( connectionManager != null )
        {
            connectionManager.TryClose(/* is gracefull = */false);
        }
    }

    private void Initialize()
    {
        sequence = 0;
    }

    public float ConfigConnectionTimeOutSeconds
    {
        set
        {
            connectionTimeOutSeconds = value;
        }

        get
        {
            return connectionTimeOutSeconds;
        }
    }

    public int ConfigReceiveQueueSize
    {
        set
        {
            lock( eventQueueLock )
            {
                eventQueue.MaxKlpCount = value;
            }
        }

        get
        {
            lock( eventQueueLock )
            {
                return eventQueue.MaxKlpCount;
            }
        }
    }

    /// <summary>
    /// Divides by 1024 while the value is strictly greater than 1024, and keeps only the last
    /// remainder as the fraction. Example: 1536 gives q 1 and r 512, so the result is "1.5 KB".
    /// Exactly 1024 stays "1024 bytes". Four or more divisions return the TB message.
    /// </summary>
    private string FormattingDataSizeWithUnit( int dataSize )
    {
        int MAX = 1024;
        int q = dataSize;
        int r = 0;
        int unitCount = 0;
        while( q > MAX )
        {
            unitCount++;
            r = q%MAX;
            q /= MAX;
        }

        float result = q + r / (float)MAX;

        string unit = "";
        switch( unitCount )
        {
        case 0:
            unit = "bytes";
            break;
        case 1:
            unit = "KB";
            break;
        case 2:
            unit = "MB";
            break;
        case 3:
            unit = "GB";
            break;
        default:
            return "Packet size is over TB";
        }

        return result.ToString() + " " + unit;
    }

    /// <summary>
    /// For ShowLogs only the key's presence matters, and its value is ignored. Keys not tested here
    /// have no effect.
    /// </summary>
    private void HandleOptions(Dictionary<KLPLibraryOptionKeys, double> options)
    {
        if(options.ContainsKey(KLPLibraryOptionKeys.KeepAliveTimeOut))
        {
            socketConditionManager.SetKeepAliveTimeOutSeconds(options[KLPLibraryOptionKeys.KeepAliveTimeOut]);
        }

        if(options.ContainsKey(KLPLibraryOptionKeys.ShowLogs))
        {
            SetLogger("PRINT");
        }
    }

    // 프로토콜이 urls중 몇개 프로토콜 형식에 맞지 않으면 유효하지 않은 프로토콜로 판단
    private bool IsProtocol(string url, string protocolScheme)
    {
        // A url counts only if it parses, its scheme matches ignoring case, and it has a host and
        // a positive port. A null or empty url returns false. A url that fails to parse also
        // returns false and logs a warning.
        if ( !string.IsNullOrEmpty(url) )
        {
            try
            {
                Uri uri = new Uri(url);

                if(uri.Scheme.Equals(protocolScheme, StringComparison.OrdinalIgnoreCase)
                && uri.Host.Length > 0
                && uri.Port > 0)
                {
                    return true;
                }
            }
            catch( Exception )
            {
                Logger.Warning("error occured when parsing url : " + url);
            }
        }
        return false;
    }

    /// <summary>
    /// Every url must match the scheme, so one mismatch rejects the whole list. An empty array
    /// returns true, which is why Connect(string[]) checks for empty first.
    /// </summary>
    private bool IsProtocol(string[] urls, string protocolScheme)
    {
        foreach (string url in urls)
        {
            if (!IsProtocol(url, protocolScheme))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Once the level is Print, later calls leave it unchanged. This means ShowLogs cannot be
    /// undone through this method.
    /// </summary>
    public void SetLogger(string logLevel)
    {
        if( logger.LogLevel == LogLevel.Print)
            return;
        logger.LogLevel = LoggerUtil.ParseLogLevel(logLevel);
    }

    public bool RegisterLogger(Logger logger)
    {
        if (logger == null)
        {
            Logger.Warning("logger argument cannot be null");
            return false;
        }

        // The constructor always installs a CompositeLogger, and the field is never reassigned, so
        // this cast succeeds.
        CompositeLogger compositeLogger = Logger as CompositeLogger;
        compositeLogger.AddLogger(logger);
        return true;
    }

    public bool UnRegisterLogger(Logger logger)
    {
        if (logger == null)
        {
            Logger.Warning("logger argument cannot be null");
            return false;
        }

        CompositeLogger compositeLogger = Logger as CompositeLogger;
        compositeLogger.RemoveLogger(logger);
        return true;
    }

    public void AddSentPacketSize( int size )
    {
        lock ( statisticsLock )
        {
            sentPacketSize += size;
        }
    }  

    public void AddRecvPacketSize( int size )
    {
        lock ( statisticsLock )
        {
            recvPacketSize += size; 
        }
    }

    /// <summary>
    /// Replays the login stored by Send(IRequest). If none is stored, null reaches Send, which
    /// returns false and queues nothing.
    /// </summary>
    public void Auth()
    {
        // KLINKServer에서 다음 두개 조건에서 연동클라이언트가 인증하도록 유도함
        // DEAD_TIMEOUT, DISCONNECTED
        // 두개 조건에서는 KLINKServer는 SESSION의 인증상태와 무관하게 인증패킷을 보내준다. 
        Send( (IRequest)userInfo );
    }

    /// <summary>
    /// A message is queued only while the socket condition is established. Otherwise it is dropped
    /// and false is returned.
    /// </summary>
    public bool Send(IMessage message)
    {
        // 전역변수(user)가 null이면 실행안됨. 앱에서 일단 유저정보를 설정해주어야함
        if (message == null)
            return false;

        if( socketConditionManager.IsEstablished() )
        {
            lock( sendQueueLock )
            {
                sendQueue.Enqueue( message );
            }
            // Wakes the thread waiting in SafelyGetMessage.
            klpSendEvent.Set();
            return true;
        }

        return false;

     }

    /// <summary>
    /// Blocks in IsEventAvailable while the queue is full. The event is both queued and handed to
    /// the callback. The callback runs on the pushing thread with eventQueueLock held, so PopEvent
    /// on other threads waits until it returns.
    /// </summary>
    public void PushEvent(KLPEvent klpEvent)
    {
        if( IsEventAvailable() )
        {
            lock ( eventQueueLock )
            {
                Logger.Trace(klpEvent.EventType.ToString() + " pushed");
                eventQueue.Enqueue ( klpEvent );
                if (eventCallback != null)
                {
                    Logger.Trace(klpEvent.EventType.ToString() + " callbacked");
                    eventCallback.Invoke ( klpEvent );
                }
            }
        }
    }

    /// <summary>
    /// Reuses the scheme of the current connection manager, so Connect must have created one first.
    /// </summary>
    public void Reconnect(string ip, int port)
    {
        Logger.Debug("Reconnecting... IP : " + ip + " Port : " + port.ToString() );
        string url = ConvertIpToUrl(ip, port, connectionManager.CurrentScheme());
        connectionManager.TryReconnect(url);
    }

    /// <summary>
    /// Polls in 10 ms waits and returns null once the socket is idle or closing. The graceful-close
    /// check comes after the queue check, so queued messages are still handed out during a graceful
    /// close. Null is returned only when the queue is empty.
    /// </summary>
    public IMessage SafelyGetMessage()
    {
        while (true)
        {
            klpSendEvent.WaitOne( /* msec = */10 );
            if( socketConditionManager.IsIdle() )
            {
                Logger.Debug("Socket is not connected to server");
                return null;
            }

            if( socketConditionManager.IsClosing() )
            {
                return null;
            }

            if (!SafeIsSendQueueEmpty)
                break;

            if( socketConditionManager.IsClosingGraceful() )
            {
                return null;
            }
        }

        // Dequeue throws on an empty queue. This relies on the queue still holding the item seen
        // above, which assumes a single consumer.
        lock( sendQueueLock )
        {
            return sendQueue.Dequeue();
        }
    }

    private bool SafeIsSendQueueEmpty
    {
        get
        {
            lock( sendQueueLock )
            {
                return sendQueue.Count == 0;
            }
        }
    }

    private KLPEventCallback SafeEventCallback
    {
        get
        {
            lock( eventQueueLock )
            {
                return eventCallback;
            }
        }

        set
        {
            lock( eventQueueLock )
            {
                eventCallback = value;
            }
        }
    }

    /// <summary>
    /// Returns true at once when there is room. When the queue is full, it waits without a timeout
    /// for the next PopEvent and then returns true, so it never returns false.
    /// </summary>
    public bool IsEventAvailable()
    {
        bool isFull = false;
        lock ( eventQueueLock )
        {
            isFull = eventQueue.IsFull;
        }
        return !isFull || klpPopEvent.WaitOne();
    }

    /// <summary>
    /// The first call after Initialize returns 1.
    /// </summary>
    public int GetNextSequence()
    {
        return ++sequence;
    }

    public Logger Logger
    {
        get
        {
            return logger;
        }
    }

    public SocketConditionManager SocketConditionManager
    {
        get
        {
            return socketConditionManager;
        }
    }

    /// <summary>
    /// A url that the Uri constructor rejects throws to the caller.
    /// </summary>
    public static void ConvertUrlToIp(string url, out string ip, out int port)
    {
        try
        {
            Uri uri = new Uri(url); 
            ip = uri.Host;
            port = uri.Port;
        }
        catch(Exception e)
        {
            throw e;
        }
    }

    public static string ConvertIpToUrl( string ip, int port, string protocolScheme )
    {
        return String.Format( "{0}://{1}:{2}" , protocolScheme, ip, port);
    }

    public static string[] ConvertIpsToUrls( string[] ips, int port, string protocolScheme )
    {
        string[] converted = new string[ips.Length];
        for (int i = 0; i < ips.Length; i++)
        {
            converted[i] = ConvertIpToUrl(ips[i], port, protocolScheme);
        }

        return converted;
    }

    /// <summary>
    /// Each call builds a separate client with its own queues, locks and statistics.
    /// </summary>
    public static IKLPClient CreateClient()
    {
        return new KLPClient();
    }

    // ip, port로 접속
    public bool Connect(string ip, int port)
    {
        return Connect(ConvertIpToUrl( ip, port, TcpSocketConnectionManager.Scheme() ));
    }

    // ip들중 하나가 접속되면 성공하며 접속된 ip 이외의 ip는 접속종료
    public bool Connect(string[] ipList, int port)
    {
        return Connect(ConvertIpsToUrls( ipList, port, TcpSocketConnectionManager.Scheme()) );
    }

    // url로 접속
    public bool Connect(string url)
    {
        // Connecting is allowed only from the idle state. The url scheme picks the connection
        // manager, and a new one replaces any previous manager.
        if (!socketConditionManager.IsIdle())
        {
            Logger.Error("Can't try to connect. Client is not Idle state");
            return false;
        }

        // TCP socket
        if (IsProtocol(url, TcpSocketConnectionManager.Scheme()))
        {
            connectionManager = new TcpSocketConnectionManager(socketConditionManager, this);
            return connectionManager.TryConnect(url);
        }
        // Web socket
        else if (IsProtocol(url, WebSocketConnectionManager.Scheme()))
        {
            connectionManager = new WebSocketConnectionManager(socketConditionManager, this);
            return connectionManager.TryConnect(url);
        }
        else
        {
            logger.Error("url is invalid");
            return false;
        }
    }

    // urls 중 하나가 접속되면 성공하며 접속된 ip 이외의 ip는 접속 종료
    public bool Connect(string[] urls)
    {
        // This check must come first, because IsProtocol accepts an empty array and would
        // otherwise pass an empty list to the TCP manager.
        if(urls.Length == 0)
        {
            logger.Error("url is empty");
            return false;
        }

        // All urls must share one scheme. A mixed list matches neither branch and fails.
        if (!socketConditionManager.IsIdle())
        {
            Logger.Error("Can't try to connect. Client is not Idle state");
            return false;
        }
        // TCP socket
        if (IsProtocol(urls, TcpSocketConnectionManager.Scheme()))
        {
            connectionManager = new TcpSocketConnectionManager(socketConditionManager, this);
            return connectionManager.TryConnect(urls);
        }
        // Web socket
        else if (IsProtocol(urls, WebSocketConnectionManager.Scheme()))
        {
            connectionManager = new WebSocketConnectionManager(socketConditionManager, this);
            return connectionManager.TryConnect(urls);
        }

        logger.Error("urls is invalid");
        return false;
    }

    /// <summary>
    /// A login request is stored before the connection check, so Auth can replay it even if this
    /// send returns false.
    /// </summary>
    public bool Send(IRequest request)
    {
        if (request != null && request.MessageType == ReqMessageType.ReqLogin)
        {
            logger.Trace("Store user login info for reconnecting");
            userInfo = request as ReqLogin;
        }

        return Send( (IMessage)request );
    }

    /// <summary>
    /// Returns null when nothing is queued.
    /// </summary>
    public IKLPEvent PopEvent()
    {
        IKLPEvent klpEvent;

        lock ( eventQueueLock )
        {
            klpEvent = eventQueue.Dequeue();
            if(klpEvent != null)
            {
                if(klpEvent.EventType == KLPEventType.RecvMessage
                    && klpEvent.Message != null)
                {
                    logger.Trace("poped Event :" + klpEvent.Message.MessageType);
                }
                else
                {
                    logger.Trace("poped Event :" + klpEvent.EventType);
                }
            }
        }
        // This is signalled even when nothing was dequeued, and it releases a producer blocked in
        // IsEventAvailable.
        klpPopEvent.Set();

        if(klpEvent == null)
            return null;
        else
            return klpEvent;
    }

    public void Close(bool graceful)
    {
        Logger.Info("Client requested close");
        if (connectionManager != null)
        {
            connectionManager.TryClose(graceful); 
        }
    }

    /// <summary>
    /// After SendPause, checks the send queue every 300 ms until it is empty or
    /// PAUSE_SEND_WAIT_LIMIT has passed. The call can take a little over one second, and it returns
    /// at the limit even if messages remain.
    /// </summary>
    public void Pause(double pingAliveSeconds)
    {
        Logger.Info("Pause with : " + pingAliveSeconds);
        socketConditionManager.SetSleepTime(pingAliveSeconds);
        PauseResumeSender.SendPause(pingAliveSeconds, this);

        DateTime start = DateTime.Now;
        while (!Utils.IsExpiredMilliSecondsFromNow(start, PAUSE_SEND_WAIT_LIMIT))
        {
            if (SafeIsSendQueueEmpty)
                break;

            Thread.Sleep(300);
        }
    }

    /// <summary>
    /// The callback is installed before pausing, so events pushed during the pause reach it. Resume
    /// removes it.
    /// </summary>
    public void Pause(double pingAliveSeconds, KLPEventCallback callback)
    {
        SafeEventCallback = callback;
        Pause(pingAliveSeconds);
    }

    /// <summary>
    /// The callback is cleared only after the resume notice is sent, so events pushed before that
    /// still reach it.
    /// </summary>
    public void Resume()
    {
        socketConditionManager.WakeUp();
        PauseResumeSender.SendResume( this );
        SafeEventCallback = null;
    }

    /// <summary>
    /// The count is formatted under statisticsLock, so it cannot change while being formatted.
    /// </summary>
    public string SentPacketSize()
    {
        string result;

        lock ( statisticsLock )
        {
            result = FormattingDataSizeWithUnit( this.sentPacketSize );
        }

        return result;
    }

    public void ResetSentPacketSize()
    {
        lock ( statisticsLock )
        {
            this.sentPacketSize = 0;
        }
    }

    public string RecvPacketSize()
    {
        string result; 

        lock ( statisticsLock )
        {
            result = FormattingDataSizeWithUnit( this.recvPacketSize );
        }

        return result;
    }

    public void ResetRecvPacketSize()
    {
        lock ( statisticsLock )
        {
            this.recvPacketSize = 0;
        }
    }

    /// <summary>
    /// Always returns true, whatever keys are given.
    /// </summary>
    public bool SetOptions(Dictionary<KLPLibraryOptionKeys, double> options)
    {
        HandleOptions( options );

        return true;
    }
}

} // namespace KLP
