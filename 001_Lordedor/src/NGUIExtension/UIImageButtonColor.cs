using UnityEngine;

/// <summary>
/// Button whose image shows whether it can be pressed: Enable(false) greys the image and stops the
/// button taking touches, Enable(true) brings back the normal colour.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Image Button Color")]
public class UIImageButtonColor : MonoBehaviour
{
	public Color normalColor = Color.white;

	public Color disabledColor = Color.gray;

	public void Enable(bool enable)
	{
		UIButton button = GetComponent<UIButton>();
		if (button != null)
		{
			button.isEnabled = enable;
		}

		Collider col = GetComponent<Collider>();
		if (col != null)
		{
			col.enabled = enable;
		}

		UIWidget image = GetComponentInChildren<UIWidget>();
		if (image != null)
		{
			image.color = enable ? normalColor : disabledColor;
		}
	}
}
