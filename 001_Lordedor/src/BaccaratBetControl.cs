/*
 * Tracks one player's baccarat stake over a first and a second betting round. It turns chip
 * placements and button presses into money changes, enabled-control flags and notifications. Init
 * stores four shared bet holders and the money and notify callbacks, and it must run first: every
 * other entry point returns silently until all four holders are set. Start picks which holders
 * count as previous and current, sets the per-zone limits and chooses the state function. BetChip
 * and BetButton validate against those, then call Transit, which rebuilds m_States and pushes it
 * out. GameClear moves the current stakes into the previous holders for the next game.
 */
using System.Collections.Generic;
using Lordedor.Protocol.Baccarat;

public class BaccaratBetControl  
{
  public delegate  long _GetMoney()  ;
  public delegate  void _SetMoney(long value)  ;
  public delegate  void _NotifyError(Msg_BCR_BetErrorNtf value)  ;
  public delegate  void _NotifyStates(BACCARAT.STATES value)  ;
  public delegate  void _NotifyAmount(Msg_BCR_BetAmountNtf value)  ;
  /// <summary>
  /// Signature shared by Transit1 and Transit2; Start stores one of them in m_Transit.
  /// </summary>
  private delegate  void _Transit(Event ev)  ;
  private enum Event
  {
    EV_START = 0,
    EV_CHIPBET = 1,
    EV_ZONERESET = 2,
    EV_PASS = 3,
    EV_RESET = 4,
    EV_DEAL = 5,
    EV_REBET = 6,
    EV_DOUBLE = 7,
    EV_X2 = 8,
    /// <summary>
    /// BetButton uses EV_MAX as "no event", so no transition runs for it.
    /// </summary>
    EV_MAX = 9
    
  }
  
  
  /// <summary>
  /// Round open for betting. BETROUND_MAX means betting is frozen: CheckVaildBet and BetButton
  /// reject with BETERROR_BET_FROZEN, and IsDone reports true for any real round.
  /// </summary>
  private BCR_BETROUND m_Round = new BCR_BETROUND();
  
  private _GetMoney m_GetMoney ;
  
  private _SetMoney m_SetMoney ;
  
  private _NotifyError m_NotifyError ;
  
  private _NotifyStates m_NotifyStates ;
  
  private _NotifyAmount m_NotifyAmount ;
  /// <summary>
  /// User number set by Start and copied into every amount notification.
  /// </summary>
  private int m_USN = new int();
  
  private const bool ON = true;
  
  private const bool OFF = false;
  
  /// <summary>
  /// Table limits computed by Init; m_Min and m_Max below hold the limits in force for the current
  /// round.
  /// </summary>
  private BACCARAT.BETAMOUNT m_MinBet = new BACCARAT.BETAMOUNT();
  
  private BACCARAT.BETAMOUNT m_MaxBet = new BACCARAT.BETAMOUNT();
  
  private BACCARAT.BETAMOUNT m_Min = new BACCARAT.BETAMOUNT();
  
  private BACCARAT.BETAMOUNT m_Max = new BACCARAT.BETAMOUNT();
  
  /// <summary>
  /// Set by Start: true only when a previous stake exists and the balance can cover all of it
  /// again.
  /// </summary>
  private bool m_Rebetable = new bool();
  
  private BACCARAT.BetAmount m_Prev1 ;
  
  private BACCARAT.BetAmount m_Prev2 ;
  
  private BACCARAT.BetAmount m_Curr1 ;
  
  private BACCARAT.BetAmount m_Curr2 ;
  
  /// <summary>
  /// Point at the round's holders chosen by Start: first round uses m_Prev1/m_Curr1, second round
  /// compares m_Curr1 with m_Curr2.
  /// </summary>
  private BACCARAT.BetAmount m_Prev ;
  
  private BACCARAT.BetAmount m_Curr ;
  
  private BACCARAT.STATES m_States ;
  
