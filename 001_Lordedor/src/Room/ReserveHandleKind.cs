using Lordedor.Protocol.Room;

/// <summary>
/// What a player has reserved for the end of the round, as PlayerInfo.Exit_Regist and the room's
/// regist notice (room tag 9) carry it. The numbers are the room protocol's reserve kinds.
/// </summary>
public enum ReserveHandleKind
{
	EXIT = (int)EXIT_TYPE.RESERVE_EXIT,
	OBSERVE = (int)EXIT_TYPE.RESERVE_OBSERVE
}
