using UnityEngine;

/// <summary>
/// Input field for chat. On a device with a touch keyboard, the keyboard's own text box is hidden
/// while the field is selected, so the typed text shows only in the field. The owner saves
/// TouchScreenKeyboard.hideInput before and restores it after.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Input Ex")]
public class UIInputEx : UIInput
{
	public bool hideKeyboardInput = true;

	protected override void OnSelectionChanged(bool isSelected)
	{
		if (isSelected && TouchScreenKeyboard.isSupported)
		{
			TouchScreenKeyboard.hideInput = hideKeyboardInput;
		}
	}
}