  private _Transit m_Transit ;
  /// <summary>
  /// One instance is refilled and handed to the amount listener on every notification, so listeners
  /// see the same object each time.
  /// </summary>
  public Msg_BCR_BetAmountNtf m_Amount = new Msg_BCR_BetAmountNtf{BetAmount=new Msg_BCR_BetAmount(), Bet=new BCR_Bet()
};
  #region   Functions
  /// <summary>
  /// True when at least one zone holds a positive stake that reaches that zone's minimum.
  /// </summary>
  public bool IsDealable ()
  {
    if (Dealable(BCR_ZONE.ZONE_MIN))
    {
      return true;
    }
    if (Dealable(BCR_ZONE.ZONE_TIE))
    {
      return true;
    }
    if (Dealable(BCR_ZONE.ZONE_BANKER))
    {
      return true;
    }
    if (Dealable(BCR_ZONE.ZONE_PLAYERPAIR))
    {
      return true;
    }
    return Dealable(BCR_ZONE.ZONE_BANKERPAIR);
  }
  /// <summary>
  /// Example: minbet 1000 gives a tie minimum of 100, so a tie stake of 50 is not dealable and a
  /// stake of 0 never is.
  /// </summary>
  private bool Dealable (BCR_ZONE zone)
  {
    if (m_Curr.amount.GetZone(zone) <= 0L)
    {
      return false;
    }
    return m_Curr.amount.GetZone(zone) >= m_Min.GetZone(zone);
  }
  /// <summary>
  /// Refunds one zone, or every zone when given ZONE_MAX, back to the balance. It returns whether
  /// anything was refunded, which BetButton uses to decide if a zone reset changes state.
  /// </summary>
  private bool Unbet (BCR_ZONE zone = BCR_ZONE.ZONE_MAX)
  {
    if (!CheckAssert())
    {
      return false;
    }
    long amount ;
    amount = 0L;
    if (zone==BCR_ZONE.ZONE_MAX)
    {
      amount = m_Curr.amount.Total();
      m_SetMoney(m_GetMoney() + amount);
      m_Curr.amount.Clear();
    }
    else
    {
      amount = m_Curr.amount.GetZone(zone);
      m_SetMoney(m_GetMoney() + amount);
      m_Curr.amount.SetZone(zone, 0L);
    }
    if (amount > 0L)
    {
      // A BETERROR_NONE entry is sent to tell listeners the zone was cleared.
      BACCARAT.BETERROR betError = new BACCARAT.BETERROR();
      betError.SetError(zone, BCR_BETERROR.BETERROR_NONE, 0L);
      NotifyError(betError);
    }
    return amount > 0L;
  }
  
