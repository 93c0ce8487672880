using UnityEngine;

/// <summary>
/// Banner item: the image at url is shown through the NguiTextureUrlImageCache on the same object,
/// and link is where a tap on the banner leads.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Url Texture Item")]
public class UrlTextureItem : MonoBehaviour
{
	public string url;

	public string link;

	void Start()
	{
		if (string.IsNullOrEmpty(url))
		{
			return;
		}

		NguiTextureUrlImageCache imageCache = GetComponent<NguiTextureUrlImageCache>();
		if (imageCache != null)
		{
			imageCache.LoadUrlImage(url);
		}
	}
}
