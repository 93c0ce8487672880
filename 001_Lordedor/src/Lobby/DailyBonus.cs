using System;
using System.Collections.Generic;
using UnityEngine;
using DataPool;

/// <summary>
/// The daily reward panel, shown instead of the lobby after /bonus_daily_report paid the day's
/// bonus (SequenceContents.OnGetBonusInfoPMCR keeps the answer in ContentsInfo.BonusInfo). It
/// shows the week's attendance cards with the VIP day rewards, the day's bonus and the chips after
/// it. Claiming (its button, or the back button) returns to the lobby through LobbyMain.
/// </summary>
public class DailyBonus : MonoBehaviour
{
	#region SerializeField
	[SerializeField] private UILabel bonusMoneyLabel;
	[SerializeField] private UILabel pokerMoneyLabel;
	/// <summary>
	/// One card per attendance day, 1 to 7: a card is shown for each day attended this week.
	/// </summary>
	[SerializeField] private GameObject[] dayCards;
	/// <summary>
	/// The reward of each attendance day at the player's VIP grade.
	/// </summary>
	[SerializeField] private UILabel[] dayRewardLabels;
	#endregion

	private static DailyBonus instance = null;

	/// <summary>
	/// The panel of the loaded lobby scene, known from its first SetActive or Awake.
	/// </summary>
	public static DailyBonus Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType(typeof(DailyBonus)) as DailyBonus;

			return instance;
		}
	}

	public static bool IsActive
	{
		get { return instance != null; }
	}

	#region Unity
	private void Awake()
	{
		instance = this;
	}

	private void OnEnable()
	{
		ContentsInfo.Instance.OnAssignBonusInfo += OnDailyBonus;
	}

	private void OnDisable()
	{
		if (ContentsInfo.IsActive)
			ContentsInfo.Instance.OnAssignBonusInfo -= OnDailyBonus;
	}

	private void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
	#endregion

	public void SetActive(bool active)
	{
		instance = this;
		gameObject.SetActive(active);

		if (active)
			OnDailyBonus(ContentsInfo.Instance.BonusInfo);
	}

	/// <summary>
	/// The back button claims while the panel is shown. False while it is hidden, so the back
	/// button goes on to the lobby's own handling.
	/// </summary>
	public bool OnKeyUpEscape()
	{
		if (!gameObject.activeInHierarchy)
			return false;

		OnClickClaim();
		return true;
	}

	/// <summary>
	/// Fills the panel from the /bonus_daily_report answer: cmoney (chips after the bonus),
	/// bonus_money (the day's bonus) and attend_day (attendance day of the week, 1 to 7) which
	/// sets the cards shown.
	/// </summary>
	private void OnDailyBonus(Dictionary<string, object> bonusInfo)
	{
		if (bonusInfo == null)
			return;

		if (bonusInfo.ContainsKey("cmoney"))
			pokerMoneyLabel.text = CommonTools.MoneyFormatPMCR(Convert.ToInt64(bonusInfo["cmoney"])) + " 칩";

		if (bonusInfo.ContainsKey("bonus_money"))
			bonusMoneyLabel.text = CommonTools.MoneyFormatPMCR(Convert.ToInt64(bonusInfo["bonus_money"])) + " 칩";

		long attendDay = 0;
		if (bonusInfo.ContainsKey("attend_day"))
			attendDay = Convert.ToInt64(bonusInfo["attend_day"]);

		for (int i = 0; i < dayCards.Length; i++)
		{
			dayCards[i].SetActive(i < attendDay);
		}

		// ContentsInfo turns the answer's user_vip_info and vip_info into the day rewards.
		List<long> dayRewards = MyInfo.Instance.UserVIPInfo.DayRewards;
		for (int i = 0; dayRewards != null && i < dayRewards.Count && i < dayRewardLabels.Length; i++)
		{
			dayRewardLabels[i].text = CommonTools.MoneyFormatKorean(dayRewards[i], 2, true) + "칩";
		}
	}

	/// <summary>
	/// The claim: LobbyMain swaps the panel for the lobby and runs the lobby's alarms. A VIP grade
	/// change held back while the panel covered the lobby is shown then.
	/// </summary>
	private void OnClickClaim()
	{
		LobbyMain lobbyMain = FindObjectOfType(typeof(LobbyMain)) as LobbyMain;
		if (lobbyMain != null)
			lobbyMain.SendMessage("OnClickClaim");
		else
			SetActive(false);

		Lordedor.Protocol.UserVIPInfo userVIPInfo = MyInfo.Instance.UserVIPInfo;
		if (userVIPInfo != null && userVIPInfo.AdjustYN)
			PopupTools.CreateVIPPopup(userVIPInfo, true);
	}
}