  /// <summary>
  /// Refunds each zone whose stake is positive but under its minimum, so only valid stakes remain
  /// when dealing.
  /// </summary>
  private void UnbetIfMin ()
  {
    if (!CheckAssert())
    {
      return;
    }
    long amount ;
    amount = m_Curr.amount.Player;
    if (amount > 0L && amount < m_Min.Player)
    {
      Unbet(BCR_ZONE.ZONE_MIN);
    }
    amount = m_Curr.amount.PlayerPair;
    if (amount > 0L && amount < m_Min.PlayerPair)
    {
      Unbet(BCR_ZONE.ZONE_PLAYERPAIR);
    }
    amount = m_Curr.amount.Tie;
    if (amount > 0L && amount < m_Min.Tie)
    {
      Unbet(BCR_ZONE.ZONE_TIE);
    }
    amount = m_Curr.amount.Banker;
    if (amount > 0L && amount < m_Min.Banker)
    {
      Unbet(BCR_ZONE.ZONE_BANKER);
    }
    amount = m_Curr.amount.BankerPair;
    if (amount > 0L && amount < m_Min.BankerPair)
    {
      Unbet(BCR_ZONE.ZONE_BANKERPAIR);
    }
  }
  /// <summary>
  /// Runs the round's state function, then publishes the new states.
  /// </summary>
  private void Transit (Event ev )
  {
    if (!CheckAssert())
    {
      return;
    }
    m_Transit(ev);
    if (m_NotifyStates!=null)
    {
      m_NotifyStates(m_States);
    }
  }
  /// <summary>
  /// First-round state rules. The stake flags are read before the switch, so they reflect the money
  /// already moved by the caller.
  /// </summary>
  private void Transit1 (Event ev )
  {
    if (!CheckAssert())
    {
      return;
    }
    bool pplayer ;
    // ZONE_MIN is used here as the player zone, matching UnbetIfMin.
    pplayer = m_Curr.amount.GetZone(BCR_ZONE.ZONE_MIN) > 0L;
    bool pbanker ;
    pbanker = m_Curr.amount.GetZone(BCR_ZONE.ZONE_BANKER) > 0L;
    bool pclear ;
    pclear = m_Curr.amount.IsClear();
    bool dealable ;
    dealable = IsDealable();
    switch(ev)
    {
    case Event.EV_START:
      m_States.Tie(true);
      m_States.PlayerPair(true);
      m_States.BankerPair(true);
      m_States.Pass(true);
      m_States.Rebet(m_Rebetable);
      break;
    case Event.EV_CHIPBET:
      m_States.Pass(!dealable);
      m_States.Reset(true);
      m_States.Rebet(false);
      break;
    case Event.EV_ZONERESET:
      m_States.Pass(!dealable);
      m_States.Reset(!pclear);
      m_States.Rebet(m_Rebetable && pclear);
      break;
    case Event.EV_PASS:
      m_States.Clear();
      // Passing or dealing ends the round: all buttons off and betting frozen.
      m_Round = BCR_BETROUND.BETROUND_MAX;
      return;
    case Event.EV_RESET:
      m_States.Pass(true);
      m_States.Reset(false);
      m_States.Rebet(m_Rebetable);
      break;
    case Event.EV_DEAL:
      m_States.Clear();
      m_Round = BCR_BETROUND.BETROUND_MAX;
      return;
    case Event.EV_REBET:
      m_States.Pass(false);
      m_States.Reset(true);
      m_States.Rebet(false);
      break;
    case Event.EV_X2:
      m_States.Pass(false);
      m_States.Reset(true);
      m_States.Rebet(false);
      break;
    default:
      return;
    }
    long x2Money ;
    // While rebet is offered, X2 means twice the previous stake; otherwise it doubles the current
    // one. Example: previous total 3000 gives 6000, and a balance of 5000 leaves X2 disabled.
    if (m_States.GetButton(BCR_BETBUTTON.BETBUTTON_REBET))
    {
      x2Money = m_Prev.amount.Total() * 2L;
    }
    else
    {
      x2Money = m_Curr.amount.Total();
    }
    bool overBet ;
    overBet = (x2Money > 0L) && !(m_GetMoney() < x2Money);
    m_States.Deal(dealable);
    m_States.X2Bet(overBet);
    m_States.X2BetMoney(x2Money);
    // Player and banker exclude each other: a stake on one disables the other.
    m_States.Player(!pbanker);
    m_States.Banker(!pplayer);
  }
  
  /// <summary>
  /// Second-round state rules; only Pass, Reset, Double and Deal change here, besides the zone set
  /// chosen at start.
  /// </summary>
  private void Transit2 (Event ev )
  {
    if (!CheckAssert())
    {
      return;
    }
    bool pclear ;
    pclear = m_Curr.amount.IsClear();
    bool dealable;
    dealable = IsDealable();
    switch(ev)
    {
    case Event.EV_START:
      // Without any first-round stake the second round is skipped and frozen at once.
      if (m_Rebetable)
      {
        m_States.Pass(true);
        m_States.Double(true);
      }
      else if (m_Prev.amount.Total() > 0L)
      {
        m_States.Pass(true);
      }
      else
      {
        m_States.Clear();
        m_Round = BCR_BETROUND.BETROUND_MAX;
        return;
      }
      // Only zones that held a first-round stake can be bet on in the second round.
      m_States.PlayerPair(m_Curr1.amount.GetZone(BCR_ZONE.ZONE_PLAYERPAIR) > 0L);
      m_States.Player(m_Curr1.amount.GetZone(BCR_ZONE.ZONE_MIN) > 0L);
      m_States.Tie(m_Curr1.amount.GetZone(BCR_ZONE.ZONE_TIE) > 0L);
      m_States.Banker(m_Curr1.amount.GetZone(BCR_ZONE.ZONE_BANKER) > 0L);
      m_States.BankerPair(m_Curr1.amount.GetZone(BCR_ZONE.ZONE_BANKERPAIR) > 0L);
      break;
    case Event.EV_CHIPBET:
      m_States.Pass(!dealable);
      m_States.Reset(true);
      m_States.Double(false);
      break;
    case Event.EV_ZONERESET:
      m_States.Pass(!dealable);
      m_States.Reset(!pclear);
      m_States.Double(m_Rebetable && pclear);
      break;
    case Event.EV_PASS:
      m_States.Clear();
      m_Round = BCR_BETROUND.BETROUND_MAX;
      return;
    case Event.EV_RESET:
      m_States.Pass(true);
      m_States.Reset(false);
      m_States.Double(m_Rebetable);
      break;
    case Event.EV_DEAL:
      m_States.Clear();
      m_Round = BCR_BETROUND.BETROUND_MAX;
      return;
    case Event.EV_DOUBLE:
      m_States.Pass(false);
      m_States.Reset(true);
      m_States.Double(false);
      break;
    default:
      return;
    }
    m_States.Deal(dealable);
  }
  
