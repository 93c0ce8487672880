// Part of the stand-in game server: stands in for the game server's Baccarat table. The rounds of
// one room: states and their times (Game tag 0), bets checked by the project's own
// BaccaratBetControl against the table limits and the player's money, the deal from the shoe by
// Baccarat's drawing rules, the result with its settlement, money, scoreboard stats, table stuff
// and the shuffle at the cut card.
using System;
using System.Collections.Generic;
using System.Linq;
using BACCARAT;
using Lordedor.Protocol;
using Lordedor.Protocol.Baccarat;
using Thrift.Protocol;

using R = Lordedor.Protocol.Room;
using TestTag = Lordedor.Protocol.Test.TAGID;

namespace Server
{
    /// <summary>
    /// How long each table state lasts, in milliseconds at Speed 1. Speed divides them all
    /// (console: "table speed N"), so tests can run rounds fast.
    /// </summary>
    public static class BaccaratTiming
    {
        public static double Speed = 1.0;

        public static int StartMs = 1500;
        public static int Betting0Ms = 15000;
        public static int Betting1Ms = 10000;
        public static int BettingRttMs = 1000;
        public static int AbortMs = 2000;
        public static int DealHiddensMs = 3000;
        /// <summary>
        /// Between two cards turned over.
        /// </summary>
        public static int CardOpenMs = 1000;
        public static int OpenPauseMs = 1000;
        public static int ResultMs = 6000;
        public static int GameClearMs = 1000;
        public static int TableStuffMs = 5000;
        public static int ShuffleMs = 4000;
        public static int OpeningMs = 3000;

        public static int Scale(int ms)
        {
            double speed = Speed > 0 ? Speed : 1.0;
            return ms <= 0 ? 0 : Math.Max(1, (int)Math.Round(ms / speed));
        }
    }

    /// <summary>
    /// A seated player's bets: the four amounts BaccaratBetControl keeps (previous and current
    /// stakes of both betting rounds) and the control itself, wired to the player's account money
    /// and to the table's messages (BetError and States to the player, BetAmountNtf to all).
    /// </summary>
    public class BaccaratTableSeat
    {
        private readonly BaccaratTable table;
        private readonly RoomUser user;

        public readonly BaccaratBetControl Control = new BaccaratBetControl();
        public readonly BetAmount Prev1 = new BetAmount();
        public readonly BetAmount Prev2 = new BetAmount();
        public readonly BetAmount Curr1 = new BetAmount();
        public readonly BetAmount Curr2 = new BetAmount();

        public BaccaratTableSeat(BaccaratTable table, RoomUser user)
        {
            this.table = table;
            this.user = user;
            Control.Init(table.Room.Channel.BetMin, table.Room.Channel.BetMax, new BETAMOUNT(), Prev1, Prev2, Curr1, Curr2,
                GetMoney, SetMoney, NotifyError, NotifyStates, NotifyAmount);
        }

        /// <summary>
        /// Both rounds' stakes, zone by zone.
        /// </summary>
        public BETAMOUNT Stakes
        {
            get { return Curr1.amount + Curr2.amount; }
        }

        /// <summary>
        /// Has stakes in the round not settled yet.
        /// </summary>
        public bool InPlay
        {
            get { return !Settled && Stakes.Total() > 0; }
        }

        internal bool Settled { get; set; }

        /// <summary>
        /// Said it is done with the state (Game tag 1) in the result or table-stuff state.
        /// </summary>
        internal bool FlowDone { get; set; }

        /// <summary>
        /// What the last settlement gave over the stakes.
        /// </summary>
        internal long LastNet { get; set; }

        /// <summary>
        /// Table stuff offered after a win, null when none is offered.
        /// </summary>
        internal List<BCR_TableStuffElem> Offer { get; set; }

        public string Describe()
        {
            BETAMOUNT stakes = Stakes;
            return "P " + stakes.Player + " PP " + stakes.PlayerPair + " T " + stakes.Tie + " B " + stakes.Banker + " BP " + stakes.BankerPair;
        }

        private long GetMoney()
        {
            lock (user.Account.Sync)
            {
                return user.Account.Money;
            }
        }

        private void SetMoney(long value)
        {
            lock (user.Account.Sync)
            {
                user.Account.Money = value;
            }
        }

        private void NotifyError(Msg_BCR_BetErrorNtf value)
        {
            value.Remote = true;
            table.Send(user, TAGID._BetError_Tag, value);
        }

        private void NotifyStates(STATES value)
        {
            Msg_BCR_States msg = STATES.GetADLMsg(value);
            msg.Remote = true;
            table.Send(user, TAGID._States_Tag, msg);
        }

        private void NotifyAmount(Msg_BCR_BetAmountNtf value)
        {
            value.Remote = true;
            table.Broadcast(TAGID._BetAmountNtf_Tag, value);
        }
    }

    /// <summary>
    /// The game of one room. A round: GS_START (round count) → GS_BETTING_0 (BetRound 0, the
    /// players' States) → GS_BETTING_0_RTT (late bets) → GS_DEALCARD_HIDDENS (the four cards face
    /// down) → in the double-mode category GS_BETTING_1 and its RTT → GS_DEALCARD_BREAK (the cards
    /// turned over one by one, third cards by the drawing rules) → GS_RESULT (result, settlement,
    /// money) → GS_WAIT_GAMECLEAR (reservations) → GS_BCR_TABLESTUFF when someone won → next
    /// round; GS_SHUFFLE and GS_OPENNING when the cut card came out (or the shoe is new);
    /// GS_BETTING_ABORT when nobody bet; GS_WAIT_CANNOTPLAY while nobody sits. Called under the
    /// room's lock.
    /// </summary>
    public class BaccaratTable
    {
        /// <summary>
        /// The category with the second betting round: the client's BaccaratDataPool takes
        /// category 3 as its double mode.
        /// </summary>
        public const int DoubleModeCategory = 3;

