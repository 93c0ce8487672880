/*
 * Sets the position and size of a UIPanel's clip rectangle from one of four serialized presets,
 * chosen by NmDisplay.GetRatio(), with the 3:2 preset as the fallback; softness is left as it is.
 * Awake calls Update at once, and the zeroed screen-size cache forces a first application. Later
 * frames reapply only after a resize or when updateNow is set by Start or the inspector. The
 * vertical center is corrected by the panel's own y position, and the chosen preset is sent to
 * eventListener.
 */
using System;
using UnityEngine;
using DrareVo.Util;

[AddComponentMenu("GALVELIO/NGUI Extension/Ratio Panel Clipping Size")]
[ExecuteInEditMode()]
public class UIRatioPanelClippingSize : MonoBehaviour 
{
	#region Inner class

	[Serializable]
	private class PanelClippingSize
	{
		public Vector2 center 		= Vector2.zero;
		public Vector2 size 			= Vector2.one;
	}//PanelClippingSize

	#endregion

	#region Field

	private int screenWidth = 0;
	private int screenHeight = 0;
	
	[SerializeField]
	private bool						updateNow			= false;
	[SerializeField]
	private UIPanel					target = null;
	[SerializeField]
	private GameObject			eventListener = null;
	[SerializeField]
	private PanelClippingSize   panelClipping_16_9 = new PanelClippingSize();
	[SerializeField]
	private PanelClippingSize   panelClipping_5_3  = new PanelClippingSize();
	[SerializeField]
	private PanelClippingSize   panelClipping_3_2  = new PanelClippingSize();
	[SerializeField]
	private PanelClippingSize   panelClipping_4_3  = new PanelClippingSize();
	[SerializeField]
	private String					eventMethod				= "OnChangeRatioPanelClippingSize" ;
	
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
			UpdatePanelClipping();
			
			updateNow = false;
		}//if
	}//Update

	private void UpdatePanelClipping()
	{
		PanelClippingSize	panelClipping = null;
		switch( NmDisplay.GetRatio() )
		{
			case NmDisplayRatio.Ratio_16_9:
				panelClipping = panelClipping_16_9;
			break;
			
			case NmDisplayRatio.Ratio_5_3:
				panelClipping = panelClipping_5_3;
			break;
			
			case NmDisplayRatio.Ratio_3_2:
				panelClipping = panelClipping_3_2;
			break;
			
			case NmDisplayRatio.Ratio_4_3:
				panelClipping = panelClipping_4_3;
			break;
			
			default:
				panelClipping = panelClipping_3_2;
			break;
		}//switch
		
		if( target != null )
		{
			// The y position is read at every refresh, so a panel that has moved since the last
			// resize is corrected on the next one.
			Vector3 localPosition = target.transform.localPosition;
			Vector4	clipRange = target.clipRange;
			clipRange.x = panelClipping.center.x;
			// Subtracting the panel's local y makes local y plus clip y equal the preset y, so the
			// clip area stays put in the parent even if the panel moves. E.g. localPosition.y 100
			// and center.y 20 give clipRange.y -80. The x axis gets no such correction.
			clipRange.y = -localPosition.y + panelClipping.center.y;
			clipRange.z = panelClipping.size.x;
			clipRange.w = panelClipping.size.y;
			
			target.clipRange = clipRange;
		}//if

		if( eventListener != null )
			eventListener.SendMessage( eventMethod, panelClipping, SendMessageOptions.DontRequireReceiver );
	}//UpdatePanelClipping

	#endregion
}//UIRatioPanelClippingSize
