/*
 * Throw outcomes numbered 0 to 8; THROW_MAX is 9, the count of members before it.
 */
namespace GOSTOP
{
	enum THROW_TYPE : int
	{
		THROW_BONUS = 0,
		THROW_NOHIT,
		THROW_HIT,
		THROW_HIT_BBUCK,
		THROW_HIT_SELFBBUCK,
		THROW_2BOMB,
		THROW_BOMB,
		THROW_SHAKE,
		THROW_SKIP,
		THROW_MAX
	}
}
