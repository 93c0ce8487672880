/*
 * Replays one ambient clip through SoundSystem while enabled. It waits a random start delay
 * between delayMin and delayMax, then plays the clip and waits the clip's length plus a random
 * gap. A 2 s clip with a 1–3 s interval therefore restarts every 3–5 s, and re-enabling starts
 * over with a fresh delay.
 */
using System.Collections;
using UnityEngine;

public class AmbientSound : MonoBehaviour
{
	[SerializeField]
	private AudioClip ambientSound;

	[SerializeField]
	private float delayMin;

	[SerializeField]
	private float delayMax;

	[SerializeField]
	private float intervalMin;

	[SerializeField]
	private float intervalMax;

	private Coroutine ambientCoroutine;

	private void OnEnable()
	{
		if (this.ambientCoroutine == null)
		{
			this.ambientCoroutine = this.StartCoroutine(this.UpdateAmbient());
		}
	}

	private void OnDisable()
	{
		if (this.ambientCoroutine != null)
		{
			this.StopCoroutine(this.ambientCoroutine);
			this.ambientCoroutine = null;
		}
	}

	private IEnumerator UpdateAmbient()
	{
		yield return new WaitForSeconds(Random.Range(this.delayMin, this.delayMax));

		while (true)
		{
			SoundSystem.Instance.PlaySound(this.ambientSound);
			yield return new WaitForSeconds(this.ambientSound.length + Random.Range(this.intervalMin, this.intervalMax));
		}
	}
}