  /// <summary>
  /// Wraps a single error into a notification message.
  /// </summary>
  private void NotifyError (BACCARAT.BETERROR betError )
  {
    Msg_BCR_BetErrorNtf errorNtf ;
    errorNtf = new Msg_BCR_BetErrorNtf();
    errorNtf.BetErrors = new List<Msg_BCR_BetError>();
    errorNtf.BetErrors.Add(BACCARAT.BETERROR.GetADLMsg(betError));
    
    NotifyError(errorNtf);
  }
  private void NotifyError (Msg_BCR_BetErrorNtf betError )
  {
    if (!CheckAssert())
    {
      return;
    }
    if (m_NotifyError!=null)
    {
      m_NotifyError(betError);
    }
  }
  /// <summary>
  /// Publishes both rounds' stakes summed per zone, the balance, and the zone, chip and button that
  /// caused the change.
  /// </summary>
  private void NotifyAmount (BCR_ZONE zone, long chip, BCR_BETBUTTON button )
  {
    if (!CheckAssert())
    {
      return;
    }
    if (m_NotifyAmount==null)
    {
      return;
    }
    BACCARAT.BETAMOUNT total ;
    total = new BACCARAT.BETAMOUNT();
    m_Amount.USN = m_USN;
    total.Set(m_Curr1.amount + m_Curr2.amount);
    m_Amount.BetAmount.Player = total.Player;
    m_Amount.BetAmount.PlayerPair = total.PlayerPair;
    m_Amount.BetAmount.Tie = total.Tie;
    m_Amount.BetAmount.Banker = total.Banker;
    m_Amount.BetAmount.BankerPair = total.BankerPair;
    m_Amount.Money = m_GetMoney();
    m_Amount.Bet.Zone = (int)zone;
    m_Amount.Bet.Money = chip;
    m_Amount.Button = (int)button;
    total.Clear();
    
    m_NotifyAmount(m_Amount);
  }
  
