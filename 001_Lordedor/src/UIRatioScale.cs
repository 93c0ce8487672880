/*
 * Sets a Transform's local scale from one of four serialized vectors chosen by
 * NmDisplay.GetRatio(); all default to one, and the 3:2 vector is the fallback. Awake defaults
 * target to this object's transform and calls Update. The zeroed screen-size cache makes that
 * first call apply a scale. Later frames reapply only after a resize or when updateNow is set by
 * Start or the inspector. Each application sends the scale to eventListener.
 */
using System;
using UnityEngine;
using DrareVo.Util;

[AddComponentMenu("GALVELIO/NGUI Extension/Ratio Scale")]
[ExecuteInEditMode()]
public class UIRatioScale : MonoBehaviour 
{
	#region Field

	private int screenWidth = 0;
	private int screenHeight = 0;

	[SerializeField]
	private bool						updateNow					= false;
	[SerializeField]
	private Transform				target						= null;
	[SerializeField]
	private GameObject			eventListener			= null;
	[SerializeField]
	private Vector3					scale_16_9				= Vector3.one;
	[SerializeField]
	private Vector3					scale_5_3					= Vector3.one;
	[SerializeField]
	private Vector3					scale_3_2					= Vector3.one;
	[SerializeField]
	private Vector3					scale_4_3					= Vector3.one;
	[SerializeField]
	private String					eventMethod				= "OnChangeRatioScale" ;
	
	#endregion

	#region Layout

	private void Awake()
	{
		if( target == null )
			target = this.transform;
		
		Update();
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
			UpdateScale();
			
			updateNow = false;
		}//if
	}//Update

	private void UpdateScale()
	{
		Vector3		scale = Vector3.one;
		switch( NmDisplay.GetRatio() )
		{
			case NmDisplayRatio.Ratio_16_9:
				scale = scale_16_9;
			break;
			
			case NmDisplayRatio.Ratio_5_3:
				scale = scale_5_3;
			break;
			
			case NmDisplayRatio.Ratio_3_2:
				scale = scale_3_2;
			break;
			
			case NmDisplayRatio.Ratio_4_3:
				scale = scale_4_3;
			break;
			
			default:
				scale = scale_3_2;
			break;
		}//switch
		
		if( target != null )
		{
			// Overwrites the whole local scale, so any scale set by other code is lost at the next
			// resize.
			target.localScale = scale;
		}//if

		if( eventListener != null )
			eventListener.SendMessage( eventMethod, scale, SendMessageOptions.DontRequireReceiver );
	}//UpdateScale

	#endregion
}//UIRatioScale
