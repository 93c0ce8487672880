using System.Collections;
using UnityEngine;

/// <summary>
/// A user's picture. A profile image that is a web address is downloaded (through ImageCache) into
/// the texture; any other name is one of the game's own avatar sprites. No image shows the default
/// sprite.
/// </summary>
public class UserAvatar : MonoBehaviour
{
	[SerializeField]
	private UISprite avatarSprite;

	[SerializeField]
	private UITexture avatarTexture;

	[SerializeField]
	private string defaultSpriteName = "chavatar-01";

	private string loadingUrl = null;

	/// <summary>
	/// Only the latest call counts: a download still running for an earlier image is dropped when
	/// it ends.
	/// </summary>
	public void SetAvatar(string profileImage)
	{
		loadingUrl = null;

		if (string.IsNullOrEmpty(profileImage))
		{
			ShowSprite(defaultSpriteName);
			return;
		}

		if (profileImage.Contains("://"))
		{
			loadingUrl = profileImage;
			// An inactive avatar cannot run the download; OnEnable starts it.
			if (gameObject.activeInHierarchy)
				StartCoroutine(LoadImage(profileImage));
			return;
		}

		ShowSprite(profileImage);
	}

	void OnEnable()
	{
		if (loadingUrl != null)
			StartCoroutine(LoadImage(loadingUrl));
	}

	private void ShowSprite(string spriteName)
	{
		if (avatarSprite != null)
			avatarSprite.spriteName = spriteName;

		CommonTools.SetActive(avatarSprite, true);
		CommonTools.SetActive(avatarTexture, false);
	}

	IEnumerator LoadImage(string url)
	{
		using (ImageCache image = new ImageCache(url, false))
		{
			while (!image.isDone)
				yield return null;

			// A newer SetAvatar replaced this image while it downloaded.
			if (loadingUrl != url)
				yield break;

			loadingUrl = null;

			Texture2D texture = string.IsNullOrEmpty(image.error) ? image.texture : null;
			if (texture == null || avatarTexture == null)
			{
				ShowSprite(defaultSpriteName);
				yield break;
			}

			avatarTexture.mainTexture = texture;
			CommonTools.SetActive(avatarTexture, true);
			CommonTools.SetActive(avatarSprite, false);
		}
	}
}
