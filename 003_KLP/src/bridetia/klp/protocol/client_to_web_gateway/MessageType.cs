/**
 * MessageType
 */

namespace bridetia.klp.protocol.client_to_web_gateway
{
    /// <summary>
    /// Types of the kClientToWebGateway category.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum MessageType
    {
      kReqBribevelBusinessContents = 1,
    }
}
