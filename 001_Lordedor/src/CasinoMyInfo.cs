/*
 * Shows the player's balance and a signed betting result on NGUI labels, and keeps one background
 * sprite wide enough for the wider of the two. The balance text follows MyInfo's onPokerMoney
 * event, which is subscribed in Awake, filled once in Start and dropped in OnDestroy.
 * ShowChangingMoney lets an outside counter push intermediate values. During a refill,
 * OnRefillStart shows the added amount and swaps the normal window for the refilling one until
 * OnRefillEnd swaps them back.
 */
using UnityEngine;
using DataPool;

public class CasinoMyInfo : MonoBehaviour {
	//--------------------------------------------------------------------------------
	#region Inspector
	//--------------------------------------------------------------------------------
	public UILabel gameMoney = null;				// 플레이어의 돈
	public UISprite moneyBackground;				// 플레이어 돈에 관련해 자동으로 크기가 조절되는 - 칸수로 결정한다.
	/// <summary>
	/// x pads the balance label's width and y pads the result label's width before the background
	/// is scaled.
	/// </summary>
	public Vector2 backgroundSize;					// moneyBackground의 초기 값
	public UILabel resultMoney = null;				// 결과 머니
	public GameObject windowNormal = null;			// 평상시 창. 에니메이션 처리 끌때 에니메이션 on / off
	public GameObject windowRefilling = null;		// refill 보여줄때의 창 default 값으로 비활성화하고 리필버튼을 눌럿을때URL 다운로드 완료후 활성화한다.

	// refill관련 표시들
	public UISprite refillMoneyBackground;			// 리필금액 표시의 배경. refill 보여줄때만 정상 표시
	public UILabel refillMoneyLabel;				// 리필금액 라벨. 애니 넘버 처리로 금액을 변경한다.
	#endregion
	
	//--------------------------------------------------------------------------------
	#region Member Variables
	//--------------------------------------------------------------------------------
	long bettingResultMoney;						// 갯임조로 계산된 결과 값
	#endregion

	//--------------------------------------------------------------------------------
	#region Init
	//--------------------------------------------------------------------------------
	/// <summary>
	/// 초기화
	/// </summary>
	void Awake()
	{
		// 닉네임, 잔액 읽어서 입력.	
		MyInfo.Instance.onPokerMoney += OnChangeMoney;
	}

	/// <summary>
	/// 초기 데이터 입력
	/// </summary>
	void Start()
	{
		this.OnChangeMoney(MyInfo.Instance.PokerMoney);
	}

	void OnDestroy()
	{
		// Unsubscribes only while MyInfo.IsActive is true, so teardown never reaches for an
		// inactive instance.
		if ( MyInfo.IsActive )	MyInfo.Instance.onPokerMoney -= OnChangeMoney;
	}

	#endregion

	//--------------------------------------------------------------------------------
	#region Money
	//--------------------------------------------------------------------------------
	/// <summary>
	/// 잔액 갱신. 색변경 기능 있슴
	/// </summary>
	/// <param name="money"></param>
	private void OnChangeMoney(long money)
	{
		if (this.gameMoney != null)
		{
			gameMoney.text = CommonTools.MoneyFormat(money, CasinoDefine.MONEY_CURRENCY, MoneyType.FullMoney, true, false, true, true);
			this.ResizeBackground();
		}
	}
	
