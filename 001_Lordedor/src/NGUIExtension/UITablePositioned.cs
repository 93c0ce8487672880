using UnityEngine;

/// <summary>
/// Table that, after each layout, shifts its children so the laid-out block sits on the table's
/// own position at the chosen pivot. Centred, the shown items stay centred however many of them
/// are hidden.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Table Positioned")]
public class UITablePositioned : UITable
{
	public UIWidget.Pivot pivot = UIWidget.Pivot.Center;

	public override void Reposition()
	{
		base.Reposition();

		// Before Start the layout waits, and so does the shift.
		if (!mStarted)
		{
			return;
		}

		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
		if (b.size.x == 0f && b.size.y == 0f)
		{
			return;
		}

		float x = b.center.x;
		if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.BottomLeft)
		{
			x = b.min.x;
		}
		else if (pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.BottomRight)
		{
			x = b.max.x;
		}

		float y = b.center.y;
		if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopRight)
		{
			y = b.max.y;
		}
		else if (pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.Bottom || pivot == UIWidget.Pivot.BottomRight)
		{
			y = b.min.y;
		}

		foreach (Transform child in children)
		{
			Vector3 pos = child.localPosition;
			pos.x -= x;
			pos.y -= y;
			child.localPosition = pos;
		}
	}
}
