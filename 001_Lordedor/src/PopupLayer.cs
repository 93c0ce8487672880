/// <summary>
/// Popup layers numbered from Normal at 0; Max is 6, the count of layers before it.
/// </summary>
public enum PopupLayer
{
	Normal,
	Top,
	TopMost,
	Network,
	Notice,
	Loading,
	Max
}
