/*
 * On start, builds a game item for each listed ID that InvDatabase.FindByID resolves, with a
 * random quality and a level in the base item's range, and equips it on this object's
 * InvEquipment, adding one if absent; the component then destroys itself.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to equip a batch of items on an inventory system.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null)
		{
			if (itemIDs.Length > 0)
			{
				InvEquipment eq = GetComponent<InvEquipment>();
			
				if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

				int maxLevel = 12;

				for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
				{
					int itemID = itemIDs[i];
					InvBaseItem baseItem = InvDatabase.FindByID(itemID);

					if (baseItem != null)
					{
						 InvGameItem item = new InvGameItem(itemID, baseItem);
						 // The integer Random.Range excludes its upper bound, so quality is drawn
						 // from 0 to 11.
						 item.quality = (InvGameItem.Quality)Random.Range(0, maxLevel);
						 item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
						 eq.Equip(item);
					}
				}
			}
		}

		Destroy(this);
	}
}
