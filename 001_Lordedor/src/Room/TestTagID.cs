/// <summary>
/// Test group tags under the names the game code sends them with, defined from the test
/// protocol's own tags (Lordedor.Protocol.Test.TAGID).
/// </summary>
public enum TestTagID
{
	/// <summary>
	/// Admin command: the next shoe is cut at the card number that follows.
	/// </summary>
	couAdminSettingCutCard = (int)Lordedor.Protocol.Test.TAGID._TSET_CUTCARD_Tag
}
