/*
 * Writes color to every vertex of the MeshFilter's shared mesh whenever it differs from the last
 * applied color, in edit mode as well. Changing sharedMesh affects every object using that mesh;
 * because oldColor also starts white, nothing is written until color is changed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetVertexColor : MonoBehaviour
{
    private MeshFilter meshFilter;
    [SerializeField] private Color color = Color.white;
    private Color oldColor = Color.white;
    
	private void Awake()
	{
        meshFilter = GetComponent<MeshFilter>();
	}

    private void Update()
    {
        if (oldColor != color)
        {
            oldColor = color;
            if (meshFilter)
            {
                Mesh mesh = meshFilter.sharedMesh;
                Color[] colors = mesh.colors;
                // A mesh without vertex colors gets a new array sized to its vertex count.
                if (colors.Length == 0)
                {
                    colors = new Color[mesh.vertices.Length];
                }
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = color;
                }
                mesh.colors = colors;
            }
        }
    }
}