        private static readonly BCR_TABLE_STUFF[] Stuffs =
        {
            BCR_TABLE_STUFF.TABLE_STUFF_BEER, BCR_TABLE_STUFF.TABLE_STUFF_BEER_PREMIUM, BCR_TABLE_STUFF.TABLE_STUFF_COCKTAIL,
            BCR_TABLE_STUFF.TABLE_STUFF_COCKTAIL_PREMIUM, BCR_TABLE_STUFF.TABLE_STUFF_WHISKEY, BCR_TABLE_STUFF.TABLE_STUFF_COKE,
        };

        private readonly Random random = new Random();
        private readonly BaccaratShoe shoe = new BaccaratShoe();
        private readonly List<BCR_Outcome> outcomes = new List<BCR_Outcome>();
        private readonly List<int> player = new List<int>();
        private readonly List<int> banker = new List<int>();
        private readonly List<BCR_DealCard> dealt = new List<BCR_DealCard>();
        private readonly Queue<Msg_BCR_DealCard> reveals = new Queue<Msg_BCR_DealCard>();
        private DateTime stateStart = DateTime.UtcNow;
        private int stateMs;
        private DateTime nextReveal;
        private int round;
        private bool settled;
        private bool closed;

        public BaccaratTable(Room room)
        {
            Room = room;
            State = GameState.GS_WAIT_CANNOTPLAY;
        }

        public Room Room { get; private set; }

        public GameState State { get; private set; }

        /// <summary>
        /// The current state's length in ms (0: until something happens).
        /// </summary>
        public int StateTime
        {
            get { return stateMs; }
        }

        public int RemainTime
        {
            get { return stateMs <= 0 ? 0 : Math.Max(0, stateMs - (int)(DateTime.UtcNow - stateStart).TotalMilliseconds); }
        }

        public int Round
        {
            get { return round; }
        }

        public BaccaratShoe Shoe
        {
            get { return shoe; }
        }

        public IList<BCR_Outcome> Outcomes
        {
            get { return outcomes.ToArray(); }
        }

        private bool IsDoubleMode
        {
            get { return Room.Category == DoubleModeCategory; }
        }

        //================================================================
        // Sending
        //================================================================
        internal void Send(RoomUser user, TAGID tag, TBase body)
        {
            Room.Send(user, RoomContents.Make(GameAdlGroupID.GAGID_Baccarat_Multi, (int)tag, body));
        }

        internal void Broadcast(TAGID tag, TBase body)
        {
            Room.Broadcast(RoomContents.Make(GameAdlGroupID.GAGID_Baccarat_Multi, (int)tag, body));
        }

        private void SendError(RoomUser user, BCR_ZONE zone, BCR_BETERROR error, long param1 = 0)
        {
            BETERROR betError = new BETERROR();
            betError.SetError(zone, error, param1);
            Msg_BCR_BetErrorNtf ntf = new Msg_BCR_BetErrorNtf();
            ntf.Remote = true;
            ntf.BetErrors = new List<Msg_BCR_BetError> { BETERROR.GetADLMsg(betError) };
            Send(user, TAGID._BetError_Tag, ntf);
        }

        //================================================================
        // States
        //================================================================
        private void Enter(GameState state, int ms)
        {
            State = state;
            stateStart = DateTime.UtcNow;
            stateMs = BaccaratTiming.Scale(ms);
            Room.Broadcast(RoomContents.GameStateChange(state, stateMs));
        }

        internal void Close()
        {
            closed = true;
        }

        /// <summary>
        /// Called often by the RoomServer: turns the next card over when due, and moves on when
        /// the state's time is up.
        /// </summary>
        public void Tick()
        {
            if (closed)
            {
                return;
            }
            DateTime now = DateTime.UtcNow;
            while (reveals.Count > 0 && now >= nextReveal)
            {
                RevealNext();
                nextReveal = nextReveal.AddMilliseconds(BaccaratTiming.Scale(BaccaratTiming.CardOpenMs));
            }
            if (stateMs > 0 && now >= stateStart.AddMilliseconds(stateMs))
            {
                Next();
            }
        }

        private void Next()
        {
            switch (State)
            {
                case GameState.GS_SHUFFLE:
                    Enter(GameState.GS_OPENNING, BaccaratTiming.OpeningMs);
                    break;
                case GameState.GS_OPENNING:
                    BeginRound();
                    break;
                case GameState.GS_START:
                    EnterBetting(BCR_BETROUND.BETROUND_FIRST);
                    break;
                case GameState.GS_BETTING_0:
                    Enter(GameState.GS_BETTING_0_RTT, BaccaratTiming.BettingRttMs);
                    break;
                case GameState.GS_BETTING_0_RTT:
                    StopBetting();
                    if (Room.Seated.All(s => s.Bets.Stakes.Total() == 0))
                    {
                        // Nobody bet: the round is not played, and the next one keeps its number.
                        round--;
                        Enter(GameState.GS_BETTING_ABORT, BaccaratTiming.AbortMs);
                    }
                    else
                    {
                        DealHiddens();
                    }
                    break;
                case GameState.GS_BETTING_ABORT:
                    Enter(GameState.GS_WAIT_GAMECLEAR, BaccaratTiming.GameClearMs);
                    Room.DoReservations();
                    break;
                case GameState.GS_DEALCARD_HIDDENS:
                    if (IsDoubleMode && Room.Seated.Any(s => s.Bets.Curr1.amount.Total() > 0))
                    {
                        EnterBetting(BCR_BETROUND.BETROUND_SECOND);
                    }
                    else
                    {
                        Reveal();
                    }
                    break;
                case GameState.GS_BETTING_1:
                    Enter(GameState.GS_BETTING_1_RTT, BaccaratTiming.BettingRttMs);
                    break;
                case GameState.GS_BETTING_1_RTT:
                    StopBetting();
                    Reveal();
                    break;
                case GameState.GS_DEALCARD_BREAK:
                    Result();
                    break;
                case GameState.GS_RESULT:
                    GameClear();
                    break;
                case GameState.GS_WAIT_GAMECLEAR:
                    OfferTableStuff();
                    break;
                case GameState.GS_BCR_TABLESTUFF:
                    NextRound();
                    break;
                default:
                    NextRound();
                    break;
            }
        }

