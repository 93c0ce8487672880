/*
 * Card property bit flags, each base member a single bit, so a card's properties can be combined
 * and tested with bitwise operators.
 */
namespace GOSTOP
{
	enum PAE_PROPERTY : int
	{
		HT_PI = 1 << 0,
		HT_FIVE = 1 << 1,
		HT_TEN = 1 << 2,
		HT_KWANG = 1 << 3,
		/// <summary>
		/// Composites OR base bits together, e.g. HT_TEN_DOUBLE_PI is 4 | 1 = 5, matching both
		/// HT_TEN and HT_PI.
		/// </summary>
		HT_TEN_DOUBLE_PI = HT_TEN | HT_PI,
		HT_ALTERNATIVE_BI = 1 << 4,
		HT_INCLUDE_BI = 1 << 5,
		HT_GODORI = 1 << 6,
		HT_BIDORI = HT_GODORI | HT_ALTERNATIVE_BI,
		HT_BI6DORI = HT_GODORI | HT_INCLUDE_BI,
		HT_HONGDAN = 1 << 7,
		HT_CHUNGDAN = 1 << 8,
		HT_CHODAN = 1 << 9,
		HT_BIDAN = HT_ALTERNATIVE_BI | HT_CHODAN,
		HT_BICHODAN = HT_INCLUDE_BI | HT_CHODAN,
		HT_2PI = 1 << 10,
		HT_3PI = 1 << 11,
		HT_BONUS_PAE = 1 << 12,
		HT_PIG_EVENT = 1 << 13,
		HT_TAKE_PI = 1 << 14
	}
}
