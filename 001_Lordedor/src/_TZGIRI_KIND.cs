/// <summary>
/// Four kinds numbered 0 to 3; TZGIRI_NONE is the default zero value.
/// </summary>
enum _TZGIRI_KIND
{
	TZGIRI_NONE,
	TZGIRI_NORMAL,
	TZGIRI_TUNG,
	TZGIRI_COMPLEX
}