        /// <summary>
        /// After a round (or when someone sits at an idle table): wait for players, shuffle a
        /// finished or new shoe, or start the next round.
        /// </summary>
        private void NextRound()
        {
            foreach (RoomUser user in Room.Seated)
            {
                user.Bets.Offer = null;
            }
            if (!Room.Seated.Any())
            {
                Enter(GameState.GS_WAIT_CANNOTPLAY, 0);
                return;
            }
            if (shoe.CutCardOut || !shoe.Announced)
            {
                if (shoe.CutCardOut)
                {
                    shoe.Shuffle();
                }
                shoe.Announced = true;
                outcomes.Clear();
                round = 0;
                Enter(GameState.GS_SHUFFLE, BaccaratTiming.ShuffleMs);
                Msg_BCR_Shuffle shuffle = new Msg_BCR_Shuffle();
                shuffle.CardsInShoe = shoe.Remaining;
                shuffle.Stats = Stats();
                Broadcast(TAGID._Shuffle_Tag, shuffle);
                return;
            }
            BeginRound();
        }

        private void BeginRound()
        {
            round++;
            settled = false;
            player.Clear();
            banker.Clear();
            dealt.Clear();
            reveals.Clear();
            Enter(GameState.GS_START, BaccaratTiming.StartMs);
            Room.Broadcast(RoomContents.Make(GameAdlGroupID.GAGID_Baccarat_Multi, (int)TAGID._RoundCount_Tag, round));
        }

        //================================================================
        // Betting
        //================================================================
        private static GameState BettingState(BCR_BETROUND betRound)
        {
            return betRound == BCR_BETROUND.BETROUND_FIRST ? GameState.GS_BETTING_0 : GameState.GS_BETTING_1;
        }

        /// <summary>
        /// The betting round of the current state, or BETROUND_MAX when betting is closed.
        /// </summary>
        private BCR_BETROUND CurrentBetRound
        {
            get
            {
                switch (State)
                {
                    case GameState.GS_BETTING_0:
                    case GameState.GS_BETTING_0_RTT:
                        return BCR_BETROUND.BETROUND_FIRST;
                    case GameState.GS_BETTING_1:
                    case GameState.GS_BETTING_1_RTT:
                        return BCR_BETROUND.BETROUND_SECOND;
                    default:
                        return BCR_BETROUND.BETROUND_MAX;
                }
            }
        }

        private void EnterBetting(BCR_BETROUND betRound)
        {
            bool first = betRound == BCR_BETROUND.BETROUND_FIRST;
            Enter(BettingState(betRound), first ? BaccaratTiming.Betting0Ms : BaccaratTiming.Betting1Ms);

            Msg_BCR_BetRound message = new Msg_BCR_BetRound();
            message.Round = (int)betRound;
            message.RebetAmounts = new List<BCR_RebetAmount>();
            foreach (RoomUser user in Room.Seated)
            {
                BETAMOUNT amount = first ? user.Bets.Prev1.amount : user.Bets.Curr1.amount;
                if (amount.Total() > 0)
                {
                    BCR_RebetAmount rebet = new BCR_RebetAmount();
                    rebet.USN = user.Usn;
                    rebet.RebetAmount = BETAMOUNT.GetBetAmount(amount);
                    message.RebetAmounts.Add(rebet);
                }
            }
            Broadcast(TAGID._BetRound_Tag, message);

            foreach (RoomUser user in Room.Seated)
            {
                StartBetting(user, betRound);
            }
            CheckBettingDone();
        }

        private void StartBetting(RoomUser user, BCR_BETROUND betRound)
        {
            lock (user.Account.Sync)
            {
                user.Bets.Control.Start(user.Usn, betRound, false);
            }
        }

        private void StopBetting()
        {
            foreach (RoomUser user in Room.Seated)
            {
                lock (user.Account.Sync)
                {
                    user.Bets.Control.Stop();
                }
            }
        }

        /// <summary>
        /// Every seated player passed or dealt: the betting ends before its time.
        /// </summary>
        private void CheckBettingDone()
        {
            if (State != GameState.GS_BETTING_0 && State != GameState.GS_BETTING_1)
            {
                return;
            }
            BCR_BETROUND betRound = CurrentBetRound;
            if (Room.Seated.All(s => s.Bets.Control.IsDone(betRound)))
            {
                Next();
            }
        }

