/// <summary>
/// Card slots of one Baccarat hand. TOTAL is the number of cards every hand is first dealt, and
/// slot TOTAL is the third card a hand may draw.
/// </summary>
public enum HandType
{
    TOTAL = 2
}
