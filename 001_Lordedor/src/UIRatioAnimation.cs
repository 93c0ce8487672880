/*
 * Swaps the clip of an Animation component to one of four serialized clips, chosen by the category
 * NmDisplay.GetRatio() returns; any other category uses the 3:2 clip. Update compares the cached
 * screen size each frame and raises updateNow on a change, so the swap check runs once per resize,
 * and Start raises the flag once more for the first frame. A swap during playback keeps the
 * playback time, and every real swap sends the new clip to eventListener.
 */
using System;
using UnityEngine;
using DrareVo.Util;

[AddComponentMenu("GALVELIO/NGUI Extension/Ratio Animation")]
[ExecuteInEditMode()]
public class UIRatioAnimation : MonoBehaviour 
{
	#region Field

	/// <summary>
	/// Last seen screen size; starting at zero makes the first Update always count as a change.
	/// </summary>
	private int screenWidth = 0;
	private int screenHeight = 0;
	
	[SerializeField]
	private bool						updateNow				= false;
	[SerializeField]
	private Animation				target					= null;
	[SerializeField]
	private AnimationClip		animation_16_9 	= null;
	[SerializeField]
	private AnimationClip		animation_5_3		= null;
	[SerializeField]
	private AnimationClip  	animation_3_2		= null;
	[SerializeField]
	private AnimationClip		animation_4_3   = null;
	[SerializeField]
	private GameObject			eventListener		= null;
	[SerializeField]
	private String					eventMethod			= "OnChangeRatioAnimation" ;
	
	#endregion

	#region Layout

	private void Awake()
	{
		if( target == null )
			target = GetComponent<Animation>();
		
		UpdateTargetAnimation();
	}//Awake

	private void Start() 
	{
		updateNow = true;
	}//Start

	private void Update()
	{
		if( screenWidth != Screen.width ||
		    screenHeight != Screen.height )
		{
			screenWidth = Screen.width;
			screenHeight = Screen.height;
			
			updateNow = true;
		}//if
		
		if( updateNow )
		{
			UpdateTargetAnimation();
			
			updateNow = false;
		}//if
	}//Update

	private void UpdateTargetAnimation()
	{
		AnimationClip animClip = null;
		switch( NmDisplay.GetRatio() )
		{
			case NmDisplayRatio.Ratio_16_9:
				animClip = animation_16_9;
			break;
			
			case NmDisplayRatio.Ratio_5_3:
				animClip = animation_5_3;
			break;
			
			case NmDisplayRatio.Ratio_3_2:
				animClip = animation_3_2;
			break;
			
			case NmDisplayRatio.Ratio_4_3:
				animClip = animation_4_3;
			break;
			
			default:
				animClip = animation_3_2;
			break;
		}//switch
		
		if( target != null )
		{
			// Nothing happens when the chosen clip is unset or has the same name as the current
			// clip, so the listener hears only real swaps.
			if( animClip != null &&
			    ( target.clip == null || target.clip.name != animClip.name ) )
			{
				if( target.isPlaying && target.clip != null )
				{
					// The time must be read before reassigning, because target.clip names the new
					// clip afterwards.
					AnimationState state = target[ target.clip.name ];
					float time = state.time;
					
					target.clip = animClip;
					target.Stop();
					target.Play();
					
					// Restores the saved time on the new clip's state, e.g. a 4:3 clip stopped 1.5
					// s in resumes its 16:9 clip at 1.5 s.
					state = target[ target.clip.name ];
					state.time = time;
				}//if
				else
				{
					target.clip = animClip;
				}//if-else
				

				if( eventListener != null )
					eventListener.SendMessage( eventMethod, animClip );
			}//if
		}//if
	}//UpdateTargetAnimation

	#endregion
}//UIRatioAnimation
