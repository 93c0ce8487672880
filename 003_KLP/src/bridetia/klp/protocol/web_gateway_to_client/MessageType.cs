/**
 * MessageType
 */

namespace bridetia.klp.protocol.web_gateway_to_client
{
    /// <summary>
    /// Types of the kWebGatewayToClient category.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum MessageType
    {
      kAnsBribevelBusinessContents = 1,
      kNtfBribevelBusinessContents = 2,
    }
}
