/*
 * Settings store backed by PlayerPrefs. Instance finds or creates one object kept across scene
 * loads and runs Initialize, which loads each setting with its default into the settings cache and
 * applies the saved frame rate. SetProfile updates both the cache and PlayerPrefs, then notifies
 * listeners through UIRoot.Broadcast("OnSettings") and the onSettings delegate that AddHandler and
 * RemoveHandler manage. Values are strings keyed by SettingTypes names.
 */
using UnityEngine;
using System.Collections.Generic;

//USAGE
//SettingSystem.Instance.AddHandler(ChangeSetting);//OptionControlPanel의 OnStart()에서 추가
//SettingSystem.Instance.RemoveHandler(ChangeSetting);//OptionControlPanel의 OnStart()에서 삭제

[AddComponentMenu("NGUIExt/SettingSystem")]
public class SettingSystem : MonoBehaviour
{
    /// <summary>
    /// Each member name is both the cache key and the PlayerPrefs key, so renaming a member orphans
    /// its saved value.
    /// </summary>
    public enum SettingTypes
    {
        //언어
        Localization,
        //로비
        LobbyBGM,
        LobbySound,
        LobbyEffect,
        LobbyInvite,
        LobbyMemo,
        LobbyRequest,
        
        //고스톱
        GostopVibration,
        GostopBGM,
        GostopSound,
        GostopSpeed,
        GostopPlayMode,
        
        //홀덤
        PokerVibration,
        PokerBGM,
        PokerSound,
        PokerPlayMode,

        //카지노
        CasinoVibration,
        CasinoBGM,
        CasinoSound,
		
		//VIP Poker
        VIPPokerBGM,
        VIPPokerSound,
        VIPPokerVoice,

        //Push Notification
        Push,

        //GraphicFrame
        GraphicFrame,
    }

	public delegate void OnSettings( SettingTypes type);
	public	OnSettings onSettings;

	static SettingSystem instance;

	protected Dictionary<string,string> settings = new Dictionary<string,string>();
    
