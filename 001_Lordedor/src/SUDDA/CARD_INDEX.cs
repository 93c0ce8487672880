/*
 * One index, HIDDEN_INDEX, at 53, unlike the POKER enum's 52.
 */
namespace SUDDA
{
	enum CARD_INDEX : int
	{
		HIDDEN_INDEX = 53
	}
}
