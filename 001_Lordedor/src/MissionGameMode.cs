/// <summary>
/// Four public modes; ALL is 0, so it is the default value.
/// </summary>
public enum MissionGameMode
{
    ALL,
    BLACKJACK,
    BACCARAT,
    SLOTMACHINE
}
