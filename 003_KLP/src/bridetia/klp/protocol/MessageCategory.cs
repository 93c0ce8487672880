/**
 * MessageCategory
 */

namespace bridetia.klp.protocol
{
    /// <summary>
    /// Category of a frame (its first int16). The client sends the Client* categories, the gateway the *ToClient
    /// ones; backend categories travel inside a gateway ForwardMessage.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum MessageCategory
    {
      kClientToUserGateway = 1,
      kUserGatewayToClient = 2,
      kClientToLobby = 3,
      kLobbyToClient = 4,
      kClientToRoom = 5,
      kRoomToClient = 6,
      kClientToWebGateway = 7,
      kWebGatewayToClient = 8,
      kClientToFriends = 9,
      kFriendsToClient = 10,
    }
}
