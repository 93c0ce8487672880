/*
 * Holds login and membership state as static properties, almost all backed by their own Unity
 * PlayerPrefs key, so values survive restarts. Each string property is trimmed when written and
 * when read. The user-type setter writes only Guest, Facebook or Seastar; any other value is saved
 * as 0 (Invalid). Storing Facebook or Seastar also raises the non-guest flag. ClientID and the
 * language properties are computed from the platform check and localization, not stored.
 */
using System;
using DrareVo.Common;
using UnityEngine;

public class MembershipInfo : object
{
	public enum MemberType
	{
		Invalid,
		Guest,
		Facebook,
		Seastar,
		MAX
	}

	public enum RequestType
	{
		SupportMoney,
		Refill,
		InviteFriend
	}

	public static string ClientID
	{
		get
		{
			if(GalvelioEnvironment.Instance.IsVelrovoPlatform == false)
			{
				return "1";
			}
			return "3";
		}
	}

	public static string GameLanguage
	{
		get
		{
			// The localized text is returned as-is only if it parses as an integer; anything else
			// yields "2".
			string Language_Enum = SettingSystem.Instance.Localize("Language.Enum");
			int res = 2;
			if(String.IsNullOrEmpty(Language_Enum) == false)
			{
				if(int.TryParse(Language_Enum, out res) == true)
				{
					return Language_Enum;
				}
			}
			return "2";
		}
	}

	public static int GameLanguageEnum
	{
		get
		{
			string language = MembershipInfo.GameLanguage;
			int res = 2;
			// GameLanguage only returns strings that parse, so this succeeds; a failed TryParse
			// would set res to 0, not leave it at 2.
			int.TryParse(language, out res);
			return res;
		}
	}

	/// <summary>
	/// Only token data is cleared; the played flags, LastLogoutWasFacebook, HistorySeastarID and
	/// Nation_ENG keep their stored values.
	/// </summary>
	public static void Reset()
	{
		MembershipInfo.AccessToken = string.Empty;
		MembershipInfo.AccessTokenUserType = MembershipInfo.MemberType.Invalid;
		MembershipInfo.Acctoken_USN = string.Empty;
		MembershipInfo.Acctoken_Random = string.Empty;
		MembershipInfo.Acctoken_Now = string.Empty;
	}

	public static bool NonGuestPlayed
	{
		get
		{
			return 0 != PlayerPrefs.GetInt("Membership.NonGuestPlayed", 0);
		}
		set
		{
			PlayerPrefs.SetInt("Membership.NonGuestPlayed", value ? 1 : 0);
		}
	}

	public static void SetAccessToken(MembershipInfo.MemberType memberType, string accessToken)
	{
		MembershipInfo.AccessTokenUserType = memberType;
		// A null token becomes empty, because the AccessToken setter calls Trim on its value.
		MembershipInfo.AccessToken = (accessToken == null) ? string.Empty : accessToken;
	}

	public static MembershipInfo.MemberType AccessTokenUserType
	{
		get
		{
			int _type = PlayerPrefs.GetInt("Membership.GalvelioAccessTokenUserType", 0);
			// Only stored values 1 to 3 (Guest, Facebook, Seastar) are accepted; 0, MAX or
			// anything else reads back as Invalid.
			if(_type > 0 && _type < 4)
			{
				return (MembershipInfo.MemberType)_type;
			}
			return MembershipInfo.MemberType.Invalid;
		}
		set
		{
			int val = (int)value;
			if(val > 0 && val < 4)
			{
				PlayerPrefs.SetInt("Membership.GalvelioAccessTokenUserType", val);
				if(value == MembershipInfo.MemberType.Facebook || value == MembershipInfo.MemberType.Seastar)
				{
					// The flag is only raised here; later storing Guest or Invalid does not clear
					// it.
					MembershipInfo.NonGuestPlayed = true;
				}
			}
			else
			{
				PlayerPrefs.SetInt("Membership.GalvelioAccessTokenUserType", 0);
			}
		}
	}

	public static string AccessToken
	{
		get
		{
			return PlayerPrefs.GetString("Membership.GalvelioAccessToken", string.Empty).Trim();
		}
		set
		{
			PlayerPrefs.SetString("Membership.GalvelioAccessToken", value.Trim());
		}
	}

	public static bool LastLogoutWasFacebook
	{
		get
		{
			return 0 != PlayerPrefs.GetInt("Membership.LastLogoutWasFacebook", 0);
		}
		set
		{
			PlayerPrefs.SetInt("Membership.LastLogoutWasFacebook", value ? 1 : 0);
		}
	}

	public static string HistorySeastarID
	{
		get
		{
			return PlayerPrefs.GetString("Membership.HistorySeastarID", string.Empty).Trim();
		}
		set
		{
			PlayerPrefs.SetString("Membership.HistorySeastarID", value.Trim());
		}
	}

	public static bool SeastarPlayed
	{
		get
		{
			return 0 != PlayerPrefs.GetInt("Membership.SeastarPlayed", 0);
		}
		set
		{
			PlayerPrefs.SetInt("Membership.SeastarPlayed", value ? 1 : 0);
		}
	}

	public static string Acctoken_USN
	{
		get
		{
			return PlayerPrefs.GetString("Membership.Acctoken_USN", string.Empty).Trim();
		}
		set
		{
			PlayerPrefs.SetString("Membership.Acctoken_USN", value.Trim());
		}
	}

	public static string Acctoken_Random
	{
		get
		{
			return PlayerPrefs.GetString("Membership.Acctoken_Random", string.Empty).Trim();
		}
		set
		{
			PlayerPrefs.SetString("Membership.Acctoken_Random", value.Trim());
		}
	}

	public static string Acctoken_Now
	{
		get
		{
			return PlayerPrefs.GetString("Membership.Acctoken_Now", string.Empty).Trim();
		}
		set
		{
			PlayerPrefs.SetString("Membership.Acctoken_Now", value.Trim());
		}
	}

	public static string Nation_ENG
	{
		get
		{
			return PlayerPrefs.GetString("Membership.Nation_ENG", string.Empty).Trim();
		}
		set
		{
			string tmpstr = value.Trim();
			PlayerPrefs.SetString("Membership.Nation_ENG", tmpstr);
			// The nation code is always stored; Malay localization is switched on only when the
			// device language is Unknown and the code is "MY".
			if(UnityEngine.Application.systemLanguage == SystemLanguage.Unknown)
			{
				if(tmpstr == "MY")
				{
					SettingSystem.Instance.ChangeLocalization("Malay");
				}
			}
		}
	}

	public MembershipInfo()
	{
	}

	static MembershipInfo()
	{
	}
}