	static public SettingSystem	Instance
	{
		get
		{
			// Initialize runs only when the static reference is empty, for a found object as much
			// as a new one.
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(SettingSystem)) as SettingSystem;
				
				if (instance == null)
				{
                    GameObject go = new GameObject("SettingSystem");
                    DontDestroyOnLoad(go);
					instance = go.AddComponent<SettingSystem>();
				}
				instance.Initialize();
			}
			return instance;
		}
	}
    /// <summary>
    /// Checks the reference without creating an instance.
    /// </summary>
    public static bool	IsActive { get { return instance != null; } }

	//=========================================================================================
	void OnDestroy ()
	{
		// Clearing the reference lets the next Instance call find or build a new one.
		if (instance == this)
			instance = null;
	}

    //=========================================================================================
	void OnLocalize (Localization loc)	//NGUI가 언어 변경되면서 호출
	{
		// Goes through SetProfile, so the new language is saved and broadcast.
		SetProfile(SettingTypes.Localization, loc.currentLanguage);
	}

    //=========================================================================================
	void Initialize () 
	{		
		gameObject.AddComponent<UIRoot>();
        
        //로비
        LoadProfile(SettingTypes.LobbyBGM, "True");
		LoadProfile(SettingTypes.LobbySound, "True");
		LoadProfile(SettingTypes.LobbyEffect, "False");
		LoadProfile(SettingTypes.LobbyInvite, "True");
		LoadProfile(SettingTypes.LobbyMemo, "True");
		LoadProfile(SettingTypes.LobbyRequest, "True");
		
        //맞고
        LoadProfile(SettingTypes.GostopVibration, "False");
		LoadProfile(SettingTypes.GostopBGM, "True");
		LoadProfile(SettingTypes.GostopSound, "True");
		LoadProfile(SettingTypes.GostopSpeed, "True");
		LoadProfile(SettingTypes.GostopPlayMode, "True");
		
        //홀덤
		LoadProfile(SettingTypes.PokerVibration, "False");
		LoadProfile(SettingTypes.PokerBGM, "True");
		LoadProfile(SettingTypes.PokerSound, "True");
		LoadProfile(SettingTypes.PokerPlayMode, "True");
		
        //카지노
		LoadProfile(SettingTypes.CasinoVibration, "False");
		LoadProfile(SettingTypes.CasinoBGM, "True");
		LoadProfile(SettingTypes.CasinoSound, "True");
		
		//VIP Poker
		LoadProfile(SettingTypes.VIPPokerBGM, "True");
		LoadProfile(SettingTypes.VIPPokerSound, "True");
		// Unlike most settings, this default is a text value rather than "True" or "False".
		LoadProfile(SettingTypes.VIPPokerVoice, "VIPSettings.Voice.None");

        //PushNotification
        LoadProfile(SettingTypes.Push, "True");

        //언어
		LoadProfile(SettingTypes.Localization, Localization.instance.currentLanguage);

        //그래픽
        LoadProfile(SettingTypes.GraphicFrame, "High");
        // Reads PlayerPrefs directly; an absent key yields an empty string, which
        // ChangeGraphicFrameRate treats as "High".
        ChangeGraphicFrameRate(PlayerPrefs.GetString(SettingTypes.GraphicFrame.ToString()));
    }

    //=========================================================================================
	void LoadProfile(SettingTypes type, string defaultValue)
	{
		string typeString = type.ToString();
		// A saved value takes precedence over the default, and the default is not written back to
		// PlayerPrefs.
		settings[typeString] = PlayerPrefs.GetString(typeString, defaultValue);
	}

    //=========================================================================================
	public void SetProfile(SettingTypes type, string setValue)
	{
		string typeString = type.ToString();
        settings[typeString] = setValue;
		PlayerPrefs.SetString(typeString, setValue);
		UIRoot.Broadcast("OnSettings",type);

		if(onSettings != null)
			onSettings(type);
    }

    //=========================================================================================
	public string GetProfile(SettingTypes type, out string getValue)
	{
		// Without a cached entry, getValue is null and the type's name is returned instead.
		string typeString = type.ToString();
        if (settings.TryGetValue(typeString, out getValue))
		{
			return getValue;
		}
		return typeString;
    }
	
    public int GetProfile(SettingTypes type, out int getValue)
    {
        string value;
        GetProfile(type, out value);
        // int.Parse throws unless the stored text is an integer, e.g. for the "True" defaults, and
        // also for a missing entry, which gives null.
        return getValue = int.Parse(value);
    }

    //=========================================================================================
	public string Localize(string key)
	{
		return Localization.Localize(key);
	}
	
    //=========================================================================================
	public void ChangeLocalization(string language)
	{
		Localization.instance.currentLanguage = language;
	}

    //=========================================================================================
    public void ChangeGraphicFrameRate( string rate )
    {
        // "High", "Mid" and "Low" select the matching GraphicFrameRate constant; any other text,
        // empty included, selects HIGH. The rate is assigned only when it differs from the current
        // one.
        if(rate == "High")
        {
            if(Application.targetFrameRate != GraphicFrameRate.HIGH)
            Application.targetFrameRate = GraphicFrameRate.HIGH;

        }else if(rate == "Mid")
        {
            if (Application.targetFrameRate != GraphicFrameRate.MID)
                Application.targetFrameRate = GraphicFrameRate.MID;

        }else if(rate == "Low")
        {
            if (Application.targetFrameRate != GraphicFrameRate.LOW)
                Application.targetFrameRate = GraphicFrameRate.LOW;
        }else
        {
            if(Application.targetFrameRate != GraphicFrameRate.HIGH)
            Application.targetFrameRate = GraphicFrameRate.HIGH;
        }
    }



    //=========================================================================================
    public void AddHandler( OnSettings handler)
	{
		onSettings += handler;
	}
	//=========================================================================================
	public void RemoveHandler( OnSettings handler)
	{
		onSettings -= handler;
	}
}
