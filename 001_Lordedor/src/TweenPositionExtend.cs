/*
 * Drives a TweenPosition on the same object, adding one if none exists, from a start point to that
 * point offset by toPosition. Start picks the start point, either the object's own local position
 * or fromPosition, and begins the tween; TweenPositionStart and TweenPositionStop can later
 * restart or halt it.
 */
using UnityEngine;

[AddComponentMenu("GALVELIO/NGUI Extension/Tween Position Extend")]
public class TweenPositionExtend : MonoBehaviour
{
	#region Enums ==================================================
	enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	enum Effect
	{
		TweenPosition,
	}
	#endregion

	[SerializeField] private Effect effect;
	[SerializeField] private float duration;
	[SerializeField] private Style style;
	[SerializeField] private bool datumPointFromObject = true;
	[SerializeField] private Vector3 fromPosition = new Vector3(0.0f, 0.0f, 0.0f);
	[SerializeField] private Vector3 toPosition = new Vector3(0.0f, 0.0f, 0.0f);
	
	private TweenPosition tweenPosition;
	private Vector3 startTransform;

	void Start () 
	{
		switch(effect) {
		  case Effect.TweenPosition :
				tweenPosition = GetComponent<TweenPosition>();
				if(tweenPosition == null)
					tweenPosition = gameObject.AddComponent<TweenPosition>();
				TweenPositionInit();
				break;
		  default:
			break;
		}
	}

	void TweenPositionInit()
	{
		if(datumPointFromObject)
			startTransform = transform.localPosition;
		else
			startTransform = fromPosition;

		TweenPositionStart();
	}
	
	public void TweenPositionStart()
	{
		tweenPosition.from = startTransform;
		// Each axis moves by toPosition unless it equals the start: start x 10 with toPosition.x 5
		// ends at 15, while toPosition.x 10 leaves x at 10.
		tweenPosition.to = new Vector3(
			startTransform.x + (startTransform.x == toPosition.x ? 0 : toPosition.x),
			startTransform.y + (startTransform.y == toPosition.y ? 0 : toPosition.y),
			startTransform.z + (startTransform.z == toPosition.z ? 0 : toPosition.z));
		tweenPosition.duration = duration;

		// The cast goes by underlying value, so Style must keep UITweener.Style's member order.
		tweenPosition.style = (UITweener.Style)style;

		tweenPosition.enabled = true;
	}
	
	public void TweenPositionStop()
	{
		tweenPosition.enabled = false;
	}
}
