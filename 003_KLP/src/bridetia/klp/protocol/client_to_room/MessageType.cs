/**
 * MessageType
 */

namespace bridetia.klp.protocol.client_to_room
{
    /// <summary>
    /// Types of the kClientToRoom category.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum MessageType
    {
      kForwardRoomContents = 1,
    }
}
