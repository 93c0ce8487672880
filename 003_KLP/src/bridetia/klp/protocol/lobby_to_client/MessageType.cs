/**
 * MessageType
 */

namespace bridetia.klp.protocol.lobby_to_client
{
    /// <summary>
    /// Types of the kLobbyToClient category.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum MessageType
    {
      kAnsRandomJoinRoom = 1,
      kAnsJoinRoom = 2,
      kAnsCreateAndJoinRoom = 3,
      kAnsLeaveRoom = 4,
      kNtfLeaveRoom = 5,
    }
}
