/*
 * Group identifiers 0 to 6, with GAGID_MAX at 7 counting them.
 */
namespace Lordedor.Protocol
{
	public enum GameAdlGroupID
	{
		GAGID_Test = 0,
		GAGID_Room = 1,
		GAGID_Game = 2,
		GAGID_Baccarat_Multi = 3,
		GAGID_Blackjack_Multi = 4,
		GAGID_SlotMachineA00 = 5,
		GAGID_SlotMachineC00 = 6,
		GAGID_MAX = 7
	}
}
