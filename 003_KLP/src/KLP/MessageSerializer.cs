using System;
using Thrift.Protocol;

using bridetia.klp.protocol;
using bridetia.klp.protocol.user_gateway_to_client.credentials;
using bridetia.klp.protocol.user_gateway_to_client;

namespace KLP
{
/// <summary>
/// Wire frame: a 2-byte category, a 2-byte type, then the body up to the end of the buffer, with no
/// length field. Example: a 5-byte body makes a 9-byte frame.
/// </summary>
public class Datagram
{
    private readonly short category;
    private readonly short type;
    private readonly byte[] body;

    public Datagram(short category, short type, byte[] body)
    {
        this.category = category;
        this.type = type;
        // The array is stored and returned by GetBody without copying, so the caller's later
        // changes show in the datagram.
        this.body = body;
    }

    public short Category { get { return this.category; } }
    public short Type { get { return this.type; } }

    public byte[] GetBody()
    {
        return this.body;
    }

    public static byte[] Serialize(Datagram message)
    {
        NetOrderStream stream = new NetOrderStream();
        Datagram.Serialize(message, stream );
        return stream.ToArray();
    }

    public static void Serialize(Datagram message, NetOrderStream toStream )
    {
        toStream.Write( message.Category );
        toStream.Write( message.Type );
        toStream.Write( message.GetBody(), message.GetBody().Length );
    }

    /// <summary>
    /// Only the first length bytes of buffer are read, and anything after them is ignored.
    /// </summary>
    public static Datagram Deserialize(byte[] buffer, int length)
    {
        return Datagram.Deserialize( new NetOrderStream( buffer, length ) );
    }

    public static Datagram Deserialize(NetOrderStream fromStream)
    {
        // Datagram 의 offset은 category, type을 나타내기 위한 4바이트임.
        if( fromStream.Length - fromStream.Position < 4 )
        {
            // Fewer than 4 remaining bytes cannot hold the header. A frame of exactly 4 bytes
            // gives an empty body.
            return null;
        }

        short category = fromStream.ReadInt16();
        short type = fromStream.ReadInt16();

        byte[] body = new byte[ fromStream.Length - fromStream.Position ];
        fromStream.Read( body, body.Length );

        return new Datagram( category, type, body );
    }
}

/// <summary>
/// Converts client messages to Datagrams, wrapping those bound for a backend in a gateway
/// ForwardMessage. On receive it reverses this.
/// </summary>
public static class MessageSerializer
{
    public static Datagram Serialize(IMessage message)
    {
        TBase thriftMessage = null;
        short category = -1;
        short type = -1;

        // Null means the converter did not recognise the message.
        if (!RequestMessageConverter.ConvertToThriftMessage(message, out category, out type, out thriftMessage))
        {
            return null;
        }

        // For backend categories, category and type are rewritten by ref to the gateway
        // ForwardMessage pair, and the envelope replaces the Thrift body. Otherwise null is
        // returned and the message goes out unchanged.
        TBase temp = MessageWrapper.WrappingForwardMessage(ref category, ref type, thriftMessage);
        if(temp != null) thriftMessage = temp;

        return Serializer.Serialize(category, type, thriftMessage);
    }

    public static IMessage Deserialize(Datagram datagram)
    {
        short category = datagram.Category;
        short type = datagram.Type;

        TBase thriftMessage = Serializer.Deserialize(datagram);
        if( thriftMessage == null )
        {
            return null;
        }

        // A gateway ForwardMessage carries a whole inner Datagram. It is decoded recursively, so
        // nested envelopes unwrap one level per call.
        Datagram datagramOfBackend = MessageWrapper.UnwrappingForwardMessage(category, type, thriftMessage );
        if( datagramOfBackend != null )
        {
            return Deserialize( datagramOfBackend );
        }

        return AnswerMessageConverter.ConvertToKLPMessage(thriftMessage, category, type);
    }
}

public static class MessageWrapper
{
    /// <summary>
    /// The inner message is framed with its own category and type and stored in Enveloped_message.
    /// Server_type is derived from that category.
    /// </summary>
    public static TBase WrappingForwardMessage(ref short category, ref short type, TBase thrift )
    {
        if( !isToBackendMessage(category, type) )
        {
            return null;
        }

        Datagram datagram = Serializer.Serialize(category, type, thrift );

        // The full namespace is needed because inside namespace KLP the plain name resolves to
        // KLP.ForwardMessage.
        bridetia.klp.protocol.client_to_user_gateway.ForwardMessage content = new bridetia.klp.protocol.client_to_user_gateway.ForwardMessage();
        content.Server_type = EnumConverter.ToThriftServer(category);
        content.Enveloped_message = Datagram.Serialize(datagram);
        // Forward_type is left unset only for friends types that ForwardType does not list.
        bridetia.klp.protocol.ForwardType? forwardType = ForwardType(category, type);
        if( forwardType != null )
        {
            content.Forward_type = forwardType.Value;
        }

        category = EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kClientToUserGateway );
        type = EnumConverter.ConvertToInt16( bridetia.klp.protocol.client_to_user_gateway.MessageType.kForwardMessage );