        /// <summary>
        /// Baccarat tag 4. The control checks the zone, the round, the money and the limits, under
        /// the account's lock so that the check and the charge go together.
        /// </summary>
        private void BetChip(RoomUser user, Msg_BCR_BetChip message)
        {
            BCR_BETROUND betRound = CurrentBetRound;
            if (user.Bets == null || betRound == BCR_BETROUND.BETROUND_MAX)
            {
                SendError(user, BCR_ZONE.ZONE_ALL, BCR_BETERROR.BETERROR_STATE_ILLEGAL);
                return;
            }
            if (message.Bet == null || message.Bet.Zone < (int)BCR_ZONE.ZONE_MIN || message.Bet.Zone >= (int)BCR_ZONE.ZONE_MAX)
            {
                SendError(user, BCR_ZONE.ZONE_ALL, BCR_BETERROR.BETERROR_ZONE_ILLEGAL);
                return;
            }
            BCR_ZONE zone = (BCR_ZONE)message.Bet.Zone;
            // The second round stakes the first round's amount, whatever the chip.
            if (betRound != BCR_BETROUND.BETROUND_SECOND && message.Bet.Money <= 0)
            {
                SendError(user, zone, BCR_BETERROR.BETERROR_CHIP_ILLEGAL);
                return;
            }

            lock (user.Account.Sync)
            {
                user.Bets.Control.BetChip(zone, message.Bet.Money);
            }
            CheckBettingDone();
        }

        /// <summary>
        /// Baccarat tag 5: Pass 0, Reset 1, Deal 2, Rebet 3, Double 4, zone + 5 cancels a zone,
        /// X2 10. Rebet, Double and X2 are refused when the money cannot pay them.
        /// </summary>
        private void BetButton(RoomUser user, Msg_BCR_BetButton message)
        {
            BCR_BETROUND betRound = CurrentBetRound;
            if (user.Bets == null || betRound == BCR_BETROUND.BETROUND_MAX)
            {
                SendError(user, BCR_ZONE.ZONE_ALL, BCR_BETERROR.BETERROR_STATE_ILLEGAL);
                return;
            }
            if (message.Button < (int)BCR_BETBUTTON.BETBUTTON_MIN || message.Button >= (int)BCR_BETBUTTON.BETBUTTON_MAX)
            {
                SendError(user, BCR_ZONE.ZONE_ALL, BCR_BETERROR.BETERROR_BUTTON_ILLEGAL);
                return;
            }
            BCR_BETBUTTON button = (BCR_BETBUTTON)message.Button;
            BaccaratTableSeat seat = user.Bets;

            lock (user.Account.Sync)
            {
                STATES states = seat.Control.GetStates();
                if (!seat.Control.IsDone(betRound) && states.GetButton(button))
                {
                    long need = 0;
                    long available = user.Account.Money;
                    switch (button)
                    {
                        case BCR_BETBUTTON.BETBUTTON_REBET:
                            need = seat.Prev1.amount.Total();
                            available += seat.Curr1.amount.Total();
                            break;
                        case BCR_BETBUTTON.BETBUTTON_DOUBLE:
                            need = seat.Curr1.amount.Total();
                            available += seat.Curr2.amount.Total();
                            break;
                        case BCR_BETBUTTON.BETBUTTON_X2:
                            for (BCR_ZONE zone = BCR_ZONE.ZONE_MIN; zone < BCR_ZONE.ZONE_MAX; zone++)
                            {
                                need += states.GetButton(BCR_BETBUTTON.BETBUTTON_REBET) ? seat.Prev1.amount.GetZone(zone) * 2 : seat.Curr1.amount.GetZone(zone);
                            }
                            break;
                    }
                    if (need > available)
                    {
                        SendError(user, BCR_ZONE.ZONE_ALL, BCR_BETERROR.BETERROR_MONEY_NOTENOUGH);
                        return;
                    }
                }
                seat.Control.BetButton(button);
            }
            CheckBettingDone();
        }

