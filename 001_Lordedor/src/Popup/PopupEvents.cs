using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataPool;

/// <summary>
/// The event popup. With its top frame it lists the running event banners from /event_banner;
/// a banner (EventBannerItem) opens its page in a web view here. Without the top frame it only
/// carries the web view of a main lobby banner. The web view is a native layer over the game, so
/// notices close it first (CloseWebView).
/// </summary>
public class PopupEvents : PopupBase<PopupEvents>
{
	[SerializeField]
	GameObject topFrame;

	[SerializeField]
	UIGrid bannerGrid;

	/// <summary>
	/// The banner row copied for every event: it carries EventBannerItem, which reads the link
	/// from its UrlTextureItem, and the image.
	/// </summary>
	[SerializeField]
	GameObject bannerPrefab;

	UniWebView webView;

	public void ShowTopFrame(bool show)
	{
		topFrame.SetActive(show);
	}

	public void RequestEventBannr()
	{
		ShowLoading(true);

		Hashtable packet = new Hashtable();
		packet.Add("usn", MyInfo.Instance.USN);
		packet.Add("gsn", MyInfo.Instance.GSN);

		SequenceContents.Instance.APICall("/event_banner", packet, OnGetEventBanner);
	}

	/// <summary>
	/// SequenceContents keeps the banners in their date window in ContentsInfo; they replace the
	/// listed ones.
	/// </summary>
	void OnGetEventBanner(object message, object jsonData)
	{
		ShowLoading(false);

		SequenceContents.Instance.OnGetEventBanner(message, jsonData);

		// The popup may have closed while the answer was on its way.
		if (this == null)
			return;

		NGUITools.DestroyChildren(bannerGrid.gameObject);

		List<EventBannerItemData> banners = ContentsInfo.Instance.eventBannerList;
		for (int i = 0; i < banners.Count; i++)
		{
			GameObject row = NGUITools.AddChild(bannerGrid.gameObject, bannerPrefab);
			row.name = i.ToString();
			row.SetActive(true);

			UrlTextureItem urlItem = row.GetComponent<UrlTextureItem>();
			if (urlItem == null)
				urlItem = row.AddComponent<UrlTextureItem>();
			urlItem.link = banners[i].urlLink;

			if (row.GetComponent<EventBannerItem>() == null)
				row.AddComponent<EventBannerItem>();

			NguiTextureUrlImageCache image = row.GetComponentInChildren<NguiTextureUrlImageCache>();
			if (image != null)
				image.LoadUrlImage(banners[i].mainImageLink);
		}

		bannerGrid.Reposition();
	}

	/// <summary>
	/// Opens the page over the game, replacing a page already open.
	/// </summary>
	public void OpenWebview(string url)
	{
		RemoveWebView();

		webView = gameObject.AddComponent<UniWebView>();
		webView.url = url;
		webView.toolBarShow = true;
		webView.Load();
		webView.Show();
	}

	/// <summary>
	/// Closes the page. Without its top frame the popup holds nothing else, so it closes too.
	/// </summary>
	public void CloseWebView()
	{
		RemoveWebView();

		if (!topFrame.activeSelf)
			OnClose();
	}

	public override void OnClose()
	{
		RemoveWebView();

		base.OnClose();
	}

	void RemoveWebView()
	{
		if (webView != null)
		{
			Destroy(webView);
			webView = null;
		}
	}
}
