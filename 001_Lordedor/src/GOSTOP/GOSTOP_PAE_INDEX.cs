/*
 * Special card indices starting at 53; HWATOO_BOMB is 54 and HWATOO_SHADOW is 55.
 */
namespace GOSTOP
{
	enum GOSTOP_PAE_INDEX : int
	{
		HWATOO_HIDDENBACK = 53,
		HWATOO_BOMB,
		HWATOO_SHADOW
	}
}
