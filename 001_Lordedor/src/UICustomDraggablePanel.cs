/*
 * A scroll panel that tracks how far its content has moved since Start. It feeds that distance to
 * a UICustomGrid child, so the grid can deactivate lines outside the view. Awake picks the drag
 * axis from scale and passes the panel's clip size to the grid. Every path that moves the panel
 * then calls CalculateScrollPosition: drags, springs, drag-amount changes and scrollbar updates.
 */
using UnityEngine;

public class UICustomDraggablePanel : UIDraggablePanel 
{
	private UICustomGrid customGrid;
    private DragDirection dragDirection = DragDirection.None;

    public enum DragDirection
    {
        Horizontal = 0,
        Vertical = 1,
        Both = 2,
        None = 3,
    }


    private Vector3 firstPosition = Vector3.zero;
    private Vector3 currentPosition = Vector3.zero;
    public Vector3 CurrentPosition
    {
        get
        {
            return currentPosition;
        }
    }


    protected override void Awake()
    {
        base.Awake();
        dragDirection = DragDirection.None;

        // A scale of 1 on an axis marks it draggable. x alone gives Horizontal, y alone Vertical,
        // both give Both, and neither gives None.
        if (scale.x == 1f) dragDirection = DragDirection.Horizontal;
        if (scale.y == 1f) dragDirection = dragDirection == DragDirection.None ? DragDirection.Vertical : DragDirection.Both;

        // Only single-axis panels look for a grid. With Both or None, customGrid stays null and
        // scrolling never culls.
        if (dragDirection == DragDirection.Horizontal || dragDirection == DragDirection.Vertical)
        {
			customGrid = gameObject.GetComponentInChildren<UICustomGrid>();

			// Horizontal passes the clip width as width and 0 as height; Vertical does the
			// reverse. UICustomGrid.SetClip picks its axis from whether width is 0.
			if (customGrid != null)
                customGrid.SetClip( dragDirection == DragDirection.Horizontal ? mPanel.clipRange.z : 0,
                                    dragDirection == DragDirection.Vertical ? mPanel.clipRange.w : 0 );
        }
    }

    protected override void Start() 
	{
        base.Start();

		// The baseline that CalculateScrollPosition measures every offset from.
		firstPosition = transform.localPosition;
	}

    public override void ResetPosition()
    {
        base.ResetPosition();
        // Only the cached offset is zeroed here; the next movement hook recomputes it from
        // transform.localPosition.
        currentPosition = Vector3.zero;
    }

    public override void MoveRelative(Vector3 relative)
    {
        base.MoveRelative(relative);
        CalculateScrollPosition();
    }

    public override void OnStartSpring(SpringPanel springPanel)
    {
        base.OnStartSpring(springPanel);
        // Spring animations move the panel without going through MoveRelative, so their per-step
        // callback recalculates the offset too.
        if (springPanel != null)
            springPanel.onUpdate = CalculateScrollPosition;
    }

    public override void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        base.SetDragAmount(x, y, updateScrollbars);

        CalculateScrollPosition();
    }

    public override void UpdateScrollbars(bool recalculateBounds)
    {
        CalculateScrollPosition();
        base.UpdateScrollbars(recalculateBounds);
    }

    // 리스트 처리
    private void CalculateScrollPosition()
    {
        if( customGrid == null || !customGrid.isActiveAndEnabled )
            return;

        float pos = 0;

        // Horizontal subtracts the current position from the first, and vertical the first from
        // the current. Content moving left or up therefore gives a positive distance; for example,
        // x going from 0 to -250 gives pos 250.
        if (dragDirection == DragDirection.Horizontal) 
		{			
			currentPosition = firstPosition - transform.localPosition;
			pos = currentPosition.x;
		}
        else 
		{
			currentPosition = transform.localPosition - firstPosition;
			pos = currentPosition.y;
        }

        // Culling(float) does nothing more unless this offset crosses into a different line.
        customGrid.Culling(pos);
    }
}
