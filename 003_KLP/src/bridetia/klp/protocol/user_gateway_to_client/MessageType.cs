/**
 * MessageType
 */

namespace bridetia.klp.protocol.user_gateway_to_client
{
    /// <summary>
    /// Types of the kUserGatewayToClient category.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum MessageType
    {
      kForwardMessage = 1,
      kAnsVersion = 2,
      kAnsLogin = 3,
      kAnsLogout = 4,
      kNtfLoginComplete = 5,
      kNtfLogout = 6,
      kNtfNotice = 7,
      kPing = 8,
      kPong = 9,
      kClientLogLevel = 10,
    }
}
