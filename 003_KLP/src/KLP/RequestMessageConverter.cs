using System;
using System.Collections.Generic;
using Thrift.Protocol;

using P = bridetia.klp.protocol;

namespace KLP
{

/// <summary>
/// Turns what the client sends into its wire category, type and Thrift body.
/// </summary>
public static class RequestMessageConverter
{
    /// <summary>
    /// One row of the request table: wire category and type, a factory for the empty request, and
    /// the mapping to its Thrift body.
    /// </summary>
    private class Entry
    {
        public P.MessageCategory Category;
        public short Type;
        public Func<IRequest> Create;
        public Func<IRequest, TBase> ToThrift;
    }

    private static readonly Dictionary<ReqMessageType, Entry> requests = new Dictionary<ReqMessageType, Entry>();

    /// <summary>
    /// The key comes from a throwaway instance's MessageType, so each request class must return its
    /// own value. A second Add with the same type throws inside the static constructor, and the
    /// class then fails on every use (TypeInitializationException).
    /// </summary>
    private static void Add<T>(P.MessageCategory category, short type, Func<T, TBase> toThrift) where T : IRequest, new()
    {
        Entry entry = new Entry();
        entry.Category = category;
        entry.Type = type;
        entry.Create = () => new T();
        // Entries are found by the request's MessageType. Another IRequest class that returns a
        // registered type would throw InvalidCastException here.
        entry.ToThrift = request => toThrift((T)request);
        requests.Add(new T().MessageType, entry);
    }

    /// <summary>
    /// Null stays null rather than becoming an empty list; an empty list gives an empty list.
    /// </summary>
    private static List<long> ToLongs(List<GSN> gsns)
    {
        if (gsns == null)
            return null;
        return gsns.ConvertAll(gsn => gsn.Value);
    }

    static RequestMessageConverter()
    {
        // Each category and type here also needs a row in Serializer's table, whose Create returns
        // null for any pair it lacks.
        Add<ReqVersion>(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kReqVersion, m =>
        {
            P.client_to_user_gateway.ReqVersion t = new P.client_to_user_gateway.ReqVersion();
            t.Ssn = m.SSN;
            t.Contents_client_version = m.ContentsClientVersion;
            t.Contents_protocol_version = m.ContentsProtocolVersion;
            return t;
        });
        Add<ReqLogin>(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kReqLogin, m =>
        {
            P.client_to_user_gateway.ReqLogin t = new P.client_to_user_gateway.ReqLogin();
            t.Ssn = m.SSN;
            // Sent by numeric value, so reordering MembershipType changes what the server
            // receives.
            t.Membership_type = (int)m.MembershipType;
            // Without member info an empty array is sent, never null.
            t.Member_info = m.MemberInfo != null ? m.MemberInfo.GetBytes() : new byte[0];
            return t;
        });
        Add<ReqLogout>(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kReqLogout, m => new P.client_to_user_gateway.ReqLogout());

        Add<ReqRandomJoinRoom>(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqRandomJoinRoom, m =>
        {
            P.client_to_lobby.ReqRandomJoinRoom t = new P.client_to_lobby.ReqRandomJoinRoom();
            t.Category_id = m.CategoryID;
            t.User_info = m.UserInfo;
            t.Search_condition = m.SearchCondition;
            t.Room_option = m.RoomOption;
            t.Auto_create = m.AutoCreate;
            return t;
        });
        Add<ReqJoinRoom>(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqJoinRoom, m =>
        {
            P.client_to_lobby.ReqJoinRoom t = new P.client_to_lobby.ReqJoinRoom();
            t.Room_id = m.RoomID;
            t.User_info = m.UserInfo;
            return t;
        });
        Add<ReqCreateAndJoinRoom>(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqCreateAndJoinRoom, m =>
        {
            P.client_to_lobby.ReqCreateAndJoinRoom t = new P.client_to_lobby.ReqCreateAndJoinRoom();
            t.Category_id = m.CategoryID;
            t.User_info = m.UserInfo;
            t.Room_option = m.RoomOption;
            return t;
        });
        Add<ReqLeaveRoom>(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqLeaveRoom, m => new P.client_to_lobby.ReqLeaveRoom());
        Add<ReqSearchRoom>(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqSearchRoom, m =>
        {
            P.client_to_lobby.ReqSearchRoom t = new P.client_to_lobby.ReqSearchRoom();
            t.Category_id = m.CategoryID;
            t.Max_room_count = m.MaxRoomCount;
            t.Search_condition = m.SearchCondition;
            return t;
        });
        Add<ReqRoomInfoList>(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqRoomInfoList, m =>
        {
            P.client_to_lobby.ReqRoomInfoList t = new P.client_to_lobby.ReqRoomInfoList();
            t.Room_ids = m.RoomIDs;
            return t;
        });

        Add<ReqForwardRoomContents>(P.MessageCategory.kClientToRoom, (short)P.client_to_room.MessageType.kForwardRoomContents, m =>
        {
            P.client_to_room.ForwardRoomContents t = new P.client_to_room.ForwardRoomContents();
            t.Contents_message = m.ContentsMessage;
            return t;
        });

        Add<ReqBribevelBusinessContents>(P.MessageCategory.kClientToWebGateway, (short)P.client_to_web_gateway.MessageType.kReqBribevelBusinessContents, m =>
        {
            P.client_to_web_gateway.ReqBribevelBusinessContents t = new P.client_to_web_gateway.ReqBribevelBusinessContents();
            t.Url = m.URL;
            t.Business_contents_message = m.BusineesContentsMessage;
            return t;
        });

        Add<ReqUserLocations>(P.MessageCategory.kClientToFriends, (short)P.client_to_friends.MessageType.kReqUserLocations, m =>
        {
            P.client_to_friends.ReqUserLocations t = new P.client_to_friends.ReqUserLocations();
            t.Gsns = ToLongs(m.Gsns);
            return t;
        });
        Add<ReqFriendLocations>(P.MessageCategory.kClientToFriends, (short)P.client_to_friends.MessageType.kReqFriendLocations, m => new P.client_to_friends.ReqFriendLocations());
        Add<ReqUpdateFriends>(P.MessageCategory.kClientToFriends, (short)P.client_to_friends.MessageType.kReqUpdateFriends, m =>
        {
            P.client_to_friends.ReqUpdateFriends t = new P.client_to_friends.ReqUpdateFriends();
            t.Gsns = ToLongs(m.Gsns);
            return t;
        });
        Add<ReqRemoveFriends>(P.MessageCategory.kClientToFriends, (short)P.client_to_friends.MessageType.kReqRemoveFriends, m =>
        {
            P.client_to_friends.ReqRemoveFriends t = new P.client_to_friends.ReqRemoveFriends();
            t.Gsns = ToLongs(m.Gsns);
            return t;
        });
    }

