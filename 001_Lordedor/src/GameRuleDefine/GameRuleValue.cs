/*
 * String keys for game rule settings, held as public const fields, so each value is fixed at build
 * time and copied into every place that uses it; changing one means rebuilding those users. Most
 * key strings repeat the member name without its const prefix.
 */
namespace GameRuleDefine
{
	public static class GameRuleValue
	{
		public const string constUNITMONEY = "UNITMONEY";
		public const string constJOINOPTION = "JOINOPTION";
		public const string constROOMMEMO = "ROOMMEMO";
		public const string constMINTABLEMONEY = "MINTABLEMONEY";
		public const string constMAXTABLEMONEY = "MAXTABLEMONEY";
		public const string constBIGSMALL = "BIGSMALL";
		public const string constBETTING = "BETTING";
		public const string constDUTY = "DUTY";
		public const string constDEALER = "DEALER";
		public const string constDDANG = "DDANG";
		public const string constCHOICE = "CHOICE";
		public const string constBONUS = "BONUS";
		public const string const1PI = "1PI";
		public const string const2PI = "2PI";
		public const string const3PI = "3PI";
		public const string constSNATCH = "SNATCH";
		/// <summary>
		/// The key text here is BIDORY, not the member's spelling, so any lookup by this value must
		/// match that exact string.
		/// </summary>
		public const string constBIDORI = "BIDORY";
		public const string const6DORI = "6DORI";
		public const string const5MUNG = "5MUNG";
		public const string constBIDAN = "BIDAN";
		public const string constBICHO = "BICHO";
		public const string const1STRULE = "1STRULE";
		public const string const5NOEAT = "5NOEAT";
		public const string const11_12X4 = "11_12X4";
		public const string constMISSION = "MISSION";
		public const string constBACKGO = "BACKGO";
		public const string constEATPIG = "EATPIG";
		public const string constBAKGI = "BAKGI";
		public const string constTURNTIME = "TURNTIME";
		public const string constGETMONEYLIMIT = "GETMONEYLIMIT";
		/// <summary>
		/// These bet limits are separate keys from MINTABLEMONEY and MAXTABLEMONEY declared above.
		/// </summary>
		public const string constMINBETMONEY = "MINBETMONEY";
		public const string constMAXBETMONEY = "MAXBETMONEY";
	}
}
