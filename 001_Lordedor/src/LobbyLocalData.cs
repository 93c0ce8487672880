/// <summary>
/// Two plain data holders: video ad settings with a list of ad platforms and a shown index, and a
/// spotlight text paired with a time.
/// </summary>
public class AdvertisementInfo
{
	public enum VideoAdsType
	{
		kUnknown,
		kUnityAds,
		kVungle,
	}

	public bool	showAdsReserved;
	public System.Collections.Generic.List<VideoAdsType>	videoAdsPlatforms;
	public int	shownAdsIndex;
	public string ppiLaunchJson;
	public string viewLocation;				// ViewLocation
}

public class SpotlightInfo
{
	public string text;
	public System.DateTime time;
}
