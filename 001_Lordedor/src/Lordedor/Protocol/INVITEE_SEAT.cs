/*
 * Seat choices from INVITEE_SEAT_NONE at 0, counting up to INVITEE_SEAT_RIGHT at 3.
 */
namespace Lordedor.Protocol
{
	public enum INVITEE_SEAT
	{
		INVITEE_SEAT_NONE = 0,
		INVITEE_SEAT_ANY,
		INVITEE_SEAT_LEFT,
		INVITEE_SEAT_RIGHT
	}
}
