/*
 * Scales this object uniformly so that a layout authored at a recorded screen size and manual
 * height keeps its proportions, with the scale capped at 1. Update recalculates whenever
 * UIRoot.ManualHeight or the screen size differs from the cached values.
 */
using UnityEngine;

[AddComponentMenu("GALVELIO/NGUI Extension/Ratio Scale By Manual Height")]
[ExecuteInEditMode()]
public class UIRatioScaleByManualHeight : MonoBehaviour
{
	[SerializeField]
	private int manualHeight;			// recorded manual height
	[SerializeField]
	private int width;						// recorded width
	[SerializeField]
	private int height;						// recorded height
	
	private UIRoot	root;	
	/// <summary>
	/// Values seen at the last CalcScale, compared in Update to detect a change.
	/// </summary>
	private int curManualHeight;	// current manual height
	private int curWidth;				// current width
	private int curHeight;			// current height

	void Awake()
	{
		root = GetComponentInParent<UIRoot>();
	}
	
	void Start()
	{
		if( root == null )
		{
			root = GetComponentInParent<UIRoot>();
			// Without a UIRoot there is nothing to measure, and Update then stays idle.
			if( root == null ) return;
		}
		
		CalcScale();
	}
	
	void Update()
	{
		if( root == null ) return;
		
		if ( curManualHeight != root.ManualHeight ||
		     curWidth != Screen.width ||
		     curHeight != Screen.height )
		{
			CalcScale();
		}
	}

	void CalcScale()
	{
		curManualHeight = root.ManualHeight;
		curWidth = Screen.width;
		curHeight = Screen.height;
		
		// Aspect factor times manual-height factor. E.g. recorded 960×640 with manual 640, shown
		// at 1024×768 with manual 640: (640/960)/(768/1024) = 0.889, times 1, gives 0.889.
		float scale = ( (float)height / width / ( (float)curHeight / curWidth ) ) * ( (float)curManualHeight / manualHeight );
		if( scale > 1.0f )
			scale = 1.0f;				// maximum scale is 1
		
		gameObject.transform.localScale = new Vector3( scale, scale, scale );
	}
}
