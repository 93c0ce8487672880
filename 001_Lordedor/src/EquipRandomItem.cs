using UnityEngine;

/// <summary>
/// Creates a random item and equips it. Attach to a newly instantiated equipment slot from the inventory area.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Items come only from the first database, and the list index is passed where an item ID
		// goes.
		System.Collections.Generic.List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int maxLevel = 12;
		int index = Random.Range(0, items.Count);
		InvBaseItem item = items[index];
		InvGameItem gi = new InvGameItem(index, item);
		// Integer Random.Range excludes the upper bound, so quality falls in 0..11.
		gi.quality = (InvGameItem.Quality)Random.Range(0, maxLevel);
		gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
		equipment.Equip(gi);
	}
}
