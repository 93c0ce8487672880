// Part of the stand-in game server: stands in for the game server's Baccarat table. The shoe of
// eight shuffled decks with its cut card, card values and the drawing rules of one coup.
using System;
using System.Collections.Generic;
using System.Linq;
using Lordedor.Protocol.Baccarat;

namespace Server
{
    /// <summary>
    /// Cards are the project's indices 0..51 (PokerLogic.PokerCard): suit = index / 13 and rank =
    /// index % 13, rank 0 being "2" and rank 12 the ace. A Baccarat value is the pip count for 2 to
    /// 9, 0 for 10 and the faces, 1 for the ace.
    /// </summary>
    public static class BaccaratRules
    {
        public const int Decks = 8;
        public const int CardsPerDeck = 52;

        public static int Rank(int card)
        {
            return card % 13;
        }

        public static int Value(int card)
        {
            int rank = Rank(card);
            if (rank == 12)
            {
                return 1;
            }
            return rank <= 7 ? rank + 2 : 0;
        }

        public static int Score(IEnumerable<int> cards)
        {
            return cards.Sum(c => Value(c)) % 10;
        }

        public static bool IsPair(IList<int> cards)
        {
            return cards.Count >= 2 && Rank(cards[0]) == Rank(cards[1]);
        }

        /// <summary>
        /// 8 or 9 on the first two cards.
        /// </summary>
        public static bool IsNatural(IList<int> cards)
        {
            return cards.Count == 2 && Score(cards) >= 8;
        }

        /// <summary>
        /// The player draws a third card on 0 to 5 unless either hand is a natural.
        /// </summary>
        public static bool PlayerDraws(IList<int> player, IList<int> banker)
        {
            if (IsNatural(player) || IsNatural(banker))
            {
                return false;
            }
            return Score(player) <= 5;
        }

        /// <summary>
        /// The banker's third card: with no player third card the banker draws on 0 to 5; else 0-2
        /// draws, 3 draws unless the player's third is 8, 4 on 2-7, 5 on 4-7, 6 on 6-7, 7 stands.
        /// playerThird is -1 when the player stood.
        /// </summary>
        public static bool BankerDraws(IList<int> player, IList<int> banker, int playerThird)
        {
            if (IsNatural(player) || IsNatural(banker))
            {
                return false;
            }
            int score = Score(banker);
            if (playerThird < 0)
            {
                return score <= 5;
            }
            int third = Value(playerThird);
            switch (score)
            {
                case 0:
                case 1:
                case 2:
                    return true;
                case 3:
                    return third != 8;
                case 4:
                    return third >= 2 && third <= 7;
                case 5:
                    return third >= 4 && third <= 7;
                case 6:
                    return third == 6 || third == 7;
                default:
                    return false;
            }
        }

        /// <summary>
        /// BCR_RESULT: PLAYER, BANKER or TIE.
        /// </summary>
        public static BCR_RESULT Winner(IList<int> player, IList<int> banker)
        {
            int p = Score(player);
            int b = Score(banker);
            if (p > b)
            {
                return BCR_RESULT.PLAYER;
            }
            return b > p ? BCR_RESULT.BANKER : BCR_RESULT.TIE;
        }
    }

    /// <summary>
    /// Eight decks shuffled together, dealt from the front, with a cut card placed some cards
    /// before the end: when the dealing reaches it, it comes out and the coup in play is the
    /// shoe's last. Cards set with Stack (the client's "/deck" test command) take the place of the
    /// next cards dealt.
    /// </summary>
    public class BaccaratShoe
    {
        private static readonly Random seeds = new Random();

        private readonly Random random;
        private readonly List<int> cards = new List<int>();
        private readonly Queue<int> stacked = new Queue<int>();
        private int next;
        private int cutAt;

        public BaccaratShoe()
        {
            lock (seeds)
            {
                random = new Random(seeds.Next());
            }
            Shuffle();
        }

        /// <summary>
        /// Cards left before the end of the shoe.
        /// </summary>
        public int Remaining
        {
            get { return cards.Count - next; }
        }

        /// <summary>
        /// Cards left when the cut card comes out.
        /// </summary>
        public int CutCardRemaining
        {
            get { return cards.Count - cutAt; }
        }

        public bool CutCardOut { get; private set; }

        /// <summary>
        /// Never shown to the table yet: a new shoe is announced with a shuffle.
        /// </summary>
        public bool Announced { get; set; }

        public void Shuffle()
        {
            cards.Clear();
            for (int deck = 0; deck < BaccaratRules.Decks; deck++)
            {
                for (int card = 0; card < BaccaratRules.CardsPerDeck; card++)
                {
                    cards.Add(card);
                }
            }
            for (int i = cards.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int swap = cards[i];
                cards[i] = cards[j];
                cards[j] = swap;
            }
            next = 0;
            // The cut card goes in between 60 and 80 cards before the end.
            cutAt = cards.Count - random.Next(60, 81);
            CutCardOut = false;
            Announced = false;
        }

        /// <summary>
        /// Moves the cut card so it comes out when this many cards are left (at least 1).
        /// </summary>
        public void SetCutCard(int remaining)
        {
            cutAt = Math.Max(next, cards.Count - Math.Max(1, Math.Min(cards.Count, remaining)));
        }

        /// <summary>
        /// These cards (0..51) are dealt next, in this order, each in place of the shoe's next card.
        /// </summary>
        public void Stack(IEnumerable<int> stack)
        {
            foreach (int card in stack)
            {
                if (card >= 0 && card < BaccaratRules.CardsPerDeck)
                {
                    stacked.Enqueue(card);
                }
            }
        }

        /// <summary>
        /// Deals one card. cutCard tells whether the cut card came out just before it.
        /// </summary>
        public int Draw(out bool cutCard)
        {
            cutCard = false;
            if (!CutCardOut && next >= cutAt)
            {
                CutCardOut = true;
                cutCard = true;
            }
            if (next >= cards.Count)
            {
                // Past the end (only if the cut card was moved to the very end): a fresh shoe.
                bool announced = Announced;
                Shuffle();
                CutCardOut = true;
                Announced = announced;
            }
            int card = cards[next++];
            if (stacked.Count > 0)
            {
                card = stacked.Dequeue();
            }
            return card;
        }
    }
}
