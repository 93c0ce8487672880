using UnityEngine;

/// <summary>
/// Popup list whose label shows the chosen item through Localization, so a list of language names
/// reads in the current language. The items, and the item sent to the receiver, stay as given.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Popup List Ex")]
public class UIPopupListEx : UIPopupList
{
	protected override string DisplayText(string item)
	{
		return Localization.Localize(item);
	}

	/// <summary>
	/// Broadcast by Localization when the language changes: the shown item is read again.
	/// </summary>
	void OnLocalize(Localization loc)
	{
		if (textLabel != null && selection != null)
		{
			textLabel.text = DisplayText(selection);
		}
	}
}
