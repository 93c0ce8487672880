/*
 * Sets a Transform's local position from one of four serialized vectors, chosen by
 * NmDisplay.GetRatio(), with the 3:2 vector as the fallback. Awake defaults target to this
 * object's transform and calls Update; the zeroed screen-size cache makes that first call apply a
 * position. Later applications happen only after a resize or when updateNow is set by Start or the
 * inspector. Other code can read or overwrite the vector for the current ratio, and each
 * application sends the position to eventListener.
 */
using System;
using UnityEngine;
using DrareVo.Util;

[AddComponentMenu("GALVELIO/NGUI Extension/Ratio Position")]
[ExecuteInEditMode()]
public class UIRatioPosition : MonoBehaviour 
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
	private Vector3					position_16_9			= Vector3.zero;
	[SerializeField]
	private Vector3					position_5_3			= Vector3.zero;
	[SerializeField]
	private Vector3					position_3_2			= Vector3.zero;
	[SerializeField]
	private Vector3					position_4_3			= Vector3.zero;
	[SerializeField]
	private String					eventMethod				= "OnChangeRatioPosition" ;
	
	#endregion

	#region Layout

	/// <summary>
	/// Lets other code replace the listener at runtime; the new one gets the next position message.
	/// </summary>
	public GameObject EventListener
	{
		set { eventListener = value; }
		get { return eventListener; }
	}//EventListener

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
			UpdatePosition();
			
			updateNow = false;
		}//if
	}//Update

	private void UpdatePosition()
	{
		Vector3 	position = Vector3.zero;
		switch( NmDisplay.GetRatio() )
		{
			case NmDisplayRatio.Ratio_16_9:
				position = position_16_9;
			break;
			
			case NmDisplayRatio.Ratio_5_3:
				position = position_5_3;
			break;
			
			case NmDisplayRatio.Ratio_3_2:
				position = position_3_2;
			break;
			
			case NmDisplayRatio.Ratio_4_3:
				position = position_4_3;
			break;
			
			default:
				position = position_3_2;
			break;
		}//switch
		
		if( target != null )
		{
			// The presets are local positions, relative to the target's parent.
			target.localPosition = position;
		}//if

		if( eventListener != null )
			eventListener.SendMessage( eventMethod, position, SendMessageOptions.DontRequireReceiver );
	}//UpdatePosition

	/// <summary>
	/// Returns the stored preset for the current ratio, not the target's actual position, so the
	/// two differ if something else moves the target.
	/// </summary>
	public Vector3 GetCurrentRatioPos()
	{
		Vector3 	position = Vector3.zero;

		switch( NmDisplay.GetRatio() )
		{
			case NmDisplayRatio.Ratio_16_9:
				position = position_16_9;
			break;
			
			case NmDisplayRatio.Ratio_5_3:
				position = position_5_3;
			break;
			
			case NmDisplayRatio.Ratio_3_2:
				position = position_3_2;
			break;
			
			case NmDisplayRatio.Ratio_4_3:
				position = position_4_3;
			break;
			
			default:
				position = position_3_2;
			break;
		}//switch

		return position;
	}//GetCurrentRatioPos

	/// <summary>
	/// Only stores the vector; the target moves to it at the next application, which a resize
	/// triggers.
	/// </summary>
	public void SetCurrentRatioPos( Vector3 position )
	{
		switch( NmDisplay.GetRatio() )
		{
			case NmDisplayRatio.Ratio_16_9:
				position_16_9	= position;
			break;
			
			case NmDisplayRatio.Ratio_5_3:
				position_5_3	= position;
			break;
			
			case NmDisplayRatio.Ratio_3_2:
				position_3_2	= position;
			break;
			
			case NmDisplayRatio.Ratio_4_3:
				position_4_3	= position;
			break;
			
			default:
				position_3_2	= position;
			break;
		}//switch
	}//SetCurrentRatioPos

	#endregion
}//UIRatioPosition
