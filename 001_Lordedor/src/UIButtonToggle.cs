/*
 * Toggles a button's icons and target object and keeps the label and icons centred on the
 * background. Clicking or setting Toggle flips the state, plays each icon tweener in that
 * direction and sets the target active to match; Start applies the initial state. Whenever the
 * label text changes, AdjustWidgets re-centres the group of label, margin and icon.
 */
using UnityEngine;

/// <summary>
/// Attach to a collider with an UIButton.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Toggle Button")]
public class UIButtonToggle : MonoBehaviour
{
	public bool toggle = false;
	public GameObject target;

	public UITweener[] toggleIcons;
	public UISprite background;
	public UILabel label;

	public float left = 0.0f;
	public float margine = 0.0f;
	
	private string text = string.Empty;
	
	void Update () {
		if(label != null)
			if(text != label.text) {
				text = label.text;
				AdjustWidgets();
			}
	}
	
	private void AdjustWidgets() {
		if(label == null || toggleIcons == null || toggleIcons.Length == 0)
			return;
		
		Transform labelTm = label.cachedTransform;
		Vector3 bgScale = background.cachedTransform.localScale;
		Vector3 labelPos = label.cachedTransform.localPosition;
		Vector3 labelScale = labelTm.localScale;
		Vector3 toggleScale = toggleIcons[0].transform.localScale;
		
		Vector3 labelSize = label.relativeSize;
		labelSize.x *= labelScale.x;
		labelSize.y *= labelScale.y;
		labelSize.z = 1.0f;
		
		// The group is centred in the background width, then shifted by left: background 200,
		// label 100, margine 10 and icon 30 give (200−140)/2 = 30, with the icons at 30+100+10 =
		// 140.
		float posX = (bgScale.x - (labelSize.x + margine + toggleScale.x)) / 2.0f + left;
		
		label.transform.localPosition = new Vector3(posX, labelPos.y, labelPos.z);
		
		for(int i = 0 ; i < toggleIcons.Length; ++i) {
			toggleIcons[i].transform.localPosition = new Vector3(posX + labelSize.x + margine, toggleIcons[i].transform.localPosition.y, toggleIcons[i].transform.localPosition.z);
		}
	}
	

	void Awake()
	{
		AdjustWidgets();
	}

	void Start() { OnToggle(); }

	/// <summary>
	/// Whether the button toggle.
	/// </summary>

	public bool Toggle
	{
		get { return toggle; }
		set { toggle = value; OnToggle(); }
	}

	void OnToggle ()
	{
		if(toggleIcons != null) {
			for (int i = 0; i < toggleIcons.Length; i++)
				toggleIcons[i].Play(toggle);
		}

		if (target != null) NGUITools.SetActive(target, toggle);
	}

	/// <summary>
	/// Invoked by UIButton.
	/// </summary>

	void OnClick ()
	{
		toggle = !toggle;
		OnToggle();
	}
}
