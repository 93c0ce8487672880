/*
 * Round outcomes numbered from 0; the first four are DRAW kinds, the last three WIN kinds.
 */
namespace GOSTOP
{
	enum RESULT_TYPE : int
	{
		DRAW_NAGARI = 0,
		DRAW_BADAK_CHONGTONG,
		DRAW_DOUBLE_CHONGTONG,
		DRAW_5TIMENOEAT,
		WIN_STOP,
		WIN_CHONGTONG,
		WIN_3BBUCK
	}
}
