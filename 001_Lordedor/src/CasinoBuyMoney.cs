using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using KLP;
using DataPool;


/// <summary>
/// 플레이어의 돈이 0원일때 리필, 혹은 잭팟칩 구매, 리필 할 수 있게 하는 스크립트
/// </summary>

public class CasinoBuyMoney : MonoBehaviour
{
	//--------------------------------------------------------------------------------
	#region Inspector
	//--------------------------------------------------------------------------------
	[SerializeField] private GameObject refillObject = null;			// 돈이 없을때 리필할수 있는 버튼
	[SerializeField] private GameObject refillParticle = null;			// 리필시에 나오는 파티클
	[SerializeField] private GameObject buyChipsObject = null;			// 돈이 없을때 칩을 구매할수 있는 버튼
	[SerializeField] private CasinoMyInfo myInfo = null;				// 내정보에 리필금액을 보여준다.
	[SerializeField] private bool doRefillByGRC = false;				// GRC 에서 리필을 할 것인가
	[SerializeField] private float refillAniPlaytime = 2.0f;			// 리필 에니메이션 플레이
	[SerializeField] private float refillMoneyTick = 0.2f;				// 리필 증가 수치
	[SerializeField] private AudioClip refillSound = null;				// 리필시 발생하는 사운드
	private AudioSource refillSoundPlayer = null;						// 리필사운드를 관리하는 AudioSource
	#endregion
	
	//--------------------------------------------------------------------------------
	#region Member Variables
	//--------------------------------------------------------------------------------
	long moneyBeforeRefill;					// 리필전 머니. 리필과정 계산용
	bool refillVisible = false;				// 리필버튼 나옴 여부
	bool buyChipsVisible = false;			// 구입버튼 나옴 여부
	long refillMoney;						// 리필 할 돈
	// 돈보여 이벤트. 호출하는 곳에서 리필이 끝나는 시점을 파악할 수 있도록 한다.
	public Action<long> onMoneyRefill;		// 리필시 돈보여 끝났을때 
	bool refillButtonCanClick = false;		// 리필버튼 클릭 가능 여부
	bool buyButtonCanClick = false;			// 구입버튼 클릭 가능 여부
	#endregion
	
