/*
 * Shows a VIP progress popup urging the user to keep or raise their grade. CanShow checks
 * PlayerPrefs flags to decide whether a 50, 70 or 90 percent milestone is still unshown for the
 * current grade period, marks it as shown, and stores isStay and step in statics. Initialize picks
 * the target grade, fills icons, gauges and text, plays a sound and arms an optional auto-close.
 * OnEnable builds its tracking category from the static targetGrade, isStay and step, so it
 * reflects whatever the latest CanShow and Initialize calls stored before the popup was enabled.
 */
using UnityEngine;
using Lordedor.Protocol;

public class PopupVIPCheerUp : PopupBase<PopupVIPCheerUp> 
{
	[SerializeField]
	GameObject[] vipIcons;
	[SerializeField]
	UILabel remainPercent;
	[SerializeField]
	UILabel rewardText;
	[SerializeField]
	UILabel percentGaugeText;
	[SerializeField]
	UISprite[] percentGauges;
	[SerializeField]
	UILabel gradeRemainTime;
	[SerializeField]
	private AudioClip sound;

	private AudioSource soundPlayer;

    /// <summary>
    /// Static, so the values from CanShow and Initialize are shared by all instances and last until
    /// the next call changes them.
    /// </summary>
    static private bool isStay = true;
	static private int step = 0;
	static private int targetGrade = 0;

	private static string GAEventCategory = string.Empty;

	/// <summary>
	/// Keys for the cached grade period plus one shown-once flag per milestone; each is passed
	/// through CommonTools.GetStringConcatUSN before use.
	/// </summary>
	const string prefKeyGrade = "PopupVIPCheerUp.Grade";
	const string prefKeyGradeStartDay = "PopupVIPCheerUp.GradeStartDay";
	const string prefKeyGradeEndDay = "PopupVIPCheerUp.GradeEndDay";
	const string prefKeyStay1 = "PopupVIPCheerUp.Stay1";
	const string prefKeyStay2 = "PopupVIPCheerUp.Stay2";
	const string prefKeyStay3 = "PopupVIPCheerUp.Stay3";
	const string prefKeyPromotion1 = "PopupVIPCheerUp.Promotion1";
	const string prefKeyPromotion2 = "PopupVIPCheerUp.Promotion2";
	const string prefKeyPromotion3 = "PopupVIPCheerUp.Promotion3";

	/// <summary>
	/// Returns false without filling anything when the target grade falls outside 1 to 3. Example:
	/// Grade 2 with a stay percent of 100 and a promotion percent of 40 gives target 3, 60
	/// remaining, a gauge fill of 0.4, PromotionRewardSum and the promotion wording. Grade 3 at a
	/// stay percent of 100 gives target 4 and returns false.
	/// </summary>
	public bool Initialize(UserVIPInfo userVIPInfo, float timeout)
	{
		float percent = 0;

		targetGrade = userVIPInfo.Grade;

		percent = CommonDefine.GetVIPGradeStayPercent(userVIPInfo);

		if (percent >= 100)
		{
			++targetGrade;
			percent = CommonDefine.GetVIPGradePromotionPercent(userVIPInfo);
		}

		if (targetGrade <= 0 || targetGrade > 3)
		{
			return false;
		}

		// Only the entry at index targetGrade minus 1 is active; the gauges below follow the same
		// rule.
		for (int i = 0; i < vipIcons.Length; ++i)
		{
			CommonTools.SetActive(vipIcons[i], targetGrade - 1 == i);
		}

		// The cast truncates, so 40.7 percent shows 60 remaining.
		remainPercent.text = string.Format("등급까지 [f7941d]{0}%[-] 남았습니다.", 100 - (int)percent);

		long resultValue;
		// Equal grades mean the stay case and show the stay reward; otherwise the promotion reward
		// is shown.
		if (userVIPInfo.Grade == targetGrade)
		{
			resultValue = userVIPInfo.RewardSum;
		}
		else
		{
			resultValue = userVIPInfo.PromotionRewardSum;
		}


		rewardText.text = string.Format("최대 {0}칩의\nVIP혜택", CommonTools.MoneyFormatKorean(resultValue));

		for (int i = 0; i < percentGauges.Length; ++i)
		{
			CommonTools.SetActive(percentGauges[i], targetGrade - 1 == i);
			percentGauges[i].fillAmount = percent / 100f;
		}

		// vipGradeName is indexed by targetGrade directly, and the earlier range check keeps that
		// value within 1 to 3.
		percentGaugeText.text = string.Format("{0} 등급 {1} {2}%", CommonDefine.vipGradeName[targetGrade], userVIPInfo.Grade == targetGrade ? "유지" : "승격", (int)percent);
		System.TimeSpan remainTime = ServerDate.GetLeftTime(userVIPInfo.GradeEndDay + "235959");
		gradeRemainTime.text = string.Format("남은 시간 : [f5e0a5]{0}[-]", CommonTools.ToFormatString(remainTime, true));

		soundPlayer = SoundSystem.Instance.PlaySound(sound);

		// Any pending auto-close is cancelled first, so repeated Initialize calls leave at most
		// one timer. A timeout of zero or less means no auto-close.
		CancelInvoke("OnClose");
		if (timeout > 0)
		{
			Invoke("OnClose", timeout);
		}

		return true;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		GAEventCategory = string.Format("{0} 등급 {1} 독려 팝업", CommonDefine.vipGradeName[targetGrade], isStay ? "유지" : "승격");
		UserTracking.Instance.BeginGroupEvent(GAEventCategory);
		UserTracking.Instance.OneGroupEvent(GAEventCategory, string.Format("{0} {1} {2}단계", CommonDefine.vipGradeName[targetGrade], isStay ? "유지" : "승격", step));
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		// Stops the sound started in Initialize and drops the reference so it is not stopped
		// twice.
		if (soundPlayer != null)
		{
			SoundSystem.Instance.StopSound(soundPlayer);
			soundPlayer = null;
		}

		if (UserTracking.IsActive)
		{
			if (!string.IsNullOrEmpty(GAEventCategory))
				UserTracking.Instance.EndGroupEvent(GAEventCategory);
		}
	}

