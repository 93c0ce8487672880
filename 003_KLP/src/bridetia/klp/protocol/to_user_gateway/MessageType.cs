/**
 * MessageType
 */

using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.to_user_gateway
{
    /// <summary>
    /// Enumerates four message kinds with fixed integer codes 1 to 4; zero has no named member.
    /// </summary>
    public enum MessageType
    {
      kReqUserState = 1,
      kForwardToClient = 2,
      kReqDisconnectUser = 3,
      kNtfDisconnectUser = 4,
    }
}
