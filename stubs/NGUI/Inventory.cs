// Stands in for NGUI's inventory example (InvBaseItem, InvGameItem, InvEquipment, InvDatabase,
// UIItemSlot), written from the game's EquipItems, EquipRandomItem and UIEquipmentSlot.

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What an item is: its name, the slot it goes in and the levels it comes in.
/// </summary>

[System.Serializable]
public class InvBaseItem
{
	public enum Slot
	{
		None,
		Head,
		Body,
		Hands,
		Legs,
		Feet,
		Weapon,
		Shield,
		Trinket,
	}

	public int id = 0;
	public string name = "";
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

/// <summary>
/// One item owned by a player: a base item at a level and quality.
/// </summary>

[System.Serializable]
public class InvGameItem
{
	public enum Quality
	{
		Poor,
		Worn,
		Common,
		Sturdy,
		Fine,
		Polished,
		Superior,
		Masterwork,
		Rare,
		Enchanted,
		Epic,
		Legendary,
	}

	InvBaseItem mBaseItem;

	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem (int id, InvBaseItem bi)
	{
		mBaseItem = bi;
	}

	public InvBaseItem baseItem { get { return mBaseItem; } }

	public string name
	{
		get { return (mBaseItem != null) ? quality + " " + mBaseItem.name : null; }
	}
}

/// <summary>
/// The items worn by a character, one per slot.
/// </summary>

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems;

	/// <summary>
	/// Puts the item in its slot and returns what was there before (or the item itself when it
	/// cannot be worn).
	/// </summary>

	public InvGameItem Equip (InvGameItem item)
	{
		if (item == null || item.baseItem == null) return item;
		return Replace(item.baseItem.slot, item);
	}

	/// <summary>
	/// Puts the item (or nothing) in the slot and returns what was there. An item made for
	/// another slot is returned unchanged.
	/// </summary>

	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None) return item;
		if (item != null && (item.baseItem == null || item.baseItem.slot != slot)) return item;

		int index = (int)slot - 1;
		int count = System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length - 1;
		if (mItems == null || mItems.Length < count) System.Array.Resize(ref mItems, count);

		InvGameItem prev = mItems[index];
		mItems[index] = item;
		return prev;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		if (slot == InvBaseItem.Slot.None || mItems == null) return null;
		int index = (int)slot - 1;
		return (index < mItems.Length) ? mItems[index] : null;
	}
}

/// <summary>
/// A list of base items. Every enabled database is listed in InvDatabase.list.
/// </summary>

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> mDatabases = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	static public InvDatabase[] list { get { return mDatabases.ToArray(); } }

	protected void OnEnable () { if (!mDatabases.Contains(this)) mDatabases.Add(this); }

	protected void OnDisable () { mDatabases.Remove(this); }

	/// <summary>
	/// The base item with the id in any database.
	/// </summary>

	static public InvBaseItem FindByID (int id)
	{
		for (int i = 0; i < mDatabases.Count; ++i)
		{
			List<InvBaseItem> items = mDatabases[i].items;
			for (int b = 0; b < items.Count; ++b)
			{
				if (items[b] != null && items[b].id == id) return items[b];
			}
		}
		return null;
	}
}

/// <summary>
/// A slot showing one item. A click swaps the item in the slot with the one being carried.
/// </summary>

public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem mCarried;

	public UILabel label;

	InvGameItem mItem;

	/// <summary>
	/// The item the slot shows.
	/// </summary>

	protected abstract InvGameItem observedItem { get; }

	/// <summary>
	/// Puts the item in the slot and returns the one taken out; by default nothing is placed.
	/// </summary>

	protected virtual InvGameItem Replace (InvGameItem item)
	{
		return item;
	}

	void OnClick ()
	{
		if (mCarried != null)
		{
			mCarried = Replace(mCarried);
		}
		else if (observedItem != null)
		{
			mCarried = Replace(null);
		}
		UpdateLabel();
	}

	protected void Update ()
	{
		if (observedItem != mItem) UpdateLabel();
	}

	void UpdateLabel ()
	{
		mItem = observedItem;
		if (label != null) label.text = (mItem != null) ? mItem.name : "";
	}
}
