// Stands in for NGUI's widgets (UIWidget, UISprite, UILabel, UITexture, UIFont), written from their
// callers in the game. Nothing is drawn: a widget keeps its values, and when it is marked as changed
// it rebuilds its geometry (a quad) and hands it to the project's UIMeshModifier components.

using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[HideInInspector][SerializeField] Color mColor = Color.white;
	[HideInInspector][SerializeField] Pivot mPivot = Pivot.Center;
	[HideInInspector][SerializeField] int mDepth = 0;

	Texture mTexture;
	Transform mTrans;
	UIPanel mPanel;
	bool mChanged = true;
	bool mModifiersChanged = false;

	protected UIGeometry mGeom = new UIGeometry();
	List<UIMeshModifier> mModifiers = new List<UIMeshModifier>();

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; MarkAsChanged(); } }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	public int depth
	{
		get { return mDepth; }
		set { if (mDepth != value) { mDepth = value; MarkAsChanged(); } }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { if (mPivot != value) { mPivot = value; MarkAsChanged(); } }
	}

	public Transform cachedTransform
	{
		get { if (mTrans == null) mTrans = transform; return mTrans; }
	}

	public virtual Texture mainTexture
	{
		get { return mTexture; }
		set { if (mTexture != value) { mTexture = value; MarkAsChanged(); } }
	}

	/// <summary>
	/// Size of the widget before its transform's scale; 1x1 for a plain widget.
	/// </summary>

	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>
	/// Where the pivot lies in the widget's rectangle: x 0 (left) to 1 (right), y 0 (top) to 1 (bottom).
	/// </summary>

	public Vector2 pivotOffset
	{
		get
		{
			float x = 0.5f, y = 0.5f;
			if (mPivot == Pivot.TopLeft || mPivot == Pivot.Left || mPivot == Pivot.BottomLeft) x = 0f;
			else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) x = 1f;
			if (mPivot == Pivot.TopLeft || mPivot == Pivot.Top || mPivot == Pivot.TopRight) y = 0f;
			else if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) y = 1f;
			return new Vector2(x, y);
		}
	}

	/// <summary>
	/// The panel this widget belongs to, if any.
	/// </summary>

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
			return mPanel;
		}
	}

	/// <summary>
	/// The widget's alpha multiplied by its panel's.
	/// </summary>

	public float finalAlpha
	{
		get
		{
			UIPanel p = panel;
			return (p != null) ? mColor.a * p.alpha : mColor.a;
		}
	}

	/// <summary>
	/// The geometry built on the last change.
	/// </summary>

	public UIGeometry geometry { get { return mGeom; } }

	/// <summary>
	/// Asks for the geometry to be rebuilt, and for the owning panel to be looked up again.
	/// </summary>

	public virtual void MarkAsChanged ()
	{
		mPanel = null;
		mChanged = true;
	}

	/// <summary>
	/// Asks for the geometry to be rebuilt only.
	/// </summary>

	public void MarkAsChangedLite ()
	{
		mChanged = true;
	}

	public virtual void MakePixelPerfect ()
	{
		Transform t = cachedTransform;
		Vector3 pos = t.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		t.localPosition = pos;

		Vector3 scale = t.localScale;
		scale.x = Mathf.Max(1f, Mathf.Round(scale.x));
		scale.y = Mathf.Max(1f, Mathf.Round(scale.y));
		t.localScale = scale;
	}

	public void AddMeshModifier (UIMeshModifier modifier)
	{
		if (modifier == null || mModifiers.Contains(modifier)) return;
		mModifiers.Add(modifier);
		SortMeshModifier();
		mModifiersChanged = true;
		MarkAsChanged();
	}

	public void RemoveMeshModifier (UIMeshModifier modifier)
	{
		if (mModifiers.Remove(modifier))
		{
			mModifiersChanged = true;
			MarkAsChanged();
		}
	}

	public void SortMeshModifier ()
	{
		mModifiers.Sort(delegate(UIMeshModifier a, UIMeshModifier b) { return a.Compare(b); });
		MarkAsChangedLite();
	}

	protected void OnEnable () { mChanged = true; }

	protected void Update ()
	{
		if (mChanged) UpdateGeometry();
	}

	/// <summary>
	/// Fills the geometry, then lets each enabled modifier rewrite it in priority order.
	/// </summary>

	public void UpdateGeometry ()
	{
		mChanged = false;

		// Indices are kept between builds so that a modifier may reuse its own; when the set of
		// modifiers changes they no longer fit and are rebuilt.
		mGeom.Clear(mModifiersChanged);
		mModifiersChanged = false;

		OnFill(mGeom);

		Rect outer = new Rect(0f, 0f, 1f, 1f);
		UIMeshModifier[] modifiers = mModifiers.ToArray();

		for (int i = 0; i < modifiers.Length; ++i)
		{
			UIMeshModifier m = modifiers[i];
			if (m != null && m.enable) m.Modify(mGeom, ref outer);
		}
	}

	/// <summary>
	/// Fills the geometry with the widget's quad.
	/// </summary>

	protected virtual void OnFill (UIGeometry geom)
	{
		FillQuad(geom, 1f);
	}

	/// <summary>
	/// One quad around the pivot, width scaled by the given fill.
	/// </summary>

	protected void FillQuad (UIGeometry geom, float fill)
	{
		Vector2 po = pivotOffset;
		float x0 = -po.x;
		float x1 = x0 + fill;
		float y1 = po.y;
		float y0 = y1 - 1f;

		geom.verts.Add(new Vector3(x0, y0, 0f));
		geom.verts.Add(new Vector3(x0, y1, 0f));
		geom.verts.Add(new Vector3(x1, y1, 0f));
		geom.verts.Add(new Vector3(x1, y0, 0f));

		geom.uvs.Add(new Vector2(0f, 0f));
		geom.uvs.Add(new Vector2(0f, 1f));
		geom.uvs.Add(new Vector2(fill, 1f));
		geom.uvs.Add(new Vector2(fill, 0f));

		Color c = mColor;
		c.a = finalAlpha;

		UIPanel p = panel;
		if (p != null && p.saturation < 1f)
		{
			float grey = c.r * 0.299f + c.g * 0.587f + c.b * 0.114f;
			c.r = Mathf.Lerp(grey, c.r, p.saturation);
			c.g = Mathf.Lerp(grey, c.g, p.saturation);
			c.b = Mathf.Lerp(grey, c.b, p.saturation);
		}
		Color32 c32 = c;
		for (int i = 0; i < 4; ++i) geom.cols.Add(c32);

		if (geom.indices.size == 0)
		{
			geom.indices.Add(0);
			geom.indices.Add(1);
			geom.indices.Add(2);
			geom.indices.Add(2);
			geom.indices.Add(3);
			geom.indices.Add(0);
		}
	}
}

