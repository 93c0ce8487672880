/*
 * Mutable holder of two values, used for map and registry entries.
 */
using UnityEngine;

internal class Pair<F, S>
{
    public Pair(F first, S second)
    {
        this.First = first;
        this.Second = second;
    }

    public F First { get; set; }
    public S Second { get; set; }
}
