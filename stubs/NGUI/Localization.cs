// Stands in for NGUI's Localization and ByteReader, written from their callers in the game.
// A language is a text asset named after it (from the languages list, or from Resources) holding
// one "key = value" pair a line; choosing a language loads it and broadcasts OnLocalize.

using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	/// <summary>
	/// Language to use when none was saved.
	/// </summary>
	public string startingLanguage = "English";

	/// <summary>
	/// Language texts to choose from; when empty, a language is loaded from Resources by its name.
	/// </summary>
	public TextAsset[] languages;

	Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;

	/// <summary>
	/// The localization object of the scene, made (and kept across scene loads) when there is none.
	/// </summary>

	static public Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType(typeof(Localization)) as Localization;

				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Name of the loaded language. Setting it loads that language, saves the choice and
	/// broadcasts OnLocalize to the UI.
	/// </summary>

	public string currentLanguage
	{
		get
		{
			return mLanguage;
		}
		set
		{
			if (mLanguage == value) return;

			if (!string.IsNullOrEmpty(value))
			{
				if (languages != null)
				{
					for (int i = 0; i < languages.Length; ++i)
					{
						TextAsset asset = languages[i];
						if (asset != null && asset.name == value)
						{
							Load(asset);
							return;
						}
					}
				}

				TextAsset txt = Resources.Load(value) as TextAsset;
				if (txt != null)
				{
					Load(txt);
					return;
				}
			}

			// An unknown language leaves no texts: keys are shown as they are.
			mDictionary.Clear();
			mLanguage = value;
			PlayerPrefs.DeleteKey("Language");
		}
	}

	protected void Awake ()
	{
		if (mInstance != null && mInstance != this)
		{
			Destroy(gameObject);
			return;
		}

		mInstance = this;
		DontDestroyOnLoad(gameObject);

		string saved = PlayerPrefs.GetString("Language", startingLanguage);
		if (string.IsNullOrEmpty(saved) && languages != null && languages.Length > 0 && languages[0] != null) saved = languages[0].name;
		currentLanguage = saved;
	}

	protected void OnDestroy ()
	{
		if (mInstance == this) mInstance = null;
	}

	void Load (TextAsset asset)
	{
		mLanguage = asset.name;
		PlayerPrefs.SetString("Language", mLanguage);
		mDictionary = new ByteReader(asset).ReadDictionary();
		UIRoot.Broadcast("OnLocalize", this);
	}

	/// <summary>
	/// The text of the key in the current language, or the key itself when it has none.
	/// </summary>

	public string Get (string key)
	{
		string val;
		if (key != null && mDictionary.TryGetValue(key, out val)) return val;
		return key;
	}

	static public string Localize (string key)
	{
		return instance.Get(key);
	}
}

/// <summary>
/// Reads a text asset line by line.
/// </summary>

public class ByteReader
{
	StringReader mReader;

	public ByteReader (TextAsset asset)
	{
		mReader = new StringReader((asset != null && asset.text != null) ? asset.text : "");
	}

	/// <summary>
	/// Reads "key = value" lines into a dictionary. Empty lines and lines starting with // are
	/// skipped, and "\n" in a value stands for a line break.
	/// </summary>

	public Dictionary<string, string> ReadDictionary ()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		string line;

		while ((line = mReader.ReadLine()) != null)
		{
			line = line.Trim().TrimStart((char)0xFEFF);
			if (line.Length == 0 || line.StartsWith("//")) continue;

			int split = line.IndexOf('=');
			if (split < 0) continue;

			string key = line.Substring(0, split).Trim();
			string val = line.Substring(split + 1).Trim().Replace("\\n", "\n");
			if (key.Length > 0) dict[key] = val;
		}
		return dict;
	}
}
