using Lordedor.Protocol.Baccarat;

namespace BACCARAT
{
    /// <summary>
    /// One round's outcome as the scoreboards keep it: the winner (see WINNER), the winning score,
    /// and whether each hand's first two cards were a pair.
    /// </summary>
    public struct OUTCOMEBACCARAT
    {
        /// <summary>
        /// Winner values, the protocol's result numbers: BCR_Outcome.Winner carries them.
        /// </summary>
        public static class WINNER
        {
            public const int PLAYER = (int)BCR_RESULT.PLAYER;
            public const int TIE = (int)BCR_RESULT.TIE;
            public const int BANKER = (int)BCR_RESULT.BANKER;
        }

        public int winner;
        public int score;
        public bool isPlayerPair;
        public bool isBankerPair;

        public OUTCOMEBACCARAT(BCR_Outcome outcome) : this()
        {
            if (outcome == null)
                return;

            winner = outcome.Winner;
            score = outcome.Score;
            isPlayerPair = outcome.IsPlayerPair;
            isBankerPair = outcome.IsBankerPair;
        }
    }
}
