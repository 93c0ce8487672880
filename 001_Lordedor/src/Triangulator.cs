/*
 * Splits a polygon, given as vertices in order, into triangles by ear clipping, using only x and
 * y. Triangulate builds an index list that walks the polygon counter-clockwise, using the signed
 * area from Area. It then repeatedly asks Snip whether the corner u,v,w is a convex ear with no
 * other remaining vertex inside it (via InsideTriangle), emits that triangle and drops v. The
 * result is a flat array of vertex indices, three per triangle.
 */
using UnityEngine;
using System.Collections.Generic;

public class Triangulator
{
    public static int[] Triangulate(Vector3[] verts)
    {
        List<int> indices = new List<int>();
        
        int n = verts.Length;
        
        if (n < 3)
        {
            return indices.ToArray();
        }
        
        int[] V = new int[n];
  
        // A positive area means counter-clockwise order, which Snip's convexity test expects;
        // otherwise the index list is reversed.
        if (Area(verts) > 0)
        {
            for (int v1 = 0; v1 < n; v1++)
            {
                V[v1] = v1;
            }
        }
        else
        {
            for (int v2 = 0; v2 < n; v2++)
            {
                V[v2] = (n - 1) - v2;
            }
        }
        
        int nv = n;
        // count limits how many corners may be tried in a row without clipping one; if it runs
        // out, the triangles found so far are returned.
        int count = 2 * nv;
        
 
        int m = 0;
        int v = nv - 1;

        while (nv > 2)
        {
            if ((count--) <= 0)
            {
                return indices.ToArray();
            }
 
            int u = v;
            if (nv <= u)
            {
                u = 0;
            }
 
            v = u + 1;
            if (nv <= v)
            {
                v = 0;
            }
 
            int w = v + 1;
            if (nv <= w)
            {
                w = 0;
            }
 
            if (Snip(verts, u, v, w, nv, V))
            {
                int a = V[u];
                int b = V[v];
                int c = V[w];
                indices.Add(a);
                indices.Add(b);
                indices.Add(c);
                m++;
                int s = v;
                // Removing v shifts later entries down, so V[0..nv-1] stays the list of remaining
                // corners.
                for (int t = v + 1; t < nv; t++)
                {
                    V[s] = V[t];
                    s++;
                }
                nv--;
 
                count = 2 * nv;
            }
        }
     
        // Reversing flips each triangle's winding from counter-clockwise to clockwise, and also
        // reverses the triangle order.
        indices.Reverse();
        
        return indices.ToArray();
    }

    static float Area(Vector3[] verts)
    {
        int n = verts.Length;
        float A = 0.0f;

        int p = (n - 1);
        int q = 0;
        while (q < n)
        {
            Vector3 pval = verts[p];
            Vector3 qval = verts[q];
            A += pval.x * qval.y - qval.x * pval.y;
            p = q++;
        }
        return (A * 0.5f);
    }

    static bool Snip(Vector3[] verts, int u, int v, int w, int n, int[] V)
    {
        int p;
        Vector3 A = verts[V[u]];
        Vector3 B = verts[V[v]];
        Vector3 C = verts[V[w]];

        // The z of the cross product AB×AC must exceed Epsilon, so collinear or clockwise corners
        // are not ears.
        if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
        {
            return false;
        }

        for (p = 0; p < n; p++)
        {
            if ((p == u) || (p == v) || (p == w)) continue;
            Vector3 P = verts[V[p]];
            if (InsideTriangle(A, B, C, P))
                return false;
        }
        return true;
    }

    static bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
    {
        float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
        float cCROSSap, bCROSScp, aCROSSbp;

        ax = C.x - B.x; ay = C.y - B.y;
        bx = A.x - C.x; by = A.y - C.y;
        cx = B.x - A.x; cy = B.y - A.y;
        apx = P.x - A.x; apy = P.y - A.y;
        bpx = P.x - B.x; bpy = P.y - B.y;
        cpx = P.x - C.x; cpy = P.y - C.y;

        aCROSSbp = ax * bpy - ay * bpx;
        cCROSSap = cx * apy - cy * apx;
        bCROSScp = bx * cpy - by * cpx;

        // The comparisons are strict, so a point lying on an edge counts as outside.
        return ((aCROSSbp > 0.0f) && (bCROSScp > 0.0f) && (cCROSSap > 0.0f));
    }
}
