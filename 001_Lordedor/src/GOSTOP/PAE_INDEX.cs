/*
 * Fixed card and group indices; EMPTY_BOMB_INDEX is -99, far outside every other listed index (10
 * to 47).
 */
namespace GOSTOP
{
	enum PAE_INDEX : int
	{
		MAX_GROUP = 12,
		NANCHO_10_INDEX = 16,
		GUKJIN_10_INDEX = 32,
		DDONG_GROUP_INDEX = 10,
		DDONG_PI_INDEX = 41,
		BI_10_INDEX = 45,
		BI_5_INDEX = 46,
		BI_PI_INDEX = 47,
		BI_GROUP_INDEX = 11,
		PIG_INDEX = 24,
		EMPTY_BOMB_INDEX = -99
	}
}
