using System;
using System.Collections.Generic;
using Thrift.Protocol;

using P = bridetia.klp.protocol;

namespace KLP
{

/// <summary>
/// Turns a received Thrift body, by its wire category and type, into the message the library or
/// the application handles.
/// </summary>
public static class AnswerMessageConverter
{
    /// <summary>
    /// Keyed by category in the high 16 bits and type in the low 16. For example, category 2 and
    /// type 5 give 0x00020005, or 131077.
    /// </summary>
    private static readonly Dictionary<int, Func<TBase, IMessage>> answers = new Dictionary<int, Func<TBase, IMessage>>();

    private static void Add<T>(P.MessageCategory category, short type, Func<T, IMessage> convert) where T : class, TBase
    {
        // The type goes through ushort so a negative one fills only the low bits: type -1 becomes
        // 0xFFFF, not a sign-extended -1 over the category. A body of another type reaches convert
        // as null. A pair registered twice makes Add throw, which fails the static constructor.
        answers.Add(((short)category << 16) | (ushort)type, thrift => convert(thrift as T));
    }

    private static KLPResult ToResult(P.Result result)
    {
        // A missing result converts to a default KLPResult, so the answers built here never carry
        // a null Result.
        KLPResult converted = new KLPResult();
        if (result != null)
        {
            converted.Code = (ErrorCode)result.Code;
            converted.Message = result.Message;
        }
        return converted;
    }

    private static UserLocation ToUserLocation(P.UserLocation location)
    {
        UserLocation converted = new UserLocation();
        if (location != null)
        {
            converted.Type = (UserLocationType)location.Type;
            converted.CategoryID = location.Category_id;
            converted.RoomID = location.Room_id;
        }
        return converted;
    }

    /// <summary>
    /// Shared by the three room-join answers, which carry the same four fields.
    /// </summary>
    private static T ToRoomJoin<T>(P.Result result, int categoryID, long roomID, int contentsErrorCode) where T : AnsRoomJoin, new()
    {
        T converted = new T();
        converted.Result = ToResult(result);
        converted.CategoryID = categoryID;
        converted.RoomID = roomID;
        converted.ContentsErrorCode = contentsErrorCode;
        return converted;
    }

