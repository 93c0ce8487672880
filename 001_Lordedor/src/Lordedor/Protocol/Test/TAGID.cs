/*
 * Numbers three test-only message tags of its namespace from 0 to 2.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.Test
{
  public enum TAGID
  {
    _TEST_SETDECK_Tag = 0,
    _TEST_MISSION_Tag = 1,
    _TSET_CUTCARD_Tag = 2
  }
}
