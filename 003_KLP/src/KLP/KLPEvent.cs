using System;
using bridetia.klp.protocol;
using bridetia.klp.protocol.user_gateway_to_client;

namespace KLP
{

// Event로 큐에 저장한 다음 애플리케이션에서 꺼내갈 수 있다. 혹은 이벤트 종류에 따라서 이벤트 핸들러가 설정이 되어 있으면 해당 핸들러를 호출한다.
public class KLPEvent : IKLPEvent
{
    /// <summary>
    /// Only the field matching EventType is meaningful. Each Set method writes EventType together
    /// with its field and leaves the other fields as they were.
    /// </summary>
    private KLPConnected connected;
    private KLPEventType type;
    private KLPError error;
    private IAnswer message;

    public KLPEvent()
    {
    }

    public KLPConnected Connected
    {
        get
        {
            return this.connected;
        }
        set
        {
            this.connected = value;
        }
    }

    public KLPEventType EventType
    {
        get
        {
            return this.type;
        }
        set
        {
            this.type = value;
        }
    }

    public KLPError Error
    {
        get
        {
            return this.error;
        }
        set
        {
            this.error = value;
        }
    }

    public IAnswer Message
    {
        get
        {
            return this.message;
        }
        set

        {
            this.message = value;
        }
    }

    public void SetConnectedEvent(string ip, int port)
    {
        KLPConnected connected;
        connected.host = ip;
        connected.port = port;

        this.Connected = connected;
        this.EventType = KLPEventType.Connected;
    }

    /// <summary>
    /// Only the type changes here. Connected, Error and Message keep any earlier values.
    /// </summary>
    public void SetDisconnectEvent()
    {
        this.EventType = KLPEventType.Disconnected;
    }

    public void SetMessage(IAnswer message)
    {
        this.EventType = KLPEventType.RecvMessage;
        this.Message = message;
    }

    /// <summary>
    /// Rethrows only to select a catch by exception type. A SocketException keeps its ErrorCode,
    /// and any other exception gets code 1 with its message.
    /// </summary>
    public void SetErrorConnectEvent(Exception exception)
    {
        try
        {
            throw exception;
        }
        catch(System.Net.Sockets.SocketException se)
        {
            SetError(KLPEventType.ErrorConnect, se.ErrorCode, se.Message);
        }
        catch(Exception e)
        {
            uint ERROR_FAIL = 1;

            SetError(KLPEventType.ErrorConnect, (int)ERROR_FAIL, e.Message);
        }
    }

    /// <summary>
    /// Only SocketException is caught. Any other exception propagates to the caller, and the event
    /// stays unchanged.
    /// </summary>
    public void SetErrorReceiveEvent(Exception exception)
    {
        try
        {
            throw exception;
        }
        catch(System.Net.Sockets.SocketException se)
        {
            SetError(KLPEventType.ErrorRecv, se.ErrorCode, se.Message);
        }
    }

    /// <summary>
    /// Only SocketException is caught. Any other exception propagates to the caller, and the event
    /// stays unchanged.
    /// </summary>
    public void SetErrorSendEvent(Exception exception)
    {
        try
        {
            throw exception;
        }
        catch(System.Net.Sockets.SocketException se)
        {
            SetError(KLPEventType.ErrorSend, se.ErrorCode, se.Message);
        }
    }

    private void SetError(KLPEventType eventType, int errorCode, string errorMsg)
    {
        KLPError error;
        error.code = errorCode;
        error.msg = errorMsg;

        this.Error = error;
        EventType = eventType;
    }
}

}
