/*
 * Writes a UIPanel's clip rectangle and softness from one of four serialized presets, chosen by
 * NmDisplay.GetRatio(), with the 3:2 preset as the fallback. Awake calls Update at once, and the
 * zeroed screen-size cache forces an application there. Later frames reapply only after a resize
 * or when updateNow is set, which Start does once and the inspector can also do. Each pass hands
 * the chosen PanelClipping object to eventListener, whether or not a panel is assigned.
 */
using System;
using UnityEngine;
using DrareVo.Util;

[AddComponentMenu("GALVELIO/NGUI Extension/Ratio Panel Clipping")]
[ExecuteInEditMode()]
public class UIRatioPanelClipping : MonoBehaviour 
{
	#region Inner class

	[Serializable]
	private class PanelClipping
	{
		public Vector2 center 		= Vector2.zero;
		public Vector2 size 			= Vector2.one;
		public Vector2 softness 	= Vector2.one;
	}//PanelClipping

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
	private PanelClipping   panelClipping_16_9 = new PanelClipping();
	[SerializeField]
	private PanelClipping   panelClipping_5_3  = new PanelClipping();
	[SerializeField]
	private PanelClipping   panelClipping_3_2  = new PanelClipping();
	[SerializeField]
	private PanelClipping   panelClipping_4_3  = new PanelClipping();
	[SerializeField]
	private String					eventMethod				= "OnChangeRatioPanelClipping" ;
	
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
		PanelClipping	panelClipping = null;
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
			// clipRange holds center in x,y and width,height in z,w; as a Vector4 struct it is
			// copied, edited and written back. E.g. center (0, 50) and size (480, 300) give (0,
			// 50, 480, 300).
			Vector4	clipRange = target.clipRange;
			clipRange.x = panelClipping.center.x;
			clipRange.y = panelClipping.center.y;
			clipRange.z = panelClipping.size.x;
			clipRange.w = panelClipping.size.y;
			
			target.clipRange = clipRange;

			// Replaces the panel's softness outright with the preset value.
			target.clipSoftness = panelClipping.softness;
		}//if

		if( eventListener != null )
			eventListener.SendMessage( eventMethod, panelClipping, SendMessageOptions.DontRequireReceiver );
	}//UpdatePanelClipping

	#endregion
}//UIRatioPanelClipping
