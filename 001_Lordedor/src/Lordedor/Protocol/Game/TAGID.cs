/*
 * Numbers the nine general game message tags from 0 to 8; reordering members would renumber them.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.Game
{
  public enum TAGID
  {
    _GameStateChange_Tag = 0,
    _NextFlowState_Req_Tag = 1,
    _StartGame_Req_Tag = 2,
    _StartGame_Ans_Tag = 3,
    _Refill_Ntf_Tag = 4,
    _Chatting_Tag = 5,
    _Absence_State_Tag = 6,
    _Emoticon_Tag = 7,
    _FreeRefill_Req_Tag = 8
  }
}
