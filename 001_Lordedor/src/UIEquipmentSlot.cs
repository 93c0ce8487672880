using UnityEngine;

/// <summary>
/// Item slot that works with the InvEquipment class.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem
	{
		get
		{
			// With no equipment assigned, the slot shows nothing.
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Check to see if the item can actually be placed into this slot before replacing it.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment, the offered item is returned unchanged instead of being placed.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
