/*
 * Resizes a UIPanel's clip width and height each frame from the UI camera's pixel rect, following
 * the selected Style, and leaves the clip center alone. Start fills in the camera and UIRoot when
 * they are missing, resets any UIDraggablePanel on the panel, and then runs the first resize.
 * Update skips the frame while this object's Animation plays or when target or camera is missing.
 * A changed range can re-clamp the draggable panel, and runOnlyOnce removes the component after
 * its first resize in play mode.
 */
using UnityEngine;
using DrareVo.Util;

[AddComponentMenu("GALVELIO/NGUI Extension/Ratio Panel Clipping Size2")]
[ExecuteInEditMode()]
public class UIRatioPanelClippingSize2 : MonoBehaviour 
{
	#region Member variable value

	public Camera uiCamera;
	public UIPanel target;

	/// <summary>
	/// Horizontal, Vertical and Both scale width and/or height by relativeSize against the screen.
	/// BasedOnHeight scales both sides by the screen height. The two KeepingRatio styles scale
	/// initialSize so it covers or fits inside the screen.
	/// </summary>
	public enum Style : int
	{
		None		= 0,
		Horizontal	= 1,
		Vertical	= 2,
		Both		= 3, 
		
		BasedOnHeight			= 4,
		FillKeepingRatio		= 5,
		FitInternalKeepingRatio	= 6,
	}//Style

	public Style style = Style.None;

	public Vector2 relativeSize		= Vector2.one;
	public Vector2 initialSize		= Vector2.one;
	/// <summary>
	/// Widest aspect allowed when restrictMaxRatio is on; 16:9 caps the width at height × 16/9.
	/// </summary>
	public Vector2 maxRatio			= new Vector2(16, 9);

	public bool runOnlyOnce					= false;
	public bool resetOnChangeClipRange		= false;
	public bool restrictMaxRatio			= false;

	#endregion

	#region Member variable

	private UIRoot mRoot;
	private Animation mAnim;
	private Rect mRect;
	private UIDraggablePanel dragPanel;

	/// <summary>
	/// Looks up the UIDraggablePanel on target once and caches it; while none is found, every
	/// access searches again.
	/// </summary>
	private UIDraggablePanel DragPanel
	{
		get
		{
			if ( dragPanel == null )
			{
				if ( target != null )
				{
					dragPanel = target.GetComponent<UIDraggablePanel>();
				}//if
			}//if
			return dragPanel;
		}//get
	}//DragPanel

	#endregion

	#region Layout

	void Awake()
	{
		mAnim = GetComponent<Animation>();
		mRect = new Rect();
	}//Awake

	void Start()
	{
		if ( uiCamera == null )
		{
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}//if
		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);

		// Parent object's transform info will not be valid at Awake function
		if ( DragPanel != null )
		{
			DragPanel.ResetPosition();
		}//if

		Update();
	}//Start

	void Update()
	{
		if ( target == null )
		{
			return;
		}//if

		if ( mAnim != null && mAnim.isPlaying ) 
		{
			return;
		}//if

		if ( style != Style.None )
		{
			float adjustment = 1f;

			if ( uiCamera != null )
			{
				mRect = uiCamera.pixelRect;
				if ( mRoot != null )
				{
					adjustment = mRoot.pixelSizeAdjustment;
				}//if
			} else {
				return;
			}//if-else

			float screenWidth = mRect.width;
			float screenHeight = mRect.height;
			// When UIRoot rescales pixels, the camera rect is converted to UIRoot units. E.g.
			// 1136×640 pixels with activeHeight 320 scale by 0.5 to 568×320. mRoot is non-null
			// here, since adjustment leaves 1 only through it.
			if ( adjustment != 1f && screenHeight > 1f ) {
				float scale = mRoot.activeHeight / screenHeight;
				screenWidth *= scale;
				screenHeight *= scale;
			}
			if ( restrictMaxRatio )
				screenWidth = Mathf.Min( screenWidth, screenHeight * maxRatio.x / maxRatio.y );

			Vector4 clipRange = target.clipRange;
			if (style == Style.BasedOnHeight)
			{
				clipRange.z = relativeSize.x * screenHeight;
				clipRange.w = relativeSize.y * screenHeight;
			}
			else if (style == Style.FillKeepingRatio)
			{
				float screenRatio = screenWidth / screenHeight;
				float initRatio = initialSize.x / initialSize.y;

				// Cover: initialSize 480×320 (ratio 1.5) on 1136×640 (ratio 1.775) scales by
				// 1136/480 ≈ 2.37 to 1136×757, overflowing vertically.
				if (initRatio < screenRatio)	// 가로가 길면
				{
					float ratio = screenWidth / initialSize.x;
					clipRange.z = screenWidth;
					clipRange.w = initialSize.y * ratio;
				}
				else											// 세로가 길면
				{
					float ratio = screenHeight / initialSize.y;
					clipRange.z = initialSize.x * ratio;
					clipRange.w = screenHeight;
				}//if-else
			}
			else if (style == Style.FitInternalKeepingRatio)
			{
				float screenRatio = screenWidth / screenHeight;
				float initRatio = initialSize.x / initialSize.y;
				
				// Fit: the same numbers take the other branch, scale by 640/320 = 2 and give
				// 960×640, inside the screen.
				if (initRatio > screenRatio)	// 세로가 길면
				{
					float ratio = screenWidth / initialSize.x;
					clipRange.z = screenWidth;
					clipRange.w = initialSize.y * ratio;
				}
				else											// 가로가 길면
				{
					float ratio = screenHeight / initialSize.y;
					clipRange.z = initialSize.x * ratio;
					clipRange.w = screenHeight;
				}//if-else
			}
			else
			{
				if ( style == Style.Both || style == Style.Horizontal )
				{
					clipRange.z = relativeSize.x * screenWidth;
				}//if
				
				if ( style == Style.Both || style == Style.Vertical )
				{
					clipRange.w = relativeSize.y * screenHeight;
				}//if
			}//if-else

			// Writes and re-clamps only on a real change, so a steady screen causes no panel
			// update.
			if (target.clipRange != clipRange)
			{
				target.clipRange = clipRange;

				if (resetOnChangeClipRange && DragPanel != null)
					DragPanel.RestrictWithinBounds(true);
			}//if

			if ( runOnlyOnce )
			{
				// Destroyed only in play mode, so in the editor, where ExecuteInEditMode runs
				// Update, the component stays.
				if ( Application.isPlaying )
					Destroy( this );
			}//if
		}//if
	}//Update

	#endregion
}//UIRatioPanelClippingSize2
