/// <summary>
/// How the room to join is chosen when the player asks for any room of a category.
/// </summary>
public static class GameRoomJoinOption
{
	public enum Prority
	{
		/// <summary>
		/// Prefer the rooms where players already sit.
		/// </summary>
		ByPlayer = 0
	}
}
