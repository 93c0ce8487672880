using System.Collections.Generic;
using UnityEngine;
using DrareVo.Common;
using Lordedor.Protocol;

/// <summary>
/// 사용자 행동 기록(분석용). 화면 진입, 그룹(팝업 등) 시작과 끝, 그룹 안의 행동, 결제를 메모리에만 남기고
/// 어디에도 보내지 않는다. 게임별 그룹은 SSNtoCategory 의 게임 이름을 앞에 붙인다.
/// </summary>
public class UserTracking : NmSingletonMono<UserTracking>
{
	/// <summary>
	/// 기록 하나. kind 는 "screen", "begin", "action", "end", "sale".
	/// </summary>
	public class TrackingEvent
	{
		public string kind;
		public string category;
		public string action;
		public float duration;
		public float time;

		public override string ToString()
		{
			return string.Format("[{0}] {1} / {2} ({3:0.##}s)", kind, category, action, duration);
		}
	}

	// 오래된 기록부터 버린다.
	const int maxEvents = 1000;
	const string closeAction = "닫기";
	const string gameGroup = "게임";

	private List<TrackingEvent> events = new List<TrackingEvent>();
	private Dictionary<string, float> groupStartTime = new Dictionary<string, float>();

	/// <summary>
	/// 게임 이름 + 공백. 예: 바카라 방이면 "바카라 ". 방 밖이면 "로비 ".
	/// </summary>
	public static string SSNtoCategory()
	{
		uint gssn = GameDataMan.IsActive ? GameDataMan.Instance.GetGSSN() : 0u;
		return SSNtoCategory((GALVELIOGameSSN)gssn);
	}

	static string SSNtoCategory(GALVELIOGameSSN ssn)
	{
		switch (ssn)
		{
			case GALVELIOGameSSN.NGSSN_BACCARAT: return "바카라 ";
			case GALVELIOGameSSN.NGSSN_BLACKJACK_MULTI: return "블랙잭 ";
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_A00:
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_B00:
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_C00:
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_D00: return "슬롯 ";
		}
		return "로비 ";
	}

	/// <summary>
	/// 화면(로비, 게임) 진입.
	/// </summary>
	public void LogEvent(GALVELIOGameSSN ssn)
	{
		Record("screen", SSNtoCategory(ssn).Trim(), string.Empty, 0f);
	}

	/// <summary>
	/// 결제 완료. 상품 ID, 가격, 통화, 영수증 등 추가 정보.
	/// </summary>
	public void LogSaleEvent(string productId, string price, string currency, string extra)
	{
		Record("sale", productId, string.Format("{0} {1} {2}", price, currency, extra).Trim(), 0f);
	}

	#region Group
	public void BeginGroupEvent(string category)
	{
		groupStartTime[category ?? string.Empty] = Time.realtimeSinceStartup;
		Record("begin", category, string.Empty, 0f);
	}

	public void OneGroupEvent(string category, string action)
	{
		Record("action", category, action, 0f);
	}

	/// <summary>
	/// 그룹을 끝내고 머문 시간을 남긴다. withCloseAction 이면 "닫기" 행동을 먼저 남긴다(다른 버튼 없이 닫힌
	/// 경우). 버튼 행동을 이미 남겼으면 false 로 부른다.
	/// </summary>
	public void EndGroupEvent(string category, bool withCloseAction = true)
	{
		string key = category ?? string.Empty;
		if (withCloseAction)
			Record("action", category, closeAction, 0f);

		float duration = 0f;
		float start;
		if (groupStartTime.TryGetValue(key, out start))
		{
			duration = Time.realtimeSinceStartup - start;
			groupStartTime.Remove(key);
		}
		Record("end", category, string.Empty, duration);
	}
	#endregion

	#region Group by game
	/// <summary>
	/// 지금 들어와 있는 게임의 그룹("바카라 게임")을 시작한다.
	/// </summary>
	public void BeginGroupEventSSN()
	{
		BeginGroupEvent(SSNtoCategory() + gameGroup);
	}

	public void BeginGroupEventSSN(GALVELIOGameSSN ssn, string category)
	{
		BeginGroupEvent(SSNtoCategory(ssn) + category);
	}

	/// <summary>
	/// 지금 게임의 그룹 안에서의 행동.
	/// </summary>
	public void OneGroupEventSSN(string action)
	{
		OneGroupEvent(SSNtoCategory() + gameGroup, action);
	}

	public void OneGroupEventSSN(GALVELIOGameSSN ssn, string category, string action)
	{
		OneGroupEvent(SSNtoCategory(ssn) + category, action);
	}

	public void EndGroupEventSSN(bool withCloseAction = true)
	{
		EndGroupEvent(SSNtoCategory() + gameGroup, withCloseAction);
	}

	public void EndGroupEventSSN(GALVELIOGameSSN ssn, string category, bool withCloseAction = true)
	{
		EndGroupEvent(SSNtoCategory(ssn) + category, withCloseAction);
	}
	#endregion

	private void Record(string kind, string category, string action, float duration)
	{
		TrackingEvent e = new TrackingEvent();
		e.kind = kind;
		e.category = category ?? string.Empty;
		e.action = action ?? string.Empty;
		e.duration = duration;
		e.time = Time.realtimeSinceStartup;

		if (events.Count >= maxEvents)
			events.RemoveAt(0);
		events.Add(e);
	}
}
