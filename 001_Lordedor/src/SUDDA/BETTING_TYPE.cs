/*
 * Three betting stages numbered 0 to 2, from BETTING_ANTE to BETTING_SECOND.
 */
namespace SUDDA
{
	enum BETTING_TYPE : int
	{
		BETTING_ANTE = 0,
		BETTING_FIRST,
		BETTING_SECOND
	}
}