  /// <summary>
  /// True only when all four bet holders given to Init are set.
  /// </summary>
  private bool CheckAssert ()
  {
    if (m_Prev1 != null && m_Prev2 != null && m_Curr1 != null)
    {
      return !(m_Curr2 == null);
    }
    return false;
  }
  /// <summary>
  /// Per-zone limits: player and banker use minbet, the pairs and tie use minbet / 10, and every
  /// zone's maximum is maxbet.
  /// </summary>
  public void Init (long minbet, long maxbet, BACCARAT.BETAMOUNT amount, BACCARAT.BetAmount prev1, BACCARAT.BetAmount prev2, BACCARAT.BetAmount curr1, BACCARAT.BetAmount curr2, _GetMoney getMoney, _SetMoney setMoney, _NotifyError notifyError, _NotifyStates notifyStates, _NotifyAmount notifyAmount )
  {
    m_MinBet.Player = minbet;
    m_MinBet.Banker = minbet;
    // Integer division: minbet 1000 gives 100, while minbet 5 gives 0.
    m_MinBet.PlayerPair = minbet / 10L;
    m_MinBet.BankerPair = minbet / 10L;
    m_MinBet.Tie = minbet / 10L;
    m_MaxBet.Player = maxbet;
    m_MaxBet.Banker = maxbet;
    m_MaxBet.PlayerPair = maxbet;
    m_MaxBet.BankerPair = maxbet;
    m_MaxBet.Tie = maxbet;
    m_Amount.BetAmount = BACCARAT.BETAMOUNT.GetBetAmount(amount);
    m_Prev1 = prev1;
    m_Prev2 = prev2;
    m_Curr1 = curr1;
    m_Curr2 = curr2;
    m_GetMoney = getMoney;
    m_SetMoney = setMoney;
    m_NotifyError = notifyError;
    m_NotifyStates = notifyStates;
    m_NotifyAmount = notifyAmount;
    return;
  }
  /// <summary>
  /// Round 0 is the first round; any other value selects the second-round setup.
  /// </summary>
  public void Start (int USN, BCR_BETROUND round, bool isReconnect = false )
  {
    if (!CheckAssert())
    {
      return;
    }
    m_Round = round;
    m_USN = USN;
    if ((int)round == 0)
    {
      m_Prev = m_Prev1;
      m_Curr = m_Curr1;
      m_Min.Set(m_MinBet);
      m_Max.Set(m_MaxBet);
      m_Transit = Transit1;
    }
    else
    {
      m_Prev = m_Curr1;
      m_Curr = m_Curr2;
      // Minimum and maximum both become the first-round stakes, so each second-round zone accepts
      // exactly its first-round amount.
      m_Min = m_Curr1.amount;
      m_Max = m_Curr1.amount;
      m_Transit = Transit2;
    }
    bool rebetable;
    // Example: previous total 2000 with a balance of 1500 makes rebet (or double) unavailable.
    if (m_Prev.amount.Total() > 0L)
    {
      rebetable = m_GetMoney() >= m_Prev.amount.Total();
    }
    else
    {
      rebetable = false;
    }
    m_Rebetable = rebetable;
    Transit(Event.EV_START);
    // On reconnect an existing stake is replayed as a chip bet so the buttons match it.
    if (isReconnect)
    {
      if (m_Curr.amount.Total() > 0L)
      {
        Transit(Event.EV_CHIPBET);
      }
    }
  }
  /// <summary>
  /// Closes an open round; if any control is still enabled, it forces Deal on and presses it so
  /// under-minimum stakes are refunded before freezing.
  /// </summary>
  public void Stop ()
  {
    if (!CheckAssert())
    {
      return;
    }
    if (m_Round != BCR_BETROUND.BETROUND_MAX)
    {
      if (!m_States.IsClear())
      {
        m_States.Deal(true);
        BetButton(BCR_BETBUTTON.BETBUTTON_DEAL);
      }
      m_Round = BCR_BETROUND.BETROUND_MAX;
    }
  }
  /// <summary>
  /// Records only the first failing check, in this order: frozen, zone disabled, negative chip,
  /// balance, maximum, minimum. Maximum and minimum errors carry the limit.
  /// </summary>
  private void CheckVaildBet (BCR_ZONE zone, long chip, ref BACCARAT.BETERROR error )
  {
    error.Clear();
    if (m_Round==BCR_BETROUND.BETROUND_MAX)
    {
      error.SetError(zone, BCR_BETERROR.BETERROR_BET_FROZEN, 0L);
    }
    else if (!m_States.GetZone(zone))
    {
      error.SetError(zone, BCR_BETERROR.BETERROR_ZONE_ILLEGAL, 0L);
    }
    else if (chip < 0L)
    {
      error.SetError(zone, BCR_BETERROR.BETERROR_CHIP_ILLEGAL, 0L);
    }
    else if (m_GetMoney() < chip)
    {
      error.SetError(zone, BCR_BETERROR.BETERROR_MONEY_NOTENOUGH, 0L);
    }
    else if (m_Curr.amount.GetZone(zone) + chip > m_Max.GetZone(zone))
    {
      error.SetError(zone, BCR_BETERROR.BETERROR_MAX_ILLEGAL, m_Max.GetZone(zone));
    }
    else if (m_Curr.amount.GetZone(zone) + chip < m_Min.GetZone(zone))
    {
      error.SetError(zone, BCR_BETERROR.BETERROR_MIN_ILLEGAL, m_Min.GetZone(zone));
    }
  }
  /// <summary>
  /// Second round: the chip is replaced by the first-round stake on that zone, so one press doubles
  /// it. A second press fails the maximum check.
  /// </summary>
  public void BetChip (BCR_ZONE zone, long chip )
  {
    if (!CheckAssert())
    {
      return;
    }
    if (m_Round == BCR_BETROUND.BETROUND_SECOND)
    {
      chip = m_Curr1.amount.GetZone(zone);
    }
    BACCARAT.BETERROR betError ;
    betError = new BACCARAT.BETERROR();
    CheckVaildBet(zone, chip, ref betError );
    if (!betError.IsClear())
    {
      NotifyError(betError );
      return;
    }
    m_SetMoney(m_GetMoney() - chip);
    m_Curr.amount.SetZone(zone, m_Curr.amount.GetZone(zone) + chip);
    NotifyAmount(zone, chip, BCR_BETBUTTON.BETBUTTON_MAX);
    Transit(Event.EV_CHIPBET);
  }
  /// <summary>
  /// Moves current stakes into the previous holders, clears current ones and all controls, then
  /// publishes zero amounts.
  /// </summary>
  public void GameClear ()
  {
    if (!CheckAssert())
    {
      return;
    }
    m_Prev1.amount.Set(m_Curr1.amount);
    m_Prev2.amount.Set(m_Curr2.amount);
    m_Curr1.amount.Clear();
    m_Curr2.amount.Clear();
    m_States.Clear();
    if (m_NotifyStates!=null)
    {
      m_NotifyStates(m_States);
    }
    NotifyAmount(BCR_ZONE.ZONE_MAX, 0L, BCR_BETBUTTON.BETBUTTON_MAX);
  }
  /// <summary>
  /// Rejects presses while frozen or on disabled buttons, applies the money change, sends the
  /// amounts, then transitions.
  /// </summary>
  public void BetButton (BCR_BETBUTTON button )
  {
    if (!CheckAssert())
    {
      return;
    }
    BACCARAT.BETERROR betError ;
    betError = new BACCARAT.BETERROR();
    betError.Clear();
    if (m_Round==BCR_BETROUND.BETROUND_MAX)
    {
      betError.SetError(BCR_ZONE.ZONE_MAX, BCR_BETERROR.BETERROR_BET_FROZEN, 0L);
    }
    else if (!m_States.GetButton(button))
    {
      betError.SetError(BCR_ZONE.ZONE_MAX, BCR_BETERROR.BETERROR_BUTTON_ILLEGAL, 0L);
    }
    if (!betError.IsClear())
    {
      NotifyError(betError);
      return;
    }
    Event ev ;
    ev = Event.EV_MAX;
    switch(button)
    {
    // BETBUTTON_MIN acts as Pass: all stakes are refunded before betting freezes.
    case BCR_BETBUTTON.BETBUTTON_MIN:
      Unbet(BCR_ZONE.ZONE_MAX);
      ev = Event.EV_PASS;
      break;
    case BCR_BETBUTTON.BETBUTTON_RESET:
      Unbet(BCR_ZONE.ZONE_MAX);
      ev = Event.EV_RESET;
      break;
    case BCR_BETBUTTON.BETBUTTON_DEAL:
      UnbetIfMin();
      ev = Event.EV_DEAL;
      break;
    // Refunds the current stake first so the previous stake replaces it instead of adding to it.
    case BCR_BETBUTTON.BETBUTTON_REBET:
      Unbet(BCR_ZONE.ZONE_MAX);
      m_SetMoney(m_GetMoney() - m_Prev.amount.Total());
      m_Curr.amount.Set(m_Prev.amount);
      ev = Event.EV_REBET;
      break;
    // In the second round m_Prev is m_Curr1, so this copies the first-round stake into the second
    // round and charges its total.
    case BCR_BETBUTTON.BETBUTTON_DOUBLE:
      Unbet(BCR_ZONE.ZONE_MAX);
      m_SetMoney(m_GetMoney() - m_Curr1.amount.Total());
      m_Curr.amount.Set(m_Prev.amount);
      ev = Event.EV_DOUBLE;
      break;
    // Zone resets transition only if the zone actually held money.
    case BCR_BETBUTTON.BETBUTTON_RESET_PLAYER:
      if (Unbet(BCR_ZONE.ZONE_MIN))
      {
        ev = Event.EV_ZONERESET;
      }
      break;
    case BCR_BETBUTTON.BETBUTTON_RESET_PLAYERPAIR:
      if (Unbet(BCR_ZONE.ZONE_PLAYERPAIR))
      {
        ev = Event.EV_ZONERESET;
      }
      break;
    case BCR_BETBUTTON.BETBUTTON_RESET_TIE:
      if (Unbet(BCR_ZONE.ZONE_TIE))
      {
        ev = Event.EV_ZONERESET;
      }
      break;
    case BCR_BETBUTTON.BETBUTTON_RESET_BANKER:
      if (Unbet(BCR_ZONE.ZONE_BANKER))
      {
        ev = Event.EV_ZONERESET;
      }
      break;
    case BCR_BETBUTTON.BETBUTTON_RESET_BANKERPAIR:
      if (Unbet(BCR_ZONE.ZONE_BANKERPAIR))
      {
        ev = Event.EV_ZONERESET;
      }
      break;
    case BCR_BETBUTTON.BETBUTTON_X2:
      // A failed X2 returns before NotifyAmount, leaving amounts and states unchanged.
      if (!X2Bet())
      {
        return;
      }
      ev = Event.EV_X2;
      break;
    }
    // Listeners get the new amounts before the state change is published.
    NotifyAmount(BCR_ZONE.ZONE_MAX, 0L, button);
    if (ev != Event.EV_MAX)
    {
      Transit(ev);
    }
  }
  