    /// <summary>
    /// A request of the type that carries no parameters; null for NONE or an unknown type.
    /// </summary>
    public static IRequest CreateRequest(ReqMessageType messageType)
    {
        Entry entry;
        // Add requires a parameterless constructor, so any registered type yields a request with
        // all fields at their defaults.
        return requests.TryGetValue(messageType, out entry) ? entry.Create() : null;
    }

    /// <summary>
    /// False when the message is neither a known request nor a private message this side sends.
    /// </summary>
    public static bool ConvertToThriftMessage(IMessage message, out short category, out short type, out TBase thrift)
    {
        // Callers must go by the return value. A null mapping result or an unhandled private type
        // returns false with category, and in the first case type, already filled.
        category = -1;
        type = -1;
        thrift = null;

        // Requests are tried first, so a message that is both IRequest and IPrivateMessage goes by
        // the request table only.
        IRequest request = message as IRequest;
        if (request != null)
        {
            Entry entry;
            if (!requests.TryGetValue(request.MessageType, out entry))
            {
                return false;
            }
            category = (short)entry.Category;
            type = entry.Type;
            thrift = entry.ToThrift(request);
            // A mapping that returns null counts as failure.
            return thrift != null;
        }

        IPrivateMessage privateMessage = message as IPrivateMessage;
        // Only private messages to the user gateway are built here; any other category is refused.
        if (privateMessage == null || privateMessage.Category != MessageCategory.ClientToUserGateway)
        {
            return false;
        }

        category = (short)P.MessageCategory.kClientToUserGateway;
        switch (privateMessage.MessageType)
        {
            case PrivateMessageType.Ping:
                {
                    P.Ping t = new P.Ping();
                    // The cast assumes the class matches its private type; a mismatch throws
                    // InvalidCastException.
                    t.Time_stamp = ((Ping)message).TimeStamp;
                    type = (short)P.client_to_user_gateway.MessageType.kPing;
                    thrift = t;
                }
                break;
            case PrivateMessageType.Pong:
                {
                    P.Pong t = new P.Pong();
                    t.Time_stamp = ((Pong)message).TimeStamp;
                    type = (short)P.client_to_user_gateway.MessageType.kPong;
                    thrift = t;
                }
                break;
            case PrivateMessageType.NtfPause:
                {
                    P.client_to_user_gateway.NtfPause t = new P.client_to_user_gateway.NtfPause();
                    t.Pause_time = ((NtfPause)message).PauseTime;
                    type = (short)P.client_to_user_gateway.MessageType.kNtfPause;
                    thrift = t;
                }
                break;
            case PrivateMessageType.NtfResume:
                type = (short)P.client_to_user_gateway.MessageType.kNtfResume;
                thrift = new P.client_to_user_gateway.NtfResume();
                break;
            case PrivateMessageType.ForwardMessage:
                {
                    ForwardMessage forward = (ForwardMessage)message;
                    P.client_to_user_gateway.ForwardMessage t = new P.client_to_user_gateway.ForwardMessage();
                    // Cast by numeric value, so ServerType must keep the same numbering as
                    // P.ServerType.
                    t.Server_type = (P.ServerType)forward.ServerType;
                    // No contents gives an empty array, never null.
                    t.Enveloped_message = forward.ContentsMessage != null ? forward.ContentsMessage.GetBytes() : new byte[0];
                    // Always anycast here, whatever the message holds.
                    t.Forward_type = P.ForwardType.kAnycast;
                    type = (short)P.client_to_user_gateway.MessageType.kForwardMessage;
                    thrift = t;
                }
                break;
            default:
                return false;
        }
        return true;
    }
}

}
