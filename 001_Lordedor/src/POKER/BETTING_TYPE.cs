/*
 * Betting stages from BETTING_ANTE at 0; BETTING_EXTRA (4) comes before BETTING_7 (5).
 */
namespace POKER
{
	enum BETTING_TYPE : int
	{
		BETTING_ANTE = 0,
		BETTING_4,
		BETTING_5,
		BETTING_6,
		BETTING_EXTRA,
		BETTING_7
	}
}
