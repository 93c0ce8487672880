using System;
using System.Collections.Generic;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;

using P = bridetia.klp.protocol;

namespace KLP
{

/// <summary>
/// The one table of wire messages: for each category and type, the Thrift struct of its body.
/// Both the client and the stand-in server read and write bodies through it.
/// </summary>
public static class Serializer
{
    /// <summary>
    /// Keyed by category and type packed into one int (Key), so equal type numbers under different
    /// categories stay apart.
    /// </summary>
    private static readonly Dictionary<int, Func<TBase>> bodies = new Dictionary<int, Func<TBase>>();

    /// <summary>
    /// A pair added twice throws in this static constructor. Serializer then fails on every later
    /// use in the process (TypeInitializationException).
    /// </summary>
    static Serializer()
    {
        // client → user gateway
        Add(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kForwardMessage, () => new P.client_to_user_gateway.ForwardMessage());
        Add(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kReqVersion, () => new P.client_to_user_gateway.ReqVersion());
        Add(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kReqLogin, () => new P.client_to_user_gateway.ReqLogin());
        Add(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kReqLogout, () => new P.client_to_user_gateway.ReqLogout());
        // The same P.Ping and P.Pong structs serve both directions; only the category differs.
        Add(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kPing, () => new P.Ping());
        Add(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kPong, () => new P.Pong());
        Add(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kNtfPause, () => new P.client_to_user_gateway.NtfPause());
        Add(P.MessageCategory.kClientToUserGateway, (short)P.client_to_user_gateway.MessageType.kNtfResume, () => new P.client_to_user_gateway.NtfResume());

        // user gateway → client
        Add(P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kForwardMessage, () => new P.user_gateway_to_client.ForwardMessage());
        Add(P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kAnsVersion, () => new P.user_gateway_to_client.credentials.AnsVersion());
        Add(P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kAnsLogin, () => new P.user_gateway_to_client.credentials.AnsLogin());
        Add(P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kAnsLogout, () => new P.user_gateway_to_client.credentials.AnsLogout());
        Add(P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kNtfLoginComplete, () => new P.user_gateway_to_client.credentials.NtfLoginComplete());
        Add(P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kNtfLogout, () => new P.user_gateway_to_client.credentials.NtfLogout());
        Add(P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kNtfNotice, () => new P.user_gateway_to_client.NtfNotice());
        Add(P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kPing, () => new P.Ping());
        Add(P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kPong, () => new P.Pong());
        Add(P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kClientLogLevel, () => new P.user_gateway_to_client.ClientLogLevel());

        // lobby
        Add(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqRandomJoinRoom, () => new P.client_to_lobby.ReqRandomJoinRoom());
        Add(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqJoinRoom, () => new P.client_to_lobby.ReqJoinRoom());
        Add(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqCreateAndJoinRoom, () => new P.client_to_lobby.ReqCreateAndJoinRoom());
        Add(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqLeaveRoom, () => new P.client_to_lobby.ReqLeaveRoom());
        Add(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqSearchRoom, () => new P.client_to_lobby.ReqSearchRoom());
        Add(P.MessageCategory.kClientToLobby, (short)P.client_to_lobby.MessageType.kReqRoomInfoList, () => new P.client_to_lobby.ReqRoomInfoList());
        Add(P.MessageCategory.kLobbyToClient, (short)P.lobby_to_client.MessageType.kAnsRandomJoinRoom, () => new P.lobby_to_client.AnsRandomJoinRoom());
        Add(P.MessageCategory.kLobbyToClient, (short)P.lobby_to_client.MessageType.kAnsJoinRoom, () => new P.lobby_to_client.AnsJoinRoom());
        Add(P.MessageCategory.kLobbyToClient, (short)P.lobby_to_client.MessageType.kAnsCreateAndJoinRoom, () => new P.lobby_to_client.AnsCreateAndJoinRoom());
        Add(P.MessageCategory.kLobbyToClient, (short)P.lobby_to_client.MessageType.kAnsLeaveRoom, () => new P.lobby_to_client.AnsLeaveRoom());
        Add(P.MessageCategory.kLobbyToClient, (short)P.lobby_to_client.MessageType.kNtfLeaveRoom, () => new P.lobby_to_client.NtfLeaveRoom());

        // room
        Add(P.MessageCategory.kClientToRoom, (short)P.client_to_room.MessageType.kForwardRoomContents, () => new P.client_to_room.ForwardRoomContents());
        Add(P.MessageCategory.kRoomToClient, (short)P.room_to_client.MessageType.kForwardFromRoomContents, () => new P.room_to_client.ForwardFromRoomContents());

        // web gateway
        Add(P.MessageCategory.kClientToWebGateway, (short)P.client_to_web_gateway.MessageType.kReqBribevelBusinessContents, () => new P.client_to_web_gateway.ReqBribevelBusinessContents());
        Add(P.MessageCategory.kWebGatewayToClient, (short)P.web_gateway_to_client.MessageType.kAnsBribevelBusinessContents, () => new P.web_gateway_to_client.AnsBribevelBusinessContents());
        Add(P.MessageCategory.kWebGatewayToClient, (short)P.web_gateway_to_client.MessageType.kNtfBribevelBusinessContents, () => new P.web_gateway_to_client.NtfBribevelBusinessContents());

        // friends
        Add(P.MessageCategory.kClientToFriends, (short)P.client_to_friends.MessageType.kReqUserLocations, () => new P.client_to_friends.ReqUserLocations());
        Add(P.MessageCategory.kClientToFriends, (short)P.client_to_friends.MessageType.kReqFriendLocations, () => new P.client_to_friends.ReqFriendLocations());
        Add(P.MessageCategory.kClientToFriends, (short)P.client_to_friends.MessageType.kReqUpdateFriends, () => new P.client_to_friends.ReqUpdateFriends());
        Add(P.MessageCategory.kClientToFriends, (short)P.client_to_friends.MessageType.kReqRemoveFriends, () => new P.client_to_friends.ReqRemoveFriends());
    }

