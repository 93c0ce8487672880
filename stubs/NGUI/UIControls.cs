// Stands in for NGUI's controls (UIButton, UIButtonMessage, UICheckbox, UISlider, UIPopupList,
// UIInput), written from their callers in the game. They react to the messages NGUI's event system
// delivers (OnClick, OnPress, OnSelect...) and tell their receivers by message and by delegate.
// Message receivers are set by code: they are not filled in like scene references, so an unset
// receiver stays null (nothing is sent, or the object itself receives, as each control says).

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button that can be switched off: its collider stops taking touches and its widget greys.
/// With a collider, the button is enabled while the collider is.
/// </summary>

public class UIButton : MonoBehaviour
{
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	bool mEnabled = true;
	bool mColorSaved = false;
	Color mDefaultColor = Color.white;

	public virtual bool isEnabled
	{
		get
		{
			Collider col = NGUITools.Find<Collider>(gameObject);
			return (col != null) ? col.enabled : mEnabled;
		}
		set
		{
			mEnabled = value;

			Collider col = NGUITools.Find<Collider>(gameObject);
			if (col != null) col.enabled = value;

			UIWidget widget = NGUITools.Find<UIWidget>(gameObject);
			if (widget != null)
			{
				if (!mColorSaved)
				{
					mColorSaved = true;
					mDefaultColor = widget.color;
				}
				widget.color = value ? mDefaultColor : disabledColor;
			}
		}
	}
}

/// <summary>
/// Sends a message to a target (itself when none is set) when the object is clicked or pressed.
/// The message carries the clicked object.
/// </summary>

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	// Null means the object itself: not filled in like a scene reference.
	[System.NonSerialized] public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnDoubleClick ()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	void OnPress (bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void OnHover (bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
	}

	void Send ()
	{
		if (string.IsNullOrEmpty(functionName)) return;

		GameObject receiver = (target != null) ? target : gameObject;

		if (includeChildren)
		{
			Transform[] all = receiver.GetComponentsInChildren<Transform>();
			for (int i = 0; i < all.Length; ++i)
			{
				all[i].gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>
/// A check box: a click flips it. When its state changes it tells onStateChange and sends
/// functionName (with the new state) to eventReceiver.
/// </summary>

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange (bool state);

	static public UICheckbox current;

	/// <summary>
	/// Whether a click may clear a checked box; when false, a checked box stays checked until code
	/// clears it (as in a group where one option is always chosen).
	/// </summary>
	public bool optionCanBeNone = true;

	[System.NonSerialized] public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public OnStateChange onStateChange;

	[HideInInspector][SerializeField] bool mChecked = false;

	public bool isChecked
	{
		get { return mChecked; }
		set { Set(value); }
	}

	void OnClick ()
	{
		if (!enabled) return;
		if (mChecked && !optionCanBeNone) return;
		Set(!mChecked);
	}

	void Set (bool state)
	{
		if (mChecked == state) return;
		mChecked = state;

		current = this;
		if (onStateChange != null) onStateChange(state);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
		}
		current = null;
	}
}

/// <summary>
/// A slider holding a value from 0 to 1. A change is told to onValueChange and sent as
/// functionName (with the value) to eventReceiver.
/// </summary>

public class UISlider : MonoBehaviour
{
	public delegate void OnValueChange (float val);

	static public UISlider current;

	[System.NonSerialized] public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	/// <summary>
	/// Number of allowed values, spread evenly from 0 to 1; 0 or 1 for any value.
	/// </summary>
	public int numberOfSteps = 0;

	public OnValueChange onValueChange;

	[HideInInspector][SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(rawValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return rawValue;
		}
		set
		{
			float before = sliderValue;
			rawValue = Mathf.Clamp01(value);
			float after = sliderValue;

			if (before != after)
			{
				current = this;
				if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				{
					eventReceiver.SendMessage(functionName, after, SendMessageOptions.DontRequireReceiver);
				}
				if (onValueChange != null) onValueChange(after);
				current = null;
			}
		}
	}
}

/// <summary>
/// A drop-down list of strings. Choosing an item shows it in textLabel, tells onSelectionChange and
/// sends functionName (with the item) to eventReceiver. An item is chosen by code through
/// selection, or by the OnItemClick message that a click on an item of the open list delivers.
/// </summary>

public class UIPopupList : MonoBehaviour
{
	public delegate void OnSelectionChange (string item);

	static public UIPopupList current;

	public List<string> items = new List<string>();
	public UILabel textLabel;
	[System.NonSerialized] public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public OnSelectionChange onSelectionChange;

	[HideInInspector][SerializeField] string mSelectedItem;

	public string selection
	{
		get
		{
			return mSelectedItem;
		}
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			ShowSelection();

			current = this;
			if (onSelectionChange != null) onSelectionChange(value);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
			}
			current = null;
		}
	}

	/// <summary>
	/// Text shown for an item.
	/// </summary>

	protected virtual string DisplayText (string item)
	{
		return item;
	}

	void ShowSelection ()
	{
		if (textLabel != null) textLabel.text = (mSelectedItem != null) ? DisplayText(mSelectedItem) : "";
	}

	protected void Start ()
	{
		if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) selection = items[0];
		else ShowSelection();
	}

	void OnItemClick (string item)
	{
		if (enabled && items.Contains(item)) selection = item;
	}
}

