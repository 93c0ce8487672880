/*
 * Explicit identifiers not in value order; NGSSN_PMANGVEGAS (222) is listed before NGSSN_BACCARAT
 * (213).
 */
namespace Lordedor.Protocol
{
	public enum GALVELIOGameSSN
	{	
		NGSSN_LOBBY = 0,
		NGSSN_TOURNAMENT_LOBBY = 1,
		NGSSN_PMANGVEGAS = 222,
		NGSSN_BACCARAT = 213,
		NGSSN_BLACKJACK_MULTI = 214,
		NGSSN_SLOTMACHINE_A00 = 215,
		NGSSN_SLOTMACHINE_B00 = 216,
		NGSSN_SLOTMACHINE_C00 = 217,
		NGSSN_SLOTMACHINE_D00 = 218,
		NGSSN_MAX = 219
	}
}
