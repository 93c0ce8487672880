using System;

namespace KLP
{

/// <summary>
/// Requests the application sends. RequestMessageConverter maps each one to its wire category and
/// type. ReqLogin and Req_Login are the same request under the two names the code uses.
/// </summary>
public enum ReqMessageType
{
    NONE = 0,
    Req_Version = 1,
    Req_Login = 2,
    ReqLogin = Req_Login,
    Req_Logout = 3,
    Req_RandomJoinRoom = 4,
    Reqp_JoinRoom = 5,
    Req_CreateAndJoinRoom = 6,
    Req_LeaveRoom = 7,
    Req_SearchRoom = 8,
    Req_RoomInfoList = 9,
    Req_BribevelBusinessContents = 10,
    Req_UserLocations = 11,
    Req_FriendLocations = 12,
    Req_UpdateFriends = 13,
    Req_RemoveFriends = 14,
    Req_ForwardRoomContents = 15,
}

/// <summary>
/// Answers and notices the application receives, one handler per value. Logout and Ntf_Logout are
/// the same notice under the two names the code uses.
/// </summary>
public enum AnsMessageType
{
    NONE = 0,
    Ans_Version = 1,
    Ans_Login = 2,
    Ans_Logout = 3,
    Ntf_LoginComplete = 4,
    Ntf_Logout = 5,
    Logout = Ntf_Logout,
    Ntf_Notice = 6,
    Ans_RandomJoinRoom = 7,
    Ansp_JoinRoom = 8,
    Ans_CreateAndJoinRoom = 9,
    Ans_LeaveRoom = 10,
    Ntf_LeaveRoom = 11,
    Ans_SearchRoom = 12,
    Ans_RoomInfoList = 13,
    Ans_BribevelBusinessContents = 14,
    Ntf_BribevelBusinessContents = 15,
    Ans_UserLocations = 16,
    Ans_FriendLocations = 17,
    Ans_UpdateFriends = 18,
    Ans_RemoveFriends = 19,
    Ntf_ForwardFromRoomContents = 20,
}

/// <summary>
/// Result code of a gateway answer; travels as Thrift i32. ERR_OK and Success are both 0.
/// </summary>
public enum ErrorCode
{
    ERR_OK = 0,
    Success = ERR_OK,
    ERR_FAIL = 1,
    ERR_DUPLICATED = 2,
    ERR_INVALID_MESSAGE = 3,
    ERR_NOT_LOGGED_IN = 4,
    ERR_NOT_FOUND = 5,
}

/// <summary>
/// Why the gateway removed a user (NtfLogout.Reason).
/// </summary>
public enum RemoveUserReason
{
    NONE = 0,
    USER = 1,
    DUPLICATED = 2,
    P2P_BEGIN = 3,
    TIMEOUT = 4,
    SERVER_SHUTDOWN = 5,
}

public enum UserLocationType
{
    NONE = 0,
    LOBBY = 1,
    GAME = 2,
}

/// <summary>
/// How ReqLogin.MemberInfo is written: kDefault is the GSN as text, the others "ver2|" and JSON.
/// Sequence casts its own 1, 2, 3 onto these.
/// </summary>
public enum MembershipType
{
    kDefault = 1,
    kSelleDor = 2,
    kAsset = 3,
}

/// <summary>
/// Result of a gateway answer.
/// </summary>
public class KLPResult
{
    public ErrorCode Code { get; set; }
    public string Message { get; set; }

    public override string ToString()
    {
        return Code.ToString() + (string.IsNullOrEmpty(Message) ? "" : "(" + Message + ")");
    }
}

/// <summary>
/// A user's game serial number.
/// </summary>
public struct GSN
{
    public GSN(long value)
    {
        Value = value;
    }

    public long Value { get; set; }

    public static implicit operator GSN(long value)
    {
        return new GSN(value);
    }

    public static implicit operator long(GSN gsn)
    {
        return gsn.Value;
    }

    public override string ToString()
    {
        return Value.ToString();
    }
}

/// <summary>
/// A KLP category id: the game SSN and its category together (see KLPCategory).
/// </summary>
public struct CategoryID
{
    public CategoryID(int value)
    {
        Value = value;
    }

    public int Value { get; set; }

    public static implicit operator CategoryID(int value)
    {
        return new CategoryID(value);
    }

    public static implicit operator int(CategoryID categoryID)
    {
        return categoryID.Value;
    }

    public override string ToString()
    {
        return Value.ToString();
    }
}

/// <summary>
/// Where the gateway last saw a user; CategoryID and RoomID are set when Type is GAME.
/// </summary>
public class UserLocation
{
    public UserLocationType Type { get; set; }
    public int CategoryID { get; set; }
    public long RoomID { get; set; }
}

}
