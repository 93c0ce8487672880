/*
 * Runs configured reactions when an animation event with a matching key arrives. The required
 * AnimationEventHandlerLauncher receives the event and forwards its key through SendMessage to
 * _Event. If that key equals eventKey, _Event walks the animation, sound, vibration, activate and
 * method lists, always in that order. Each action kind has its own serializable info class
 * deriving from ActionInfo, with a type tag set in its constructor. The lists are hidden from the
 * default inspector and exposed through getters.
 */
using System;
using System.Collections.Generic;
using DrareVo.Common;
using DrareVo.Util;
using UnityEngine;

[RequireComponent(typeof(AnimationEventHandlerLauncher))]
public class AnimationEventHandler : MonoBehaviour
{
	public enum ActionType
	{
		Animation,
		Sound,
		Vibration,
		Activate,
		Method,
		AddAction
	}

	[SerializeField]
	[HideInInspector]
	private string eventKey = string.Empty;

	[SerializeField]
	[HideInInspector]
	private List<AnimationActionInfo> animationActionList = new List<AnimationActionInfo>();

	[SerializeField]
	[HideInInspector]
	private List<SoundActionInfo> soundActionList = new List<SoundActionInfo>();

	[SerializeField]
	[HideInInspector]
	private List<VibrationActionInfo> vibrationActionList = new List<VibrationActionInfo>();

	[SerializeField]
	[HideInInspector]
	private List<ActivateActionInfo> activateActionList = new List<ActivateActionInfo>();

	[SerializeField]
	[HideInInspector]
	private List<MethodActionInfo> methodActionList = new List<MethodActionInfo>();

	public string EventKey
	{
		get { return this.eventKey; }
		set { this.eventKey = value; }
	}

	public List<AnimationActionInfo> AnimationActionList
	{
		get { return this.animationActionList; }
	}

	public List<SoundActionInfo> SoundActionList
	{
		get { return this.soundActionList; }
	}

	public List<VibrationActionInfo> VibrationActionList
	{
		get { return this.vibrationActionList; }
	}

	public List<ActivateActionInfo> ActivateActionList
	{
		get { return this.activateActionList; }
	}

	public List<MethodActionInfo> MethodActionList
	{
		get { return this.methodActionList; }
	}

	/// <summary>
	/// This method is reached by name through SendMessage, so renaming it cuts it off from the
	/// launcher. Any key other than eventKey does nothing.
	/// </summary>
	protected void _Event(string key)
	{
		if (this.eventKey == key)
		{
			foreach (AnimationActionInfo actionInfo in this.animationActionList)
			{
				this.AnimationAction(actionInfo);
			}

			foreach (SoundActionInfo actionInfo in this.soundActionList)
			{
				this.SoundAction(actionInfo);
			}

			foreach (VibrationActionInfo actionInfo in this.vibrationActionList)
			{
				this.VibrationAction(actionInfo);
			}

			foreach (ActivateActionInfo actionInfo in this.activateActionList)
			{
				this.ActivateAction(actionInfo);
			}

			foreach (MethodActionInfo actionInfo in this.methodActionList)
			{
				this.MethodAction(actionInfo);
			}
		}
	}

	private void AnimationAction(AnimationActionInfo actionInfo)
	{
		// Target is null when the last object assigned had neither an Animation nor an Animator,
		// so such entries are skipped.
		if (actionInfo.Target == null)
		{
			return;
		}

		// The two components are tried independently, so an entry holding both plays the same clip
		// name on each.
		if (actionInfo.AnimationComponent != null)
		{
			actionInfo.AnimationComponent.Play(actionInfo.animationName);
		}

		if (actionInfo.AnimatorComponent != null)
		{
			actionInfo.AnimatorComponent.Play(actionInfo.animationName);
		}
	}

	public void SoundAction(SoundActionInfo actionInfo)
	{
		if (actionInfo == null)
		{
			return;
		}

		// The entry's fields are handed to SoundSystem unchanged, and delay, loop and fade-in are
		// handled there.
		SoundSystem.Instance.PlaySound(
			actionInfo.audioClip,
			actionInfo.delay,
			actionInfo.loop,
			actionInfo.fadeIn,
			actionInfo.volume);
	}