        return content;
    }

    public static Datagram UnwrappingForwardMessage(short category, short type, TBase thriftMessage)
    {
        if( !isForwardMessageFromUserGateway( category, type ) )
        {
            return null;
        }

        bridetia.klp.protocol.user_gateway_to_client.ForwardMessage message = thriftMessage as bridetia.klp.protocol.user_gateway_to_client.ForwardMessage;
        return Datagram.Deserialize( message.Enveloped_message, message.Enveloped_message.Length);
    }

    /// <summary>
    /// Only the category decides the result, and type is not consulted.
    /// </summary>
    public static bool isToBackendMessage( short category, short type)
    {
        return (category == EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kClientToLobby)
            || category == EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kClientToRoom)
            || category == EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kClientToWebGateway )
            || category == EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kClientToFriends ) );
    }

    /// <summary>
    /// Only the category decides the result, and type is not consulted.
    /// </summary>
    public static bool isFromBackMessage( short category, short type)
    {
        return (category == EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kLobbyToClient )
            || category == EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kRoomToClient )
            || category == EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kWebGatewayToClient )
            || category == EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kFriendsToClient ) );
    }

    /// <summary>
    /// Both category and type must match.
    /// </summary>
    public static bool isForwardMessageFromUserGateway( short category, short type)
    {
        return ( category == EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kUserGatewayToClient )
            && type == EnumConverter.ConvertToInt16( bridetia.klp.protocol.user_gateway_to_client.MessageType.kForwardMessage ) );
    }

    /// <summary>
    /// Changes Forward_type only for the listed friends request types. Other categories and types
    /// leave the message untouched.
    /// </summary>
    public static void WrapForwardType(short category, short type, ref bridetia.klp.protocol.client_to_user_gateway.ForwardMessage thriftMessage)
    {
        if(category != EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kClientToFriends))
        {
            return;
        }

        bridetia.klp.protocol.client_to_friends.MessageType t = EnumConverter.GetEnum<bridetia.klp.protocol.client_to_friends.MessageType>(type);
        switch( t )
        {
            case bridetia.klp.protocol.client_to_friends.MessageType.kReqUserLocations:
            case bridetia.klp.protocol.client_to_friends.MessageType.kReqFriendLocations:
                thriftMessage.Forward_type = bridetia.klp.protocol.ForwardType.kAnycast;
                break;
            case bridetia.klp.protocol.client_to_friends.MessageType.kReqUpdateFriends:
            case bridetia.klp.protocol.client_to_friends.MessageType.kReqAddFriends:
            case bridetia.klp.protocol.client_to_friends.MessageType.kReqRemoveFriends:
                thriftMessage.Forward_type = bridetia.klp.protocol.ForwardType.kMulticast;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Non-friends categories get Anycast. For friends, location queries get Anycast, friend list
    /// changes get Multicast, and any other type gets null.
    /// </summary>
    public static bridetia.klp.protocol.ForwardType? ForwardType(short category, short type)
    {
        if(category != EnumConverter.ConvertToInt16( bridetia.klp.protocol.MessageCategory.kClientToFriends))
        {
            return bridetia.klp.protocol.ForwardType.kAnycast;
        }

        bridetia.klp.protocol.client_to_friends.MessageType t = EnumConverter.GetEnum<bridetia.klp.protocol.client_to_friends.MessageType>(type);
        switch( t )
        {
            case bridetia.klp.protocol.client_to_friends.MessageType.kReqUserLocations:
            case bridetia.klp.protocol.client_to_friends.MessageType.kReqFriendLocations:
                return bridetia.klp.protocol.ForwardType.kAnycast;
            case bridetia.klp.protocol.client_to_friends.MessageType.kReqUpdateFriends:
            case bridetia.klp.protocol.client_to_friends.MessageType.kReqAddFriends:
            case bridetia.klp.protocol.client_to_friends.MessageType.kReqRemoveFriends:
                return bridetia.klp.protocol.ForwardType.kMulticast;
            default:
                break;
        }

        return null;
    }
}
}
