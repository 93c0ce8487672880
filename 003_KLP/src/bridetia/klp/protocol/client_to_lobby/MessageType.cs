/**
 * MessageType
 */

namespace bridetia.klp.protocol.client_to_lobby
{
    /// <summary>
    /// Types of the kClientToLobby category.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum MessageType
    {
      kReqRandomJoinRoom = 1,
      kReqJoinRoom = 2,
      kReqCreateAndJoinRoom = 3,
      kReqLeaveRoom = 4,
      kReqSearchRoom = 5,
      kReqRoomInfoList = 6,
    }
}
