/*
 * Drives the card display of one baccarat hand, chosen by the serialized hand field, from named
 * game callbacks: snapshot restore, hidden-card deal animations, single card reveals, the win/lose
 * result and round resets. Start registers the handlers. Each handler ignores data for the other
 * hand and passes card data to UpdateDealCardUI, which fills a slot either with a flip animation
 * or instantly. The fields score, isPair and isNatural are written from deal messages and read by
 * UpdateNumber and OnShowUpNumber when a slot raises onShowUpNumber. ResetDealCard hides
 * everything at start, on each snapshot, on entering start and on entering wait-clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Lordedor.Protocol.Baccarat;
using DrareVo.Audio;
using DrareVo.Common;

public class BaccaratHand : MonoBehaviour 
{
	/// <summary>
	/// Action for one slot in the cut-card table of OnRcvDealHiddens. Play runs the cut-card
	/// animation on that slot, Delay only adds its duration to the timeline, and None does neither.
	/// </summary>
	enum CutCardPlay
	{
		None			= 0	,
		Play			= 1	,
		Delay			= 2	,
	}

	const int maxCount = 2;

	/// <summary>
	/// 핸드의 종류
	/// </summary>
	[SerializeField]
	BCR_HAND hand;

	/// <summary>
	/// 핸드의 점수 표시용 라벨
	/// </summary>
	[SerializeField]
	UILabel label;

	/// <summary>
	/// 인연을 벌일 때 나타나는 이펙트 애니메이션.
	/// </summary>
	[SerializeField]
	Animation						nineEffect;

	/// <summary>
	/// 인연이거나 짝패를 이뤘을 때 보여지는 이펙트 애니메이션.
	/// </summary>
	[SerializeField]
	Animator						natualEffect;

	/// <summary>
	/// 짝패를 이뤘을 때 보여지는 이펙트 애니메이션.
	/// </summary>
	[SerializeField]
	Animation						pairEffect;

	/// <summary>
	/// 카드 배분 애니메이션 사이에 들어가는 딜레이
	/// </summary>
	[SerializeField]
	float[] delay;

	/// <summary>
	/// 핸드의 카운터 배경
	/// </summary>
	[SerializeField]
	GameObject				handNumber;

	/// <summary>
	/// 승리/패배 유니티 애니메이션.
	/// </summary>
	[SerializeField]
	Animation				ani;

	/// <summary>
	/// 승리시 재생되는 애니메이션 클립.
	/// </summary>
	[SerializeField]
	AnimationClip			handWin;

	/// <summary>
	/// 패배시 재생되는 애니메이션 클립.
	/// </summary>
	[SerializeField]
	AnimationClip			handLose;

	/// <summary>
	/// 짝패 여부
	/// </summary>
	bool isPair;

	/// <summary>
	/// 인연 여부
	/// </summary>
	bool isNatural;

	/// <summary>
	/// 핸드의 점수
	/// </summary>
	int score;

	/// <summary>
	/// 카드 핸드 UI
	/// </summary>
	[SerializeField]
	BaccaratPlayerHandUI[] handUI = new BaccaratPlayerHandUI[3];

	/// <summary>
	///  카드를 배분하기 준비
	/// </summary>
	[SerializeField]
	float dealCardPrepDelay = 0.3f;

	/// <summary>
	///  카드를 배분하기 시작할 때
	/// </summary>
	[SerializeField]
	float dealCardEntryDelay = 0.3f;

	/// <summary>
	/// Captured in Awake so that OnLeaveResult and OnEnterStart can put the label back to its scene
	/// color.
	/// </summary>
	Color labelColor = Color.white;

	void Awake()
	{
		if(label != null)
		{
			labelColor = label.color;
		}


		// Each non-null slot gets its array position as its index. Null entries are skipped, but
		// the numbering still counts them. Only slot 0 subscribes to onShowNumberBG; every slot
		// subscribes to onShowUpNumber.
		List<BaccaratPlayerHandUI> list = new List<BaccaratPlayerHandUI>();
		list.AddRange(handUI);
		for(int i=0; i<list.Count; ++i)
		{
			if(list[i] == null) continue;

			list[i].SetIndex(i);

			if(i == 0)
			{
				list[i].onShowNumberBG += ShowNumberBG;
			}

			list[i].onShowUpNumber += OnShowUpNumber;
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Handlers are looked up by these string names, so a misspelled name leaves that event
		// unhandled. Awake has already indexed the slots before any of these can fire.
		BaccaratCallback.Instance.Callback.AddCallback("OnRcvSnapShot"			, OnRcvSnapShot				);
		BaccaratCallback.Instance.Callback.AddCallback("OnRcvDealHiddens"		, OnRcvDealHiddens			);
		BaccaratCallback.Instance.Callback.AddCallback("OnRcvDealCard"			, OnRcvDealCard				);
        BaccaratCallback.Instance.Callback.AddCallback("OnEnterStart"		    , OnEnterStart				);
		BaccaratCallback.Instance.Callback.AddCallback("OnLeaveDealCardHiddens"	, OnLeaveDealCardHiddens	);
		BaccaratCallback.Instance.Callback.AddCallback("OnEnterWaitGameClear"	, OnEnterWaitGameClear		);
		BaccaratCallback.Instance.Callback.AddCallback("OnEnterBetting0"		, OnEnterBetting0			);
		BaccaratCallback.Instance.Callback.AddCallback("OnEnterBetting1"		, OnEnterBetting1			);
		BaccaratCallback.Instance.Callback.AddCallback("OnLeaveBetting0"		, OnLeaveBetting0			);
		BaccaratCallback.Instance.Callback.AddCallback("OnLeaveBetting1"		, OnLeaveBetting1			);
        BaccaratCallback.Instance.Callback.AddCallback("OnLeaveResult"			, OnLeaveResult             );
		BaccaratCallback.Instance.Callback.AddCallback("ShowResult"				, ShowResult				);

		ResetDealCard();
	}

	/// <summary>
	/// Both betting states snap the hand back to its local origin.
	/// </summary>
	void OnEnterBetting0(object param)
	{
		transform.localPosition = Vector3.zero;
	}

	void OnEnterBetting1(object param)
	{
		transform.localPosition = Vector3.zero;
	}

	void OnLeaveBetting0(object param)
	{
	}

	void OnLeaveBetting1(object param)
	{
	}

	void OnLeaveResult(object param)
	{
		CommonTools.SetActive(handNumber, false);
		// Hides and re-initialises all three slots so the next round starts from blank slots.
		CommonTools.SetActive(handUI[0].gameObject, false);
		CommonTools.SetActive(handUI[1].gameObject, false);
		CommonTools.SetActive(handUI[2].gameObject, false);
		
		handUI[0].Init();
		handUI[1].Init();
		handUI[2].Init();

        label.color = labelColor;
    }

	/// <summary>
	/// 스냅샷을 받았을 때 카드를 셋팅한다.
	/// </summary>
	/// <param name="param"></param>
	void OnRcvSnapShot(object param)
	{
		// Rebuilds the hand from a snapshot without animation. The assignment grid has
		// HandType.TOTAL + 1 columns so the third-card index HandType.TOTAL fits. score, isPair
		// and isNatural end up holding the values from the last matching card.
		Msg_BCR_GameSnapShot msg = param as Msg_BCR_GameSnapShot;

		ResetDealCard();

		bool[,] isAssignedCards = new bool[(int)BCR_HAND.TOTAL, (int)HandType.TOTAL + 1];
		int cnt = msg.DealtCards.Count;
		if(cnt > 0)
		{
			for(int i=0; i<cnt; ++i)
			{
				BCR_DealCard card = msg.DealtCards[i];

				if(card == null) continue;
				if(card.Hand != (int)hand) continue;

				int assignHand = card.Hand;
				int assignDealCount = card.Count;
				int assignCard = card.Card;
				score = card.Score;
				isPair = card.IsPair;
				isNatural = card.IsNatural;
				isAssignedCards[assignHand, assignDealCount] = true;
				UpdateDealCardUI((BCR_HAND)assignHand, assignDealCount, assignCard, false);
				ShowNumberBG();
				UpdateNumber();
			}
			// Slots 0 to HandType.TOTAL-1 of this hand that got no card are filled with card index
			// -1. The third-card slot is never filled here. This pass runs only when the snapshot
			// holds at least one dealt card.
			for(int i=0; i<(int)BCR_HAND.TOTAL; ++i)
			{
				for(int j=0; j<(int)HandType.TOTAL; ++j)
				{
					if(isAssignedCards[i, j] == true) continue;
					if(i != (int)hand) continue;

					UpdateDealCardUI((BCR_HAND)i, j, -1, false);
					ShowNumberBG();
					UpdateNumber();
				}
			}
		}
	}

	void OnRcvDealHiddens(object param)
	{
		// Indexed as [hand, slot, cut card]. For example, hand 0 with cut card 2 gives None for
		// slot 0 and Play for slot 1, so only slot 1 shows the cut-card animation. Hand 1 with cut
		// card 1 plays it on slot 0 instead.
		CutCardPlay[,,] play = new CutCardPlay[2,2,4] {
		// 0번째 배치
		{
			{ CutCardPlay.Play , CutCardPlay.None , CutCardPlay.None, CutCardPlay.None } ,
			{ CutCardPlay.None , CutCardPlay.Delay, CutCardPlay.Play, CutCardPlay.None } ,
		},

		// 1번째 배치
		{
			{ CutCardPlay.Delay, CutCardPlay.Play , CutCardPlay.None , CutCardPlay.None } ,
			{ CutCardPlay.None , CutCardPlay.None , CutCardPlay.Delay, CutCardPlay.Play } ,
		}
		};


		Msg_BCR_DealHiddens msg = param as Msg_BCR_DealHiddens;

		if(msg == null)
			return;


		// The timeline starts at dealCardEntryDelay. Each slot then pushes it forward by any
		// cut-card time plus the prep delay, and by its shoe animation length plus the prep delay.
		// With the defaults of 0.3, a 0.5 second shoe animation and no cut card, slot 0 starts at
		// 0.3 and slot 1 at 1.1.
		float delayTime = 0f;


		delayTime += dealCardEntryDelay;

		for(int i=0; i<(int)HandType.TOTAL; ++i)
		{
			if(msg.__isset.cutCard)
			{
				if(play[(int)hand, i, (int)msg.CutCard] == CutCardPlay.Play)
				{
					handUI[i].PlayCutCardAnimation(delayTime);
				}
	
				if(play[(int)hand, i, (int)msg.CutCard] != CutCardPlay.None)
				{
					delayTime += handUI[i].GetCutCardAnimationTime();
					delayTime += dealCardPrepDelay;
				}
			}

			if(handUI[i] != null)
			{
				delayTime += handUI[i].PlayAnimationFromShoeWithDelay(delayTime);
				delayTime += dealCardPrepDelay;
			}
		}
	}

	/// <summary>
	/// Stops shoe and cut-card animations that are still scheduled or playing when the state ends.
	/// </summary>
	void OnLeaveDealCardHiddens(object param)
	{
		for(int i=0; i<(int)HandType.TOTAL; ++i)
		{
			if(handUI[i] != null)
			{
				handUI[i].StopAnimationFromShoe();
				handUI[i].StopCutCardAnimation();
			}
		}
	}

	/// <summary>
	/// 카드 배분 완료했을 때
	/// </summary>
	/// <param name="param"></param>
	void OnRcvDealCard(object param)
	{
		// dealCard.Count is the slot index of the new card. When it is a cut card, the cut-card
		// animation starts at once on that slot. ProcDealCard then waits for that animation plus
		// the prep delay.
		Msg_BCR_DealCard msg = param as Msg_BCR_DealCard;

		BCR_DealCard dealCard = msg.DealCard;

		if(dealCard.Hand != (int)hand)
		{
			return;
		}


		float delayTime = 0f;

		if(msg.IsCutCard)
		{
			delayTime += handUI[dealCard.Count].PlayCutCardAnimation(delayTime);
			delayTime += dealCardPrepDelay;
		}

		JOB.Manager.Instance.StartJob(ProcDealCard(dealCard, delayTime));
	}

	/// <summary>
	/// Earlier slots are snapped face up to their final animation state. The label refreshed inside
	/// the loop still shows the previous score. The score stored afterwards is shown by a later
	/// UpdateNumber call.
	/// </summary>
	IEnumerator ProcDealCard(BCR_DealCard dealCard, float delayTime)
	{
		if(delayTime > 0f)
		{
			yield return JOB.Manager.Instance.WaitForSeconds(delayTime);
		}

		int i=0;
		for(i=0; i<dealCard.Count; ++i)
		{
			if(handUI[i] != null)
			{
				if(i < dealCard.Count)
				{
					handUI[i].ShowFrontCard(true);
					handUI[i].ShowAnimationLastState();
					ShowNumberBG();
					UpdateNumber();
				}
			}
		}
		score = dealCard.Score;
		isPair = dealCard.IsPair;
		isNatural = dealCard.IsNatural;

		UpdateDealCardUI((BCR_HAND)dealCard.Hand, dealCard.Count, dealCard.Card);
	}

	/// <summary>
	/// Unlike ResetDealCard, this also clears the nine effect and restores the label color.
	/// </summary>
	void OnEnterStart(object param)
	{
		ResetDealCard();
		ShowNineEffect(false);
		transform.localPosition = Vector3.zero;

		for(int i=0; i<handUI.Length; ++i)
		{
			CommonTools.SetActive(handUI[i].gameObject, false);
			handUI[i].Init();
		}

		label.color = labelColor;
	}

	public void ShowResult(object param)
	{
        for(int i=0; i<handUI.Length; ++i)
		{
			if(handUI[i] != null)
			{
                handUI[i].StopCutCardAnimation();
			}
		}

		// Winner codes 0 and 1 count as a player win, and 3 and 4 as a banker win. Any other value
		// skips the win/lose animation. The pair effect is hidden in every case, and a losing hand
		// also loses its natural effect.
		BACCARAT.OUTCOMEBACCARAT ret = (BACCARAT.OUTCOMEBACCARAT)param;

		bool isWin = false;
		bool show = true;
		if(ret.winner == 0 || ret.winner == 1)
		{
			// 플레이어
			isWin = (hand == BCR_HAND.PLAYERHAND);
		}
		else if(ret.winner == 3 || ret.winner == 4)
		{
			// 뱅커
			isWin = (hand == BCR_HAND.BANKERHAND);
		}
		else
		{
			show = false;
		}


		ShowPairEffect(false);

		if(show)
		{
			CommonTools.SetActive(ani.gameObject, true);

			ani.Stop();
			string animationClipName = isWin ? handWin.name : handLose.name;
			ani.Play(animationClipName);
			JOB.Manager.Instance.StartJob(this.ani);

			if(isWin == false)
			{
				CommonTools.SetActive(natualEffect.gameObject, false);
			}
		}
	}
	void OnEnterWaitGameClear(object param)
	{
		ResetDealCard();
	}

	/// <summary>
	/// The accepted range is 0 to HandType.TOTAL inclusive, where the upper bound is the third-card
	/// slot. The card is placed without animation.
	/// </summary>
	public void OnAssignDealCard(int _hand, int _count, int _card)
	{
		if(_count < 0 || _count > (int)HandType.TOTAL)
			return;

		if((int)hand == _hand)
		{
			UpdateDealCardUI((BCR_HAND)_hand, _count, _card, false);
		}
	}

	/// <summary>
	/// Same range check as OnAssignDealCard, but the card is revealed with its flip animation.
	/// </summary>
	public void OnChangeDealCard(int _hand, int _count, int _card)
	{
		if(_count < 0 || _count > (int)HandType.TOTAL)
			return;

		if((int)hand == _hand)
		{
			UpdateDealCardUI((BCR_HAND)_hand, _count, _card);
		}
	}

	/// <summary>
	/// Hides the label, effects, slots and number background, and re-initialises the slots. score,
	/// isPair and isNatural are left unchanged until the next snapshot or deal message overwrites
	/// them.
	/// </summary>
	public void ResetDealCard()
	{
		if(label != null)
		{
			CommonTools.SetActive(label.gameObject, false);
		}

		transform.localPosition = Vector3.zero;
		CommonTools.SetActive(nineEffect	, false);
		CommonTools.SetActive(natualEffect.gameObject	, false);

		for(int i=0; i<handUI.Length; ++i)
		{
			if(handUI[i] != null)
			{
				handUI[i].Init();
				CommonTools.SetActive(handUI[i].gameObject, false);
			}
		}

		CommonTools.SetActive(handNumber, false);

		CommonTools.SetActive(pairEffect, false);
	}

	public void ShowPairEffect(bool show)
	{
		CommonTools.SetActive(pairEffect, show);
	}

	/// <summary>
	/// The score is always stored for this hand. The label is refreshed only when _assign is true
	/// and _count is below delay.Length. For example, with three delay entries, count 3 is stored
	/// but not shown.
	/// </summary>
	public void OnChangeScore(int _hand, int _count, int _score, bool _assign)
	{
		if((int)hand == _hand)
		{
			score = _score;

			if(delay.Length > _count && _assign)
			{
				UpdateNumber();
			}
		}

	}

	public void OnShowUpNumber(int index, bool withEffect=false)
	{
		UpdateNumber();

		// The nine effect needs a slot index above 0, a score of 9 and withEffect. A reveal on
		// slot 0 never shows it, even at 9.
		bool showNine = (index > 0) ? (score == 9) && withEffect : false;
		ShowNineEffect(showNine);

		GameState gameState = GameModule.GameMain.CurrentGameState;

		// The pair effect appears only after the deal has started. Without an effect, it jumps to
		// its last frame instead of playing the pair sound.
		if(isPair && gameState > GameState.GS_DEALCARD_START)
		{
			if(withEffect)
			{
				SoundSystem.Instance.PlaySound(BaccaratSound.WinPair);
			}
			else
			{
				CommonTools.ShowAnimationLastState(pairEffect);
			}
			CommonTools.SetActive(pairEffect, true);
		}

		if(isNatural)
		{
			if(withEffect)
			{
				SoundSystem.Instance.PlaySound(BaccaratSound.Natural, 0.5f);
			}

			CommonTools.SetActive(natualEffect.gameObject, true);
			// The "Show" trigger plays the natural animation after a live reveal. "Idle" shows it
			// statically, as for a snapshot restore.
			natualEffect.SetTrigger(withEffect ? "Show" : "Idle");
		}
	}

	public void UpdateNumber()
	{
		if(label != null)
		{
			CommonTools.SetActive(label.gameObject, true);
			label.text = score.ToString();
		}
	}

	public void ShowNineEffect(bool show)
	{
		CommonTools.SetActive(nineEffect, show);
	}

	public void ShowNumberBG()
	{
		CommonTools.SetActive(handNumber, true);
	}

	public void HideNumberBG()
	{
		CommonTools.SetActive(handNumber, false);
	}
	/// <summary>
	/// Slots 0 to HandType.TOTAL-1 only get their card and are then flipped or shown. The
	/// third-card slot also starts its shoe animation and delays the flip by that animation's
	/// length. The coroutine handle is stored on the slot. Without animation, a slot goes straight
	/// to its face-up final state.
	/// </summary>
	private void UpdateDealCardUI(BCR_HAND _hand, int _dealCount, int _cardIndex, bool _withAnimation = true)
	{
		if(_hand != this.hand)
			return;

		if(_dealCount >= 0 && _dealCount < (int)HandType.TOTAL)
		{
			// 보통 케이스
			if(handUI[_dealCount] == null)
				return;
	
			CommonTools.SetActive(handUI[_dealCount], true);

			handUI[_dealCount].SetCard(_cardIndex);

			if(_withAnimation)
			{
				JOB.Manager.Instance.StartJob(handUI[_dealCount].CardFlipAnimation(0f));
			}
			else
			{
				handUI[_dealCount].ShowFrontCard(true);
				handUI[_dealCount].ShowUpNumberNoEffet();
			}
		}
		else if(_dealCount == (int)HandType.TOTAL)
		{
			// 3번째 카드 생기는 케이스 

			if(handUI[_dealCount] == null)
				return;
			
			CommonTools.SetActive(handUI[_dealCount], true);
			
			handUI[_dealCount].SetCard(_cardIndex);

			handUI[_dealCount].playAnimationFromShoeCoroutine = JOB.Manager.Instance.StartJob(handUI[_dealCount].PlayAnimationFromShoe(0f));

			if(_withAnimation)
			{
				JOB.Manager.Instance.StartJob(handUI[_dealCount].CardFlipAnimation(handUI[_dealCount].GetAnimationTime()));
			}
			else
			{
				handUI[_dealCount].ShowFrontCard(true);
				handUI[_dealCount].ShowUpNumberNoEffet();
				handUI[_dealCount].ShowAnimationLastState();
			}
		}
	}
}
