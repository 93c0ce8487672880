using Lordedor.Protocol.Baccarat;

namespace BACCARAT
{
    /// <summary>
    /// Counts of the shoe's outcomes: wins of each side, ties, and the pairs of each hand. The
    /// server sends the same counts (Stats_Baccarat), so the client can check its scoreboard.
    /// </summary>
    public class SCOREBOARDSTATS
    {
        public int NumberOfPlayers;
        public int NumberOfBankers;
        public int NumberOfTies;
        public int NumberOfPlayerPairs;
        public int NumberOfBankerPairs;

        public SCOREBOARDSTATS()
        {
        }

        /// <summary>
        /// Null stats (not sent) give all counts 0.
        /// </summary>
        public SCOREBOARDSTATS(Stats_Baccarat stats)
        {
            if (stats == null)
                return;

            NumberOfPlayers = stats.NumberOfPlayers;
            NumberOfBankers = stats.NumberOfBankers;
            NumberOfTies = stats.NumberOfTies;
            NumberOfPlayerPairs = stats.NumberOfPlayerPairs;
            NumberOfBankerPairs = stats.NumberOfBankerPairs;
        }

        /// <summary>
        /// Counts one more outcome: its winner, and each pair it had.
        /// </summary>
        public void Add(OUTCOMEBACCARAT outcome)
        {
            switch (outcome.winner)
            {
                case OUTCOMEBACCARAT.WINNER.PLAYER: NumberOfPlayers++; break;
                case OUTCOMEBACCARAT.WINNER.BANKER: NumberOfBankers++; break;
                case OUTCOMEBACCARAT.WINNER.TIE: NumberOfTies++; break;
            }

            if (outcome.isPlayerPair)
                NumberOfPlayerPairs++;
            if (outcome.isBankerPair)
                NumberOfBankerPairs++;
        }

        /// <summary>
        /// Copies the counts; null stats give all counts 0.
        /// </summary>
        public void Set(SCOREBOARDSTATS stats)
        {
            if (stats == null)
            {
                Reset();
                return;
            }

            NumberOfPlayers = stats.NumberOfPlayers;
            NumberOfBankers = stats.NumberOfBankers;
            NumberOfTies = stats.NumberOfTies;
            NumberOfPlayerPairs = stats.NumberOfPlayerPairs;
            NumberOfBankerPairs = stats.NumberOfBankerPairs;
        }

        public void Reset()
        {
            NumberOfPlayers = 0;
            NumberOfBankers = 0;
            NumberOfTies = 0;
            NumberOfPlayerPairs = 0;
            NumberOfBankerPairs = 0;
        }

        /// <summary>
        /// True when all five counts are the same.
        /// </summary>
        public bool Equals(SCOREBOARDSTATS stats)
        {
            if (stats == null)
                return false;

            return NumberOfPlayers == stats.NumberOfPlayers &&
                NumberOfBankers == stats.NumberOfBankers &&
                NumberOfTies == stats.NumberOfTies &&
                NumberOfPlayerPairs == stats.NumberOfPlayerPairs &&
                NumberOfBankerPairs == stats.NumberOfBankerPairs;
        }
    }
}