/// <summary>
/// A widget showing one sprite of an atlas, by name.
/// </summary>

public class UISprite : UIWidget
{
	[HideInInspector][SerializeField] string mSpriteName = "";
	[HideInInspector][SerializeField] float mFillAmount = 1f;

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } }
	}

	/// <summary>
	/// How much of the sprite is shown, 0 to 1, filled from the left.
	/// </summary>

	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mFillAmount != v) { mFillAmount = v; MarkAsChanged(); }
		}
	}

	protected override void OnFill (UIGeometry geom)
	{
		if (mFillAmount > 0f) FillQuad(geom, mFillAmount);
	}
}

/// <summary>
/// A widget showing a whole texture.
/// </summary>

public class UITexture : UIWidget
{
}

/// <summary>
/// A bitmap font; only its size is kept.
/// </summary>

public class UIFont
{
	int mSize = 20;

	public int size
	{
		get { return mSize; }
		set { mSize = value; }
	}
}

/// <summary>
/// A widget showing text. The text is kept as given; its printed size is measured in units of the
/// font size (half a unit for a narrow character, one for a wide one).
/// </summary>

public class UILabel : UIWidget
{
	[HideInInspector][SerializeField] string mText = "";
	[HideInInspector][SerializeField] int mLineWidth = 0;

	UIFont mFont;

	public virtual string text
	{
		get { return mText; }
		set
		{
			string v = (value != null) ? value : "";
			if (mText != v) { mText = v; MarkAsChanged(); }
		}
	}

	public UIFont font
	{
		get { if (mFont == null) mFont = new UIFont(); return mFont; }
		set { mFont = value; MarkAsChanged(); }
	}

	/// <summary>
	/// Maximum width of a line in pixels; 0 for none.
	/// </summary>

	public int lineWidth
	{
		get { return mLineWidth; }
		set { if (mLineWidth != value) { mLineWidth = value; MarkAsChanged(); } }
	}

	/// <summary>
	/// Printed size of the text: the widest line and the number of lines, in font-size units.
	/// </summary>

	public override Vector2 relativeSize
	{
		get
		{
			string[] lines = NGUITools.StripSymbols(mText).Split('\n');
			float width = 0f;
			for (int i = 0; i < lines.Length; ++i) width = Mathf.Max(width, MeasureWidth(lines[i]));
			return new Vector2(Mathf.Max(width, 1f), lines.Length);
		}
	}

	/// <summary>
	/// Width in pixels of a line of plain text printed with this label's font.
	/// </summary>

	public float PrintedWidth (string line)
	{
		return MeasureWidth(NGUITools.StripSymbols(line)) * font.size;
	}

	static float MeasureWidth (string line)
	{
		float width = 0f;
		for (int i = 0; i < line.Length; ++i) width += (line[i] < 0x1100) ? 0.5f : 1f;
		return width;
	}
}
