/*
 * Defines slot machine C00's five states and seven message tags. Tags 0 to 4 match A00's names,
 * and after that the numbering differs.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.SlotMachineC00
{
  public enum SlotMachineC00State
  {
    SMC00S_Undefined = 0,
    SMC00S_Wait = 1,
    SMC00S_Reset = 2,
    SMC00S_Spin = 3,
    SMC00S_FreeSpin = 4
  }

  public enum TAGID
  {
    _ResetReq_Tag = 0,
    _ResetAns_Tag = 1,
    _BettingNtf_Tag = 2,
    _SpinReq_Tag = 3,
    _SpinAns_Tag = 4,
    _ReconnectGameInfo_Tag = 5,
    _UserVIPInfo_Tag = 6
  }
}
