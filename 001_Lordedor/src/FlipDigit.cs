/*
 * Shows one flip-card digit from NGUI sprites named by value plus _U or _D, and animates changes
 * through a flip overlay. Digits chain through nextDigit: a digit passing its limit carries one
 * step into the next, and Variation and the zero and limit checks walk the same chain. A digit
 * with a group shows a multi-digit number, keeping the units itself and giving each higher decimal
 * place to successive group members. Awake picks single or group handlers, so Digit assignments
 * before Awake are ignored; setting Tick then steps the value every tick seconds.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class FlipDigit : MonoBehaviour
{
	[SerializeField]
	private object digit = 0;

	[SerializeField]
	private int maxNumber = 10;

	[SerializeField]
	private bool wrap = true;

	[SerializeField]
	private UISprite upper;

	[SerializeField]
	private UISprite lower;

	[SerializeField]
	private Transform flip;

	[SerializeField]
	private UISprite flipUpper;

	[SerializeField]
	private UISprite flipLower;

	[SerializeField]
	private FlipDigit[] group;

	[SerializeField]
	private FlipDigit nextDigit;

	private float tick = 0f;

	[SerializeField]
	[HideInInspector]
	private DigitVariation variation = DigitVariation.Increase;

	private SetDigitFunction setDigitFnc = null;

	private VariationFunction increaseFnc = null;

	private VariationFunction decreaseFnc = null;

	private Coroutine tickUpdate;

	private bool isMainTickDigit = false;

	private bool useStopRemainTimeZero = false;

	public delegate void SetDigitFunction( object newDigit );
	public delegate void VariationFunction( );

	public enum DigitVariation
	{
		Increase,
		Decrease
	};

	public object Digit
	{
		get { return this.digit; }
		set
		{
			if (this.SetDigitFnc != null)
				this.SetDigitFnc(value);
		}
	}

	public int MaxNumber
	{
		get { return this.maxNumber; }
		set { maxNumber = value; }
	}

	public bool Wrap
	{
		get { return this.wrap; }
	}

	public float Tick
	{
		get { return this.tick; }
		set
		{
			this.tick = value;
			// A running tick coroutine is stopped first so only one ever runs; a value of 0 or
			// less just stops ticking.
			if (tickUpdate != null)
			{
				StopCoroutine(tickUpdate);
				tickUpdate = null;
			}
			if (tick > 0f)
			{
				this.tickUpdate = StartCoroutine(TickUpdate());
			}
		}
	}

	public bool IsMainTickDigit
	{
		get { return isMainTickDigit; }
		set { isMainTickDigit = value; }
	}

	public bool UseStopRemainTimeZero
	{
		get { return useStopRemainTimeZero; }
		set { useStopRemainTimeZero = value; }
	}

	public DigitVariation Variation
	{
		get { return variation; }
		set
		{
			variation = value;
			// Pushes the direction down the whole nextDigit chain so carries and limit checks
			// agree.
			if (nextDigit != null)
				nextDigit.Variation = variation;
		}
	}

    public SetDigitFunction SetDigitFnc
    {
        get { return setDigitFnc; }
    }

    public VariationFunction IncreaseFnc
    {
        get { return increaseFnc; }
    }

    public VariationFunction DecreaseFnc
    {
        get { return decreaseFnc; }
    }

	void Awake()
	{
		if (group != null && group.Length > 0)
		{
			setDigitFnc = new SetDigitFunction(SetDigitGroup);
			increaseFnc = new VariationFunction(IncreaseGroup);
			decreaseFnc = new VariationFunction(DecreaseGroup);
		}
		else
		{
			setDigitFnc = new SetDigitFunction(SetDigit);
			increaseFnc = new VariationFunction(Increase);
			decreaseFnc = new VariationFunction(Decrease);
		}

		// link to next digit
		if (nextDigit != null)
			nextDigit.Variation = variation;
	}

	void Start( )
	{
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
		// Re-enabling does not restart ticking until Tick is set again, as FlipClock.OnEnable
		// does.
		if (tickUpdate != null)
		{
			StopCoroutine(tickUpdate);
			tickUpdate = null;
		}
	}

	void SetDigit(object newDigit)
	{
		this.digit = newDigit;
		// Hiding the overlay makes a set value appear without animation.
		this.flip.gameObject.SetActive( false );
		this.upper.spriteName = this.digit + "_U";
		this.lower.spriteName = this.digit + "_D";
	}

	void SetDigitGroup(object newDigit)
	{
		// Example with one group member: 59 shows 9 here and 5 on group[0].
		int fullDigit = (int)(newDigit);
		digit = newDigit;
		flip.gameObject.SetActive(false);
		upper.spriteName = (fullDigit % 10) + "_U";
		lower.spriteName = (fullDigit % 10) + "_D";

		for (int i = 0; i < group.Length; ++i)
		{
			// Each pass drops the lowest decimal place, so group[i] shows place i+1.
			fullDigit /= 10;
			group[i].SetDigit(fullDigit % 10);
		}
	}

	IEnumerator TickUpdate()
	{
		while(true)
		{
			yield return new WaitForSeconds( this.tick );
            if (this.variation == DigitVariation.Increase)
            {
                this.increaseFnc();
            }
            else
            {
                this.decreaseFnc();
            }
		}
	}

	IEnumerator Flip( object nextDigit )
	{
		// 현재 숫자를 Flip시킨 다음 다음 숫자로 바꿈
		this.flipUpper.spriteName = this.upper.spriteName;
		// The overlay keeps the old top half and the new bottom half while it animates.
		this.flipLower.spriteName = nextDigit + "_D";

		this.flip.gameObject.SetActive( true );
		yield return null;

		// After one frame the static top switches to the new digit beneath the overlay.
		this.upper.spriteName = nextDigit + "_U";
		// Requires an Animation component with a clip on the flip object.
		yield return new WaitForSeconds( this.flip.GetComponent<Animation>().clip.length );

		// The static bottom takes the new digit only now, just before the overlay hides.
		this.lower.spriteName = this.flipLower.spriteName;
		yield return null;

		this.flip.gameObject.SetActive( false );
	}

	public bool IsEnableVariation()
	{
		int fullDigit = (int)digit;
		int sendDigit = (this.variation == DigitVariation.Increase) ? this.maxNumber - 1 : 0;

		// 0000 --> 1000
		if (fullDigit != sendDigit)
			return true;

		// 자릿수가 최대치에서 한바퀴도는 숫자
		// ex) 9 --> 0, 59 --> 0, 5999 --> 0
		// 자릿수가 회전하지 않는 최대치에서는 변경되지 않음
		//
		// 0 0
		// 0(9) 1
		// 5(9) 9
		// + --> digit[0] & digit[1] = 00
		//   --> digit[0] & digit[1] = 10
		//   --> digit[0] & digit[1] = 50
		//   --> ignored
		if (wrap == false)
			return false;

		// At its limit with wrap on, the change is allowed only if the next digit can also change;
		// the last digit in the chain allows it.
		if (nextDigit != null)
			return nextDigit.IsEnableVariation();

		return true;
	}

	void Increase()
	{
		if (this.IsEnableVariation() == false)
			return;

		int fullDigit = (int)digit;

		// Example with maxNumber 60: 59 becomes 60, resets to 0 and carries one into nextDigit.
		if (++fullDigit >= maxNumber)
		{
			fullDigit = 0;
			if (this.nextDigit != null)
				this.nextDigit.IncreaseFnc();
		}

		digit = fullDigit;
		// Flip runs as its own coroutine, so digits in a carry animate at the same time.
		StartCoroutine(Flip(digit));
	}

	void IncreaseGroup()
	{
		if (this.IsEnableVariation() == false)
			return;

		int fullDigit = (int)digit;

		if (++fullDigit >= maxNumber)
		{
			fullDigit = 0;
			if (this.nextDigit != null)
				this.nextDigit.IncreaseFnc();
		}

		digit = fullDigit;
		// Only the units place animates here; higher places flip below only when their value
		// changes.
		StartCoroutine(Flip(fullDigit % 10));

		for (int i = 0; i < group.Length; ++i)
		{
			fullDigit /= 10;
			if (fullDigit % 10 != (int)group[i].digit)
				group[i].FlipTo(fullDigit % 10);
		}
	}

	void Decrease()
	{
		// 남은 시간이 0초인 경우에만 정지.
		if( this.UseStopRemainTimeZero )
		{
			if( this.CheckRemainTimeZero() )
			{
				// Setting Tick to 0 stops the repeating tick, so the display stays at zero.
				this.Tick = 0;

				// 시계가 0을 가리키면, 그 때 CallTarget에 Message를 날려준다.
				FlipClock parentFlipClock = NGUITools.FindInParents<FlipClock>(this.gameObject);
				if( parentFlipClock != null )
				{
					if (parentFlipClock.ZeroCallTarget != null)
					{
						// This digit is passed as the argument; DontRequireReceiver keeps a target
						// without that method from raising an error.
						parentFlipClock.ZeroCallTarget.SendMessage(parentFlipClock.ZeroCallFuncName, this, SendMessageOptions.DontRequireReceiver);
					}
				}

				return;
			}
		}

		if (this.IsEnableVariation() == false)
			return;

		int fullDigit = (int)digit;

		if (--fullDigit < 0)
		{
			// Example with maxNumber 60: 0 becomes -1, which is set to 59 and borrows one from
			// nextDigit.
			fullDigit = this.maxNumber - 1;
			if (this.nextDigit != null)
				this.nextDigit.DecreaseFnc();
		}

		digit = fullDigit;
		StartCoroutine(Flip(digit));
	}

	void DecreaseGroup()
	{
		// 남은 시간이 0초인 경우에만 정지.
		if( this.UseStopRemainTimeZero )
		{
			if( this.CheckRemainTimeZero() )
			{
				this.Tick = 0;

				// 시계가 0을 가리키면, 그 때 CallTarget에 Message를 날려준다.
				FlipClock parentFlipClock = NGUITools.FindInParents<FlipClock>(this.gameObject);
				if( parentFlipClock != null )
				{
					if (parentFlipClock.ZeroCallTarget != null)
					{
						parentFlipClock.ZeroCallTarget.SendMessage(parentFlipClock.ZeroCallFuncName, this, SendMessageOptions.DontRequireReceiver);
					}
				}

				return;
			}
		}

		if (this.IsEnableVariation() == false)
			return;

		int fullDigit = (int)digit;

		if (--fullDigit < 0)
		{
			fullDigit = this.maxNumber - 1;
			if (this.nextDigit != null)
				this.nextDigit.DecreaseFnc();
		}

		digit = fullDigit;
		StartCoroutine(Flip(fullDigit % 10));

		for (int i = 0; i < group.Length; ++i)
		{
			fullDigit /= 10;
			if (fullDigit % 10 != (int)group[i].digit)
				group[i].FlipTo(fullDigit % 10);
		}
	}

	/// <summary>
	/// Sets and animates only this digit, with no carry and no group update.
	/// </summary>
	public void FlipTo(object newDigit)
	{
		this.digit = newDigit;
		StartCoroutine(Flip(this.digit));
	}

	public bool CheckRemainTimeZero()
	{
		bool isZero = true;
		if( this.nextDigit != null )
		{
			isZero = this.nextDigit.CheckRemainTimeZero();
		}

		// True only when this digit and every later digit in the chain read 0; e.g. 00:00:01 is
		// false from the seconds digit.
		return isZero && ( (int)this.digit == 0 );
	}

}
