using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.Room
{
  /// <summary>
  /// Constants of the room protocol.
  /// </summary>
  public static class Constants
  {
    /// <summary>
    /// Seat number of a sit-down request that lets the server pick any free seat; real seats
    /// are 0 and up.
    /// </summary>
    public const int SitDown_EmptyRandom = -1;
  }
}
