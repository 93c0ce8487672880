/*
 * Mesh modifier with a wave direction enum; its Modify leaves the geometry unchanged.
 */
using UnityEngine;

public class UIMeshWave : UIMeshModifier
{
    public enum WaveDirection
    {
        Horizental,
        Verticla,
        Max
    }
    
    [SerializeField]
    public override void Modify(UIGeometry geometry, ref Rect outerUV)
    {
    }
}
