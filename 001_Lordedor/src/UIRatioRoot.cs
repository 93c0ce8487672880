/*
 * Sets UIRoot.ManualHeight from four serialized integers chosen by NmDisplay.GetRatio(): 640 by
 * default, 720 for 4:3, with the 3:2 value as the fallback. Awake finds the root among this
 * object's parents when none is assigned, then calls Update. The zeroed screen-size cache makes
 * that first call apply a height. Later frames reapply only after a resize or when updateNow is
 * set by Start or the inspector, and each application sends the height to eventListener.
 */
using System;
using UnityEngine;
using DrareVo.Util;

[AddComponentMenu("GALVELIO/NGUI Extension/Ratio Root")]
[ExecuteInEditMode()]
public class UIRatioRoot : MonoBehaviour 
{
	#region Field

	private int screenWidth = 0;
	private int screenHeight = 0;

	[SerializeField]
	private bool						updateNow					= false;
	[SerializeField]
	private UIRoot					target						= null;
	[SerializeField]
	private GameObject			eventListener			= null;
	[SerializeField]
	private int							manualHeight_16_9 = 640;
	[SerializeField]
	private int							manualHeight_5_3	= 640;
	[SerializeField]
	private int							manualHeight_3_2  = 640;
	[SerializeField]
	private int							manualHeight_4_3	= 720;
	[SerializeField]
	private String					eventMethod				= "OnChangeRatioRoot" ;
	
	#endregion

	#region Layout

	/// <summary>
	/// Lets other code replace the listener at runtime.
	/// </summary>
	public GameObject EventListener
	{
		set { eventListener = value; }
		get { return eventListener; }
	}//EventListener

	private void Awake()
	{
		if( target == null )
			target = NGUITools.FindInParents<UIRoot>(gameObject);
		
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
			UpdateRootManualHeight();
			
			updateNow = false;
		}//if
	}//Update

	private void UpdateRootManualHeight()
	{
		// The starting 640 is overwritten by every branch of the switch below.
		int manualHeight = 640;
		switch( NmDisplay.GetRatio() )
		{
			case NmDisplayRatio.Ratio_16_9:
				manualHeight = manualHeight_16_9;
			break;
			
			case NmDisplayRatio.Ratio_5_3:
				manualHeight = manualHeight_5_3;
			break;
			
			case NmDisplayRatio.Ratio_3_2:
				manualHeight = manualHeight_3_2;
			break;
			
			case NmDisplayRatio.Ratio_4_3:
				manualHeight = manualHeight_4_3;
			break;
			
			default:
				manualHeight = manualHeight_3_2;
			break;
		}//switch
		
		if( target != null )
		{
			// Other components that read ManualHeight, such as a scale-by-manual-height component,
			// notice the change on their next frame.
			target.ManualHeight = manualHeight;
		}//if

		if( eventListener != null )
			eventListener.SendMessage( eventMethod, manualHeight, SendMessageOptions.DontRequireReceiver );
	}//UpdateRootManualHeight

	#endregion
}//UIRatioRoot
