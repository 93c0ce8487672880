/*
 * Mesh modifier that replaces the widget's geometry with a polygon copied from a
 * PolygonCollider2D. Setting apply makes Update copy the collider's points once, disable the
 * collider and mark the widget changed. Modify then rebuilds vertices, UVs and colours from the
 * stored points and triangulates them with Triangulator.
 */
using UnityEngine;

public class UIMeshFromPolygonCollider2D : UIMeshModifier
{
    [SerializeField]
    private PolygonCollider2D polygonCollider;

	[SerializeField, HideInInspector]
	private Vector2[] vertices;

	public bool apply = false;

	bool rebuildIndices = true;

	void Update()
	{
	    if (apply)
	    {
	        apply = false;

	        if (polygonCollider == null)
	        {
	            return;
	        }

	        polygonCollider.enabled = false;

	        if (polygonCollider.points.Length == 0)
	        {
	            return;
	        }

			vertices = polygonCollider.points;

            if (widget != null)
            {
                widget.MarkAsChanged();
            }
	    }
	}

    public override void Modify(UIGeometry geometry, ref Rect outerUV)
    {
        base.Modify(geometry, ref outerUV);

        CreateMesh(geometry, ref outerUV);
    }

    private void CreateMesh(UIGeometry geometry, ref Rect outerRect)
    {
		if (vertices == null)
		{
			return;
		}

		geometry.Clear(true);

		Vector3 vertex = Vector3.zero;
		Vector2 uv = Vector2.zero;
		Color col = geometry.cols.size == 0 ? Color.white : geometry.cols[0];

		for (int i = 0; i < vertices.Length; i++)
		{
		    // Points are doubled, then mapped from -1..1 to 0..1 in x and -1..0 in y. The doubled
		    // value also maps into the outer UV rect, so a point at (0.5,0.5) becomes vertex (1,0)
		    // with UV at the rect's top-right corner.
		    vertex.x = vertices[i].x * 2.0f;
            vertex.y = vertices[i].y * 2.0f;

            uv.x = (vertex.x + 1.0f) * 0.5f * outerRect.width + outerRect.xMin;
            uv.y = (vertex.y + 1.0f) * 0.5f * outerRect.height + outerRect.yMin;
            geometry.uvs.Add(uv);
            
            vertex.x = (vertex.x + 1.0f) * 0.5f;
            vertex.y = (vertex.y - 1.0f) * 0.5f;
            geometry.verts.Add(vertex);

            geometry.cols.Add(col);
		}

		// Indices are triangulated only on the first build or when none exist; later builds keep
		// them.
		if (rebuildIndices || geometry.indices.size == 0)
		{
			int[] indices = Triangulator.Triangulate(geometry.verts.ToArray());
			geometry.indices.Clear();
			for (int i = 0; i < indices.Length; i++)
			{
				geometry.indices.Add(indices[i]);
			}

			rebuildIndices = false;
		}
    }
}
