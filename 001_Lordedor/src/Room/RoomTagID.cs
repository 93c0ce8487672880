/// <summary>
/// Room group tags under the names the game code sends them with. Each number is the room
/// protocol's own tag (Lordedor.Protocol.Room.TAGID), so it is defined in one place only.
/// </summary>
public enum RoomTagID
{
	/// <summary>
	/// Sit-down request: the seat number follows, or Constants.SitDown_EmptyRandom for any seat.
	/// </summary>
	couJoinPlayer = (int)Lordedor.Protocol.Room.TAGID._SitDown_Req_Tag
}
