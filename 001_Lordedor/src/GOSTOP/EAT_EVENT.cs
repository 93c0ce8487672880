/*
 * Events numbered 0 to 7, then a second run restarts at 180 and counts up to MISSION_SUCCESS at
 * 187.
 */
namespace GOSTOP
{
	enum EAT_EVENT : int
	{
		EAT_DDADAK = 0,
		EAT_JJOCK,
		EAT_PANCLEAR,
		EAT_BBUCK,
		EAT_SELFBBUCK,
		EAT_BOMB,
		NOEAT_BBUCK,
		NOEAT_3BBUCK,
		FIRST_DDADAK = 180,
		FIRST_JJOCK,
		FIRST_PANCLEAR,
		FIRST_BBUCK,
		SERIES_2ND_BBUCK,
		SERIES_3RD_BBUCK,
		EAT_PIG,
		MISSION_SUCCESS
	}
}
