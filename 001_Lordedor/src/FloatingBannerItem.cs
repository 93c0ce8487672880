/// <summary>
/// Empty type with no fields or methods, so instances carry no data.
/// </summary>
public class FloatingBannerItem
{
}
