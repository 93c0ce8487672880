using System;

namespace KLP
{

/// <summary>
/// Base of the answers and notices: the type is fixed by the class. AnswerMessageConverter fills
/// them from their Thrift bodies.
/// </summary>
public abstract class KLPAnswer : IAnswer
{
    /// <summary>
    /// Each subclass returns one constant; nothing in these classes sets or changes it.
    /// </summary>
    public abstract AnsMessageType MessageType { get; }

    /// <summary>
    /// Plain storage with no checks; these classes never set it themselves.
    /// </summary>
    private RequestKey requestKey;
    public RequestKey Key
    {
        get { return requestKey; }
        set { requestKey = value; }
    }
}

public class AnsVersion : KLPAnswer
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ans_Version; } }
    /// <summary>
    /// Both versions are stored as received; nothing here compares them with the client's own.
    /// </summary>
    public KLPResult Result { get; set; }
    public int KLPProtocolVersion { get; set; }
    public int KLPServerVersion { get; set; }
}

/// <summary>
/// When ip is set the gateway redirects: the library reconnects there and logs in again, and the
/// answer does not reach the application (AnswerMessageConverter.IsPrivateMessage).
/// </summary>
public class AnsLogin : KLPAnswer
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ans_Login; } }
    public KLPResult Result { get; set; }
    public string ContentResult { get; set; }
    /// <summary>
    /// Public fields, not properties like the rest of the answer members.
    /// </summary>
    public string ip;
    public int port;
}

public class AnsLogout : KLPAnswer
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ans_Logout; } }
    public KLPResult Result { get; set; }
}

public class NtfLoginComplete : KLPAnswer
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ntf_LoginComplete; } }
    public bool IsAttached { get; set; }
    public UserLocation UserLocation { get; set; }
}

public class NtfLogout : KLPAnswer
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ntf_Logout; } }
    public RemoveUserReason Reason { get; set; }
}

public class NtfNotice : KLPAnswer
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ntf_Notice; } }
    public string NoticeMessage { get; set; }
}

/// <summary>
/// Answer of a room join; RandomJoinRoom, JoinRoom and CreateAndJoinRoom answer alike.
/// </summary>
public abstract class AnsRoomJoin : KLPAnswer
{
    public KLPResult Result { get; set; }
    public int CategoryID { get; set; }
    public long RoomID { get; set; }
    /// <summary>
    /// Kept apart from Result; it stays 0 unless the converter sets it.
    /// </summary>
    public int ContentsErrorCode { get; set; }
}

public class AnsRandomJoinRoom : AnsRoomJoin
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ans_RandomJoinRoom; } }
}

public class AnsJoinRoom : AnsRoomJoin
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ansp_JoinRoom; } }
}

public class AnsCreateAndJoinRoom : AnsRoomJoin
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ans_CreateAndJoinRoom; } }
}

public class AnsLeaveRoom : KLPAnswer
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ans_LeaveRoom; } }
    public KLPResult Result { get; set; }
}

public class NtfLeaveRoom : KLPAnswer
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ntf_LeaveRoom; } }
    /// <summary>
    /// The notice carries no Result, only the room that was left.
    /// </summary>
    public long RoomID { get; set; }
}

public class AnsBribevelBusinessContents : KLPAnswer
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ans_BribevelBusinessContents; } }
    public string URL { get; set; }
    public string BusinessContentsMessage { get; set; }
}

public class NtfBribevelBusinessContents : KLPAnswer
{
    public override AnsMessageType MessageType { get { return AnsMessageType.Ntf_BribevelBusinessContents; } }
    public string BusinessContentsMessage { get; set; }
}

}
