/*
 * Mesh modifier that draws a motion trail. When blur is on and the object has moved since the last
 * build, Modify appends up to ten copies of the widget's geometry. Each copy is shifted back along
 * the local-space velocity, pushed in z and drawn with reduced alpha. Update requests a rebuild
 * while the position differs from the one recorded at the last build, and once more after a
 * blurred build so the next build can drop the copies.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIMeshBlur : UIMeshModifier
{
    [SerializeField]
    protected bool blur;

    [SerializeField]
    protected float blurStrength;

    protected bool blured;

	protected Vector3 lastPosition = Vector3.zero;

    public bool Blur 
    {
        get
        {
            return blur;
        }
        set
        {
            if (blur != value)
            {
				lastPosition = transform.position;
                blur = value;
                widget.MarkAsChangedLite();
            }
        }
    }

    public float BlurStrength 
    {
        get
        {
            return blurStrength;
        }
        set
        {
            if (blurStrength != value)
            {
				lastPosition = transform.position;
                blurStrength = value;
                widget.MarkAsChangedLite();
            }
        }
    }

    void Update()
    {
        if (widget == null)
        {
            return;
        }

        if (blur && blurStrength != 0)
        {
            if (lastPosition != transform.position)
            {
                widget.MarkAsChangedLite();
            }
            else if (blured)
            {
                widget.MarkAsChangedLite();
                blured = false;
            }
        }
        else
        {
            if (blured)
            {
                widget.MarkAsChangedLite();
                blured = false;
            }
        }
    }

    public override void Modify(UIGeometry geometry, ref Rect outerUV)
    {
        base.Modify(geometry, ref outerUV);

        if (!blur || blurStrength == 0)
        {
            return;
        }

		Vector3 velocity = transform.position - lastPosition;
		velocity = transform.worldToLocalMatrix * velocity;
		velocity *= blurStrength;

		// Dividing by the frame time turns the displacement into a per-second speed; 0.02 is used
		// when deltaTime is zero.
		velocity = velocity / (Time.deltaTime == 0 ? 0.02f : Time.deltaTime);

		float speed = Mathf.Sqrt(velocity.x * velocity.x + velocity.y * velocity.y);

		// One copy for each 4 units of speed, capped at 10: a speed of 26 gives 6 copies.
		int count = Mathf.Min(10, Mathf.FloorToInt(speed / 4));

		if (count > 0)
		{
			blured = true;
		}
		else
		{
			blured = false;
			lastPosition = transform.position;
			return;
		}

		velocity.x /= transform.localScale.x;
		velocity.y /= transform.localScale.y;

		Vector3[] temp_verts = geometry.verts.ToArray();
		Vector2[] temp_uvs = geometry.uvs.ToArray();
		Color32[] temp_cols = geometry.cols.ToArray();
		int[] temp_indices = geometry.indices.ToArray();

		for (int i = 0; i < count; i++)
		{
		    for (int j = 0; j < temp_verts.Length; j++)
		    {
                var vert = temp_verts[j];
                vert.z -= 0.02f * i;
                vert.x -= velocity.x / count * i;
                vert.y -= velocity.y / count * i;
		        geometry.verts.Add(vert);
		    }

		    for (int j = 0; j < temp_uvs.Length; j++)
		    {
		        geometry.uvs.Add(temp_uvs[j]);
		    }

            for (int j = 0; j < temp_cols.Length; j++)
            {
                Color32 col = temp_cols[j];
                // Each copy's alpha is divided by count+1; with count 4, an alpha of 200 becomes
                // 40.
                col.a = (byte)(col.a * (1.0f / (count + 1)));
                geometry.cols.Add(col);
		    }

            if (temp_indices != null)
            {
                for (int j = 0; j < temp_indices.Length; j++)
                {
                    // Copy i's vertices start at the original count times (i+1), so shifting the
                    // original indices by that amount makes them point at the copy.
                    geometry.indices.Add(temp_verts.Length * (i + 1) + temp_indices[j]);
                }
            }
		}

        lastPosition = transform.position;
    }
}
