/**
 * MessageType
 */

namespace bridetia.klp.protocol.client_to_friends
{
    /// <summary>
    /// Types of the kClientToFriends category.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum MessageType
    {
      kReqUserLocations = 1,
      kReqFriendLocations = 2,
      kReqUpdateFriends = 3,
      kReqAddFriends = 4,
      kReqRemoveFriends = 5,
    }
}
