/// <summary>
/// Holds one constant, MAX_SUDDA_GROUP, equal to 10, as an enum member.
/// </summary>
enum _Sudda_CardProperty
{
	MAX_SUDDA_GROUP = 10
}
