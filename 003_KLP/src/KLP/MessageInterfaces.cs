using System;

namespace KLP
{

/// <summary>
/// Category of the library's private messages. The wire categories are
/// bridetia.klp.protocol.MessageCategory; RequestMessageConverter maps these two onto them.
/// </summary>
public enum MessageCategory
{
    ClientToUserGateway = 1,
    UserGatewayToClient = 2,
}

/// <summary>
/// Messages the library handles itself, never handed to the application.
/// </summary>
public enum PrivateMessageType
{
    Ping = 1,
    Pong = 2,
    ForwardMessage = 3,
    ClientLogLevel = 4,
    NtfPause = 5,
    NtfResume = 6,
}

/// <summary>
/// Local key of a request: the client's sequence number at the time it was sent. It stays on this
/// side and is not written to the wire.
/// </summary>
public struct RequestKey
{
    public RequestKey(int sequence)
    {
        Sequence = sequence;
    }

    public int Sequence { get; set; }

    public override string ToString()
    {
        return Sequence.ToString();
    }
}

/// <summary>
/// Anything the client sends or receives.
/// </summary>
public interface IMessage
{
    RequestKey Key { get; set; }
}

/// <summary>
/// A message the application sends; its type picks the wire category and type.
/// </summary>
public interface IRequest : IMessage
{
    ReqMessageType MessageType { get; }
}

/// <summary>
/// A message the application receives; its type picks the handler that gets it.
/// </summary>
public interface IAnswer : IMessage
{
    AnsMessageType MessageType { get; }
}

public interface IPrivateMessage : IMessage
{
    MessageCategory Category { get; set; }
    PrivateMessageType MessageType { get; set; }
}

}
