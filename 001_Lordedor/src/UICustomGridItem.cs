/*
 * When destroyed, asks the grid it was assigned, if any, to remove this transform.
 */
using UnityEngine;

public class UICustomGridItem : MonoBehaviour
{
    UICustomGrid customGrid;
    public UICustomGrid CustomGrid
    {
        set
        {
            customGrid = value;
        }
    }

	void OnDestroy()
	{
		if (customGrid != null)
        {
            customGrid.RemoveItem(transform);
        }
	}
}
