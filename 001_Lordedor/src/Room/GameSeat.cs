using UnityEngine;

/// <summary>
/// A seat button of the table. OnClickSeatDown reads the seat number from it to ask for that
/// seat.
/// </summary>
public class GameSeat : MonoBehaviour
{
	/// <summary>
	/// Seat number set in the scene. Left negative, the seat takes the number of the player UI it
	/// belongs to.
	/// </summary>
	[SerializeField]
	private int seatIndex = -1;

	/// <summary>
	/// A seat outside any player UI and without a number of its own gives SitDown_EmptyRandom, so
	/// a sit request made with it lets the server pick a free seat.
	/// </summary>
	public int GetSeatIndex()
	{
		if (seatIndex >= 0)
			return seatIndex;

		GamePlayerUI ui = GetComponentInParent<GamePlayerUI>();
		if (ui != null)
			return ui.PlayerIdx;

		return Lordedor.Protocol.Room.Constants.SitDown_EmptyRandom;
	}
}
