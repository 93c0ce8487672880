/*
 * Outcomes numbered 0 to 7, UPSET_MAX at 8; the first five share numbers with THROW_TYPE's first
 * five.
 */
namespace GOSTOP
{
	enum UPSET_TYPE : int
	{
		UPSET_BONUS = 0,
		UPSET_NOHIT,
		UPSET_HIT,
		UPSET_HIT_BBUCK,
		UPSET_HIT_SELFBBUCK,
		UPSET_DDADAK,
		UPSET_JJOCK,
		UPSET_BBUCK,
		UPSET_MAX
	}
}