    static AnswerMessageConverter()
    {
        const P.MessageCategory gateway = P.MessageCategory.kUserGatewayToClient;
        Add<P.user_gateway_to_client.credentials.AnsVersion>(gateway, (short)P.user_gateway_to_client.MessageType.kAnsVersion, t =>
        {
            AnsVersion m = new AnsVersion();
            m.Result = ToResult(t.Result);
            m.KLPProtocolVersion = t.Klp_protocol_version;
            m.KLPServerVersion = t.Klp_server_version;
            return m;
        });
        Add<P.user_gateway_to_client.credentials.AnsLogin>(gateway, (short)P.user_gateway_to_client.MessageType.kAnsLogin, t =>
        {
            AnsLogin m = new AnsLogin();
            m.Result = ToResult(t.Result);
            // An absent content result becomes an empty string.
            m.ContentResult = t.Content_result != null ? t.Content_result : string.Empty;
            // Without a redirect, ip and port stay at their defaults. IsPrivateMessage reads them
            // to tell a redirect from a normal login.
            if (t.Redirect != null)
            {
                m.ip = t.Redirect.Ip;
                m.port = t.Redirect.Port;
            }
            return m;
        });
        Add<P.user_gateway_to_client.credentials.AnsLogout>(gateway, (short)P.user_gateway_to_client.MessageType.kAnsLogout, t =>
        {
            AnsLogout m = new AnsLogout();
            m.Result = ToResult(t.Result);
            return m;
        });
        Add<P.user_gateway_to_client.credentials.NtfLoginComplete>(gateway, (short)P.user_gateway_to_client.MessageType.kNtfLoginComplete, t =>
        {
            NtfLoginComplete m = new NtfLoginComplete();
            m.IsAttached = t.Is_attached;
            m.UserLocation = ToUserLocation(t.User_location);
            return m;
        });
        Add<P.user_gateway_to_client.credentials.NtfLogout>(gateway, (short)P.user_gateway_to_client.MessageType.kNtfLogout, t =>
        {
            NtfLogout m = new NtfLogout();
            m.Reason = (RemoveUserReason)t.Reason;
            return m;
        });
        Add<P.user_gateway_to_client.NtfNotice>(gateway, (short)P.user_gateway_to_client.MessageType.kNtfNotice, t =>
        {
            NtfNotice m = new NtfNotice();
            m.NoticeMessage = t.Notice_message != null ? t.Notice_message : string.Empty;
            return m;
        });
        Add<P.Ping>(gateway, (short)P.user_gateway_to_client.MessageType.kPing, t =>
        {
            Ping m = new Ping();
            // Ping and Pong record that they came from the user gateway.
            m.Category = MessageCategory.UserGatewayToClient;
            m.TimeStamp = t.Time_stamp;
            return m;
        });
        Add<P.Pong>(gateway, (short)P.user_gateway_to_client.MessageType.kPong, t =>
        {
            Pong m = new Pong();
            m.Category = MessageCategory.UserGatewayToClient;
            m.TimeStamp = t.Time_stamp;
            return m;
        });
        Add<P.user_gateway_to_client.ClientLogLevel>(gateway, (short)P.user_gateway_to_client.MessageType.kClientLogLevel, t =>
        {
            ClientLogLevel m = new ClientLogLevel();
            m.logLevelString = t.Log_level;
            return m;
        });

        const P.MessageCategory lobby = P.MessageCategory.kLobbyToClient;
        Add<P.lobby_to_client.AnsRandomJoinRoom>(lobby, (short)P.lobby_to_client.MessageType.kAnsRandomJoinRoom,
            t => ToRoomJoin<AnsRandomJoinRoom>(t.Result, t.Category_id, t.Room_id, t.Contents_error_code));
        Add<P.lobby_to_client.AnsJoinRoom>(lobby, (short)P.lobby_to_client.MessageType.kAnsJoinRoom,
            t => ToRoomJoin<AnsJoinRoom>(t.Result, t.Category_id, t.Room_id, t.Contents_error_code));
        Add<P.lobby_to_client.AnsCreateAndJoinRoom>(lobby, (short)P.lobby_to_client.MessageType.kAnsCreateAndJoinRoom,
            t => ToRoomJoin<AnsCreateAndJoinRoom>(t.Result, t.Category_id, t.Room_id, t.Contents_error_code));
        Add<P.lobby_to_client.AnsLeaveRoom>(lobby, (short)P.lobby_to_client.MessageType.kAnsLeaveRoom, t =>
        {
            AnsLeaveRoom m = new AnsLeaveRoom();
            m.Result = ToResult(t.Result);
            return m;
        });
        Add<P.lobby_to_client.NtfLeaveRoom>(lobby, (short)P.lobby_to_client.MessageType.kNtfLeaveRoom, t =>
        {
            NtfLeaveRoom m = new NtfLeaveRoom();
            m.RoomID = t.Room_id;
            return m;
        });

        Add<P.room_to_client.ForwardFromRoomContents>(P.MessageCategory.kRoomToClient, (short)P.room_to_client.MessageType.kForwardFromRoomContents, t =>
        {
            ForwardFromRoomContents m = new ForwardFromRoomContents();
            // A missing body becomes an empty array, not null.
            m.ContentsMessage = t.Contents_message != null ? t.Contents_message : new byte[0];
            return m;
        });

        const P.MessageCategory web = P.MessageCategory.kWebGatewayToClient;
        Add<P.web_gateway_to_client.AnsBribevelBusinessContents>(web, (short)P.web_gateway_to_client.MessageType.kAnsBribevelBusinessContents, t =>
        {
            AnsBribevelBusinessContents m = new AnsBribevelBusinessContents();
            m.URL = t.Url != null ? t.Url : string.Empty;
            // Passed on as received, with no empty default.
            m.BusinessContentsMessage = t.Business_contents_message;
            return m;
        });
        Add<P.web_gateway_to_client.NtfBribevelBusinessContents>(web, (short)P.web_gateway_to_client.MessageType.kNtfBribevelBusinessContents, t =>
        {
            NtfBribevelBusinessContents m = new NtfBribevelBusinessContents();
            m.BusinessContentsMessage = t.Business_contents_message;
            return m;
        });
    }

    /// <summary>
    /// Null when the category and type have no message on this side.
    /// </summary>
    public static IMessage ConvertToKLPMessage(TBase thrift, short category, short type)
    {
        Func<TBase, IMessage> convert;
        // The key must be packed exactly as in Add. A null body returns null before any lookup.
        if (thrift == null || !answers.TryGetValue((category << 16) | (ushort)type, out convert))
        {
            return null;
        }
        return convert(thrift);
    }

    /// <summary>
    /// Messages the library handles itself: the private ones, and a login answer that redirects to
    /// another gateway.
    /// </summary>
    public static bool IsPrivateMessage(IMessage message)
    {
        if (message is IPrivateMessage)
        {
            return true;
        }

        AnsLogin ansLogin = message as AnsLogin;
        // A redirect needs both a non-empty ip and a positive port. With either missing, the
        // answer goes to the application.
        return ansLogin != null && !string.IsNullOrEmpty(ansLogin.ip) && ansLogin.port > 0;
    }
}

}
