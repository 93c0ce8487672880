/*
 * Tweener that sets the saturation of the UIPanel on the same object, interpolating linearly from
 * 'from' to 'to' by the tween factor. Begin starts from the panel's current value; a zero or
 * negative duration applies the end value at once and disables the component.
 */
using UnityEngine;

/// <summary>
/// Tween UIPanel's saturation.
/// </summary>

[AddComponentMenu("NGUI/Tween/Saturation")]
public class TweenSaturation : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float saturation
	{
		get
		{
			return (mPanel != null) ? mPanel.saturation : 1f;
		}
		set
		{
			if (mPanel != null) mPanel.saturation = value;
		}
	}

	UIPanel mPanel;

	void Awake () { mPanel = GetComponent<UIPanel>(); }

	protected override void OnUpdate (float factor, bool isFinished) { saturation = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenSaturation Begin (GameObject go, float duration, float saturation)
	{
		TweenSaturation comp = UITweener.Begin<TweenSaturation>(go, duration);
		comp.from = comp.saturation;
		comp.to = saturation;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
