using System;

namespace KLP
{

/// <summary>
/// Like the other private messages below, the constructor fixes the category and type. The setters
/// still allow both to be changed. Key keeps its default until it is set.
/// </summary>
public class Pong : IMessage, IPrivateMessage
{
    public Pong()
    {
        messageCategory = MessageCategory.ClientToUserGateway;
        messageType = PrivateMessageType.Pong;
    }

    private MessageCategory messageCategory;
    public MessageCategory Category
    {
        get { return messageCategory; }
        set { messageCategory = value; }
    }

    private PrivateMessageType messageType;
    public PrivateMessageType MessageType
    {
        get { return messageType; }
        set { messageType = value; }
    }

    private RequestKey requestKey;
    public RequestKey Key
    {
        get { return requestKey; }
        set { requestKey = value; }
    }

    public Int64 TimeStamp { get; set; }
}

/// <summary>
/// Same pattern as Pong, with a TimeStamp set by the caller.
/// </summary>
public class Ping : IMessage, IPrivateMessage
{
    public Ping()
    {
        messageCategory = MessageCategory.ClientToUserGateway;
        messageType = PrivateMessageType.Ping;
    }

    private MessageCategory messageCategory;
    public MessageCategory Category
    {
        get { return messageCategory; }
        set { messageCategory = value; }
    }

    private PrivateMessageType messageType;
    public PrivateMessageType MessageType
    {
        get { return messageType; }
        set { messageType = value; }
    }

    private RequestKey requestKey;
    public RequestKey Key
    {
        get { return requestKey; }
        set { requestKey = value; }
    }

    public Int64 TimeStamp { get; set; }
}

/// <summary>
/// Client-side message. It is distinct from the Thrift ForwardMessage classes that MessageWrapper
/// names by full namespace.
/// </summary>
public class ForwardMessage : IMessage, IPrivateMessage
{
    public ForwardMessage()
    {
        messageCategory = MessageCategory.ClientToUserGateway;
        messageType = PrivateMessageType.ForwardMessage;
    }

    private MessageCategory messageCategory;
    public MessageCategory Category
    {
        get { return messageCategory; }
        set { messageCategory = value; }
    }

    private PrivateMessageType messageType;
    public PrivateMessageType MessageType
    {
        get { return messageType; }
        set { messageType = value; }
    }

    private RequestKey requestKey;
    public RequestKey Key
    {
        get { return requestKey; }
        set { requestKey = value; }
    }

    public Buffer ContentsMessage { get; set; }
    public Int32 ServerType { get; set; }
}

/// <summary>
/// The only message in this file whose default category is UserGatewayToClient. Its level travels
/// in a public field, not a property.
/// </summary>
public class ClientLogLevel : IMessage, IPrivateMessage
{
    public ClientLogLevel()
    {
        messageCategory = MessageCategory.UserGatewayToClient;
        messageType = PrivateMessageType.ClientLogLevel;
    }

    private MessageCategory messageCategory;
    public MessageCategory Category
    {
        get { return messageCategory; }
        set { messageCategory = value; }
    }

    private PrivateMessageType messageType;
    public PrivateMessageType MessageType
    {
        get { return messageType; }
        set { messageType = value; }
    }

    private RequestKey requestKey;
    public RequestKey Key
    {
        get { return requestKey; }
        set { requestKey = value; }
    }

    public string logLevelString;

}
/// <summary>
/// Sent toward the user gateway. PauseTime is the only payload.
/// </summary>
public class NtfPause : IMessage, IPrivateMessage
{
    public NtfPause()
    {
        messageCategory = MessageCategory.ClientToUserGateway;
        messageType = PrivateMessageType.NtfPause;
    }

    private MessageCategory messageCategory;
    public MessageCategory Category
    {
        get { return messageCategory; }
        set { messageCategory = value; }
    }

    private PrivateMessageType messageType;
    public PrivateMessageType MessageType
    {
        get { return messageType; }
        set { messageType = value; }
    }

    private RequestKey requestKey;
    public RequestKey Key
    {
        get { return requestKey; }
        set { requestKey = value; }
    }

    public double PauseTime { get; set; }
}

/// <summary>
/// Carries nothing beyond category, type and key.
/// </summary>
public class NtfResume : IMessage, IPrivateMessage
{
    public NtfResume()
    {
        messageCategory = MessageCategory.ClientToUserGateway;
        messageType = PrivateMessageType.NtfResume;
    }

    private MessageCategory messageCategory;
    public MessageCategory Category
    {
        get { return messageCategory; }
        set { messageCategory = value; }
    }

    private PrivateMessageType messageType;
    public PrivateMessageType MessageType
    {
        get { return messageType; }
        set { messageType = value; }
    }

    private RequestKey requestKey;
    public RequestKey Key
    {
        get { return requestKey; }
        set { requestKey = value; }
    }
}

}
