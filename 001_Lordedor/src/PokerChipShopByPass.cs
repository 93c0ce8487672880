/// <summary>
/// Holds a package name and two intent parameter strings as plain data.
/// </summary>
public class PokerChipShopByPass
{
	public string packageName;
	public string intentParam;
	public string intentClassParam;
}