/// <summary>
/// A text field. Its label shows the text, or defaultText while the field is empty and not selected.
/// Typing (Type) changes the text and sends OnInputChanged to the object; Return, or Submit, sends
/// functionName (with the text) to eventReceiver, or to the object itself when none is set.
/// </summary>

public class UIInput : MonoBehaviour
{
	public delegate void OnSubmit (string inputString);

	static public UIInput current;

	public UILabel label;

	/// <summary>
	/// Longest text allowed; 0 for no limit.
	/// </summary>
	public int maxChars = 0;

	[System.NonSerialized] public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	public OnSubmit onSubmit;

	[HideInInspector][SerializeField] string mDefaultText = "";

	string mText = "";
	bool mSelected = false;

	public string text
	{
		get
		{
			return mText;
		}
		set
		{
			mText = Limit(value);
			UpdateLabel();
		}
	}

	public string defaultText
	{
		get
		{
			return mDefaultText;
		}
		set
		{
			mDefaultText = (value != null) ? value : "";
			UpdateLabel();
		}
	}

	/// <summary>
	/// Whether the field has the keyboard. A change is sent to the object as OnSelect.
	/// </summary>

	public bool selected
	{
		get
		{
			return mSelected;
		}
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			OnSelectionChanged(value);
			UpdateLabel();
			gameObject.SendMessage("OnSelect", value, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Called when the field gains or loses the keyboard.
	/// </summary>

	protected virtual void OnSelectionChanged (bool isSelected)
	{
	}

	protected void Start ()
	{
		// The label's first text is what an empty field shows.
		if (label != null && string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
		UpdateLabel();
	}

	protected void Update ()
	{
		if (mSelected && Input.GetKeyDown(KeyCode.Return)) Submit();
	}

	void OnSelect (bool isSelected)
	{
		selected = isSelected;
	}

	/// <summary>
	/// Replaces the text as typing does: the field is selected, the text is cut to maxChars and
	/// OnInputChanged is sent to the object.
	/// </summary>

	public void Type (string typed)
	{
		selected = true;
		mText = Limit(typed);
		UpdateLabel();

		current = this;
		gameObject.SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
		current = null;
	}

	/// <summary>
	/// Sends the text as the Return key does.
	/// </summary>

	public void Submit ()
	{
		current = this;
		if (onSubmit != null) onSubmit(mText);

		GameObject receiver = (eventReceiver != null) ? eventReceiver : gameObject;
		if (!string.IsNullOrEmpty(functionName))
		{
			receiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
		}
		current = null;
	}

	string Limit (string value)
	{
		string v = (value != null) ? value : "";
		if (maxChars > 0 && v.Length > maxChars) v = v.Substring(0, maxChars);
		return v;
	}

	void UpdateLabel ()
	{
		if (label == null) return;
		label.text = (string.IsNullOrEmpty(mText) && !mSelected) ? mDefaultText : mText;
	}
}
