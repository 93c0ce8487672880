/// <summary>
/// Mark of a derived scoreboard (big eye boy, small road, cockroach pig). Ready means the board is
/// too short to compare yet, so no mark. Match and NoMatch are stored in the boards' cells, where
/// -1 means empty, so they must stay 0 or above.
/// </summary>
public enum BCR_SCOREBOARD_PATTERN
{
    Ready = 0,
    Match = 1,
    NoMatch = 2
}