  /// <summary>
  /// Builds the extra stake for each of the first five BCR_ZONE values. Each zone is validated on
  /// its own, and any errors are collected into one notification. The whole stake is charged only
  /// if no zone failed for a reason other than the balance.
  /// </summary>
  private bool X2Bet ()
  {
    Msg_BCR_BetErrorNtf err ;
    err = new Msg_BCR_BetErrorNtf();
    err.BetErrors = new List<Msg_BCR_BetError>();
    BACCARAT.BETERROR[] errors ;
    errors = new BACCARAT.BETERROR[5];
    bool isSuccess ;
    isSuccess = true;
    BACCARAT.BETAMOUNT money ;
    money = new BACCARAT.BETAMOUNT();
    for (int i = 0; i < 5; ++i)
    {
      if (m_States.GetButton(BCR_BETBUTTON.BETBUTTON_REBET))
      {
        money.SetZone(((BCR_ZONE)i), m_Prev.amount.GetZone(((BCR_ZONE)i)) * 2L);
      }
      else
      {
        money.SetZone(((BCR_ZONE)i), m_Curr.amount.GetZone(((BCR_ZONE)i)));
      }
      long chip ;
      chip = money.GetZone(((BCR_ZONE)i));
      if (chip <= 0L)
      {
        continue;
      }
      CheckVaildBet(((BCR_ZONE)i), chip, ref errors[i] );
      if (!errors[i].IsClear())
      {
        err.BetErrors.Add(BACCARAT.BETERROR.GetADLMsg(errors[i]));
        // A balance shortfall alone does not block X2; any other error does.
        if (errors[i].m_Error != BCR_BETERROR.BETERROR_MONEY_NOTENOUGH)
        {
          isSuccess = false;
        }
      }
    }
    if (err.BetErrors.Count > 0)
    {
      NotifyError(err);
    }
    if (!isSuccess)
    {
      return false;
    }
    m_SetMoney(m_GetMoney() - money.Total());
    m_Curr.amount += money;
    return true;
  }
  
  /// <summary>
  /// True when the given round is not the open one, including after the round froze.
  /// </summary>
  public bool IsDone (BCR_BETROUND round )
  {
    return !(round == m_Round);
  }
  public BACCARAT.STATES GetStates ()
  {
    return m_States;
  }
  #endregion
}