	public void VibrationAction(VibrationActionInfo actionInfo)
	{
		if (actionInfo == null)
		{
			return;
		}

		// length is in seconds and is floored to whole milliseconds, so 0.2505 s becomes 250 ms.
		// intensity is passed through unchanged.
		NmSingletonMono<NmVibration>.Instance.Vibrate(
			Mathf.FloorToInt(actionInfo.length * 1000.0f),
			actionInfo.intensity);
	}

	public void ActivateAction(ActivateActionInfo actionInfo)
	{
		if (actionInfo == null)
		{
			return;
		}

		if (actionInfo.target != null)
		{
			// active is applied as given, so an entry can switch its target either on or off.
			actionInfo.target.SetActive(actionInfo.active);
		}
	}

	public void MethodAction(MethodActionInfo actionInfo)
	{
		if (null == actionInfo)
		{
			return;
		}

		if (null != actionInfo.target)
		{
			// DontRequireReceiver means that a methodName no component on target implements is
			// ignored rather than reported as an error.
			actionInfo.target.SendMessage(actionInfo.methodName, SendMessageOptions.DontRequireReceiver);
		}
	}

	[Serializable]
	public class ActionInfo
	{
		[SerializeField]
		protected ActionType type = ActionType.AddAction;

		/// <summary>
		/// This field has no SerializeField, so it is not saved with the object; it only holds the
		/// expanded state exposed through FoldOut.
		/// </summary>
		protected bool foldOut;

		public ActionType Type
		{
			get { return this.type; }
		}

		public bool FoldOut
		{
			get { return this.foldOut; }
			set { this.foldOut = value; }
		}
	}

	[Serializable]
	public class AnimationActionInfo : ActionInfo
	{
		[SerializeField]
		protected GameObject target;

		[SerializeField]
		public string animationName = string.Empty;

		[SerializeField]
		protected Animation animationComponent;

		[SerializeField]
		protected Animator animatorComponent;

		public AnimationActionInfo()
		{
			this.type = ActionType.Animation;
		}

		public Animation AnimationComponent
		{
			get { return this.animationComponent; }
		}

		public Animator AnimatorComponent
		{
			get { return this.animatorComponent; }
		}

		public GameObject Target
		{
			get
			{
				return this.target;
			}

			set
			{
				// Assigning the same object does nothing. A new object is searched for an
				// Animation first and only then for an Animator. If it has neither, the target
				// falls back to null, which refuses the assignment.
				if (this.target != value)
				{
					this.target = value;

					if (this.target != null)
					{
						this.animationComponent = this.target.GetComponent<Animation>();
						if (this.animationComponent == null)
						{
							this.animatorComponent = this.target.GetComponent<Animator>();
							if (this.animatorComponent == null)
							{
								this.target = null;
							}
						}
					}
					else
					{
						this.animationComponent = null;
						this.animatorComponent = null;
					}
				}
			}
		}
	}

	[Serializable]
	public class SoundActionInfo : ActionInfo
	{
		[SerializeField]
		public AudioClip audioClip;

		[SerializeField]
		public bool loop;

		[SerializeField]
		public bool fadeIn;

		[SerializeField]
		public float delay;

		[SerializeField]
		public float volume = 1.0f;

		public SoundActionInfo()
		{
			this.type = ActionType.Sound;
		}
	}

	[Serializable]
	public class VibrationActionInfo : ActionInfo
	{
		[SerializeField]
		public float length;

		[SerializeField]
		public int intensity = 1;

		public VibrationActionInfo()
		{
			this.type = ActionType.Vibration;
		}
	}

	[Serializable]
	public class ActivateActionInfo : ActionInfo
	{
		[SerializeField]
		public GameObject target;

		[SerializeField]
		public bool active;

		public ActivateActionInfo()
		{
			this.type = ActionType.Activate;
		}
	}

	[Serializable]
	public class MethodActionInfo : ActionInfo
	{
		[SerializeField]
		public GameObject target;

		[SerializeField]
		public string methodName = string.Empty;

		public MethodActionInfo()
		{
			this.type = ActionType.Method;
		}
	}
}
