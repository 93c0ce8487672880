// Stands in for NGUI's BetterList<T> and UIGeometry, written from their callers in the game
// (the project's UIMeshModifier components read and rewrite a widget's geometry through them).

using UnityEngine;

/// <summary>
/// A growable list whose backing array and count are open to the caller.
/// </summary>

public class BetterList<T>
{
	public T[] buffer;
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add (T item)
	{
		if (buffer == null || size == buffer.Length)
		{
			T[] grown = new T[(buffer == null) ? 32 : buffer.Length * 2];
			if (buffer != null && size > 0) System.Array.Copy(buffer, grown, size);
			buffer = grown;
		}
		buffer[size++] = item;
	}

	/// <summary>
	/// Empties the list but keeps its storage for the next fill.
	/// </summary>

	public void Clear () { size = 0; }

	public T[] ToArray ()
	{
		T[] result = new T[size];
		if (size > 0) System.Array.Copy(buffer, result, size);
		return result;
	}
}

/// <summary>
/// A widget's mesh data: vertices, texture coordinates, colours and triangle indices.
/// </summary>

public class UIGeometry
{
	public BetterList<Vector3> verts = new BetterList<Vector3>();
	public BetterList<Vector2> uvs = new BetterList<Vector2>();
	public BetterList<Color32> cols = new BetterList<Color32>();
	public BetterList<int> indices = new BetterList<int>();

	/// <summary>
	/// Clears the vertices, coordinates and colours. The indices are cleared too only when asked,
	/// so a modifier that keeps its vertex count can reuse its triangles.
	/// </summary>

	public void Clear (bool clearIndices)
	{
		verts.Clear();
		uvs.Clear();
		cols.Clear();
		if (clearIndices) indices.Clear();
	}
}
