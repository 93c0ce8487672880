using UnityEngine;

/// <summary>
/// Tween Sprite's fill amount property.
/// </summary>

[AddComponentMenu("NGUI/Tween/FillAmount")]
public class TweenFillAmount : UITweener
{
	/// <summary>
	/// Value to animate the fill amount.
	/// </summary>

	public float from = 1f;
	public float to = 1f;

	/// <summary>
	/// Fill amount set on the sprite.
	/// </summary>

	public float fillAmount
	{
		get
		{
			// Without a UISprite, reads return 1 and writes are ignored.
			return (mSprite != null) ? mSprite.fillAmount : 1f;
		}
		set
		{
			if (mSprite != null) mSprite.fillAmount = value;
		}
	}

	UISprite mSprite;

	void Awake () { mSprite = GetComponent<UISprite>(); }

	protected override void OnUpdate (float factor, bool isFinished) { fillAmount = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenFillAmount Begin (GameObject go, float duration, float fillAmount)
	{
		TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
		// The tween starts from the sprite's current fill, so callers give only the target.
		comp.from = comp.fillAmount;
		comp.to = fillAmount;
		// A zero or negative duration applies the target at once and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
