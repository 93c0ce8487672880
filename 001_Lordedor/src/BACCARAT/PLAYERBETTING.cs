using Lordedor.Protocol.Baccarat;

namespace BACCARAT
{
    /// <summary>
    /// One player's bets on the table, keyed by USN in BaccaratDataPool.PlayerBetting. A class, so
    /// everyone holding an entry sees the same one.
    /// </summary>
    public class PLAYERBETTING
    {
        public int USN;
        public BETAMOUNT betting;

        public PLAYERBETTING()
        {
        }

        public PLAYERBETTING(int usn, BETAMOUNT betting)
        {
            this.USN = usn;
            this.betting = betting;
        }

        /// <summary>
        /// A null amount gives all zones 0.
        /// </summary>
        public PLAYERBETTING(int usn, Msg_BCR_BetAmount betting)
        {
            this.USN = usn;
            this.betting = new BETAMOUNT(betting);
        }
    }
}
