/*
 * Holds image, target link, referrer code and tracking category for one epilogue banner.
 */
using UnityEngine;

public class EpilogueBannerItem
{
	public string mainImageLink;
	public string urlLink;
	public string referrerCode;
	public string trackingCategory;
}
