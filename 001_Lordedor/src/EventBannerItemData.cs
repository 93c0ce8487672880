/// <summary>
/// Plain data for one event banner: main and detail images, target URL, inner-link flag.
/// </summary>
public class EventBannerItemData
{
	public string mainImageLink;
	public string detailImageLink;
	public string urlLink;
	public bool innerLink;
}
