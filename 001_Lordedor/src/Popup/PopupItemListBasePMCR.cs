using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolled list of rows of type TItem, as the message center tabs and the mission list use.
/// Rows are copies of itemPrefab under list, laid out by grid (which the list's Awake takes from
/// list) and scrolled by dragPanel.
/// </summary>
public class PopupItemListBasePMCR<TItem> : MonoBehaviour where TItem : PopupItemBasePMCR
{
	[SerializeField]
	protected GameObject list;

	[SerializeField]
	protected UIDraggablePanel dragPanel;

	/// <summary>
	/// The row copied for every item.
	/// </summary>
	[SerializeField]
	protected GameObject itemPrefab;

	/// <summary>
	/// The list's own loading mark, shown while its answer is awaited.
	/// </summary>
	[SerializeField]
	protected GameObject loading;

	protected UIGrid grid;

	/// <summary>
	/// The rows in the order they were added.
	/// </summary>
	protected List<TItem> itemList = new List<TItem>();

	/// <summary>
	/// Rows kept from the last showing are laid out again when the list shows.
	/// </summary>
	protected virtual void OnEnable()
	{
		if (null != grid && 0 < itemList.Count)
			grid.Reposition();
	}

	/// <summary>
	/// A list hidden while it waits drops its loading mark.
	/// </summary>
	protected virtual void OnDisable()
	{
		ShowLoading(false);
	}

	protected void ShowLoading(bool show)
	{
		if (null != loading)
			loading.SetActive(show);
	}

	/// <summary>
	/// Adds a row at the end of the list; the caller sets its key and receiver.
	/// </summary>
	protected TItem AddItem()
	{
		GameObject row = NGUITools.AddChild(list, itemPrefab);
		row.SetActive(true);

		TItem item = row.GetComponent<TItem>();
		if (null == item)
			item = row.AddComponent<TItem>();

		itemList.Add(item);
		return item;
	}

	/// <summary>
	/// The row with the given key, or null.
	/// </summary>
	protected TItem FindItem(long itemKey)
	{
		return itemList.Find(item => item.ItemKey == itemKey);
	}

	/// <summary>
	/// Takes the row out of the list at once, so a following Reposition leaves no gap, and
	/// destroys it.
	/// </summary>
	protected void RemoveItem(TItem item)
	{
		itemList.Remove(item);
		DestroyRow(item);
	}

	protected void Clear()
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			DestroyRow(itemList[i]);
		}

		itemList.Clear();
	}

	/// <summary>
	/// A row's delete button, when the row leaves it to the list: the row goes from the list.
	/// </summary>
	void OnRequestDeleteItem(long itemKey)
	{
		TItem item = FindItem(itemKey);
		if (null == item)
			return;

		RemoveItem(item);
		if (null != grid)
			grid.Reposition();
	}

	void DestroyRow(TItem item)
	{
		if (null == item)
			return;

		item.transform.parent = null;
		Destroy(item.gameObject);
	}
}
