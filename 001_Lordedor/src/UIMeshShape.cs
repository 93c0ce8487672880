/*
 * Mesh modifier that replaces the widget's geometry with a polygon built around a centre point. In
 * the default mode it places angleCount corners evenly on a circle of the given radius. In pattern
 * mode it walks patternData repeatCount times: Vertex entries emit a corner at the current angle,
 * with the radius scaled by param1 and alpha by param2, and Increase entries advance the angle.
 * Both modes clamp corners to -1..1, map them into widget space and into the outer UV rect, and
 * triangulate them with Triangulator. Update compares some fields with their previous-frame values
 * and marks the widget changed when they differ.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UIMeshShape : UIMeshModifier
{
    [HideInInspector, SerializeField]
    private bool usePattern = false;

    [SerializeField, HideInInspector]
    private float rotate = 0;

    [HideInInspector, SerializeField]
    private float centerX = 0;

    [HideInInspector, SerializeField]
    private float centerY = 0;

    [HideInInspector, SerializeField]
    private float offsetX = 0;

    [HideInInspector, SerializeField]
    private float offsetY = 0;

    /// <summary>
    /// How many times the pattern list is walked in pattern mode. Its setter sends no change
    /// notification, so a new value is seen at the next build.
    /// </summary>
    [HideInInspector, SerializeField]
    private int repeatCount = 1;

    /// <summary>
    /// Vertex emits a corner; Increase adds param1 degrees to the running angle.
    /// </summary>
    [System.Serializable]
    public enum PatternCommand
    {
        Vertex,
        Increase
    }

    [System.Serializable]
    public class Pattern
    {
        [SerializeField]
        public PatternCommand command;

        [SerializeField]
        public float param1 = 1;

        [SerializeField]
        public float param2 = 1;
    }

	[SerializeField, HideInInspector]
	private List<Pattern> patternData = new List<Pattern>();

    /// <summary>
    /// Number of corners in the default mode; 0 or less means 72.
    /// </summary>
    [SerializeField, HideInInspector]
    private int angleCount = 4;
    
    /// <summary>
    /// Values seen at the previous Update, used to detect changes to these fields that bypass the
    /// property setters.
    /// </summary>
    int lastAngleCount;
    float lastRotate;
    float lastRadius;

    [HideInInspector, SerializeField]
    private float radius = 1;

	float lastOffsetX;
	float lastOffsetY;

    /// <summary>
    /// Forces triangulation on the next default-mode build; set when the corner count changes or
    /// when ApplyPattern is called.
    /// </summary>
    bool rebuildIndices = true;
    
	/// <summary>
	/// Corner count of the last build, compared against the new count to decide when indices must
	/// be rebuilt.
	/// </summary>
	int vertexCount = 4;

    /// <summary>
    /// These setters notify only on an actual change, so assigning the same value does not trigger
    /// a rebuild.
    /// </summary>
    public int AngleCount
    {
        get
        {
            return angleCount;
        }
        set
        {
            if (angleCount != value)
            {
                angleCount = value;
                MarkAsChanged();
            }
        }
    }

    public float Rotate
    {
        get
        {
            return rotate;
        }
        set
        {
            if (rotate != value)
            {
                rotate = value;
                MarkAsChanged();
            }
        }
    }

    public float Radius
    {
        get
        {
            return radius;
        }
        set
        {
            if (radius != value)
            {
                radius = value;
                MarkAsChanged();
            }
        }
    }

	public float OffsetX
	{
		get
		{
			return offsetX;
		}
		set
		{
			if (offsetX != value)
			{
				offsetX = value;
                MarkAsChanged();
			}
		}
    }

    public float OffsetY
    {
        get
        {
            return offsetY;
        }
        set
        {
            if (offsetY != value)
            {
                offsetY = value;
                MarkAsChanged();
            }
        }
    }

    public float CenterX
    {
        get
        {
            return centerX;
        }
        set
        {
            if (centerX != value)
            {
                centerX = value;
                MarkAsChanged();
            }
        }
    }

    public float CenterY
    {
        get
        {
            return centerY;
        }
        set
        {
            if (centerY != value)
            {
                centerY = value;
                MarkAsChanged();
            }
        }
    }

    public bool UsePattern
    {
        get
        {
            return usePattern;
        }
        set
        {
            if (usePattern != value)
            {
                usePattern = value;
                MarkAsChanged();
            }
        }
    }

    public int RepeatCount
    {
        get
        {
            return repeatCount;
        }
        set
        {
            repeatCount = value;
        }
    }

	public List<Pattern> PatternData
	{
		get
		{
			return patternData;
		}
	}

    /// <summary>
    /// Seeds the last-seen values so the first Update does not report a change.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        lastAngleCount = angleCount;
        lastRotate = rotate;
        lastRadius = radius;
        lastOffsetX = offsetX;
        lastOffsetY = offsetY;
    }

    void Update()
    {
        if (widget == null)
        {
            return;
        }
        
        // centerX, centerY and usePattern are not compared here; only their setters call
        // MarkAsChanged.
        bool changed = false;
        changed |= lastAngleCount != angleCount;
        changed |= lastRotate != rotate;
        changed |= lastRadius != radius;
        changed |= lastOffsetX != offsetX;
        changed |= lastOffsetY != offsetY;

        if (changed)
        {
            widget.MarkAsChanged();
        }

        lastAngleCount = angleCount;
        lastRotate = rotate;
        lastRadius = radius;
        lastOffsetX = offsetX;
        lastOffsetY = offsetY;
    }

    public override void Modify(UIGeometry geometry, ref Rect outerUV)
    {
        base.Modify(geometry, ref outerUV);

        if (!usePattern)
        {
            CreateMesh(geometry, ref outerUV);
        }
        else
        {
            CreateMeshPattern(geometry, ref outerUV);
        }
    }

    private void CreateMesh(UIGeometry geometry, ref Rect outerRect)
    {
        // A zero radius leaves no geometry.
        if (radius == 0)
        {
			geometry.Clear(true);
            return;
        }
    
        Vector3 vertex = Vector3.zero;
		Vector2 uv = Vector2.zero;
		Color col = geometry.cols.size == 0 ? Color.white : geometry.cols[0];

		int num = angleCount > 0 ? angleCount : 72;

		// With 4 corners, angle is 90 and the first corner sits at 45 degrees. With rotate 0 and
		// radius 1, it lands at (sin 45, -cos 45), about (0.71, -0.71), before the centre is
		// added.
		float angle = 360.0f / num;
        float half_angle = angle * 0.5f;
        
        if (vertexCount != num)
		{
		    rebuildIndices = true;
			vertexCount = num;
		}

		geometry.Clear(false);

		// ratio shrinks the axis with the larger local scale so the shape stays round on a
		// stretched transform: scale (2,1) gives ratio (0.5,1).
		Vector2 ratio = Vector2.one;
		if (transform.localScale.x > transform.localScale.y)
		{
			ratio.x = transform.localScale.y / transform.localScale.x;
		}
		else if (transform.localScale.x < transform.localScale.y)
		{
			ratio.y = transform.localScale.x / transform.localScale.y;
		}
		
		for (int i = 0; i < num; i++)
		{
			// Angles are measured from straight down towards +x: 0 degrees gives (0, -radius) and
			// 90 gives (radius, 0).
			vertex.x = Mathf.Sin((half_angle + rotate) * Mathf.Deg2Rad) * radius * ratio.x + centerX;
			if (vertex.x > 1) vertex.x = 1;
			if (vertex.x < -1) vertex.x = -1;
            vertex.y = -Mathf.Cos((half_angle + rotate) * Mathf.Deg2Rad) * radius * ratio.y + centerY;
			if (vertex.y > 1) vertex.y = 1;
			if (vertex.y < -1) vertex.y = -1;
            vertex.z = 0;
                
            // The UV uses the clamped corner shifted by offsetX and offsetY, so an offset of 1
            // moves the sample by half the rect's size.
            uv.x = (vertex.x + 1 + offsetX) * 0.5f * outerRect.width + outerRect.xMin;
            uv.y = (vertex.y + 1 + offsetY) * 0.5f * outerRect.height + outerRect.yMin;
            geometry.uvs.Add(uv);
            
            // Maps -1..1 to 0..1 in x and -1..0 in y for the widget's vertex space.
            vertex.x = (vertex.x + 1) * 0.5f;
            vertex.y = (vertex.y - 1) * 0.5f;
            geometry.verts.Add(vertex);

            geometry.cols.Add(col);
            
            half_angle = half_angle + angle;
        }

        // Indices are kept between builds unless the corner count changed, ApplyPattern was
        // called, or none exist.
        if (rebuildIndices || geometry.indices.size == 0)
		{
			int[] indices = Triangulator.Triangulate(geometry.verts.ToArray());
			// An empty result, for example when fewer than three corners exist, clears the
			// geometry instead of drawing it.
			if (indices == null || indices.Length == 0)
			{
                geometry.Clear(true);
				return;
			}

			geometry.indices.Clear();
			for (int i = 0; i < indices.Length; i++)
			{
				geometry.indices.Add(indices[i]);
			}

			rebuildIndices = false;
		}	
    }

    public void AddPattern()
    {
        patternData.Add(new Pattern());
    }

    /// <summary>
    /// index follows List.Insert rules: it must be from 0 to Count, otherwise an
    /// ArgumentOutOfRangeException is thrown.
    /// </summary>
    public void InsertPattern(int index)
    {
        patternData.Insert(index, new Pattern());
    }

    /// <summary>
    /// Edits made through PatternData, AddPattern or InsertPattern send no notification; this call
    /// forces re-triangulation and marks the widget changed.
    /// </summary>
    public void ApplyPattern()
    {
		rebuildIndices = true;
        MarkAsChanged();
    }

    private void CreateMeshPattern(UIGeometry geometry, ref Rect outerRect)
    {
        if (patternData.Count < 1)
        {
			geometry.Clear(true);
            return;
        }
        
        Vector3 vertex = Vector3.zero;
        Vector2 uv = Vector2.zero;
		Color col = geometry.cols.size == 0 ? Color.white : geometry.cols[0];
        // The running angle starts at 0 and only Increase entries advance it, so it carries across
        // repeats. For example, [Vertex, Increase 90] with repeatCount 4 gives corners at 0, 90,
        // 180 and 270 degrees.
        float half_angle = 0;

        geometry.Clear(false);

		Vector2 ratio = Vector2.one;
		if (transform.localScale.x > transform.localScale.y)
		{
			ratio.x = transform.localScale.y / transform.localScale.x;
		}
		else if (transform.localScale.x < transform.localScale.y)
		{
			ratio.y = transform.localScale.x / transform.localScale.y;
		}
		
		var data = patternData.ToArray();
        
        for (int i = 0; i < repeatCount; i++)
        {
            for (int j = 0; j < data.Length; j++)
            {
                if (data[j].command == PatternCommand.Vertex)
                {
					vertex.x = Mathf.Sin((half_angle + rotate) * Mathf.Deg2Rad) * data[j].param1 * radius * ratio.x + centerX;
					if (vertex.x > 1) vertex.x = 1;
					if (vertex.x < -1) vertex.x = -1;
                    vertex.y = -Mathf.Cos((half_angle + rotate) * Mathf.Deg2Rad) * data[j].param1 * radius * ratio.y + centerY;
					if (vertex.y > 1) vertex.y = 1;
					if (vertex.y < -1) vertex.y = -1;
                    vertex.z = 0;
                    
                    uv.x = (vertex.x + 1 + offsetX) * 0.5f * outerRect.width + outerRect.xMin;
                    uv.y = (vertex.y + 1 + offsetY) * 0.5f * outerRect.height + outerRect.yMin;
                    geometry.uvs.Add(uv);
                    
                    vertex.x = (vertex.x + 1) * 0.5f;
                    vertex.y = (vertex.y - 1) * 0.5f;
                    geometry.verts.Add(vertex);

					// Alpha is multiplied by param2 before the colour is passed through
					// NGUITools.ApplyPMA.
					geometry.cols.Add(NGUITools.ApplyPMA(new Color(col.r, col.g, col.b, col.a * data[j].param2)));
                }
                else if (data[j].command == PatternCommand.Increase)
                {
                    half_angle += data[j].param1;	// 角度増加
                }
            }
        }

        // Pattern mode triangulates on every build regardless; vertexCount and rebuildIndices are
        // updated so the default mode sees the current corner count.
        if (vertexCount != geometry.verts.size)
		{
		    rebuildIndices = true;
			vertexCount = geometry.verts.size;
		}

        var indices = Triangulator.Triangulate(geometry.verts.ToArray());
        if (indices == null || indices.Length == 0)
        {
			geometry.Clear(true);
			return;
        }

		geometry.indices.Clear();
		for (int i = 0; i < indices.Length; i++)
		{
			geometry.indices.Add(indices[i]);
		}

		rebuildIndices = false;
    }
}
