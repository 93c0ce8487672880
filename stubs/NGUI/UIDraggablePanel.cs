// Stands in for NGUI's scrolling panels (UIDraggablePanel, SpringPanel, UIDragPanelContents,
// UICenterOnChild), written from their callers in the game. Scrolling moves the panel's transform
// and shifts its clipping rectangle the other way, so the clipped window stays where it is on
// screen while the content slides under it. Springs move a little every frame.

using UnityEngine;

/// <summary>
/// A clipped panel whose content can be dragged and scrolled.
/// </summary>

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished ();

	/// <summary>
	/// Keep the content inside the clipping rectangle when a drag ends.
	/// </summary>
	public bool restrictWithinPanel = true;

	/// <summary>
	/// Axes the content moves along: 1 for a movable axis, 0 for a fixed one.
	/// </summary>
	public Vector3 scale = new Vector3(1f, 0f, 0f);

	/// <summary>
	/// How far one step of the mouse wheel scrolls, in drag-amount units.
	/// </summary>
	public float scrollWheelFactor = 0f;

	/// <summary>
	/// Strength of the spring that brings the content back inside the panel.
	/// </summary>
	public float springStrength = 13f;

	public OnDragFinished onDragFinished;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected Vector3 mMomentum = Vector3.zero;

	bool mPressed = false;
	bool mCalculatedBounds = false;
	Bounds mBounds;

	public UIPanel panel { get { return mPanel; } }

	/// <summary>
	/// Bounds of the content in the panel's space.
	/// </summary>

	public Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
			}
			return mBounds;
		}
	}

	public Vector3 currentMomentum
	{
		get { return mMomentum; }
		set { mMomentum = value; }
	}

	protected virtual void Awake ()
	{
		mTrans = transform;
		mPanel = GetComponent<UIPanel>();
	}

	protected virtual void Start ()
	{
		UpdateScrollbars(true);
	}

	/// <summary>
	/// Offset that would bring the content back inside the clipping rectangle.
	/// </summary>

	Vector3 CalculateConstrainOffset ()
	{
		if (mPanel == null) return Vector3.zero;

		Vector4 cr = mPanel.clipRange;
		if (cr.z <= 0f || cr.w <= 0f) return Vector3.zero;

		Bounds b = bounds;
		Vector2 minArea = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
		Vector2 maxArea = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
		Vector3 offset = NGUIMath.ConstrainRect(new Vector2(b.min.x, b.min.y), new Vector2(b.max.x, b.max.y), minArea, maxArea);

		if (scale.x == 0f) offset.x = 0f;
		if (scale.y == 0f) offset.y = 0f;
		offset.z = 0f;
		return offset;
	}

	/// <summary>
	/// Brings the content back inside the panel, at once or with a spring. Returns whether it had to move.
	/// </summary>

	public bool RestrictWithinBounds (bool instant)
	{
		Vector3 constraint = CalculateConstrainOffset();
		if (constraint.magnitude <= 0.001f) return false;

		if (!instant && springStrength > 0f)
		{
			SpringPanel.Begin(gameObject, mTrans.localPosition + constraint, springStrength);
		}
		else
		{
			MoveRelative(constraint);
			mMomentum = Vector3.zero;
		}
		return true;
	}

	/// <summary>
	/// Moves the content by the given offset in the panel's parent space.
	/// </summary>

	public virtual void MoveRelative (Vector3 relative)
	{
		mTrans.localPosition = mTrans.localPosition + relative;

		if (mPanel != null)
		{
			Vector4 cr = mPanel.clipRange;
			cr.x -= relative.x;
			cr.y -= relative.y;
			mPanel.clipRange = cr;
		}
		UpdateScrollbars(false);
	}

	/// <summary>
	/// Scrolls to the start of the content.
	/// </summary>

	public virtual void ResetPosition ()
	{
		mCalculatedBounds = false;
		mMomentum = Vector3.zero;
		SetDragAmount(0f, 0f, false);
	}

	/// <summary>
	/// Scrolls to a place given as 0 (left/top) to 1 (right/bottom) of the scrollable distance.
	/// </summary>

	public virtual void SetDragAmount (float x, float y, bool updateScrollbars)
	{
		if (mPanel == null) return;

		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 cr = mPanel.clipRange;
		float hx = cr.z * 0.5f;
		float hy = cr.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;

		// Content smaller than the window has only one place to be.
		if (right < left) right = left;
		if (top < bottom) bottom = top;

		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);

		Vector3 pos = mTrans.localPosition;
		if (scale.x != 0f) { pos.x += cr.x - ox; cr.x = ox; }
		if (scale.y != 0f) { pos.y += cr.y - oy; cr.y = oy; }
		mTrans.localPosition = pos;
		mPanel.clipRange = cr;

		if (updateScrollbars) UpdateScrollbars(false);
	}

	/// <summary>
	/// There are no scroll bars to draw: this only refreshes the content bounds when asked.
	/// </summary>

	public virtual void UpdateScrollbars (bool recalculateBounds)
	{
		if (recalculateBounds) mCalculatedBounds = false;
	}

	/// <summary>
	/// Called when a spring starts moving this panel: any drag momentum is dropped.
	/// </summary>

	public virtual void OnStartSpring (SpringPanel springPanel)
	{
		mMomentum = Vector3.zero;
	}

	/// <summary>
	/// A press on the content starts a drag; the release ends it.
	/// </summary>

	public void Press (bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;

		mPressed = pressed;
		mCalculatedBounds = false;

		if (pressed)
		{
			mMomentum = Vector3.zero;
			SpringPanel sp = NGUITools.Find<SpringPanel>(gameObject);
			if (sp != null) sp.enabled = false;
		}
		else
		{
			if (restrictWithinPanel) RestrictWithinBounds(false);
			if (onDragFinished != null) onDragFinished();
		}
	}

	/// <summary>
	/// Drags the content by a screen delta.
	/// </summary>

	public void Drag (Vector2 delta)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;

		float adjust = UIRoot.GetPixelSizeAdjustment(gameObject);
		Vector3 offset = new Vector3(delta.x * scale.x * adjust, delta.y * scale.y * adjust, 0f);
		MoveRelative(offset);
		mMomentum = offset;
	}

	/// <summary>
	/// Scrolls by mouse-wheel steps.
	/// </summary>

	public void Scroll (float steps)
	{
		if (mPanel == null || scrollWheelFactor == 0f) return;
		Vector4 cr = mPanel.clipRange;
		MoveRelative(new Vector3(steps * scrollWheelFactor * cr.z * scale.x, steps * scrollWheelFactor * cr.w * scale.y, 0f));
	}

	protected void Update ()
	{
		// After a drag the content keeps gliding and slows down.
		if (mPressed || mMomentum.magnitude < 0.01f) return;

		MoveRelative(mMomentum);
		mMomentum = mMomentum * 0.8f;

		if (mMomentum.magnitude < 0.01f)
		{
			mMomentum = Vector3.zero;
			if (restrictWithinPanel) RestrictWithinBounds(false);
		}
	}
}

