/*
 * Shows the round number through countLabelFormat. It starts at 1 on Awake, then updates from a
 * game snapshot or from a round-count callback.
 */
using UnityEngine;
using Lordedor.Protocol.Baccarat;

public class BCR_RoundCount : MonoBehaviour {
	[SerializeField]
	protected UILabel	countLabel;
	[SerializeField]
	protected string	countLabelFormat = "Round {0}";

	void Awake ()
	{
		SetCount(1);
	}

	// Use this for initialization
	void Start ()
	{
		BaccaratCallback.Instance.Callback.AddCallback("OnRcvSnapShot"	, this.OnRcvSnapShot);
		BaccaratCallback.Instance.Callback.AddCallback("OnRcvRoundCount"	, this.OnRcvRoundCount);
	}

	public void OnRcvSnapShot(object param)
	{
		Msg_BCR_GameSnapShot msg = param as Msg_BCR_GameSnapShot;
		if(msg != null)
		{
			SetCount(msg.RoundCount);
		}
	}

	public void OnRcvRoundCount(object param)
	{
		// The payload must be a boxed int, or the cast throws.
		SetCount((int)param);
	}

	void SetCount(int count)
	{
		if( countLabel != null )
			countLabel.text = string.Format(countLabelFormat, count);
	}
}