	public override void OnClose()
	{
		// Cancels the timer so a manual close is not followed by a second OnClose from Invoke.
		CancelInvoke("OnClose");
		base.OnClose();
	}

	static public void DeleteCache()
	{
		PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(prefKeyGrade));
		PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(prefKeyGradeStartDay));
		PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(prefKeyGradeEndDay));
		PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(prefKeyStay1));
		PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(prefKeyStay2));
		PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(prefKeyStay3));
		PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(prefKeyPromotion1));
		PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(prefKeyPromotion2));
		PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(prefKeyPromotion3));

	}

	/// <summary>
	/// If the stored grade, start day or end day differs from userVIPInfo, all flags are cleared so
	/// milestones can show again, and the current period is then stored. Stay bands are checked
	/// before promotion bands, and each band returns true only once by setting its flag. Example:
	/// stay 75 with Stay2 unset sets the flag, isStay true and step 2, and returns true. A second
	/// call with the same data finds Stay2 set and falls through to the promotion check. Percents
	/// below 50 or at 100 and above match no band.
	/// </summary>
	static public bool CanShow(UserVIPInfo userVIPInfo)
	{
		if (userVIPInfo.Grade != PlayerPrefs.GetInt(CommonTools.GetStringConcatUSN(prefKeyGrade)) ||
			!userVIPInfo.GradeStartDay.Equals(PlayerPrefs.GetString(CommonTools.GetStringConcatUSN(prefKeyGradeStartDay))) ||
			!userVIPInfo.GradeEndDay.Equals(PlayerPrefs.GetString(CommonTools.GetStringConcatUSN(prefKeyGradeEndDay))))
		{
			DeleteCache();
		}

		PlayerPrefs.SetInt(CommonTools.GetStringConcatUSN(prefKeyGrade), userVIPInfo.Grade);
		PlayerPrefs.SetString(CommonTools.GetStringConcatUSN(prefKeyGradeStartDay), userVIPInfo.GradeStartDay);
		PlayerPrefs.SetString(CommonTools.GetStringConcatUSN(prefKeyGradeEndDay), userVIPInfo.GradeEndDay);

		float vipGradeStayPercent = CommonDefine.GetVIPGradeStayPercent(userVIPInfo);

		if (vipGradeStayPercent >= 50f && vipGradeStayPercent < 70f)
		{
			if (0 == PlayerPrefs.GetInt(CommonTools.GetStringConcatUSN(prefKeyStay1), 0))
			{
				PlayerPrefs.SetInt(CommonTools.GetStringConcatUSN(prefKeyStay1), 1);
				isStay = true;
				step = 1;
				return true;
			}
		}
		else if (vipGradeStayPercent >= 70f && vipGradeStayPercent < 90f)
		{
			if (0 == PlayerPrefs.GetInt(CommonTools.GetStringConcatUSN(prefKeyStay2), 0))
			{
				PlayerPrefs.SetInt(CommonTools.GetStringConcatUSN(prefKeyStay2), 1);
				isStay = true;
				step = 2;
				return true;
			}
		}
		else if (vipGradeStayPercent >= 90f && vipGradeStayPercent < 100f)
		{
			if (0 == PlayerPrefs.GetInt(CommonTools.GetStringConcatUSN(prefKeyStay3), 0))
			{
				PlayerPrefs.SetInt(CommonTools.GetStringConcatUSN(prefKeyStay3), 1);
				isStay = true;
				step = 3;
				return true;
			}
		}

		float vipGradePromotionPercent = CommonDefine.GetVIPGradePromotionPercent(userVIPInfo);

		if (vipGradePromotionPercent >= 50f && vipGradePromotionPercent < 70f)
		{
			if (0 == PlayerPrefs.GetInt(CommonTools.GetStringConcatUSN(prefKeyPromotion1), 0))
			{
				PlayerPrefs.SetInt(CommonTools.GetStringConcatUSN(prefKeyPromotion1), 1);
				isStay = false;
				step = 1;
				return true;
			}
		}
		else if (vipGradePromotionPercent >= 70f && vipGradePromotionPercent < 90f)
		{
			if (0 == PlayerPrefs.GetInt(CommonTools.GetStringConcatUSN(prefKeyPromotion2), 0))
			{
				PlayerPrefs.SetInt(CommonTools.GetStringConcatUSN(prefKeyPromotion2), 1);
				isStay = false;
				step = 2;
				return true;
			}
		}
		else if (vipGradePromotionPercent >= 90f && vipGradePromotionPercent < 100f)
		{
			if (0 == PlayerPrefs.GetInt(CommonTools.GetStringConcatUSN(prefKeyPromotion3), 0))
			{
				PlayerPrefs.SetInt(CommonTools.GetStringConcatUSN(prefKeyPromotion3), 1);
				isStay = false;
				step = 3;
				return true;
			}
		}

		return false;
	}
}
