using System;
using System.Net.Sockets;

namespace KLP
{

/// <summary>
/// Kinds of event the client queues. The code names three of them two ways: Connected and
/// CONNECT_SUCCESS, ErrorConnect and CONNECT_FAILED, RecvMessage and MESSAGE_RECEIVED are the same.
/// </summary>
public enum KLPEventType
{
    Connected = 1,
    CONNECT_SUCCESS = Connected,
    ErrorConnect = 2,
    CONNECT_FAILED = ErrorConnect,
    RecvMessage = 3,
    MESSAGE_RECEIVED = RecvMessage,
    Disconnected = 4,
    ErrorRecv = 5,
    ErrorSend = 6,
}

public struct KLPConnected
{
    public string host;
    public int port;
}

public struct KLPError
{
    public int code;
    public string msg;
}

public interface IKLPEvent
{
    KLPEventType EventType { get; }
    KLPConnected Connected { get; }
    KLPError Error { get; }
    IAnswer Message { get; }
}

/// <summary>
/// Called with every event pushed while a pause callback is installed (KLPClient.Pause).
/// </summary>
public delegate void KLPEventCallback(IKLPEvent klpEvent);

/// <summary>
/// Builds the events the library queues. Each method returns false when no event fits what it was
/// given, and the caller then pushes nothing.
/// </summary>
public static class KLPEventFactory
{
    /// <summary>
    /// Only RecvMessage carries a message, and only an answer can be handed to the application.
    /// </summary>
    public static bool MakeKLPEvent(KLPEventType type, IMessage message, out KLPEvent klpEvent)
    {
        klpEvent = null;
        IAnswer answer = message as IAnswer;
        if (type != KLPEventType.RecvMessage || answer == null)
        {
            return false;
        }

        klpEvent = new KLPEvent();
        klpEvent.SetMessage(answer);
        return true;
    }

    /// <summary>
    /// Error events. A receive or send error that is not a SocketException keeps code 1 and its
    /// message, as a connect error does.
    /// </summary>
    public static bool MakeKLPEvent(KLPEventType type, Exception exception, out KLPEvent klpEvent)
    {
        klpEvent = null;
        if (exception == null)
        {
            return false;
        }

        KLPEvent newEvent = new KLPEvent();
        switch (type)
        {
            case KLPEventType.ErrorConnect:
                newEvent.SetErrorConnectEvent(exception);
                break;
            case KLPEventType.ErrorRecv:
            case KLPEventType.ErrorSend:
                if (exception is SocketException)
                {
                    if (type == KLPEventType.ErrorRecv)
                        newEvent.SetErrorReceiveEvent(exception);
                    else
                        newEvent.SetErrorSendEvent(exception);
                }
                else
                {
                    newEvent.SetErrorConnectEvent(exception);
                    newEvent.EventType = type;
                }
                break;
            default:
                return false;
        }

        klpEvent = newEvent;
        return true;
    }

    public static bool MakeKLPEvent(KLPEventType type, string host, int port, out KLPEvent klpEvent)
    {
        klpEvent = null;
        if (type != KLPEventType.Connected)
        {
            return false;
        }

        klpEvent = new KLPEvent();
        klpEvent.SetConnectedEvent(host, port);
        return true;
    }

    public static bool MakeKLPEvent(KLPEventType type, out KLPEvent klpEvent)
    {
        klpEvent = null;
        if (type != KLPEventType.Disconnected)
        {
            return false;
        }

        klpEvent = new KLPEvent();
        klpEvent.SetDisconnectEvent();
        return true;
    }
}

}
