/**
 * MessageType
 */

namespace bridetia.klp.protocol.client_to_user_gateway
{
    /// <summary>
    /// Types of the kClientToUserGateway category.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum MessageType
    {
      kForwardMessage = 1,
      kReqVersion = 2,
      kReqLogin = 3,
      kReqLogout = 4,
      kPing = 5,
      kPong = 6,
      kNtfPause = 7,
      kNtfResume = 8,
    }
}
