using Lordedor.Protocol.Baccarat;

/// <summary>
/// Baccarat group tags under the names BaccaratMain uses. Each number is the Baccarat protocol's
/// own tag (Lordedor.Protocol.Baccarat.TAGID), so it is defined in one place only. Requests and
/// their replies share a tag.
/// </summary>
public enum BCR_TagID
{
    couPLAYER_SNAPSHOT = (int)TAGID._GameSnapShot_OnJoin_Tag,
    couBCRInfo = (int)TAGID._ReconnectGameInfo_Tag,
    couBCR_SHUFFLE = (int)TAGID._Shuffle_Tag,
    couPLAYER_BETROUND = (int)TAGID._BetRound_Tag,
    couPLAYER_BETTING = (int)TAGID._BetChip_Tag,
    couPLAYER_BETBUTTON = (int)TAGID._BetButton_Tag,
    couPLAYER_BETAMOUNT = (int)TAGID._BetAmountNtf_Tag,
    couPLAYER_BETERROR = (int)TAGID._BetError_Tag,
    couDEALER_DEALCARD = (int)TAGID._DealCard_Tag,
    couDEALER_DEALHIDDENS = (int)TAGID._DealHiddens_Tag,
    couRESULT = (int)TAGID._ResultNtf_Tag,
    couDEALER_GUIDE = (int)TAGID._DealerGuide_Tag,
    couDEALER_ACTION = (int)TAGID._DealerAction_Tag,
    couPLAYER_STANDUP = (int)TAGID._StandUpNtf_Tag,
    couBCR_STATES = (int)TAGID._States_Tag,
    couPLAYER_TABLESTUFF = (int)TAGID._TableStuff_Tag,
    couPLAYER_TABLESTUFFNTF = (int)TAGID._TableStuffNtf_Tag,
    couPLAYER_BETAMOUNTADJUST = (int)TAGID._BetAmountAdjustNtf_Tag,
    couPLAYER_STATESAMOUNTADJUST = (int)TAGID._BetStatesAdjustNtf_Tag,
    couPLAYER_ROUND_COUNT = (int)TAGID._RoundCount_Tag,
    /// <summary>
    /// Sent when the local scoreboard's stats differ from the server's, to get them again.
    /// </summary>
    couPLAYER_STATS = (int)TAGID._MisMatchScoreBoard_Tag
}
