/*
 * Defines the integer constants of the baccarat protocol: table limits, bet buttons, bet rounds,
 * zones, hands, results, bet errors, table items, dealer cues and the message tag numbers. Nothing
 * here runs. Only the numbers matter, so renumbering any member changes what both sides of the
 * protocol read.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.Baccarat
{
  public enum BCR_CONST
  {
    BCR_MAX_PLAYER = 7,
    BCR_HIDDEN_CARD_INDEX = 52
  }

  /// <summary>
  /// BETBUTTON_MIN and BETBUTTON_PASS share the value 0, and BETBUTTON_MAX (11) is one past
  /// BETBUTTON_X2, so the range MIN up to MAX-1 covers every button.
  /// </summary>
  public enum BCR_BETBUTTON
  {
    BETBUTTON_MIN = 0,
    BETBUTTON_PASS = 0,
    BETBUTTON_RESET = 1,
    BETBUTTON_DEAL = 2,
    BETBUTTON_REBET = 3,
    BETBUTTON_DOUBLE = 4,
    BETBUTTON_RESET_PLAYER = 5,
    BETBUTTON_RESET_PLAYERPAIR = 6,
    BETBUTTON_RESET_TIE = 7,
    BETBUTTON_RESET_BANKER = 8,
    BETBUTTON_RESET_BANKERPAIR = 9,
    BETBUTTON_X2 = 10,
    BETBUTTON_MAX = 11
  }

  public enum BCR_BETROUND
  {
    BETROUND_MIN = 0,
    BETROUND_FIRST = 0,
    BETROUND_SECOND = 1,
    BETROUND_MAX = 2
  }

  public enum BCR_BUTTONSTATE
  {
    BUTTONSTATE_OFF = 0,
    BUTTONSTATE_ON = 1
  }

  /// <summary>
  /// Each zone has two names with the same value. ZONE_ALL equals ZONE_MAX and MAX_COUNT (all 5),
  /// so a 5 cannot tell "all zones" from "past the end". Because values repeat, Enum.ToString may
  /// return either name for a value.
  /// </summary>
  public enum BCR_ZONE
  {
    ZONE_MIN = 0,
    ZONE_PLAYER = 0,
    ZONE_PLAYERPAIR = 1,
    ZONE_TIE = 2,
    ZONE_BANKER = 3,
    ZONE_BANKERPAIR = 4,
    ZONE_MAX = 5,
    PLAYER = 0,
    PLAYER_PAIR = 1,
    TIE = 2,
    BANKER = 3,
    BANKER_PAIR = 4,
    MAX_COUNT = 5,
    ZONE_ALL = 5
  }

  public enum BCR_HAND
  {
    PLAYERHAND = 0,
    BANKERHAND = 1,
    TOTAL = 2
  }

  /// <summary>
  /// Values 0 to 4 line up one for one with the zone numbers in BCR_ZONE.
  /// </summary>
  public enum BCR_RESULT
  {
    PLAYER = 0,
    PLAYERPAIR = 1,
    TIE = 2,
    BANKER = 3,
    BANKERPAIR = 4
  }

  public enum BCR_BETERROR
  {
    BETERROR_NONE = 0,
    BETERROR_STATE_ILLEGAL = 1,
    BETERROR_ZONE_ILLEGAL = 2,
    BETERROR_CHIP_ILLEGAL = 3,
    BETERROR_BUTTON_ILLEGAL = 4,
    BETERROR_BET_FROZEN = 5,
    BETERROR_MONEY_NOTENOUGH = 6,
    BETERROR_MIN_ILLEGAL = 7,
    BETERROR_MAX_ILLEGAL = 8
  }

  public enum BCR_TABLE_STUFF
  {
    TABLE_STUFF_MIN = 0,
    TABLE_STUFF_BEER = 1,
    TABLE_STUFF_BEER_PREMIUM = 2,
    TABLE_STUFF_COCKTAIL = 3,
    TABLE_STUFF_COCKTAIL_PREMIUM = 4,
    TABLE_STUFF_WHISKEY = 5,
    TABLE_STUFF_COKE = 6,
    TABLE_STUFF_MAX = 7
  }

  public enum BCR_DEALER_GUIDE
  {
    DEALER_GUIDE_MIN = 0,
    DEALER_GUIDE_1 = 1,
    DEALER_GUIDE_2 = 2,
    DEALER_GUIDE_3 = 3,
    DEALER_GUIDE_4 = 4,
    DEALER_GUIDE_5 = 5,
    DEALER_GUIDE_6 = 6,
    DEALER_GUIDE_MAX = 7
  }

  public enum BCR_DEALER_ACTION
  {
    DEALER_ACTION_MIN = 0,
    DEALER_ACTION_CONGRATULATIONS_1 = 1,
    DEALER_ACTION_CONGRATULATIONS_2 = 2,
    DEALER_ACTION_CONGRATULATIONS_3 = 3,
    DEALER_ACTION_CONGRATULATIONS_4 = 4,
    DEALER_ACTION_SORRY_1 = 5,
    DEALER_ACTION_SORRY_2 = 6,
    DEALER_ACTION_SORRY_3 = 7,
    DEALER_ACTION_MAX = 8
  }

  /// <summary>
  /// Tags run 0 to 21 without gaps; inserting a member shifts every later tag.
  /// </summary>
  public enum TAGID
  {
    _GameSnapShot_OnJoin_Tag = 0,
    _ReconnectGameInfo_Tag = 1,
    _Shuffle_Tag = 2,
    _BetRound_Tag = 3,
    _BetChip_Tag = 4,
    _BetButton_Tag = 5,
    _BetAmountNtf_Tag = 6,
    _BetError_Tag = 7,
    _DealCard_Tag = 8,
    _DealHiddens_Tag = 9,
    _ResultNtf_Tag = 10,
    _DealerGuide_Tag = 11,
    _DealerAction_Tag = 12,
    _StandUpNtf_Tag = 13,
    _States_Tag = 14,
    _TableStuff_Tag = 15,
    _TableStuffReq_Tag = 16,
    _TableStuffNtf_Tag = 17,
    _BetAmountAdjustNtf_Tag = 18,
    _BetStatesAdjustNtf_Tag = 19,
    _RoundCount_Tag = 20,
    _MisMatchScoreBoard_Tag = 21
  }
}
