/// <summary>
/// Three user kinds, NRU at 0, then RU and DU.
/// </summary>
public enum UserType
{
	NRU,
	RU,
	DU
}
