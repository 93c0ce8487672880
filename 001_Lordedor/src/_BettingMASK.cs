/// <summary>
/// Betting flags as powers of two; BET_RAISE_MASK (4088) sets bits 8 through 2048, excluding Die,
/// Check and Call.
/// </summary>
public enum _BettingMASK
{
	BET_Die = 1,
	BET_Check = 2,
	BET_Call = 4,
	BET_BBing = 8,
	BET_DDaDang = 16,
	BET_Quarter = 32,
	BET_Half = 64,
	BET_Full = 128,
	BET_BigRaise = 256,
	BET_SmallRaise = 512,
	BET_Allin = 1024,
	BET_RAISE_MASK = 4088,
	RAISE_TOONG = 1,
	RAISE_ALLIN,
	CALL_SIDEMONEY
}
