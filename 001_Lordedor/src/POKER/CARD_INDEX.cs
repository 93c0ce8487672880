/*
 * Two special card indices: HIDDEN_INDEX at 52 and JOKER_INDEX at 53.
 */
namespace POKER
{
	enum CARD_INDEX  : int
	{
		HIDDEN_INDEX = 52,
		JOKER_INDEX = 53
	}
}
