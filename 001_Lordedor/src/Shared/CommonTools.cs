using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using DrareVo.Common;
using DataPool;
using Lordedor.Protocol;

/// <summary>
/// 공용 함수 모음. 활성화, 버튼, 금액 표시, 애니메이션, 씬 이동, 링크 처리처럼 여러 화면이 같이 쓰는 일을
/// 한 곳에 모아 둔다.
/// </summary>
public static class CommonTools
{
	/// <summary>
	/// 공지 읽음 상태. PopupNotePMCR 이 이름(ToString)을 그대로 저장하므로 이름을 바꾸면 저장된 값과 맞지 않는다.
	/// </summary>
	public enum CheckState
	{
		nonread,
		read,
		delete
	}

	/// <summary>
	/// 사용자별 PlayerPrefs 키 이름. GetStringConcatUSN 과 함께 쓴다.
	/// </summary>
	public enum PrefsKey
	{
		CountNoticeStateUSN
	}

	#region Active / Button
	/// <summary>
	/// null 이면 아무것도 하지 않는다. 이미 같은 상태면 SetActive 를 다시 부르지 않는다.
	/// </summary>
	public static void SetActive(GameObject go, bool active)
	{
		if (go == null)
			return;

		if (go.activeSelf != active)
			go.SetActive(active);
	}

	public static void SetActive(Component component, bool active)
	{
		if (component == null)
			return;

		SetActive(component.gameObject, active);
	}

	/// <summary>
	/// NGUI 버튼은 콜라이더가 꺼지면 터치를 받지 않는다. UIButton 이 있으면 isEnabled 로 색까지 바꾸고,
	/// 콜라이더는 UIButton 이 없어도(입력창 등) 같이 켜고 끈다. 오브젝트의 활성 상태는 건드리지 않는다.
	/// </summary>
	public static void SetButtonEnable(GameObject go, bool enable)
	{
		if (go == null)
			return;

		UIButton button = go.GetComponent<UIButton>();
		if (button != null)
			button.isEnabled = enable;

		Collider collider = go.GetComponent<Collider>();
		if (collider != null)
			collider.enabled = enable;
	}

	public static void SetButtonEnable(Component component, bool enable)
	{
		if (component == null)
			return;

		SetButtonEnable(component.gameObject, enable);
	}
	#endregion

	#region String
	/// <summary>
	/// 키 뒤에 내 USN 을 붙여 사용자별 키를 만든다. 예: "GetBonusInfo" 와 USN 1234 는 "GetBonusInfo1234".
	/// </summary>
	public static string GetStringConcatUSN(string key)
	{
		return string.Concat(key, NmSingleton<MyInfo>.Instance.USN);
	}

