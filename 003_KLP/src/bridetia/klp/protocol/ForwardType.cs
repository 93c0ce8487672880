/**
 * ForwardType
 */

namespace bridetia.klp.protocol
{
    /// <summary>
    /// How the gateway forwards: to one server of the type, or to every one.
    /// Values travel on the wire (frame header int16 or Thrift i32), so renumbering breaks existing peers.
    /// </summary>
    public enum ForwardType
    {
      kAnycast = 1,
      kMulticast = 2,
    }
}
