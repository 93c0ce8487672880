/*
 * Defines the room-level protocol constants: one game version number, channel product kinds, a
 * user effect, reserved and actual exit reasons, and 31 room message tags numbered 0 to 30.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.Room
{
  public enum GameVersionCheck
  {
    GameVersion = 1801032043
  }

  public enum ChannelProductType
  {
    /// <summary>
    /// Members start at 1, so a zero value matches no named member.
    /// </summary>
    CPT_NONE = 1,
    CPT_LOCKED = 2
  }

  public enum UserEffect
  {
    UE_SlotUnlock = 10
  }

  /// <summary>
  /// Values below RESERVE_MAX (8) are reservations of what to do after leaving, with RESERVE_NONE
  /// as 0. Values from 9 up are actual exit causes, so comparing against RESERVE_MAX separates the
  /// two groups.
  /// </summary>
  public enum EXIT_TYPE
  {
    RESERVE_NONE = 0,
    RESERVE_EXIT = 1,
    RESERVE_OBSERVE = 2,
    RESERVE_CHANGEROOM = 3,
    RESERVE_CREATE_ROOM = 4,
    RESERVE_JOIN_OTHERROOM = 5,
    RESERVE_JOIN_FRIENDROOM = 6,
    RESERVE_JOIN_INVITEDROOM = 7,
    RESERVE_MAX = 8,
    EXIT_NORMAL = 9,
    EXIT_NOMONEY = 10,
    EXIT_NOMONEY_WITHDRAW_SAFEMONEY = 11,
    EXIT_MINLIMITMONEY = 12,
    EXIT_MAXLIMITMONEY = 13,
    EXIT_DISCONNECT_AUTOPLAY = 14,
    EXIT_KICK_PLAYER = 15,
    EXIT_FORCEEXIT = 16,
    EXIT_MAINTENANCE = 17,
    EXIT_DB_UPDATE_RESULT_ERROR = 18,
    EXIT_MISMATCH_MONEY = 19
  }

  public enum TAGID
  {
    _RoomInfo_Tag = 0,
    _RoomSnapshot_OnJoin_Tag = 1,
    _Ntf_Error_Tag = 2,
    _SitDown_Req_Tag = 3,
    _SitDown_Reject_Tag = 4,
    _PlayerInfo_OnSitDown_Tag = 5,
    _Exit_StandUp_Req_Tag = 6,
    _Ntf_StandUp_Tag = 7,
    _Exit_Tag = 8,
    _Ntf_Regist_Exit_StandUp_Tag = 9,
    _RoomJoin_Ntf_Tag = 10,
    _RoomExit_Ntf_Tag = 11,
    _DisconnectPlayer_Tag = 12,
    _ReconnectPlayer_Tag = 13,
    _UserNetworkPauseStatus_Tag = 14,
    _SystemMsg_Tag = 15,
    _PurgeVote_Req_Tag = 16,
    _PurgeVote_Do_Tag = 17,
    _PurgeVote_Result_Tag = 18,
    _ExpiredItem_Ntf_Tag = 19,
    _Occur_ExtMoney_Ntf_Tag = 20,
    _Chance_Item_Ntf_Tag = 21,
    _BuyInInfo_Tag = 22,
    _AutoBuyIn_Tag = 23,
    _ForceExit_Tag = 24,
    _MismatchVersion_Tag = 25,
    _ChangeMoneyNtfFromBilling_Tag = 26,
    _ChangeMoneyNtf_Tag = 27,
    _PlayerInfo_OnStandUpDBSave_Tag = 28,
    _NotifyMSGFromPMS_Tag = 29,
    _Accuse_Tag = 30
  }
}
