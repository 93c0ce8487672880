using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attaching this script to a button will give it the quick ability to switch between
/// the specified list of languages.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Language Selection for PopupLIstEx")]
[RequireComponent(typeof(UIPopupListEx))]
public class LanguageSelectionExSetting : MonoBehaviour
{
	UIPopupListEx popupList;
	Dictionary<string, string> languages;
	
	void Start ()
	{
		popupList = GetComponent<UIPopupListEx>();
		UpdateList();

		// The receiver is hooked up only after the list and the initial selection are filled in.
		popupList.eventReceiver = gameObject;
		popupList.functionName = "OnLanguageSelection";
	}
	
	/// <summary>
	/// Update the drop-down list to match the available languages.
	/// </summary>
	
	void UpdateList ()
	{
		string lang = Localization.instance.currentLanguage;

		popupList.items.Clear();

		// With language assets, their names are listed and languages stays null, which
		// OnLanguageSelection uses to pick its path.
		if (Localization.instance != null) {
			if (Localization.instance.languages != null) {
				if (Localization.instance.languages.Length > 0) {
					for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i) {
						TextAsset asset = Localization.instance.languages[i];
						if (asset != null)
							popupList.items.Add(asset.name);
					}
					popupList.selection = lang;
					return;
				}
			}
		}

		// No list of languages provided -- look in the Resources folder
		TextAsset text = Resources.Load("Languages", typeof(TextAsset)) as TextAsset;
		ByteReader reader = new ByteReader(text);
		languages = reader.ReadDictionary();

		foreach (KeyValuePair<string, string> pair in languages)
		{
			popupList.items.Add(pair.Key);
			// Keys are shown in the list, and the current language is matched against the values.
			if (pair.Value == lang) popupList.selection = pair.Key;
		}
	}
	
	/// <summary>
	/// OnSelectionChange event callback function expected by UIPopupListEx.
	/// </summary>
	
	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null) {
			// Null means the list shows language names directly; otherwise the shown key maps to a
			// language, and unknown keys are ignored.
			if (languages == null) {
				Localization.instance.currentLanguage = language;
			} else {
				string key;
				if (languages.TryGetValue(language, out key))
					Localization.instance.currentLanguage = key;
			}
		}
	}
}
