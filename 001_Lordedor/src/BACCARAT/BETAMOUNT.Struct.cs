using Lordedor.Protocol.Baccarat;

namespace BACCARAT
{
    /// <summary>
    /// Money on each of the five betting zones. A value type: assigning copies it, so BetAmount
    /// wraps one where holders must share it.
    /// </summary>
    public struct BETAMOUNT
    {
        public long Player;
        public long PlayerPair;
        public long Tie;
        public long Banker;
        public long BankerPair;

        /// <summary>
        /// A null message gives all zones 0.
        /// </summary>
        public BETAMOUNT(Msg_BCR_BetAmount amount) : this()
        {
            Set(amount);
        }

        /// <summary>
        /// Any value that is not one of the five zones (e.g. ZONE_MAX) gives 0.
        /// </summary>
        public long GetZone(BCR_ZONE zone)
        {
            switch (zone)
            {
                case BCR_ZONE.ZONE_PLAYER: return Player;
                case BCR_ZONE.ZONE_PLAYERPAIR: return PlayerPair;
                case BCR_ZONE.ZONE_TIE: return Tie;
                case BCR_ZONE.ZONE_BANKER: return Banker;
                case BCR_ZONE.ZONE_BANKERPAIR: return BankerPair;
            }
            return 0L;
        }

        /// <summary>
        /// Any value that is not one of the five zones changes nothing.
        /// </summary>
        public void SetZone(BCR_ZONE zone, long money)
        {
            switch (zone)
            {
                case BCR_ZONE.ZONE_PLAYER: Player = money; break;
                case BCR_ZONE.ZONE_PLAYERPAIR: PlayerPair = money; break;
                case BCR_ZONE.ZONE_TIE: Tie = money; break;
                case BCR_ZONE.ZONE_BANKER: Banker = money; break;
                case BCR_ZONE.ZONE_BANKERPAIR: BankerPair = money; break;
            }
        }

        public long Total()
        {
            return Player + PlayerPair + Tie + Banker + BankerPair;
        }

        public void Clear()
        {
            Player = 0L;
            PlayerPair = 0L;
            Tie = 0L;
            Banker = 0L;
            BankerPair = 0L;
        }

        /// <summary>
        /// True when no zone holds money.
        /// </summary>
        public bool IsClear()
        {
            return Player == 0L && PlayerPair == 0L && Tie == 0L && Banker == 0L && BankerPair == 0L;
        }

        public void Set(BETAMOUNT amount)
        {
            Player = amount.Player;
            PlayerPair = amount.PlayerPair;
            Tie = amount.Tie;
            Banker = amount.Banker;
            BankerPair = amount.BankerPair;
        }

        /// <summary>
        /// A null message (an amount not sent) clears every zone.
        /// </summary>
        public void Set(Msg_BCR_BetAmount amount)
        {
            if (amount == null)
            {
                Clear();
                return;
            }

            Player = amount.Player;
            PlayerPair = amount.PlayerPair;
            Tie = amount.Tie;
            Banker = amount.Banker;
            BankerPair = amount.BankerPair;
        }

        /// <summary>
        /// Zone by zone sum.
        /// </summary>
        public static BETAMOUNT operator +(BETAMOUNT a, BETAMOUNT b)
        {
            BETAMOUNT sum = new BETAMOUNT();
            sum.Player = a.Player + b.Player;
            sum.PlayerPair = a.PlayerPair + b.PlayerPair;
            sum.Tie = a.Tie + b.Tie;
            sum.Banker = a.Banker + b.Banker;
            sum.BankerPair = a.BankerPair + b.BankerPair;
            return sum;
        }

        /// <summary>
        /// The protocol message for the amount; every zone is set, zeros included.
        /// </summary>
        public static Msg_BCR_BetAmount GetBetAmount(BETAMOUNT amount)
        {
            Msg_BCR_BetAmount msg = new Msg_BCR_BetAmount();
            msg.Player = amount.Player;
            msg.PlayerPair = amount.PlayerPair;
            msg.Tie = amount.Tie;
            msg.Banker = amount.Banker;
            msg.BankerPair = amount.BankerPair;
            return msg;
        }
    }
}