    private static void Add(P.MessageCategory category, short type, Func<TBase> create)
    {
        bodies.Add(Key((short)category, type), create);
    }

    private static int Key(short category, short type)
    {
        // Category in the high 16 bits, type in the low 16. The ushort cast keeps a negative type
        // from sign-extending over the category: category 2 with type -1 gives 0x0002FFFF, where
        // without it the result would be -1.
        return (category << 16) | (ushort)type;
    }

    /// <summary>
    /// A new, empty body struct for the category and type; null when the table has none.
    /// </summary>
    public static TBase Create(short category, short type)
    {
        Func<TBase> create;
        // Each call builds a new struct, so a body is never shared between reads.
        return bodies.TryGetValue(Key(category, type), out create) ? create() : null;
    }

    /// <summary>
    /// The datagram of a body: the Thrift struct in TBinaryProtocol, no envelope.
    /// </summary>
    public static Datagram Serialize(short category, short type, TBase thrift)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            // Write-only transport: no input stream, the MemoryStream as output.
            TProtocol protocol = new TBinaryProtocol(new TStreamTransport(null, stream));
            // Throws NullReferenceException when thrift is null. Write errors are not caught here
            // and reach the caller, unlike in Deserialize.
            thrift.Write(protocol);
            // ToArray copies the written bytes, so the datagram keeps them after the stream is
            // disposed.
            return new Datagram(category, type, stream.ToArray());
        }
    }

    /// <summary>
    /// Reads the datagram's body as the struct the table gives for its category and type. Null when
    /// the table has none or the body does not read.
    /// </summary>
    public static TBase Deserialize(Datagram datagram)
    {
        if (datagram == null)
        {
            return null;
        }

        // A pair with no row returns null before any bytes are read.
        TBase thrift = Create(datagram.Category, datagram.Type);
        if (thrift == null)
        {
            return null;
        }

        try
        {
            using (MemoryStream stream = new MemoryStream(datagram.GetBody()))
            {
                // Read-only transport: the MemoryStream as input, no output.
                TProtocol protocol = new TBinaryProtocol(new TStreamTransport(stream, null));
                thrift.Read(protocol);
            }
        }
        catch (Exception)
        {
            // Any read failure, such as a truncated or malformed body, gives null. Callers cannot
            // tell this apart from an unknown pair.
            return null;
        }
        return thrift;
    }
}

}
