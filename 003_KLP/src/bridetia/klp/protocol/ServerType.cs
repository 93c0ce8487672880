/**
 * ServerType
 */

namespace bridetia.klp.protocol
{
    /// <summary>
    /// Backend a ForwardMessage is meant for or comes from.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum ServerType
    {
      kUserGateway = 1,
      kLobby = 2,
      kRoom = 3,
      kWebGateway = 4,
      kFriends = 5,
    }
}
