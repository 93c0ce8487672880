// Stands in for NGUI's layout components (UIGrid, UITable), written from their callers in the game.
// They place their children in cells (grid) or one after another by their measured size (table).

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out its children in cells of a fixed size, row by row or column by column.
/// </summary>

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;

	/// <summary>
	/// Cells on a line before the next line starts; 0 for a single line.
	/// </summary>
	public int maxPerLine = 0;

	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
	public bool sorted = false;
	public bool hideInactive = true;

	protected bool mStarted = false;

	protected void Start ()
	{
		mStarted = true;
		Reposition();
	}

	protected void Update ()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Places the children now; before Start it waits for Start.
	/// </summary>

	public virtual void Reposition ()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}

		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();

		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
		}

		if (sorted) list.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });

		int x = 0;
		int y = 0;

		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float depth = t.localPosition.z;

			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

/// <summary>
/// Lays out its children one after another by their measured size, in rows of a number of columns.
/// </summary>

public class UITable : MonoBehaviour
{
	public enum Direction
	{
		Down,
		Up,
	}

	/// <summary>
	/// Children on a row before the next row starts; 0 for a single row.
	/// </summary>
	public int columns = 0;

	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false;
	public bool hideInactive = true;

	bool mReposition = false;
	protected bool mStarted = false;

	/// <summary>
	/// Set to lay the children out again on the next frame.
	/// </summary>

	public bool repositionNow
	{
		get { return mReposition; }
		set { if (value) mReposition = true; }
	}

	protected void Start ()
	{
		mStarted = true;
		Reposition();
	}

	protected void Update ()
	{
		if (mReposition) Reposition();
	}

	/// <summary>
	/// The children that take part in the layout, in order.
	/// </summary>

	protected List<Transform> children
	{
		get
		{
			Transform myTrans = transform;
			List<Transform> list = new List<Transform>();

			for (int i = 0; i < myTrans.childCount; ++i)
			{
				Transform t = myTrans.GetChild(i);
				if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
			}

			if (sorted) list.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
			return list;
		}
	}

	public virtual void Reposition ()
	{
		if (!mStarted)
		{
			mReposition = true;
			return;
		}
		mReposition = false;

		List<Transform> list = children;
		float xOffset = 0f;
		float yOffset = 0f;
		float rowHeight = 0f;
		int column = 0;

		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t);
			Vector3 scale = t.localScale;
			float width = (b.max.x - b.min.x) * scale.x;
			float height = (b.max.y - b.min.y) * scale.y;

			Vector3 pos = t.localPosition;
			pos.x = xOffset + padding.x - b.min.x * scale.x;

			if (direction == Direction.Down) pos.y = -yOffset - padding.y - b.max.y * scale.y;
			else pos.y = yOffset + padding.y - b.min.y * scale.y;

			t.localPosition = pos;

			xOffset += width + padding.x * 2f;
			rowHeight = Mathf.Max(rowHeight, height + padding.y * 2f);

			if (columns > 0 && ++column >= columns)
			{
				column = 0;
				xOffset = 0f;
				yOffset += rowHeight;
				rowHeight = 0f;
			}
		}
	}
}