/// <summary>
/// Moves an object to a target local position with a spring, dragging the clipping of its panel along.
/// </summary>

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished ();
	public delegate void OnUpdate ();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	public OnFinished onFinished;
	public OnUpdate onUpdate;

	protected void Awake ()
	{
		// Until told otherwise the spring holds the object where it is.
		target = transform.localPosition;
	}

	protected void Update ()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		float step = Mathf.Clamp01(strength * Time.deltaTime);
		Vector3 after = before + (target - before) * step;
		bool finished = (target - after).magnitude < 0.01f;

		if (finished) after = target;

		t.localPosition = after;
		Vector3 offset = after - before;

		UIPanel panel = NGUITools.Find<UIPanel>(gameObject);
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= offset.x;
			cr.y -= offset.y;
			panel.clipRange = cr;
		}

		UIDraggablePanel drag = NGUITools.Find<UIDraggablePanel>(gameObject);
		if (drag != null) drag.UpdateScrollbars(false);

		if (onUpdate != null) onUpdate();

		if (finished)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	/// <summary>
	/// Starts a spring on the object towards the position.
	/// </summary>

	static public SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;

		UIDraggablePanel drag = NGUITools.Find<UIDraggablePanel>(go);
		if (drag != null) drag.OnStartSpring(sp);

		sp.enabled = true;
		return sp;
	}
}

/// <summary>
/// Lets presses and drags on a piece of content move the draggable panel above it.
/// </summary>

public class UIDragPanelContents : MonoBehaviour
{
	UIDraggablePanel mPanel;

	UIDraggablePanel draggablePanel
	{
		get
		{
			if (mPanel == null) mPanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			return mPanel;
		}
	}

	void OnPress (bool pressed)
	{
		if (enabled && draggablePanel != null) draggablePanel.Press(pressed);
	}

	void OnDrag (Vector2 delta)
	{
		if (enabled && draggablePanel != null) draggablePanel.Drag(delta);
	}

	void OnScroll (float delta)
	{
		if (enabled && draggablePanel != null) draggablePanel.Scroll(delta);
	}
}

/// <summary>
/// When a drag of the panel ends, springs the child nearest to the panel's centre into the centre.
/// </summary>

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;

	UIDraggablePanel mDrag;

	protected void Start ()
	{
		Recenter();
	}

	void OnDragFinished ()
	{
		if (enabled) Recenter();
	}

	public void Recenter ()
	{
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			if (mDrag == null) return;
			mDrag.onDragFinished += OnDragFinished;
		}

		UIPanel panel = mDrag.panel;
		if (panel == null) return;

		Transform dt = panel.cachedTransform;
		Vector4 cr = panel.clipRange;
		Vector3 center = dt.localPosition;
		center.x += cr.x;
		center.y += cr.y;
		if (dt.parent != null) center = dt.parent.TransformPoint(center);

		Transform trans = transform;
		Transform closest = null;
		float best = float.MaxValue;

		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform child = trans.GetChild(i);
			if (!child.gameObject.activeInHierarchy) continue;

			float dist = Vector3.SqrMagnitude(child.position - center);
			if (dist < best)
			{
				best = dist;
				closest = child;
			}
		}

		if (closest == null) return;

		Vector3 offset = dt.InverseTransformPoint(closest.position) - dt.InverseTransformPoint(center);
		if (mDrag.scale.x == 0f) offset.x = 0f;
		if (mDrag.scale.y == 0f) offset.y = 0f;
		offset.z = 0f;

		SpringPanel.Begin(mDrag.gameObject, dt.localPosition - offset, springStrength).onFinished = onFinished;
	}
}
