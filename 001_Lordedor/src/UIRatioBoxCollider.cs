/*
 * Applies one of four serialized center/size pairs to a BoxCollider, chosen by
 * NmDisplay.GetRatio(), with the 3:2 pair for any other category. Awake calls Update directly, and
 * because the cached screen size starts at zero, that call always applies a size. After that,
 * Update reapplies only when Screen.width or Screen.height changes or when updateNow is set, which
 * Start does once and the inspector can also do. Each application sends the chosen BoxColliderSize
 * to eventListener.
 */
using System;
using UnityEngine;
using DrareVo.Util;

[AddComponentMenu("GALVELIO/NGUI Extension/Ratio BoxCollider")]
[ExecuteInEditMode()]
public class UIRatioBoxCollider : MonoBehaviour 
{
	#region Inner class

	[Serializable]
	private class BoxColliderSize
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size 	= Vector3.zero;
	}//BoxColliderSize

	#endregion

	#region Field

	private int screenWidth = 0;
	private int screenHeight = 0;

	[SerializeField]
	private bool						updateNow			= false;
	[SerializeField]
	private BoxCollider			target				= null;
	[SerializeField]
	private GameObject			eventListener = null;
	[SerializeField]
	private BoxColliderSize boxColliderSize_16_9	= new BoxColliderSize();
	[SerializeField]
	private BoxColliderSize boxColliderSize_5_3  	= new BoxColliderSize();
	[SerializeField]
	private BoxColliderSize boxColliderSize_3_2  	= new BoxColliderSize();
	[SerializeField]
	private BoxColliderSize boxColliderSize_4_3  	= new BoxColliderSize();
	[SerializeField]
	private String					eventMethod			= "OnChangeRatioBoxCollider" ;
	
	#endregion

	#region Layout

	private void Awake()
	{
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
			UpdateBoxColliderSize();
			
			updateNow = false;
		}//if
	}//Update

	private void UpdateBoxColliderSize()
	{
		BoxColliderSize	size = null;
		switch( NmDisplay.GetRatio() )
		{
			case NmDisplayRatio.Ratio_16_9:
				size 			= boxColliderSize_16_9;
			break;
			
			case NmDisplayRatio.Ratio_5_3:
				size 			= boxColliderSize_5_3;
			break;
			
			case NmDisplayRatio.Ratio_3_2:
				size 			= boxColliderSize_3_2;
			break;
			
			case NmDisplayRatio.Ratio_4_3:
				size 			= boxColliderSize_4_3;
			break;
			
			default:
				size 			= boxColliderSize_3_2;
			break;
		}//switch
		
		if( target != null )
		{
			target.center = size.center;
			target.size 	= size.size;
		}//if

		// Sent even when target is null; DontRequireReceiver lets the listener lack a handler
		// without an error.
		if( eventListener != null )
			eventListener.SendMessage( eventMethod, size, SendMessageOptions.DontRequireReceiver );
	}//UpdateBoxColliderSize

	#endregion
}//UIRatioBoxCollider
