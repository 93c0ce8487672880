/*
 * Defines slot machine A00's states and its 11 message tags. Requests and answers come in pairs
 * (Reset, Spin, BonusShot, BonusGame), and each answer is numbered one above its request.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.SlotMachineA00
{
  /// <summary>
  /// SMA00S_Undefined (0) is what an unset state field holds by default.
  /// </summary>
  public enum SlotMachineA00State
  {
    SMA00S_Undefined = 0,
    SMA00S_Wait = 1,
    SMA00S_Reset = 2,
    SMA00S_Betting = 3,
    SMA00S_Spin = 4,
    SMA00S_FreeSpinStart = 5,
    SMA00S_FreeSpin = 6,
    SMA00S_FreeSpinResult = 7,
    SMA00S_FreeSpinBonusShotStart = 8,
    SMA00S_BonusGameStart = 9,
    SMA00S_BonusGameResult = 10
  }

  public enum TAGID
  {
    _ResetReq_Tag = 0,
    _ResetAns_Tag = 1,
    _BettingNtf_Tag = 2,
    _SpinReq_Tag = 3,
    _SpinAns_Tag = 4,
    _BonusShotReq_Tag = 5,
    _BonusShotAns_Tag = 6,
    _BonusGameReq_Tag = 7,
    _BonusGameAns_Tag = 8,
    _ReconnectGameInfo_Tag = 9,
    _UserVIPInfo_Tag = 10
  }
}
