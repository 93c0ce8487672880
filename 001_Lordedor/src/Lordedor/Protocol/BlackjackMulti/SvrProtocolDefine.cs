/*
 * Defines the integer constants of the multi-player blackjack protocol: seat and hand limits, bet
 * buttons and the multi-function mode, player choices, categories, table items, win/tie/lose
 * outcomes, dealer cues, bet errors and 42 message tags numbered 0 to 41. Only the numbers matter,
 * so renumbering a member changes what both sides read.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.BlackjackMulti
{
  public enum BJM_MAX
  {
    BJM_MAX_PLAYER = 5,
    BJM_MAX_PLACE = 5,
    BJM_MAX_HAND = 4,
    BJM_MAX_MISSIONMULTIPLE = 10
  }

  /// <summary>
  /// MULTIFUNC_MIN is 0 while the first named function, NONE, is 1, so a zero value lies inside
  /// MIN..MAX but matches no function.
  /// </summary>
  public enum BJM_MULTIFUNC
  {
    MULTIFUNC_MIN = 0,
    MULTIFUNC_NONE = 1,
    MULTIFUNC_DEAL = 2,
    MULTIFUNC_REDEAL = 3,
    MULTIFUNC_REBET = 4,
    MULTIFUNC_MAX = 5
  }

  /// <summary>
  /// BETBUTTON_MIN (0) has no button of its own. Buttons run 1 to 4, and BETBUTTON_MAX (5) is one
  /// past the last.
  /// </summary>
  public enum BJM_BETBUTTON
  {
    BETBUTTON_MIN = 0,
    BETBUTTON_RESET = 1,
    BETBUTTON_RESETPLACE = 2,
    BETBUTTON_MULTIFUNC = 3,
    BETBUTTON_X2 = 4,
    BETBUTTON_MAX = 5
  }

  public enum BJM_CHOICE
  {
    BJM_CHOICE_NONE = 0,
    BJM_CHOICE_HIT = 1,
    BJM_CHOICE_STAND = 2,
    BJM_CHOICE_SPLIT = 3,
    BJM_CHOICE_DOUBLEDOWN = 4
  }

  /// <summary>
  /// Categories start at 1. BJM_CATEGORY_MAX (4) is one past BJM_CATEGORY_3, so a loop from MIN to
  /// below MAX visits three values.
  /// </summary>
  public enum BJM_CATEGORY
  {
    BJM_CATEGORY_MIN = 1,
    BJM_CATEGORY_1 = 1,
    BJM_CATEGORY_2 = 2,
    BJM_CATEGORY_3 = 3,
    BJM_CATEGORY_MAX = 4
  }

  public enum BJM_TABLE_STUFF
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

  /// <summary>
  /// WTL_NONE is 0, the default of an unset C# enum field, and it stands apart from the three
  /// outcomes.
  /// </summary>
  public enum BJM_WTL
  {
    WTL_NONE = 0,
    WTL_WIN = 1,
    WTL_TIE = 2,
    WTL_LOSE = 3
  }

  public enum BJM_CONST
  {
    BJM_HIDDEN_CARD_INDEX = 52
  }

  public enum BJM_DEALER_GUIDE
  {
    DEALER_GUIDE_NONE = 0,
    DEALER_GUIDE_DOUBLEDOWN_1 = 1,
    DEALER_GUIDE_DOUBLEDOWN_2 = 2,
    DEALER_GUIDE_DOUBLEDOWN_3 = 3,
    DEALER_GUIDE_DOUBLEDOWN_4 = 4,
    DEALER_GUIDE_SPLIT_1 = 5,
    DEALER_GUIDE_SPLIT_2 = 6,
    DEALER_GUIDE_SPLIT_3 = 7,
    DEALER_GUIDE_SPLIT_4 = 8
  }

  public enum BJM_DEALER_ACTION
  {
    DEALER_ACTION_NONE = 0,
    DEALER_ACTION_BET = 1,
    DEALER_ACTION_NOMOREBET = 2,
    DEALER_ACTION_HIDDEN = 3,
    DEALER_ACTION_SHUFFLE = 4,
    DEALER_ACTION_BLACKJACK = 5,
    DEALER_ACTION_TWENTYONE = 6,
    DEALER_ACTION_EXCELLENT_STAND = 7,
    DEALER_ACTION_UNFORTUNATE_STAND = 8,
    DEALER_ACTION_SUCCESSFUL_MISSION = 9,
    DEALER_ACTION_FAILED_MISSION = 10
  }

  /// <summary>
  /// BETERROR_NONE (0) is the no-error value. BETERROR_MAX (8) is one past BETERROR_BUTTON.
  /// </summary>
  public enum BJM_BETERROR
  {
    BETERROR_NONE = 0,
    BETERROR_MONEY = 1,
    BETERROR_PLACE = 2,
    BETERROR_BETMIN = 3,
    BETERROR_BETMAX = 4,
    BETERROR_STATE = 5,
    BETERROR_DONE = 6,
    BETERROR_BUTTON = 7,
    BETERROR_MAX = 8
  }

  public enum TAGID
  {
    _Snapshot_Tag = 0,
    _Shuffle_Tag = 1,
    _DealMain_Tag = 2,
    _DealCard_Tag = 3,
    _DealerIsTen_Tag = 4,
    _DealerHidden_Tag = 5,
    _NextHand_Tag = 6,
    _HandDone_Tag = 7,
    _RebetInfo_Tag = 8,
    _BetChipReq_Tag = 9,
    _BetChipNtf_Tag = 10,
    _BetButtonReq_Tag = 11,
    _BetButtonNtf_Tag = 12,
    _Insurance_Tag = 13,
    _InsuranceReq_Tag = 14,
    _InsuranceNtf_Tag = 15,
    _ChoiceReq_Tag = 16,
    _Hit_Tag = 17,
    _Stand_Tag = 18,
    _DoubleDown_Tag = 19,
    _Split_Tag = 20,
    _PlaceReq_Tag = 21,
    _PlaceAns_Tag = 22,
    _PlaceNtf_Tag = 23,
    _SettleInsurance_Tag = 24,
    _SettleBet_Tag = 25,
    _AdviceSettingReq_Tag = 26,
    _AdviceSettingNtf_Tag = 27,
    _AdviceReq_Tag = 28,
    _AdviceNtf_Tag = 29,
    _TableStuff_Tag = 30,
    _TableStuffReq_Tag = 31,
    _TableStuffNtf_Tag = 32,
    _DealerGuide_Tag = 33,
    _DealerAction_Tag = 34,
    _MissionGame_Tag = 35,
    _MissionFail_Tag = 36,
    _ResultNtf_Tag = 37,
    _InviteeWaits_Tag = 38,
    _InviteeLeft_Tag = 39,
    _BetAdjustReq_Tag = 40,
    _BetAdjustNtf_Tag = 41
  }
}