	// 잔액에 따른 배경 크기 조절
	private void ResizeBackground()
	{
		if (this.moneyBackground == null || this.gameMoney == null)			return;
		
		// Width is the scaled label width plus padding, and the wider of balance and result wins:
		// balance 5 x 20 + 40 = 140 and result 6 x 20 + 30 = 150 give a background x scale of 150.
		Vector3 moneyBgSize = (Vector3)this.gameMoney.relativeSize;
		moneyBgSize.x *= this.gameMoney.cachedTransform.localScale.x;
		moneyBgSize.x += this.backgroundSize.x;

		Vector3 resultMoneyBgSize = new Vector3(0.0f, 0.0f, 0.0f);
		if (this.resultMoney != null)
		{
			resultMoneyBgSize = (Vector3)this.resultMoney.relativeSize;
			resultMoneyBgSize.x *= this.resultMoney.cachedTransform.localScale.x;
			resultMoneyBgSize.x += this.backgroundSize.y;
		}

		Transform backTransform = this.moneyBackground.cachedTransform;
		backTransform.localScale = new Vector3(
			(this.resultMoney == null) ? moneyBgSize.x :
				(moneyBgSize.x > resultMoneyBgSize.x) ? moneyBgSize.x : resultMoneyBgSize.x,
			this.moneyBackground.cachedTransform.localScale.y,
			this.moneyBackground.cachedTransform.localScale.z
			);

		if (this.refillMoneyBackground != null)
		{
			// The refill background copies the balance background's scale so both windows match.
			this.refillMoneyBackground.cachedTransform.localScale = this.moneyBackground.cachedTransform.localScale;
		}
	}
	
	public void ResultBettingMoney(long money)
	{
		// Adds to the running total, while SetResultBettingMoneyTo replaces it.
		this.bettingResultMoney += money;
		this.UpdateResultMoney();
	}
	
	public void SetResultBettingMoneyTo(long money)
	{
		this.bettingResultMoney = money;
		this.UpdateResultMoney();
	}
	
	private void UpdateResultMoney()
	{
		if (this.resultMoney != null)
		{
			// Sign and magnitude are written separately: -3000 shows as "-" plus the formatted
			// 3000, and zero shows with "+".
			string ch = this.bettingResultMoney < 0L ? "-" : "+";
			this.resultMoney.text = ch + CommonTools.MoneyFormat(System.Math.Abs(this.bettingResultMoney), CasinoDefine.MONEY_CURRENCY, MoneyType.FullMoney, true, false, true, true);
			this.ResizeBackground();
		}
	}

	public void ShowChangingMoney(long money, bool effect)
	{
		OnChangeMoney(money);

		if (windowNormal != null)
		{
			Animation animation = this.windowNormal.GetComponentInChildren<Animation>();
			if (animation != null)
			{
				// The first animation under the normal window runs only while effect is true, so a
				// final call with false stops it.
				if (animation.enabled != effect)			animation.enabled = effect;
			}
		}
	}	
	#endregion
	
	//--------------------------------------------------------------------------------
	#region Refill
	//--------------------------------------------------------------------------------
	public void OnRefillStart(long refillmoney)
	{
		// 리필히시는 금액이 전달되므로 오른쪽 정렬 현재 금액 표시와 이격을 둔다.
		if (refillMoneyLabel != null)
		{
			this.refillMoneyLabel.text = "+" + CommonTools.MoneyFormat(refillmoney, CasinoDefine.MONEY_CURRENCY, MoneyType.OneUnit, true, false, true, true);
			Vector3 refillMoneyBgSize = (Vector3)this.refillMoneyLabel.relativeSize;
			refillMoneyBgSize.x *= this.refillMoneyLabel.cachedTransform.localScale.x;
			Vector3 moneyBgSize = (Vector3)this.gameMoney.relativeSize;
			moneyBgSize.x *= this.gameMoney.cachedTransform.localScale.x;
			// The label's own width is overwritten: x starts at backgroundSize.x and, if the
			// scaled balance width is larger, moves right by half the difference, then 15 more, so
			// 40 and 100 give 70 + 15 = 85.
			refillMoneyBgSize.x = this.backgroundSize.x;
			if (moneyBgSize.x > refillMoneyBgSize.x)			refillMoneyBgSize.x += (moneyBgSize.x - refillMoneyBgSize.x) / 2;
			this.refillMoneyLabel.transform.localPosition = new Vector3(refillMoneyBgSize.x + 15.0f, this.refillMoneyLabel.transform.localPosition.y, this.refillMoneyLabel.transform.localPosition.z);
		}

		// The normal window stays hidden until OnRefillEnd reverses this swap.
		CommonTools.SetActive(windowNormal, false);
		CommonTools.SetActive(windowRefilling, true);
	}
	
	public void OnRefillEnd()
	{
		CommonTools.SetActive(windowNormal, true);
		CommonTools.SetActive(windowRefilling, false);
	}
	#endregion
}
