/*
 * Receives animation events for the cut card: drawing it plays the cut-card sound and raises
 * OnDrawnCutCard on the baccarat callback, and discarding it plays the deal sound.
 */
using UnityEngine;

public class BCR_CutCard : MonoBehaviour
{
	#region BCR_CutCardAnimation(preDraw), BCR_CutCard(draw)
	// "preDraw" animation에서 호출
	public void OnDrawnCutCard()
	{
		SoundSystem.Instance.PlaySound(BaccaratSound.CutCard);
		BaccaratCallback.Instance.Callback.RaiseCallback("OnDrawnCutCard", null);
	}

	// "preDraw" animation에서 호출
	public void OnDiscardCutCard()
	{
		SoundSystem.Instance.PlaySound(BaccaratSound.CardDeal);
	}
	#endregion BCR_CutCardAnimation(preDraw), BCR_CutCard(draw)
}
