/*
 * A playing card stored as a single index, with -1 meaning empty; suit is index / 13 and rank is
 * index % 13, where 0 is the two and 12 is the ace. Cards order by rank, then by suit, and convert
 * to and from int.
 */
namespace PokerLogic
{
	public class PokerCard
	{
		private int index = -1;
		public void Reset()
		{
			index = -1;
		}
		public bool IsEmpty()
		{
			return index < 0;
		}
		public int Suit()
		{
			return index / 13;
		}
		public int Number()
		{
			return index % 13;
		}
		/// <summary>
		/// Rank comes first and suit only breaks ties: index 25 (rank 12, suit 1) ranks above index
		/// 11 (rank 11, suit 0).
		/// </summary>
		public  int Compare(PokerCard compareCard)
		{
			int ret = Number() - compareCard.Number();
			if (ret == 0)
				ret = Suit() - compareCard.Suit();

			return ret;
		}
		public void Swap(PokerCard swapCard)
		{
			int temp = index;
			index = swapCard.index;
			swapCard.index = temp;

		}
		public void SetIndex(int _index)
		{
			index = _index;
		}

        public override bool Equals(object obj)
        {
	        if (obj == null || GetType() != obj.GetType())
	        {
	            return false; // obj가 null이거나 타입이 다르면 같을 수 없음
	        }

	        return this.index == ((PokerCard)obj).index;
        }

        public override int GetHashCode()
        {
            return index.GetHashCode();
        }

		/// <summary>
		/// An empty card has rank -1 here, which falls to the default and is named 2.
		/// </summary>
		public string Name()
		{
			switch (Number())
			{
				case 12:
					return "A";
				case 11:
					return "K";
				case 10:
					return "Q";
				case 9:
					return "J";
				case 8:
					return "10";
				case 7:
					return "9";
				case 6:
					return "8";
				case 5:
					return "7";
				case 4:
					return "6";
				case 3:
					return "5";
				case 2:
					return "4";
				case 1:
					return "3";
				default:
					return "2";
			}
		}

		public static implicit operator sbyte(PokerCard card)
		{
			return (sbyte)card.index;
		}
		
		public static implicit operator int(PokerCard card)
		{
			return card.index;
		}

		/// <summary>
		/// Creates a new card on each conversion, so card identity must be checked through the
		/// index, as == and Equals both do.
		/// </summary>
		public static implicit operator PokerCard(int _index)
		{
			return new PokerCard {index = _index};
		}
		public static bool operator >(PokerCard a, PokerCard b)
		{
			return a.Compare(b) > 0;
		}
		public static bool operator <(PokerCard a, PokerCard b)
		{
			return a.Compare(b) < 0;
		}
		/// <summary>
		/// Compares indices, so two distinct objects holding the same card count as equal.
		/// </summary>
		public static bool operator ==(PokerCard a, PokerCard b)
		{
			return a.index == b.index;
		}
		public static bool operator !=(PokerCard a, PokerCard b)
		{
			return a.index != b.index;
		}
		public static bool operator ==(PokerCard a, int b)
		{
			return a.index == b;
		}
		public static bool operator !=(PokerCard a, int b)
		{
			return a.index != b;
		}
		public static bool operator ==(int a, PokerCard b)
		{
			return a == b.index;
		}
		public static bool operator !=(int a, PokerCard b)
		{
			return a != b.index;
		}
	}
}
