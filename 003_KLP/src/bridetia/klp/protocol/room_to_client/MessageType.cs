/**
 * MessageType
 */

namespace bridetia.klp.protocol.room_to_client
{
    /// <summary>
    /// Types of the kRoomToClient category.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum MessageType
    {
      kForwardFromRoomContents = 1,
    }
}
