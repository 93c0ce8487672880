using UnityEngine;

/// <summary>
/// A row of a PopupItemListBasePMCR list. The list finds a row by its ItemKey, and the row reports
/// its buttons to eventReceiver, the list's object, by SendMessage with its key.
/// </summary>
public class PopupItemBasePMCR : MonoBehaviour
{
	/// <summary>
	/// The key the list gives the row: a notice, message, gift or mission serial.
	/// </summary>
	public long ItemKey { get; set; }

	/// <summary>
	/// Set by the list when it adds the row.
	/// </summary>
	[System.NonSerialized]
	public GameObject eventReceiver;

	/// <summary>
	/// The row's delete button: by default the list just removes the row (OnRequestDeleteItem).
	/// Rows whose deletion goes to the server override this.
	/// </summary>
	protected virtual void OnClickDelete()
	{
		eventReceiver.SendMessage("OnRequestDeleteItem", ItemKey, SendMessageOptions.DontRequireReceiver);
	}
}