        /// <summary>
        /// The stakes can no longer be taken back: betting closed and the round not settled.
        /// </summary>
        public bool StakesLocked(RoomUser user)
        {
            if (user.Bets == null || settled || user.Bets.Stakes.Total() == 0)
            {
                return false;
            }
            switch (State)
            {
                case GameState.GS_BETTING_0_RTT:
                case GameState.GS_DEALCARD_HIDDENS:
                case GameState.GS_BETTING_1:
                case GameState.GS_BETTING_1_RTT:
                case GameState.GS_DEALCARD_BREAK:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A player who stands up while betting gets the stakes back: Baccarat tag 13 lists the
        /// zones returned, each with neither collect nor payoff (as a push), then its money.
        /// </summary>
        public void RefundIfBetting(RoomUser user)
        {
            BaccaratTableSeat seat = user.Bets;
            if (seat == null || settled || StakesLocked(user) || seat.Stakes.Total() == 0)
            {
                return;
            }
            BETAMOUNT stakes = seat.Stakes;
            Msg_BCR_StandUp refund = new Msg_BCR_StandUp();
            refund.USN = user.Usn;
            refund.Settlements = new List<BCR_BetSettlement>();
            for (BCR_ZONE zone = BCR_ZONE.ZONE_MIN; zone < BCR_ZONE.ZONE_MAX; zone++)
            {
                long stake = stakes.GetZone(zone);
                if (stake > 0)
                {
                    BCR_BetSettlement settlement = new BCR_BetSettlement();
                    settlement.Zone = (int)zone;
                    settlement.Collect = 0;
                    settlement.Payoff = 0;
                    refund.Settlements.Add(settlement);
                }
            }
            lock (user.Account.Sync)
            {
                user.Account.Money += stakes.Total();
                seat.Curr1.amount.Clear();
                seat.Curr2.amount.Clear();
                seat.Control.Stop();
            }
            Broadcast(TAGID._StandUpNtf_Tag, refund);
            Room.SendMoney(user);
        }

        public void OnSitDown(RoomUser user)
        {
            if (State == GameState.GS_WAIT_CANNOTPLAY)
            {
                NextRound();
            }
            else if (State == GameState.GS_BETTING_0)
            {
                StartBetting(user, BCR_BETROUND.BETROUND_FIRST);
            }
        }

        //================================================================
        // Dealing
        //================================================================
        private static BCR_DealCard DealCard(BCR_HAND hand, int count, int card, IList<int> cards, int cardsInShoe)
        {
            BCR_DealCard deal = new BCR_DealCard();
            deal.Hand = (int)hand;
            deal.Count = count;
            deal.Card = card;
            deal.Score = BaccaratRules.Score(cards);
            deal.IsPair = BaccaratRules.IsPair(cards);
            deal.IsNatural = BaccaratRules.IsNatural(cards);
            deal.CardsInShoe = cardsInShoe;
            return deal;
        }

        /// <summary>
        /// The four first cards, face down, in dealing order: player, banker, player, banker.
        /// CutCard tells at which of them the cut card came out.
        /// </summary>
        private void DealHiddens()
        {
            int cutCard = -1;
            for (int i = 0; i < 4; i++)
            {
                bool cut;
                int card = shoe.Draw(out cut);
                if (cut)
                {
                    cutCard = i;
                }
                BCR_HAND hand = i % 2 == 0 ? BCR_HAND.PLAYERHAND : BCR_HAND.BANKERHAND;
                (hand == BCR_HAND.PLAYERHAND ? player : banker).Add(card);
                dealt.Add(DealCard(hand, i / 2, (int)BCR_CONST.BCR_HIDDEN_CARD_INDEX, new int[0], shoe.Remaining));
            }
            Enter(GameState.GS_DEALCARD_HIDDENS, BaccaratTiming.DealHiddensMs);

            Msg_BCR_DealHiddens hiddens = new Msg_BCR_DealHiddens();
            hiddens.CardsInShoe = shoe.Remaining;
            if (cutCard >= 0)
            {
                hiddens.CutCard = cutCard;
            }
            Broadcast(TAGID._DealHiddens_Tag, hiddens);
        }

        /// <summary>
        /// Turns the player's two cards over, then the banker's, then draws the third cards the
        /// rules ask for; one DealCard each, spaced by CardOpenMs.
        /// </summary>
        private void Reveal()
        {
            int inShoe = shoe.Remaining;
            List<Msg_BCR_DealCard> cards = new List<Msg_BCR_DealCard>();
            for (int i = 0; i < 2; i++)
            {
                cards.Add(Turn(DealCard(BCR_HAND.PLAYERHAND, i, player[i], player.Take(i + 1).ToList(), inShoe), false));
            }
            for (int i = 0; i < 2; i++)
            {
                cards.Add(Turn(DealCard(BCR_HAND.BANKERHAND, i, banker[i], banker.Take(i + 1).ToList(), inShoe), false));
            }

            List<int> playerTwo = player.ToList();
            List<int> bankerTwo = banker.ToList();
            int playerThird = -1;
            if (BaccaratRules.PlayerDraws(playerTwo, bankerTwo))
            {
                bool cut;
                playerThird = shoe.Draw(out cut);
                player.Add(playerThird);
                BCR_DealCard deal = DealCard(BCR_HAND.PLAYERHAND, 2, playerThird, player, shoe.Remaining);
                deal.IsPair = BaccaratRules.IsPair(playerTwo);
                cards.Add(Turn(deal, cut));
            }
            if (BaccaratRules.BankerDraws(playerTwo, bankerTwo, playerThird))
            {
                bool cut;
                int card = shoe.Draw(out cut);
                banker.Add(card);
                BCR_DealCard deal = DealCard(BCR_HAND.BANKERHAND, 2, card, banker, shoe.Remaining);
                deal.IsPair = BaccaratRules.IsPair(bankerTwo);
                cards.Add(Turn(deal, cut));
            }

            foreach (Msg_BCR_DealCard card in cards)
            {
                reveals.Enqueue(card);
            }
            int interval = BaccaratTiming.CardOpenMs;
            Enter(GameState.GS_DEALCARD_BREAK, interval * (cards.Count + 1) + BaccaratTiming.OpenPauseMs);
            nextReveal = stateStart.AddMilliseconds(BaccaratTiming.Scale(interval));
        }

        private static Msg_BCR_DealCard Turn(BCR_DealCard card, bool cutCard)
        {
            Msg_BCR_DealCard message = new Msg_BCR_DealCard();
            message.DealCard = card;
            message.IsCutCard = cutCard;
            return message;
        }

        private void RevealNext()
        {
            Msg_BCR_DealCard message = reveals.Dequeue();
            BCR_DealCard card = message.DealCard;
            int index = dealt.FindIndex(d => d.Hand == card.Hand && d.Count == card.Count);
            if (index >= 0)
            {
                dealt[index] = card;
            }
            else
            {
                dealt.Add(card);
            }
            Broadcast(TAGID._DealCard_Tag, message);
        }

        //================================================================
        // Result
        //================================================================
        public Stats_Baccarat Stats()
        {
            Stats_Baccarat stats = new Stats_Baccarat();
            stats.NumberOfPlayers = outcomes.Count(o => o.Winner == (int)BCR_RESULT.PLAYER);
            stats.NumberOfBankers = outcomes.Count(o => o.Winner == (int)BCR_RESULT.BANKER);
            stats.NumberOfTies = outcomes.Count(o => o.Winner == (int)BCR_RESULT.TIE);
            stats.NumberOfPlayerPairs = outcomes.Count(o => o.IsPlayerPair);
            stats.NumberOfBankerPairs = outcomes.Count(o => o.IsBankerPair);
            return stats;
        }

        /// <summary>
        /// What a zone pays back on its stake, the stake included: player 1:1, banker 0.95:1
        /// (rounded down), tie 8:1, each pair 11:1; player and banker stakes come back on a tie;
        /// 0 when the zone lost.
        /// </summary>
        public static long Payoff(BCR_ZONE zone, long stake, BCR_Outcome outcome)
        {
            BCR_RESULT winner = (BCR_RESULT)outcome.Winner;
            switch (zone)
            {
                case BCR_ZONE.ZONE_PLAYER:
                    return winner == BCR_RESULT.PLAYER ? stake * 2 : (winner == BCR_RESULT.TIE ? stake : 0);
                case BCR_ZONE.ZONE_BANKER:
                    return winner == BCR_RESULT.BANKER ? stake + stake * 95 / 100 : (winner == BCR_RESULT.TIE ? stake : 0);
                case BCR_ZONE.ZONE_TIE:
                    return winner == BCR_RESULT.TIE ? stake * 9 : 0;
                case BCR_ZONE.ZONE_PLAYERPAIR:
                    return outcome.IsPlayerPair ? stake * 12 : 0;
                case BCR_ZONE.ZONE_BANKERPAIR:
                    return outcome.IsBankerPair ? stake * 12 : 0;
                default:
                    return 0;
            }
        }

        private void Result()
        {
            while (reveals.Count > 0)
            {
                RevealNext();
            }

            BCR_RESULT winner = BaccaratRules.Winner(player, banker);
            BCR_Outcome outcome = new BCR_Outcome();
            outcome.Winner = (int)winner;
            outcome.Score = BaccaratRules.Score(winner == BCR_RESULT.BANKER ? banker : player);
            outcome.IsPlayerPair = BaccaratRules.IsPair(player);
            outcome.IsBankerPair = BaccaratRules.IsPair(banker);
            outcomes.Add(outcome);
            settled = true;

            Enter(GameState.GS_RESULT, BaccaratTiming.ResultMs);

            List<BCR_PlayerResult> results = new List<BCR_PlayerResult>();
            List<KeyValuePair<RoomUser, long>> overs = new List<KeyValuePair<RoomUser, long>>();
            foreach (RoomUser user in Room.Seated)
            {
                BaccaratTableSeat seat = user.Bets;
                seat.FlowDone = false;
                seat.LastNet = 0;
                if (seat.Stakes.Total() == 0)
                {
                    continue;
                }
                long over;
                results.Add(Settle(user, outcome, out over));
                if (over > 0)
                {
                    overs.Add(new KeyValuePair<RoomUser, long>(user, over));
                }
            }

            Msg_BCR_Result result = new Msg_BCR_Result();
            result.Outcome = outcome;
            result.Results = results;
            result.Outcomes = outcomes.ToList();
            result.Stats = Stats();
            Broadcast(TAGID._ResultNtf_Tag, result);

            List<RoomUser> bettors = Room.Seated.Where(u => results.Any(r => r.USN == u.Usn)).ToList();
            if (bettors.Count > 0)
            {
                Msg_BCR_DealerAction action = new Msg_BCR_DealerAction();
                action.DealerAction = bettors.Any(u => u.Bets.LastNet > 0)
                    ? random.Next((int)BCR_DEALER_ACTION.DEALER_ACTION_CONGRATULATIONS_1, (int)BCR_DEALER_ACTION.DEALER_ACTION_CONGRATULATIONS_4 + 1)
                    : random.Next((int)BCR_DEALER_ACTION.DEALER_ACTION_SORRY_1, (int)BCR_DEALER_ACTION.DEALER_ACTION_SORRY_3 + 1);
                action.Winner = (int)winner;
                Broadcast(TAGID._DealerAction_Tag, action);
            }

            foreach (RoomUser user in bettors)
            {
                Room.SendMoney(user);
            }
            foreach (KeyValuePair<RoomUser, long> over in overs)
            {
                R.Msg_OccurExtMoney ext = new R.Msg_OccurExtMoney();
                ext.USN = over.Key.Usn;
                ext.Money = over.Key.Money;
                ext.ExtMoney = over.Value;
                Room.Broadcast(R.TAGID._Occur_ExtMoney_Ntf_Tag, ext);
            }
        }

        /// <summary>
        /// One player's settlement: per zone staked, Collect (the stake lost) or Payoff (what it
        /// won over the stake; a push has neither); the money is paid, the record kept (room and account).
        /// over is what went above the account's money limit.
        /// </summary>
        private BCR_PlayerResult Settle(RoomUser user, BCR_Outcome outcome, out long over)
        {
            BaccaratTableSeat seat = user.Bets;
            BETAMOUNT stakes = seat.Stakes;
            Msg_BCR_StandUp settlement = new Msg_BCR_StandUp();
            settlement.USN = user.Usn;
            settlement.Settlements = new List<BCR_BetSettlement>();
            long staked = 0;
            long paid = 0;
            bool tieHit = false;
            bool pairHit = false;
            for (BCR_ZONE zone = BCR_ZONE.ZONE_MIN; zone < BCR_ZONE.ZONE_MAX; zone++)
            {
                long stake = stakes.GetZone(zone);
                if (stake <= 0)
                {
                    continue;
                }
                long payoff = Payoff(zone, stake, outcome);
                BCR_BetSettlement entry = new BCR_BetSettlement();
                entry.Zone = (int)zone;
                entry.Collect = payoff == 0 ? stake : 0;
                entry.Payoff = payoff > stake ? payoff - stake : 0;
                settlement.Settlements.Add(entry);

                staked += stake;
                paid += payoff;
                user.ZoneBets[(int)zone]++;
                if (payoff > stake)
                {
                    user.ZoneWins[(int)zone]++;
                    tieHit |= zone == BCR_ZONE.ZONE_TIE;
                    pairHit |= zone == BCR_ZONE.ZONE_PLAYERPAIR || zone == BCR_ZONE.ZONE_BANKERPAIR;
                }
            }

            long net = paid - staked;
            seat.Settled = true;
            seat.LastNet = net;
            user.Rounds++;
            if (net > 0)
            {
                user.Wins++;
            }
            user.ChangeMoney += net;
            lock (user.Account.Sync)
            {
                over = user.Account.AddMoney(paid);
                user.Account.RecordBaccaratRound(staked, Math.Max(0L, net), net > 0, tieHit, pairHit,
                    outcome.IsPlayerPair, outcome.IsBankerPair, outcome.Winner == (int)BCR_RESULT.TIE);
                if (paid >= staked * 10)
                {
                    user.Account.Baccarat.MegaWins++;
                }
            }
            if (net >= Room.Channel.BetMin * 100)
            {
                Bulletin.Of(Room.Server.GameServer).AddSpotlight(user.NickName + " 님이 " + Room.Channel.Name + "에서 " + net.ToString("N0") + " 칩을 땄습니다.");
            }

            BCR_PlayerResult result = new BCR_PlayerResult();
            result.USN = user.Usn;
            result.PlayerInfo = user.PlayerInfo(true);
            result.Settlement = settlement;
            return result;
        }

        /// <summary>
        /// After the result: the finished stakes become the previous ones (for Rebet), reserved
        /// exits are done, and a player left without the table's maintain money is stood up.
        /// </summary>
        private void GameClear()
        {
            Enter(GameState.GS_WAIT_GAMECLEAR, BaccaratTiming.GameClearMs);
            foreach (RoomUser user in Room.Seated)
            {
                lock (user.Account.Sync)
                {
                    user.Bets.Control.GameClear();
                }
                user.Bets.Settled = false;
            }
            Room.DoReservations();
            foreach (RoomUser user in Room.Seated)
            {
                long money = user.Money;
                if (money < Room.Channel.MaintainMoney || money < Room.Channel.BetMin)
                {
                    Room.ForceStandUp(user, R.EXIT_TYPE.EXIT_NOMONEY);
                }
            }
        }

        /// <summary>
        /// The winners of the round are offered three table stuffs, priced after the table's
        /// minimum bet; when nobody won, the next round starts.
        /// </summary>
        private void OfferTableStuff()
        {
            List<RoomUser> winners = Room.Seated.Where(u => u.Bets.LastNet > 0 && !u.Gone).ToList();
            if (winners.Count == 0)
            {
                NextRound();
                return;
            }
            Enter(GameState.GS_BCR_TABLESTUFF, BaccaratTiming.TableStuffMs);
            foreach (RoomUser user in Room.Seated)
            {
                user.Bets.FlowDone = !winners.Contains(user);
                user.Bets.LastNet = 0;
            }
            foreach (RoomUser user in winners)
            {
                List<BCR_TableStuffElem> offer = new List<BCR_TableStuffElem>();
                foreach (BCR_TABLE_STUFF stuff in Stuffs.OrderBy(s => random.Next()).Take(3).OrderBy(s => s))
                {
                    BCR_TableStuffElem elem = new BCR_TableStuffElem();
                    elem.Stuff = (int)stuff;
                    elem.Price = Price(stuff);
                    offer.Add(elem);
                }
                user.Bets.Offer = offer;
                Msg_BCR_TableStuff message = new Msg_BCR_TableStuff();
                message.Stuff = offer;
                Send(user, TAGID._TableStuff_Tag, message);
            }
        }

        private long Price(BCR_TABLE_STUFF stuff)
        {
            long unit = Room.Channel.BetMin;
            switch (stuff)
            {
                case BCR_TABLE_STUFF.TABLE_STUFF_COKE: return unit;
                case BCR_TABLE_STUFF.TABLE_STUFF_BEER: return unit * 2;
                case BCR_TABLE_STUFF.TABLE_STUFF_COCKTAIL: return unit * 3;
                case BCR_TABLE_STUFF.TABLE_STUFF_BEER_PREMIUM: return unit * 5;
                case BCR_TABLE_STUFF.TABLE_STUFF_COCKTAIL_PREMIUM: return unit * 8;
                default: return unit * 10;
            }
        }

        /// <summary>
        /// Baccarat tag 16: a stuff of the offer, paid from the money, is thrown for everyone to
        /// see (tag 17); the buyer's offer closes (tag 15 with nothing offered), also when the
        /// request cannot be met.
        /// </summary>
        private void BuyTableStuff(RoomUser user, Msg_BCR_TableStuffReq request)
        {
            BaccaratTableSeat seat = user.Bets;
            BCR_TableStuffElem elem = seat != null && seat.Offer != null && State == GameState.GS_BCR_TABLESTUFF
                ? seat.Offer.FirstOrDefault(e => e.Stuff == request.Stuff) : null;
            bool paid = false;
            if (elem != null)
            {
                lock (user.Account.Sync)
                {
                    if (user.Account.Money >= elem.Price)
                    {
                        user.Account.Money -= elem.Price;
                        paid = true;
                    }
                }
            }
            if (seat != null)
            {
                seat.Offer = null;
            }
            Msg_BCR_TableStuff closed = new Msg_BCR_TableStuff();
            closed.Stuff = new List<BCR_TableStuffElem>();
            Send(user, TAGID._TableStuff_Tag, closed);
            if (!paid)
            {
                return;
            }
            Msg_BCR_TableStuffNtf ntf = new Msg_BCR_TableStuffNtf();
            ntf.USN = user.Usn;
            ntf.Stuff = request.Stuff;
            Broadcast(TAGID._TableStuffNtf_Tag, ntf);
            Room.SendMoney(user);
        }

        /// <summary>
        /// Game tag 1: a client is done with the result or the table stuff; once every seated
        /// player is, the table moves on.
        /// </summary>
        public void OnNextFlowState(RoomUser user, GameState state)
        {
            if (user.Bets == null || state != State || (State != GameState.GS_RESULT && State != GameState.GS_BCR_TABLESTUFF))
            {
                return;
            }
            user.Bets.FlowDone = true;
            if (Room.Seated.All(u => u.Bets.FlowDone || u.Gone || u.Paused))
            {
                Next();
            }
        }

        //================================================================
        // Requests and snapshot
        //================================================================
        public void Handle(RoomUser user, RoomRequest request)
        {
            if (request.Group == GameAdlGroupID.GAGID_Test)
            {
                HandleTest(request);
                return;
            }
            switch ((TAGID)request.Tag)
            {
                case TAGID._BetChip_Tag:
                    {
                        Msg_BCR_BetChip message = new Msg_BCR_BetChip();
                        if (request.Load(message))
                        {
                            BetChip(user, message);
                        }
                    }
                    break;
                case TAGID._BetButton_Tag:
                    {
                        Msg_BCR_BetButton message = new Msg_BCR_BetButton();
                        if (request.Load(message))
                        {
                            BetButton(user, message);
                        }
                    }
                    break;
                case TAGID._TableStuffReq_Tag:
                    {
                        Msg_BCR_TableStuffReq message = new Msg_BCR_TableStuffReq();
                        if (request.Load(message))
                        {
                            BuyTableStuff(user, message);
                        }
                    }
                    break;
                case TAGID._MisMatchScoreBoard_Tag:
                    Send(user, TAGID._MisMatchScoreBoard_Tag, Stats());
                    break;
            }
        }

        /// <summary>
        /// The client's admin commands: "/deck c1 .. c5" (the next cards) and "/cut N" (the cut
        /// card comes out with N cards left).
        /// </summary>
        private void HandleTest(RoomRequest request)
        {
            switch ((TestTag)request.Tag)
            {
                case TestTag._TEST_SETDECK_Tag:
                    {
                        List<int> cards = new List<int>();
                        int? card;
                        while ((card = request.ReadInt()).HasValue)
                        {
                            cards.Add(card.Value);
                        }
                        shoe.Stack(cards);
                    }
                    break;
                case TestTag._TSET_CUTCARD_Tag:
                    {
                        int? remaining = request.ReadInt();
                        if (remaining.HasValue)
                        {
                            shoe.SetCutCard(remaining.Value);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Baccarat tag 0 to a user entering: time left, round, shoe, every seat's bets, the cards
        /// on the table (those still face down as BCR_HIDDEN_CARD_INDEX, each with its hand's
        /// score so far), the shoe's outcomes and stats, and the user's own bet amounts and states.
        /// </summary>
        public void SendSnapshot(RoomUser user)
        {
            Msg_BCR_GameSnapShot snapshot = new Msg_BCR_GameSnapShot();
            snapshot.GameStateRemainTime = RemainTime;
            snapshot.RoundCount = Math.Max(1, round);
            snapshot.CardsInShoe = shoe.Remaining;
            snapshot.PlayerSnapShots = Room.Seated.Select(u =>
            {
                BCR_PlayerSnapShot seat = new BCR_PlayerSnapShot();
                seat.USN = u.Usn;
                seat.Betting = BETAMOUNT.GetBetAmount(u.Bets.Stakes);
                return seat;
            }).ToList();
            snapshot.DealtCards = dealt.Select(d =>
            {
                BCR_DealCard card = d.Clone();
                List<int> shown = dealt.Where(o => o.Hand == d.Hand && o.Card != (int)BCR_CONST.BCR_HIDDEN_CARD_INDEX).Select(o => o.Card).ToList();
                card.Score = BaccaratRules.Score(shown);
                return card;
            }).ToList();
            snapshot.Outcomes = outcomes.ToList();
            snapshot.Stats = Stats();
            BaccaratTableSeat mine = user.Bets;
            snapshot.Prev1 = BETAMOUNT.GetBetAmount(mine != null ? mine.Prev1.amount : new BETAMOUNT());
            snapshot.Prev2 = BETAMOUNT.GetBetAmount(mine != null ? mine.Prev2.amount : new BETAMOUNT());
            snapshot.Curr1 = BETAMOUNT.GetBetAmount(mine != null ? mine.Curr1.amount : new BETAMOUNT());
            snapshot.Curr2 = BETAMOUNT.GetBetAmount(mine != null ? mine.Curr2.amount : new BETAMOUNT());
            if (mine != null)
            {
                Msg_BCR_States states = STATES.GetADLMsg(mine.Control.GetStates());
                states.Remote = true;
                snapshot.States = states;
            }
            Send(user, TAGID._GameSnapShot_OnJoin_Tag, snapshot);
        }

        public string Describe()
        {
            string hands = player.Count > 0
                ? " player " + string.Join(",", player) + " (" + BaccaratRules.Score(player) + ") banker " + string.Join(",", banker) + " (" + BaccaratRules.Score(banker) + ")"
                : "";
            return State + " " + RemainTime + "/" + stateMs + " ms, round " + round + ", shoe " + shoe.Remaining + " (cut at " + shoe.CutCardRemaining + ")" + hands +
                ", outcomes P" + outcomes.Count(o => o.Winner == (int)BCR_RESULT.PLAYER) + " B" + outcomes.Count(o => o.Winner == (int)BCR_RESULT.BANKER) +
                " T" + outcomes.Count(o => o.Winner == (int)BCR_RESULT.TIE);
        }
    }
}
