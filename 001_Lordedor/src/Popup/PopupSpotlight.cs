using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The spotlight bar: the news of /spotlight_info (SpotlightInfo, kept in ContentsInfo), shown one
/// after another for showSeconds each, newest first, after which the popup closes. A new list from
/// the server starts it again from the newest.
/// </summary>
public class PopupSpotlight : PopupBase<PopupSpotlight>
{
	[SerializeField]
	UILabel spotlightText;

	[SerializeField]
	UILabel spotlightTime;

	[SerializeField]
	float showSeconds = 5f;

	List<SpotlightInfo> spotlights = new List<SpotlightInfo>();
	int current = 0;

	protected override void OnEnable()
	{
		base.OnEnable();

		ContentsInfo.Instance.OnAssignNewSpotlightInfoList += OnAssignNewSpotlightInfoList;

		// What is kept shows at once; the answer replaces it only when the news changed.
		SetSpotlights(ContentsInfo.Instance.SpotlightInfoData);
		SequenceContents.Instance.RequestSpotlightInfo();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		CancelInvoke("ShowNext");
		if (ContentsInfo.IsActive)
			ContentsInfo.Instance.OnAssignNewSpotlightInfoList -= OnAssignNewSpotlightInfoList;
	}

	void OnAssignNewSpotlightInfoList(List<SpotlightInfo> list)
	{
		SetSpotlights(list);
	}

	void SetSpotlights(List<SpotlightInfo> list)
	{
		CancelInvoke("ShowNext");

		spotlights.Clear();
		if (list != null)
			spotlights.AddRange(list);

		// Newest first.
		spotlights.Sort((a, b) => b.time.CompareTo(a.time));

		current = 0;
		ShowNext();
	}

	void ShowNext()
	{
		if (current >= spotlights.Count)
		{
			// Nothing to show yet: the popup waits for the answer, as long as it is open.
			if (0 < spotlights.Count)
				OnClose();
			return;
		}

		SpotlightInfo info = spotlights[current];
		spotlightText.text = info.text;
		spotlightTime.text = info.time.ToString("MM.dd HH:mm");
		current++;

		Invoke("ShowNext", showSeconds);
	}
}
