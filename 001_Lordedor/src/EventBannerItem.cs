/*
 * Handles a click on an event banner. Internal links go to CommonTools; any other link has its
 * last path segment turned into an event code, which is sent to the /gen_hash API. When the
 * response callback arrives, the link is opened in a webview with usn, gsn and hash query
 * parameters. The callback is registered just before the call and removed when it fires or when
 * the object is destroyed.
 */
using ELTATEC;
using DrareVo.Common;
using Procurios.Public;
using DataPool;
using System.Collections;
using System.Text;
using UnityEngine;

public class EventBannerItem : MonoBehaviour
{
	string link;

	void OnDestroy()
	{
		if (SequenceContents.IsActive)
		{
			SequenceContents.Instance.Callback.RemoveCallback("OnGetGenHashForEvent", OnGetGenHashForEvent);
		}
	}

	void OnClickEventBannerItem()
	{
		link = this.gameObject.GetComponent<UrlTextureItem>().link;

		// internal link
		if (CommonTools.IsInternalLink(this.link) == true)
		{
			CommonTools.HandleInternalLink(this.link);
			return;
		}
		
		string[] pathElements = link.Split('/');
		
		// Example: a link ending in "/events/42" gives "SK_EVT_42", because only the segment after
		// the last '/' is kept.
		string appId = "SK_EVT_" + pathElements[pathElements.Length - 1];
		
        Hashtable request = new Hashtable();
        request.Add("code", appId);
		
		string jsonStr = JSON.JsonEncode(request);
		
		SequenceContents.Instance.Callback.AddCallback("OnGetGenHashForEvent", OnGetGenHashForEvent);
		SequenceContents.Instance.APICall("/gen_hash", jsonStr, SequenceContents.Instance.OnGetGenHashForEvent);
	}
	
	void OnGetGenHashForEvent(System.Object message)
	{
		// Removed before anything else, so one click leads to at most one webview even if this
		// method returns early below.
		SequenceContents.Instance.Callback.RemoveCallback("OnGetGenHashForEvent", OnGetGenHashForEvent);

		if (null == message)
			return;

		string link = this.gameObject.GetComponent<UrlTextureItem>().link;
		if (string.IsNullOrEmpty(link))
			return;
		
		string USN = MyInfo.Instance.USN.ToString();
		string GSN = MyInfo.Instance.GSN.ToString();

		// url 생성
		StringBuilder url = new StringBuilder(128);
		// Example: link L, USN 5, GSN 7 and hash h give "L?usn=5&gsn=7&hash=h".
		url.Append(link);
		url.Append("?");            
		url.Append("usn=");
		url.Append(USN);            
		url.Append("&gsn=");
		url.Append(GSN);
		url.Append("&hash=");
		url.Append((string)message);
		
		string webview_url = url.ToString();
		
		PopupEvents.Instance.OpenWebview(webview_url);
	}

	// 메뉴로 가기
	void GoMenu(string arg)
	{
		PopupTools.CreateMessagePopup ("GoMenu", 3f, null, PopupLayer.Max);
	}
}