	//--------------------------------------------------------------------------------
	#region Init
	//--------------------------------------------------------------------------------
	void Awake()
	{
		// Callbacks are added in Awake and removed in OnDestroy, so each instance registers once
		// for its lifetime.
		InitCallback();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnDestroy()
	{
		RemoveCallback();
	}
	
	private void InitCallback()
	{
		SequenceContents.Instance.Callback.AddCallback("OnDoRefill", OnDoRefill);
		InAppBuy.Instance.Callback.AddCallback("OnPurchaseCancel", OnPurchaseCancel);
		InAppBuy.Instance.Callback.AddCallback("OnPurchaseFail", OnPurchaseFail);
		InAppBuy.Instance.Callback.AddCallback("OnPurchaseVerify", OnPurchaseVerify);
	}
	
	private void RemoveCallback()
	{
		// Each singleton is checked with IsActive first, so teardown does not go through Instance
		// when that check is false.
		if (SequenceContents.IsActive)							SequenceContents.Instance.Callback.RemoveCallback("OnDoRefill", OnDoRefill);
		if (InAppBuy.IsActive)
		{
			InAppBuy.Instance.Callback.RemoveCallback("OnPurchaseCancel", OnPurchaseCancel);
			InAppBuy.Instance.Callback.RemoveCallback("OnPurchaseFail", OnPurchaseFail);
			InAppBuy.Instance.Callback.RemoveCallback("OnPurchaseVerify", OnPurchaseVerify);
		}
	}
	
	public void Reset()
	{
		if (refillParticle != null)								CommonTools.SetActive(refillParticle, false);
		if (refillObject != null)								CommonTools.SetActive(refillObject, false);
		if (buyChipsObject != null)								CommonTools.SetActive(buyChipsObject, false);
	}
	#endregion
	
	//--------------------------------------------------------------------------------
	#region Public Methods
	//--------------------------------------------------------------------------------
	/// <summary>
	/// 리필이나 칩 구매버튼을 보여준다. true : 리필, false : 구매
	/// </summary>
	public bool ShowRefillOrBuyChips()
	{
		// Exactly one of the two buttons is shown: refill when it is allowed, purchase otherwise.
		bool refill = this.CanRefill();
		this.SetVisibleRefill(refill);
		this.SetVisibleBuyChips(!refill);
		return refill;
	}
	
	/// <summary>
	/// 특정 금액에 대한 리필이나 칩 구매 버튼 보여주기
	/// </summary>
	public bool ShowRefillOrBuyChips(long money)
	{
		// Refill is offered only if the balance plus one fixed refill reaches the amount. A
		// balance of 3000 with money 12000 gives 13000, so refill shows; with 15000 the buy button
		// shows instead.
		bool refill = this.CanRefill() && (CasinoTools.GameMoney + this.MONEY_REFILL) >= money;
		this.SetVisibleRefill(refill);
		this.SetVisibleBuyChips(!refill);
		return refill;
	}
	
	/// <summary>
	/// 리필 버튼, 칩구매 버튼을 숨긴다.
	/// </summary>
	public void HideRefillAndBuyChips()
	{
		this.SetVisibleRefill(false);
		this.SetVisibleBuyChips(false);
	}
	#endregion
	
	//--------------------------------------------------------------------------------
	#region Logic
	//--------------------------------------------------------------------------------
	/// <summary>
	/// 리필 기능이 가능 하지 상태인지 체크한다.
	/// </summary>
	private bool CanRefill()
	{
		// Refill needs room category 1. In GRC mode the local player, found by USN, must have a
		// positive RefillCnt, and a missing player gives false. Otherwise the ContentsInfo flag
		// decides.
		if (this.IsRefillCategory() == true)
		{
			if (doRefillByGRC == true)
			{
				var gp = GameModule.GameMain.FindPlayer(MyInfo.Instance.USN);
				if (gp != null)
				{
					if (gp.PI.GameUserInfo.RefillCnt > 0)									return true;
				}
			}
			else
			{
				return ContentsInfo.Instance.CanRefill;
			}		
		}
		return false;
	}
		
	/// <summary>
	/// 리필 기능이 되는 룸인지 체크한다
	/// </summary>
	private bool IsRefillCategory()
	{
		return GameDataMan.Instance.GetRoomCategory() == 1u;
	}
	
	// 한번에 리필 가능한 숫자 우선 10000으로 고정
	private long MONEY_REFILL { get { return 10000L; } }
	
	// 리필버튼을 보여줄 것인지
	private void SetVisibleRefill(bool show)
	{
		// The click flag follows the requested state at once, so a button that is still playing
		// its close animation cannot be clicked.
		refillButtonCanClick = show;			// 보여줄때만 클릭활성화. 내부에서 처리하면 비지비 처리가 어렵다.
		// Only the show path activates the object here. Hiding is left to the coroutine so the
		// close animation plays first.
		if ( show )			{
			CommonTools.SetActive(refillObject, show);
			this.SetRefillCount();
		}
		
		if (this.refillObject != null)
		{
			// Hiding a button that is already inactive starts no animation and no delay.
			if (this.refillObject.activeSelf == true)
			{
				// The pending coroutine is stopped first, so an earlier close cannot deactivate
				// the button after a newer show.
				this.StopCoroutine("_SetVisibleRefill");
				this.StartCoroutine("_SetVisibleRefill", show);
			}
		}		
		this.TrackRefill(show);
	}
	
	
	/// <summary>
	/// on / off 에니메이션. 끌때는 에니메이션 종료까지 대기한다
	/// </summary>
	IEnumerator _SetVisibleRefill(bool show)
	{
		// on / off 에니 플레이
		if (this.refillObject != null)
		{
			// The animation plays only when the state changes, so repeated calls with the same
			// value do not replay it.
			if (this.refillVisible != show)
			{
				Animation[] animation = this.refillObject.GetComponentsInChildren<Animation>(true);
				if (animation.Length > 0)
				{
					// Only the first Animation among the children is played, inactive ones
					// included.
					CommonTools.PlayAnimation(animation[0], show == true ? "RefillBtn_Open" : "RefillBtn_Close");
				}
			}
			// The state is recorded before the one second close wait, so a show that interrupts
			// the wait counts as a change and plays the open animation.
			this.refillVisible = show;
		}
		
		// 닫힐때 딜레이
		if (show == false)			yield return new WaitForSeconds(1.0f);
			
		// on / off
		CommonTools.SetActive(this.refillObject, show);
	}
	
	private void TrackRefill(bool show)
	{
	}
	
	// 칩 구매버튼을 보여줄 것인지
	private void SetVisibleBuyChips(bool show)
	{
		buyButtonCanClick = show;				// 보여줄때만 클릭활성화. 내부에서 처리하면 시간차 처리가 어렵다.
		// This works like the refill button: it is shown at once and hidden by the coroutine after
		// its close animation.
		if ( show )			CommonTools.SetActive(buyChipsObject, show);
		this.TrackBuyChips(show);
		
		if (this.buyChipsObject != null)
		{
			if (this.buyChipsObject.activeSelf == true)
			{
				this.StopCoroutine("_SetVisibleBuyChips");
				this.StartCoroutine("_SetVisibleBuyChips", show);
			}
		}
	}
	
	// on / off 에니메이션. 끌때는 에니메이션 종료까지 대기한다
	IEnumerator _SetVisibleBuyChips(bool show)
	{
		// on / off 에니 플레이
		if (this.buyChipsObject != null)
		{
			if (this.buyChipsVisible != show)
			{
				Animation[] animation = this.buyChipsObject.GetComponentsInChildren<Animation>(true);
				if (animation.Length > 0)
				{
					CommonTools.PlayAnimation(animation[0], show == true ? "UI.BuyChips.Open" : "UI.BuyChips.Close");
				}
			}
			this.buyChipsVisible = show;
		}
		
		// 닫힐때 딜레이
		if (show == false)			yield return new WaitForSeconds(1.0f);
		
		// on / off
		CommonTools.SetActive(this.buyChipsObject, show);
	}
	
	private void TrackBuyChips(bool show)
	{
	}

	/// <summary>
	/// 칩구매 버튼 클릭서 항상 호출되는 기능
	/// </summary>
	private void OnClickBuyChips()
	{
		if (buyButtonCanClick == false)			return;
		// 로비로 나가서 구매 확인 팝업을 연다 (LobbyMain.CheckPlayerAlarm).
		ClientInfo.Instance.exitToLobbyForBuyItem = true;
		GameModule.GameMain.OnClickExitGame(Lordedor.Protocol.Room.EXIT_TYPE.RESERVE_EXIT);
	}	
	#endregion

	//--------------------------------------------------------------------------------
	#region Refill
	//--------------------------------------------------------------------------------
	/// <summary>
	/// 리필 갯수 갱신	
	/// </summary>
	void SetRefillCount()
	{
		int count = 0;
		if (doRefillByGRC == true)
		{
			var gp = GameModule.GameMain.FindPlayer(MyInfo.Instance.USN);
			if (gp != null)
			{
				// A negative RefillCnt falls back to the ContentsInfo count, as do a missing
				// player and non-GRC mode.
				count = (gp.PI.GameUserInfo.RefillCnt < 0) ? ContentsInfo.Instance.RefillCount : gp.PI.GameUserInfo.RefillCnt;
			}
			else
			{
				count = ContentsInfo.Instance.RefillCount;
			}
		}
		else
		{
			count = ContentsInfo.Instance.RefillCount;
		}
		
		if (this.refillObject != null)
		{
			var labels = this.refillObject.GetComponentsInChildren<UILabel>(true);
			if (labels.Length > 0)
			{
				// Format argument 0 is the current refill count and argument 1 is MaxRefillCount.
				labels[0].text = string.Format(SettingSystem.Instance.Localize("GameCommon.FreeChips.Refill"), count, ContentsInfo.Instance.MaxRefillCount);
			}
		}
	}

	/// <summary>
	/// 리필버튼 클릭. 기존에 금고에서 처리해 둔것을 분리
	/// </summary>
	void OnClickRefill()
	{
		if (refillButtonCanClick == false)			return;			// 한빈 클릭 활성화 되면 여러번 클릭되는 것을 처리
		// Clearing the flag before the request blocks further clicks until SetVisibleRefill(true)
		// sets it again.
		refillButtonCanClick = false;
		
		// The balance is saved here so OnDoRefill can derive the added amount when the answer does
		// not carry it.
		this.moneyBeforeRefill = MyInfo.Instance.PokerMoney;		// 리필 전 잔액
		if (doRefillByGRC == true)
		{
			// In GRC mode the request is sent only when GameMain exists and the player is found.
			// Otherwise nothing is sent and the button stays unclickable.
			if (GameModule.GameMain != null)
			{
				var gp = GameModule.GameMain.FindPlayer(MyInfo.Instance.USN);
				if (gp != null)
				{
					GameModule.GameMain.OnClickRefill(MyInfo.Instance.USN);
				}
			}
		}
		else
		{
			SequenceContents.Instance.DoRefill((int)GameDataMan.Instance.GetGSSN());
		}
	}

	/// <summary>
	/// 리필완료
	/// </summary>
	private void OnDoRefill(object ans)
	{
		// A null answer is ignored, so no amount is added and no animation runs.
		if(ans == null)				return;
		
		// 리필 횟수 갱신
		if (doRefillByGRC == true)
		{
			var gp = GameModule.GameMain.FindPlayer(MyInfo.Instance.USN);
			if (gp != null)
			{
				// In GRC mode the player's count is overwritten with the ContentsInfo count after
				// a refill.
				gp.PI.GameUserInfo.RefillCnt = ContentsInfo.Instance.RefillCount;
			}
		}
		
		// 리필 금액
		Dictionary<string, object> param = ans as Dictionary<string, object>;
		// Only a positive amount starts the refill animation. Zero or a negative result ends the
		// handler here.
		long refillMoney = 0L;
		// The amount comes from the "refill_money" key, and a FormatException gives the fixed
		// 10000. Without the key it is the balance change since the click: 2500 before and 12500
		// now gives 10000.
		if ( param != null && param.ContainsKey("refill_money") )
		{
			try
			{
				refillMoney = System.Convert.ToInt64(param["refill_money"]);
			}
			catch (FormatException)
			{
				refillMoney = this.MONEY_REFILL;
			}
		}
		else
		{
			refillMoney = MyInfo.Instance.PokerMoney - this.moneyBeforeRefill;
		}
		
		// 리필 금액 증가 처리
		if (refillMoney > 0)			this.OnRefillMoney(refillMoney);
	}
	
	// 리필 1단계. 에니메이션 플레이하고 파티클 플레이한다.
	public void OnRefillMoney(long addedMoney)
	{
		// The amount is kept until EndOfChanging passes it to onMoneyRefill and resets it to 0.
		this.refillMoney = addedMoney;
		this.SetRefillCount();				// 리필카운트 변경
		
		// Without a refill object, the particles, the sound and the OnRefillingDone timer never
		// start.
		if (this.refillObject == null)	return;
		
		CommonTools.SetActive(refillParticle, true);
		// A new sound starts only when no player is held. EndOfChanging stops it and clears the
		// reference.
		if (refillSoundPlayer == null)			this.refillSoundPlayer = SoundSystem.Instance.PlaySound(this.refillSound, 0f, true, false, 1f);
		myInfo.OnRefillStart(addedMoney);		// 내정보로 데이터 보내기
		
		var effectTime = refillAniPlaytime;		// 2.0f;
		// After refillAniPlaytime seconds (2 by default), OnRefillingDone ends the effect and
		// restores the normal info window.
		Invoke("OnRefillingDone", effectTime);
	}
	
	// 리필 2단계. 리필 종료 딜래이 후 마무리 단계. 여기서 잔액 갱신 처리
	void OnRefillingDone()
	{
		// EndOfChanging runs before OnRefillEnd, so onMoneyRefill listeners fire while the
		// refilling window is still shown.
		this.EndOfChanging();
		myInfo.OnRefillEnd();			// 잔액 갱신 끝
	}

	private void StartRefillEffect(long addedMoney)
	{
		var effectTime = refillAniPlaytime;		// 2.0f;
		if (refillParticle != null)
		{
			refillParticle.SetActive(true);
		}

		var eachTick = refillMoneyTick;		// 0.2f;
		// The balance is taken as already including the refill. With 12000 now and 10000 added,
		// the count runs from 2000 to 12000.
		var original = MyInfo.Instance.PokerMoney - addedMoney;
		var goal = MyInfo.Instance.PokerMoney;
		var routine = this.StartCoroutine(this.ShowRefillingMoney(effectTime, eachTick, original, goal, this.ShowAddingMoney, this.EndOfChanging));
	}

	private void ShowAddingMoney(long money, bool effect)
	{
		if (myInfo != null)
		{
			myInfo.ShowChangingMoney(money, effect);
		}
	}

	private void EndOfChanging()
	{
		if (refillParticle != null)
		{
			var particles = refillParticle.GetComponentsInChildren<ParticleSystem>(true);
			foreach (var particle in particles)
			{
				if (particle != null)			particle.Stop();
			}
			refillParticle.SetActive(false);
		}
		
		if (this.refillSoundPlayer != null)			SoundSystem.Instance.StopSound(this.refillSoundPlayer, false);
		this.refillSoundPlayer = null;
		
		// A finished refill always closes the refill button.
		this.SetVisibleRefill(false);		// 리필버튼
		
		// 내정보에 돈 반영 끝남
		if (onMoneyRefill != null)			onMoneyRefill(this.refillMoney);
		this.refillMoney = 0;				// 리필완료. 변수 제거
	}
	
	/// <summary>
	/// 돈 보여주는 에니메이션
	/// </summary>
	/// <param name="duration">총재상 시간</param>
	/// <param name="showtick">한번 업데이트 후 다시 부르는데 지연 시간</param>
	/// <param name="startMoney">시작 금액</param>
	/// <param name="endMoney">목표 금액</param>
	/// <param name="ShowMoney">돈 보여주는 행동.	두번째 파라매터 : 에니메이션 여부</param> 
	/// <param name="callAfterDone">종료 후 콜백</param>
	IEnumerator ShowRefillingMoney(float duration, float showtick, long startMoney, long endMoney, Action<long, bool> ShowMoney, Action callAfterDone)
	{
		if (ShowMoney != null)		ShowMoney(startMoney, true);
		// A tick of zero or less is replaced by 0.2 seconds, which keeps leftTime / showtick
		// finite.
		if ( showtick <= 0.0f )		showtick = 0.2f;
		
		float leftTime = duration;
		// The display updates only when the whole number of ticks left changes. With duration 2
		// and tick 0.2 there are about 10 steps, so 2000 to 12000 shows roughly 3000, 4000 and so
		// on.
		int totalTick = (int)(leftTime / showtick);
		long money = 0;
		// With a duration of zero or less the loop is skipped and only the final value is shown.
		while(leftTime > 0.0f)
		{
			if ( totalTick != (int)(leftTime / showtick) )
			{
				totalTick = (int)(leftTime / showtick);
				money = 0;
				if (leftTime < 0.0f)
				{
					leftTime = 0.0f;
					money = endMoney - startMoney;
				}
				else
				{
					// Progress is linear in elapsed time: the difference times (duration -
					// leftTime) / duration.
					money = System.Convert.ToInt64((endMoney - startMoney) * (duration - leftTime) / duration);
				}
				
				if (ShowMoney != null)			ShowMoney(startMoney + money, true);
			}
			
			// The coroutine yields before subtracting deltaTime, so each check sees the time left
			// after the previous frame.
			yield return null;
			leftTime = leftTime - Time.deltaTime;
		}
		
		// endMoney is always shown last, even when frames skip ticks. Passing false turns the info
		// window animation off.
		if (ShowMoney != null)					ShowMoney (endMoney, false);
		if (callAfterDone != null)				callAfterDone();
	}
	#endregion

	//--------------------------------------------------------------------------------
	#region Buy
	//--------------------------------------------------------------------------------
	/// <summary>
	/// 구매 취소
	/// </summary>
	void OnPurchaseCancel(object message)
	{
		// do nothing
	}
	
	void OnPurchaseFail(object message)
	{
		// do nothing
	}
	
	void OnPurchaseVerify(object message)
	{
		// A verified purchase hides both buttons. Cancel and fail leave them as they are.
		this.HideRefillAndBuyChips();
	}
	#endregion
}
