using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows an image from a URL in the UITexture on this object. Images come through ImageCache, which
/// keeps them in memory, so a URL shown before appears at once. When several loads overlap, only
/// the last one asked for is shown. A load asked for while the object is hidden starts when it is
/// shown.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Texture Url Image Cache")]
public class NguiTextureUrlImageCache : MonoBehaviour
{
	public bool ignoreCache = false;

	private string currentUrl;
	private string pendingUrl;
	private Action<Texture2D> pendingCallback;

	void OnEnable()
	{
		if (pendingUrl != null)
		{
			string url = pendingUrl;
			Action<Texture2D> callback = pendingCallback;
			pendingUrl = null;
			pendingCallback = null;
			LoadUrlImage(url, callback);
		}
	}

	public void LoadUrlImage(string url)
	{
		LoadUrlImage(url, null);
	}

	/// <summary>
	/// The callback gets the texture, or null when the image could not be loaded.
	/// </summary>
	public void LoadUrlImage(string url, Action<Texture2D> onLoaded)
	{
		if (string.IsNullOrEmpty(url))
		{
			return;
		}

		currentUrl = url;

		if (!gameObject.activeInHierarchy)
		{
			pendingUrl = url;
			pendingCallback = onLoaded;
			return;
		}

		StartCoroutine(Load(url, onLoaded));
	}

	private IEnumerator Load(string url, Action<Texture2D> onLoaded)
	{
		ImageCache cache = new ImageCache(url, ignoreCache);

		while (!cache.isDone)
		{
			yield return null;
		}

		Texture2D texture = (cache.error == null) ? cache.texture : null;
		cache.Dispose();

		// A newer image was asked for meanwhile.
		if (url != currentUrl)
		{
			yield break;
		}

		if (texture != null)
		{
			UITexture uiTexture = GetComponent<UITexture>();
			if (uiTexture != null)
			{
				uiTexture.mainTexture = texture;
			}
		}

		if (onLoaded != null)
		{
			onLoaded(texture);
		}
	}
}
