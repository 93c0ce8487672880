using Lordedor.Protocol.Baccarat;

/// <summary>
/// Index of a betting zone in GameUserInfo.ZoneBettingCount and ZoneWinCount. The table zones keep
/// their BCR_ZONE numbers and LuckySix follows them, so both lists hold NumOfZone entries.
/// </summary>
public enum eZoneIndex
{
	Player = (int)BCR_ZONE.ZONE_PLAYER,
	PlayerPair = (int)BCR_ZONE.ZONE_PLAYERPAIR,
	Tie = (int)BCR_ZONE.ZONE_TIE,
	Banker = (int)BCR_ZONE.ZONE_BANKER,
	BankerPair = (int)BCR_ZONE.ZONE_BANKERPAIR,
	LuckySix = (int)BCR_ZONE.ZONE_MAX,
	NumOfZone
}
