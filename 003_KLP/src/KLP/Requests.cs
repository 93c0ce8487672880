using System;
using System.Collections.Generic;

namespace KLP
{

/// <summary>
/// Base of the requests: the type is fixed by the class, the key is set when it is sent.
/// RequestMessageConverter turns each into its Thrift body.
/// </summary>
public abstract class KLPRequest : IRequest
{
    /// <summary>
    /// Fixed per class. RequestMessageConverter keys its table by it, so no two request classes may
    /// return the same value.
    /// </summary>
    public abstract ReqMessageType MessageType { get; }

    private RequestKey requestKey;
    public RequestKey Key
    {
        get { return requestKey; }
        set { requestKey = value; }
    }
}

public class ReqVersion : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_Version; } }
    public int SSN { get; set; }
    public int ContentsClientVersion { get; set; }
    public int ContentsProtocolVersion { get; set; }
}

/// <summary>
/// KLPClient keeps the last one sent, to log in again after a redirect.
/// </summary>
public class ReqLogin : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_Login; } }
    public int SSN { get; set; }
    public MembershipType MembershipType { get; set; }
    /// <summary>
    /// May be null; the converter then sends an empty byte array.
    /// </summary>
    public Buffer MemberInfo { get; set; }
}

/// <summary>
/// No fields; its body is an empty struct.
/// </summary>
public class ReqLogout : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_Logout; } }
}

public class ReqRandomJoinRoom : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_RandomJoinRoom; } }
    public int CategoryID { get; set; }
    public byte[] UserInfo { get; set; }
    public string SearchCondition { get; set; }
    public string RoomOption { get; set; }
    public bool AutoCreate { get; set; }
}

public class ReqJoinRoom : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Reqp_JoinRoom; } }
    public long RoomID { get; set; }
    public byte[] UserInfo { get; set; }
}

public class ReqCreateAndJoinRoom : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_CreateAndJoinRoom; } }
    public int CategoryID { get; set; }
    public byte[] UserInfo { get; set; }
    public string RoomOption { get; set; }
}

public class ReqLeaveRoom : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_LeaveRoom; } }
}

public class ReqSearchRoom : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_SearchRoom; } }
    public CategoryID CategoryID { get; set; }
    /// <summary>
    /// Sent as is; nothing here bounds it.
    /// </summary>
    public int MaxRoomCount { get; set; }
    public string SearchCondition { get; set; }
}

public class ReqRoomInfoList : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_RoomInfoList; } }
    /// <summary>
    /// Handed to the Thrift room id list as is; null is not replaced.
    /// </summary>
    public List<long> RoomIDs { get; set; }
}

/// <summary>
/// BusineesContentsMessage keeps the spelling its caller uses.
/// </summary>
public class ReqBribevelBusinessContents : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_BribevelBusinessContents; } }
    public string URL { get; set; }
    public string BusineesContentsMessage { get; set; }
}

public class ReqUserLocations : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_UserLocations; } }
    /// <summary>
    /// Null is sent as null and an empty list as an empty list (ToLongs). Each GSN goes as its long
    /// Value.
    /// </summary>
    public List<GSN> Gsns { get; set; }
}

public class ReqFriendLocations : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_FriendLocations; } }
}

public class ReqUpdateFriends : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_UpdateFriends; } }
    /// <summary>
    /// Converted like ReqUserLocations.Gsns, through ToLongs.
    /// </summary>
    public List<GSN> Gsns { get; set; }
}

public class ReqRemoveFriends : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_RemoveFriends; } }
    public List<GSN> Gsns { get; set; }
}

/// <summary>
/// Room contents bound for the room server (GameNetwork's bytes).
/// </summary>
public class ReqForwardRoomContents : KLPRequest
{
    public override ReqMessageType MessageType { get { return ReqMessageType.Req_ForwardRoomContents; } }
    /// <summary>
    /// Sent in ForwardRoomContents under the client-to-room category, unchanged.
    /// </summary>
    public byte[] ContentsMessage { get; set; }
}

}