	/// <summary>
	/// 인자를 순서대로 이어 붙인다. null 은 빈 문자열로 친다.
	/// </summary>
	public static string GetWholeString(params object[] parts)
	{
		StringBuilder sb = new StringBuilder();
		if (parts != null)
		{
			for (int i = 0; i < parts.Length; i++)
			{
				if (parts[i] != null)
					sb.Append(parts[i]);
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// 최대 length 글자까지 자른다. 자르는 자리가 서로게이트 쌍 가운데면 그 앞에서 자른다.
	/// </summary>
	public static string SafeSubstring(string text, int length)
	{
		if (string.IsNullOrEmpty(text) || length <= 0)
			return string.Empty;

		if (text.Length <= length)
			return text;

		if (char.IsHighSurrogate(text[length - 1]))
			--length;

		return text.Substring(0, length);
	}

	/// <summary>
	/// 값이 없거나 null 이면 빈 문자열.
	/// </summary>
	public static string GetTableData(Hashtable table, string key)
	{
		if (table == null || key == null || !table.ContainsKey(key))
			return string.Empty;

		object value = table[key];
		return value != null ? value.ToString() : string.Empty;
	}

	/// <summary>
	/// API 의 "Y"/"N" 값. "Y", "true", "1" 은 대소문자 없이 true, 그 밖(null 포함)은 false.
	/// </summary>
	public static bool ConvertAPIBool(string value)
	{
		if (string.IsNullOrEmpty(value))
			return false;

		value = value.Trim();
		return string.Equals(value, "Y", StringComparison.OrdinalIgnoreCase)
			|| string.Equals(value, "true", StringComparison.OrdinalIgnoreCase)
			|| value == "1";
	}

	/// <summary>
	/// fromFormat 으로 읽어 toFormat 으로 바꾼다. 예: "20170105133000" 을 "yyyy.MM.dd HH:mm" 로 바꾸면
	/// "2017.01.05 13:30". 읽지 못하면 받은 문자열을 그대로 돌려준다.
	/// </summary>
	public static string ConverDateFormat(string date, string fromFormat, string toFormat)
	{
		DateTime dateTime;
		if (DateTime.TryParseExact(date, fromFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
			return dateTime.ToString(toFormat, CultureInfo.InvariantCulture);

		return date ?? string.Empty;
	}

	/// <summary>
	/// 남은 시간 표시. 일이 있으면 "일 시간 분", 시간이 있으면 "시간 분", 아니면 "분", 1분 미만이면 "초".
	/// useSpace 가 false 면 단위 사이 공백을 뺀다. 음수는 0 으로 본다.
	/// </summary>
	public static string ToFormatString(TimeSpan time, bool useSpace)
	{
		if (time.Ticks < 0)
			time = TimeSpan.Zero;

		string space = useSpace ? " " : string.Empty;

		if (time.Days > 0)
			return string.Format("{0}일{3}{1}시간{3}{2}분", time.Days, time.Hours, time.Minutes, space);
		if (time.Hours > 0)
			return string.Format("{0}시간{2}{1}분", time.Hours, time.Minutes, space);
		if (time.Minutes > 0)
			return string.Format("{0}분", time.Minutes);

		return string.Format("{0}초", time.Seconds);
	}

	/// <summary>
	/// 미션 제목 앞에 게임 이름을 붙인다. 공통 미션(ALL)과 모르는 값은 제목 그대로.
	/// </summary>
	public static string TitleWithGameMode(long gameMode, string title)
	{
		string gameName;
		switch ((MissionGameMode)gameMode)
		{
			case MissionGameMode.BLACKJACK:
				gameName = "블랙잭";
				break;
			case MissionGameMode.BACCARAT:
				gameName = "바카라";
				break;
			case MissionGameMode.SLOTMACHINE:
				gameName = "슬롯";
				break;
			default:
				return title;
		}

		return string.Format("[{0}] {1}", gameName, title);
	}

	/// <summary>
	/// ISO 639-1 코드를 Unity 언어 이름(Localization 이 쓰는 이름)으로 바꾼다. 모르는 코드는 defaultLanguage.
	/// </summary>
	public static string ISOLanguageCode2Unity(string isoCode, string defaultLanguage)
	{
		if (string.IsNullOrEmpty(isoCode))
			return defaultLanguage;

		string code = isoCode.ToLowerInvariant();
		// "zh-tw", "pt-br" 처럼 지역이 붙은 코드는 중국어만 구분하고 나머지는 앞 두 글자로 본다.
		if (code.StartsWith("zh"))
			return (code.Contains("tw") || code.Contains("hk") || code.Contains("hant")) ? "ChineseTraditional" : "ChineseSimplified";
		if (code.Length > 2)
			code = code.Substring(0, 2);

		switch (code)
		{
			case "ko": return "Korean";
			case "en": return "English";
			case "ja": return "Japanese";
			case "de": return "German";
			case "fr": return "French";
			case "es": return "Spanish";
			case "it": return "Italian";
			case "pt": return "Portuguese";
			case "ru": return "Russian";
			case "th": return "Thai";
			case "vi": return "Vietnamese";
			case "id": return "Indonesian";
		}
		return defaultLanguage;
	}
	#endregion

	#region Money
	// 1000 단위 약칭. MoneyType.OneUnit / Normal 에서 쓴다.
	static readonly string[] thousandUnits = { "", "K", "M", "B", "T", "Q", "Qi" };
	// 10000 단위 한글 단위. 경 위는 long 범위를 넘는다.
	static readonly string[] koreanUnits = { "", "만", "억", "조", "경" };

	public static string MoneyFormat(long money)
	{
		return MoneyFormat(money, MoneyCurrency.None, MoneyType.Normal);
	}

	public static string MoneyFormat(long money, MoneyType type, bool useComma = true)
	{
		return MoneyFormat(money, MoneyCurrency.None, type, useComma);
	}

	/// <summary>
	/// FullMoney 는 모든 자리("$1,234,567"), OneUnit 은 가장 큰 1000 단위 하나의 정수("1M"),
	/// Normal 은 가장 큰 단위에 소수 둘째 자리까지("1.23M", 버림). 1000 미만은 모두 그대로 쓴다.
	/// useComma 는 천 단위 쉼표, usePlusSign 은 양수 앞의 "+", useCurrencySymbol 은 통화 기호, trimZero 는
	/// 소수 끝의 0 을 지운다("1.50M" 대신 "1.5M"). 음수는 항상 "-" 가 붙는다.
	/// </summary>
	public static string MoneyFormat(long money, MoneyCurrency currency, MoneyType type = MoneyType.Normal, bool useComma = true, bool usePlusSign = false, bool useCurrencySymbol = true, bool trimZero = true)
	{
		string sign = money < 0 ? "-" : ((usePlusSign && money > 0) ? "+" : string.Empty);
		decimal value = Math.Abs((decimal)money);

		string digits;
		if (type == MoneyType.FullMoney || value < 1000m)
		{
			digits = value.ToString(useComma ? "#,0" : "0", CultureInfo.InvariantCulture);
		}
		else
		{
			int unit = 0;
			decimal scaled = value;
			while (scaled >= 1000m && unit < thousandUnits.Length - 1)
			{
				scaled /= 1000m;
				++unit;
			}

			string number;
			if (type == MoneyType.OneUnit)
			{
				number = decimal.Truncate(scaled).ToString(useComma ? "#,0" : "0", CultureInfo.InvariantCulture);
			}
			else
			{
				scaled = decimal.Truncate(scaled * 100m) / 100m;
				string format = (useComma ? "#,0" : "0") + (trimZero ? ".##" : ".00");
				number = scaled.ToString(format, CultureInfo.InvariantCulture);
			}
			digits = number + thousandUnits[unit];
		}

		string symbol = useCurrencySymbol ? GetCurrencySymbol(currency) : string.Empty;
		return sign + symbol + digits;
	}

	static string GetCurrencySymbol(MoneyCurrency currency)
	{
		switch (currency)
		{
			case MoneyCurrency.Won: return "₩";
			case MoneyCurrency.Dollar: return "$";
			case MoneyCurrency.Yen: return "¥";
		}
		return string.Empty;
	}

	/// <summary>
	/// 한글 단위 표시. 큰 단위부터 unitCount 개 자리(만 단위 묶음)까지만 보여주고 그 아래는 버린다
	/// (0 이면 전부). 0 인 묶음은 건너뛴다. useComma 면 묶음 안에 쉼표를 넣는다.
	/// 예: 123456789 는 (2) "1억2345만", (0, true) "1억2,345만6,789". 0 은 "0".
	/// </summary>
	public static string MoneyFormatKorean(long money, int unitCount = 2, bool useComma = false)
	{
		if (money == 0)
			return "0";

		string sign = money < 0 ? "-" : string.Empty;
		decimal value = Math.Abs((decimal)money);

		// 낮은 묶음부터 채운다. groups[i] 는 10000^i 자리.
		long[] groups = new long[koreanUnits.Length];
		int top = 0;
		for (int i = 0; i < groups.Length && value > 0; i++)
		{
			groups[i] = (long)(value % 10000m);
			value = decimal.Truncate(value / 10000m);
			if (groups[i] != 0)
				top = i;
		}

		int bottom = (unitCount > 0) ? Math.Max(0, top - unitCount + 1) : 0;
		StringBuilder sb = new StringBuilder(sign);
		for (int i = top; i >= bottom; i--)
		{
			if (groups[i] == 0)
				continue;

			sb.Append(groups[i].ToString(useComma ? "#,0" : "0", CultureInfo.InvariantCulture));
			sb.Append(koreanUnits[i]);
		}
		return sb.ToString();
	}

	/// <summary>
	/// 원화 가격 표시. 숫자 문자열에 쉼표와 "원" 을 붙인다. 예: "10000" 은 "10,000원". 숫자가 아니면
	/// 받은 문자열에 "원" 만 붙인다.
	/// </summary>
	public static string MoneyFormatKoreanComma(string money)
	{
		long value;
		if (long.TryParse(money, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value.ToString("#,0", CultureInfo.InvariantCulture) + "원";

		return (money ?? string.Empty) + "원";
	}

	/// <summary>
	/// 칩 버튼처럼 좁은 곳의 한글 단위 표시. 가장 큰 단위 하나와 소수 한 자리(버림).
	/// 예: 15000 은 "1.5만", 100000 은 "10만", 150000000 은 "1.5억". 1만 미만은 그대로("5,000").
	/// </summary>
	public static string MoneyFormatKoreanPoint(long money)
	{
		string sign = money < 0 ? "-" : string.Empty;
		decimal value = Math.Abs((decimal)money);

		if (value < 10000m)
			return sign + value.ToString("#,0", CultureInfo.InvariantCulture);

		int unit = 0;
		while (value >= 10000m && unit < koreanUnits.Length - 1)
		{
			value /= 10000m;
			++unit;
		}

		value = decimal.Truncate(value * 10m) / 10m;
		return sign + value.ToString("#,0.#", CultureInfo.InvariantCulture) + koreanUnits[unit];
	}

	/// <summary>
	/// 팝업(PMCR)용 금액. 기본은 쉼표가 들어간 전체 숫자("1,234,567"). useKoreanUnit 이면 모든 자리를
	/// 한글 단위로 쓴다. useComma 가 false 면 쉼표를 뺀다.
	/// </summary>
	public static string MoneyFormatPMCR(long money, bool useKoreanUnit = false, bool useComma = true)
	{
		if (useKoreanUnit)
			return MoneyFormatKorean(money, 0, useComma);

		return money.ToString(useComma ? "#,0" : "0", CultureInfo.InvariantCulture);
	}
	#endregion

	#region Animation
	/// <summary>
	/// 기본 클립을 처음부터 재생하고 그 길이(초)를 돌려준다. 애니메이션이나 클립이 없으면 0.
	/// </summary>
	public static float PlayAnimation(Animation ani)
	{
		if (ani == null || ani.clip == null)
			return 0f;

		// 재생하는 동안만 보이는 애니메이션(메시지, 컷 카드)은 꺼진 채로 있다가 여기서 켜진다.
		SetActive(ani.gameObject, true);
		ani.Stop();
		ani.Play();
		return ani.clip.length;
	}

	/// <summary>
	/// 이름으로 클립을 처음부터 재생하고 그 길이(초)를 돌려준다. 그 이름의 클립이 없으면 0.
	/// </summary>
	public static float PlayAnimation(Animation ani, string clipName)
	{
		if (ani == null || string.IsNullOrEmpty(clipName))
			return 0f;

		AnimationState state = ani[clipName];
		if (state == null)
			return 0f;

		SetActive(ani.gameObject, true);
		ani.Stop();
		ani.Play(clipName);
		return state.length;
	}

	/// <summary>
	/// 기본 클립을 마지막 프레임으로 보낸다. 재생 중이면 바로 끝 상태가 된다.
	/// </summary>
	public static void ShowAnimationLastState(Animation ani)
	{
		if (ani == null || ani.clip == null)
			return;

		AnimationState state = ani[ani.clip.name];
		if (state != null)
			state.time = state.length;
	}

	/// <summary>
	/// go(또는 자식)의 Animation 에서 aniName 클립을 처음부터 재생하고 끝날 때까지 기다리는 작업.
	/// JOB.Manager.StartJob 에 넘긴다. activate 면 재생 전에 go 를 켠다. 클립 이름이 비면 기본 클립.
	/// </summary>
	public static IEnumerator PlayAnimationAndReturnAni(GameObject go, string aniName, bool activate = false)
	{
		if (go == null)
			yield break;

		if (activate)
			SetActive(go, true);

		Animation ani = go.GetComponent<Animation>();
		if (ani == null)
			ani = go.GetComponentInChildren<Animation>();
		if (ani == null)
			yield break;

		ani.Stop();
		if (string.IsNullOrEmpty(aniName))
			ani.Play();
		else
			ani.Play(aniName);

		while (ani != null && ani.isPlaying)
			yield return null;
	}
	#endregion

	#region Scene / Application
	/// <summary>
	/// 로딩 씬을 거쳐 scene 으로 간다. 번들로 받는 씬이면 그 버전을 넘겨 LoadingStage 가 번들을 먼저 준비한다.
	/// </summary>
	public static void LoadScene(string scene, LoadingStage.OnLoadScene onLoadScene = null)
	{
		LoadingStage.LoadScene(scene, AssetBundleSystem.GetSceneVersion(scene), null, onLoadScene);
	}

	public static void ApplicationQuit()
	{
		Application.Quit();
	}

	/// <summary>
	/// 웹 호스트(SequenceWeb)가 세션을 만든 상태로 여러 게임을 한 화면에서 돌리는 중인지.
	/// </summary>
	public static bool IsMultiGamePlayMode()
	{
		return SequenceWeb.IsActive && SequenceWeb.Instance.ValidSession;
	}

	/// <summary>
	/// 게임 자리에 앉아 있고 테이블 머니를 모두 건(남은 돈이 0 이하) 상태인지.
	/// </summary>
	public static bool AllinState()
	{
		return GameDefine.IsPlayerMe && GameDefine.MyMoney <= 0;
	}

	/// <summary>
	/// 게임 SSN 이 쓰는 머니 종류(GALVELIOGameMsn). 로비는 전체(ALL), 이 앱의 카지노 게임은 모두 포커칩(POKER).
	/// </summary>
	public static int GetMSN(uint gssn)
	{
		switch ((GALVELIOGameSSN)gssn)
		{
			case GALVELIOGameSSN.NGSSN_LOBBY:
			case GALVELIOGameSSN.NGSSN_TOURNAMENT_LOBBY:
				return (int)GALVELIOGameMsn.NGMSN_ALL;
		}
		return (int)GALVELIOGameMsn.NGMSN_POKER;
	}
	#endregion

	#region Link
	const string internalLinkScheme = "internal://";

	/// <summary>
	/// http(s) 주소는 브라우저로 연다. 그 밖의 값은 안드로이드 패키지 이름으로 보고, 설치되어 있으면 그 앱을
	/// 실행하고(intentParam 은 인텐트의 "param" 값으로 넘긴다), 없으면 마켓 페이지를 referrer 와 함께 연다.
	/// </summary>
	public static void LaunchWebLink(string link, string referrer, string intentParam = "")
	{
		if (string.IsNullOrEmpty(link))
			return;

		if (link.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || link.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
		{
			Application.OpenURL(link);
			return;
		}

		string marketUrl = "market://details?id=" + link + "&referrer=" + WWW.EscapeURL(referrer ?? string.Empty);

		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			if (currentActivity == null)
			{
				Application.OpenURL(marketUrl);
				return;
			}

			AndroidJavaObject intent = null;
			// 어떤 예외든 앱이 설치되지 않은 것으로 본다.
			try
			{
				AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
				if (packageManager != null)
					intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", link);
			}
			catch (Exception)
			{
				intent = null;
			}

			if (intent == null)
			{
				Application.OpenURL(marketUrl);
				return;
			}

			if (!string.IsNullOrEmpty(intentParam))
				intent.Call<AndroidJavaObject>("putExtra", "param", intentParam);

			currentActivity.Call("startActivity", intent);
		}
	}

	/// <summary>
	/// 앱 안의 화면을 가리키는 링크("internal://safe" 처럼 internal:// 로 시작)인지.
	/// </summary>
	public static bool IsInternalLink(string link)
	{
		return !string.IsNullOrEmpty(link) && link.StartsWith(internalLinkScheme, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// internal:// 뒤의 이름으로 해당 팝업을 연다. shop(충전 가이드), safe(금고), vip(내 VIP 정보),
	/// mission(미션), message(메시지함), settings(설정), profile(내 프로필). 모르는 이름은 무시한다.
	/// </summary>
	public static void HandleInternalLink(string link)
	{
		if (!IsInternalLink(link))
			return;

		string target = link.Substring(internalLinkScheme.Length).Trim('/').ToLowerInvariant();
		switch (target)
		{
			case "shop":
				PopupTools.CreatePokerchipGuidePopup();
				break;
			case "safe":
				PopupTools.CreateSafePopup();
				break;
			case "vip":
				PopupTools.CreateVIPInfoPopup(NmSingleton<MyInfo>.Instance.UserVIPInfo);
				break;
			case "mission":
				PopupTools.CreateQuestPopup();
				break;
			case "message":
				PopupTools.CreateMessageCenterPopupPMCR();
				break;
			case "settings":
				PopupTools.CreateSettingsPopup();
				break;
			case "profile":
				PopupTools.CreateProfilePopupPMCR(NmSingleton<MyInfo>.Instance.USN);
				break;
		}
	}
	#endregion
}
