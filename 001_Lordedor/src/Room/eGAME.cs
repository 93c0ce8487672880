using Lordedor.Protocol;

/// <summary>
/// Games by their game SSN, so a value compares directly with GameDataMan.GetGSSN().
/// </summary>
public enum eGAME
{
	BACCARAT = (int)GALVELIOGameSSN.NGSSN_BACCARAT
}
