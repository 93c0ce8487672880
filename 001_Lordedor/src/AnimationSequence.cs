/*
 * Plays a scripted series of clips from an Animation component, driven by SequenceData entries
 * whose comma-separated param text MakeParamList turns into floats. PlaySequenceList starts one
 * PlaySequence coroutine per entry and waits for it. Each entry plays a chosen clip, waits a
 * delay, or jumps back to an earlier entry, and PlaySequence is what moves sequenceIndex. With
 * reuseRandom, each random pick is stored in selectedValue under its entry index and reused on
 * later passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationSequence : MonoBehaviour
{
	public enum SequenceType
	{
		Animation,
		Delay,
		Loop
	}

	[Serializable]
	public class SequenceData
	{
		[SerializeField]
		private SequenceType type;

		[SerializeField]
		private float[] paramList;

		[SerializeField]
		private string param = string.Empty;

		public SequenceType Type
		{
			get
			{
				return this.type;
			}

			set
			{
				this.type = value;
			}
		}

		public float[] ParamList
		{
			get
			{
				return this.paramList;
			}
		}

		public string Param
		{
			get
			{
				return this.param;
			}

			set
			{
				this.param = value;
			}
		}

		public void MakeParamList()
		{
			// An empty param leaves the previous list in place. Empty pieces are skipped, so
			// "1,,2" yields {1, 2}, while float.Parse throws on any other non-number piece.
			if (this.param.Length > 0)
			{
				string[] tmpArray = this.param.Split(',');
				List<float> tmpList = new List<float>();
				for (int scan = 0; scan < tmpArray.Length; ++scan)
				{
					if (tmpArray[scan].Length > 0)
					{
						tmpList.Add(float.Parse(tmpArray[scan]));
					}
				}

				this.paramList = tmpList.ToArray();
			}
		}
	}

	private Animation animationComponent;

	[SerializeField]
	private bool loop = true;

	[SerializeField]
	private bool reuseRandom;

	[SerializeField]
	private bool resetOnDisable;

	[HideInInspector]
	[SerializeField]
	private SequenceData[] sequenceList;

	private AnimationState[] animationList;

	private SequenceData currentSequence;

	private Coroutine sequenceCoroutine;

	private Coroutine sequenceListCoroutine;

	private int sequenceIndex;

	private Dictionary<int, float> selectedValue = new Dictionary<int, float>();

	private int loopCount;
	private int currentLoopIndex = -1;

	public SequenceData[] SequenceList
	{
		get
		{
			return this.sequenceList;
		}

		set
		{
			this.sequenceList = value;
		}
	}

	public AnimationState[] AnimationList
	{
		get
		{
			return this.animationList;
		}
	}

	public SequenceData CurrentSequence
	{
		get
		{
			return this.currentSequence;
		}
	}

	private void OnEnable()
	{
		// Nothing starts unless both the entry list and the clip list have items.
		if (this.sequenceList == null || this.sequenceList.Length == 0
			|| this.animationList == null || this.animationList.Length == 0)
		{
			return;
		}

		this.sequenceListCoroutine = this.StartCoroutine(this.PlaySequenceList());
	}

	private void OnDisable()
	{
		if (this.sequenceListCoroutine != null)
		{
			this.StopCoroutine(this.sequenceListCoroutine);
		}

		this.sequenceListCoroutine = null;

		if (this.sequenceCoroutine != null)
		{
			this.StopCoroutine(this.sequenceCoroutine);
		}

		this.sequenceCoroutine = null;

		// Without resetOnDisable, the next enable resumes from the entry that was running.
		// selectedValue is kept in either case.
		if (this.resetOnDisable)
		{
			this.sequenceIndex = 0;

			this.currentLoopIndex = -1;
			this.loopCount = 0;
		}
	}

	private IEnumerator PlaySequenceList()
	{
		while (true)
		{
			this.currentSequence = null;
			if (this.sequenceIndex < this.sequenceList.Length)
			{
				Coroutine sequence = this.StartCoroutine(this.PlaySequence(this.sequenceList[this.sequenceIndex]));
				this.sequenceCoroutine = sequence;
				yield return sequence;
			}

			if (this.sequenceIndex >= this.sequenceList.Length)
			{
				if (this.loop)
				{
					this.sequenceIndex %= this.sequenceList.Length;

					// loop라면 재사용 random을 초기화 해줌
					if (this.reuseRandom == false)
					{
						this.selectedValue.Clear();
					}
				}
				else
				{
					yield break;
				}
			}
		}
	}

	private IEnumerator PlaySequence(SequenceData data)
	{
		if (this.animationComponent == null)
		{
			yield break;
		}

		if (data.ParamList.Length == 0)
		{
			yield break;
		}

		currentSequence = data;

		this.animationComponent.Stop();

		if (data.Type == SequenceType.Animation)
		{
			int anim = this.GetAnimationIndex(data.ParamList);

			if (this.reuseRandom)
			{
				if (this.selectedValue.ContainsKey(this.sequenceIndex))
				{
					anim = (int)this.selectedValue[this.sequenceIndex];
				}
				else
				{
					this.selectedValue.Add(this.sequenceIndex, anim);
				}
			}

			// An index beyond the clip list plays nothing, but the entry still advances.
			if (anim < this.animationList.Length)
			{
				this.animationComponent.Play(this.animationList[anim].name);

				yield return new WaitForSeconds(this.animationList[anim].length);
			}

			++this.sequenceIndex;
		}
		else if (data.Type == SequenceType.Delay)
		{
			float delay = this.GetDelay(data.ParamList);

			if (this.reuseRandom)
			{
				if (this.selectedValue.ContainsKey(this.sequenceIndex))
				{
					delay = this.selectedValue[this.sequenceIndex];
				}
				else
				{
					this.selectedValue.Add(this.sequenceIndex, delay);
				}
			}

			yield return new WaitForSeconds(delay);

			++this.sequenceIndex;
		}
		else if (data.Type == SequenceType.Loop)
		{
			// ParamList[0] is the entry to jump to, stored one higher than its index, so 2 sends
			// control back to index 1.
			if (data.ParamList[0] < this.sequenceList.Length)
			{
				// loopCount is computed only on the first arrival at this entry, and later
				// arrivals just count down.
				if (this.currentLoopIndex != this.sequenceIndex)
				{
					// 최초 진입이라면 루프 카운트 계산
					this.currentLoopIndex = this.sequenceIndex;
					this.loopCount = this.GetLoopCount(data.ParamList);

					if (this.reuseRandom)
					{
						if (this.selectedValue.ContainsKey(this.sequenceIndex))
						{
							this.loopCount = (int)this.selectedValue[this.sequenceIndex];
						}
						else
						{
							this.selectedValue.Add(this.sequenceIndex, this.loopCount);
						}
					}
				}

				this.sequenceIndex = (int)data.ParamList[0] - 1;

				// Each arrival decrements the count and jumps back, and the arrival that reaches
				// zero continues past this entry instead. A count of 4 (second param 3) runs the
				// jumped-to range four times in all: once before the first arrival and three times
				// after jumps. A count of 0 never ends, so the jump repeats indefinitely.
				if (this.loopCount > 0)
				{
					if (--this.loopCount == 0)
					{
						this.sequenceIndex = this.currentLoopIndex + 1;
						this.currentLoopIndex = -1;
					}
				}
			}
		}

		this.sequenceCoroutine = null;
	}

	/// <summary>
	/// Non-negative params are candidate clip indices. A negative param -k names the value stored
	/// for entry k-1, and that value is removed from the candidates. So {0, 1, 2, -1}, with entry 0
	/// having picked 1, chooses between 0 and 2; the method returns 0 when no candidate is left.
	/// </summary>
	private int GetAnimationIndex(float[] paramList)
	{
		List<int> animationIndexList = new List<int>();
		List<int> valueIndexList = new List<int>();

		for (int scan = 0; scan < paramList.Length; ++scan)
		{
			if ((int)paramList[scan] < 0)
			{
				valueIndexList.Add(((int)paramList[scan] * -1) - 1);
			}
			else
			{
				animationIndexList.Add((int)paramList[scan]);
			}
		}

		for (int scan = 0; scan < valueIndexList.Count; ++scan)
		{
			if (this.selectedValue.Count > valueIndexList[scan])
			{
				animationIndexList.Remove((int)this.selectedValue[valueIndexList[scan]]);
			}
		}

		if (animationIndexList.Count > 0)
		{
			return animationIndexList[UnityEngine.Random.Range(0, 10000) % animationIndexList.Count];
		}

		return 0;
	}

	private float GetDelay(float[] paramList)
	{
		// A single param is a fixed delay, and two params give a random float between them.
		if (paramList.Length > 1)
		{
			return UnityEngine.Random.Range(paramList[0], paramList[1]);
		}
		else
		{
			return paramList[0];
		}
	}

	private int GetLoopCount(float[] paramList)
	{
		int n = 0;

		// Random.Range on ints excludes its upper bound, so {2, 3, 5} gives 3 or 4, then 4 or 5
		// after the +1, and {2, 3} gives 4. A missing or non-positive second param gives 0, which
		// makes the loop endless.
		if (paramList.Length > 2 && (int)paramList[1] > 0)
		{
			n = UnityEngine.Random.Range((int)paramList[1], (int)paramList[2]) + 1;
		}
		else
		{
			if (paramList.Length > 1 && (int)paramList[1] > 0)
			{
				n = (int)paramList[1] + 1;
			}
			else
			{
				n = 0;
			}
		}

		if (n < 0)
		{
			n = 0;
		}

		return n;
	}
}
