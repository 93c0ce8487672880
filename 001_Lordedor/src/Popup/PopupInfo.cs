using UnityEngine;

/// <summary>
/// The record PopupTools keeps for every open popup: the popup's object and the layer it stacks
/// on. PopupTools.AddPopup adds it to a fresh popup, and Register reads the layer stored here.
/// </summary>
public class PopupInfo : MonoBehaviour
{
	/// <summary>
	/// The popup object made last whose popup script has not been taken yet. A prefab without
	/// its script gets it from PopupBase&lt;T&gt;.Instance, which takes the object from here.
	/// </summary>
	static PopupInfo unclaimed = null;

	GameObject target = null;

	public PopupLayer popupLayer = PopupLayer.Normal;

	/// <summary>
	/// The popup's root object. Until PopupTools sets it, the record stands for its own object.
	/// </summary>
	public GameObject popupObject
	{
		get
		{
			if (target == null)
				return gameObject;

			return target;
		}
		set
		{
			target = value;
		}
	}

	void Awake()
	{
		unclaimed = this;
	}

	/// <summary>
	/// Returns the newest popup object that no popup script has taken, and marks it taken. Null
	/// when there is none, or when it has been destroyed.
	/// </summary>
	public static GameObject TakeUnclaimed()
	{
		PopupInfo info = unclaimed;
		unclaimed = null;

		if (info == null)
			return null;

		return info.popupObject;
	}

	/// <summary>
	/// Called by a popup script as it wakes on its object, so that object is not handed out again.
	/// </summary>
	public static void Claim(GameObject popupObject)
	{
		if (unclaimed != null && unclaimed.popupObject == popupObject)
			unclaimed = null;
	}
}
