using System.Collections.Generic;

/// <summary>
/// Who holds one seat: the main USN, the player sitting there, and the sub USNs that share the
/// seat with it. A main USN of 0 means the seat is free.
/// </summary>
public class GameSeatData
{
	private int mainUSN = 0;
	private List<int> subUSNs = new List<int>();

	public int GetMainUSN()
	{
		return mainUSN;
	}

	public void SetMainUSN(int usn)
	{
		mainUSN = usn;
	}

	/// <summary>
	/// A USN already in the list, or the main USN itself, is not added twice.
	/// </summary>
	public void AddSubUSN(int usn)
	{
		if (usn == mainUSN || subUSNs.Contains(usn))
			return;

		subUSNs.Add(usn);
	}

	public void RemoveSubUSN(int usn)
	{
		subUSNs.Remove(usn);
	}

	/// <summary>
	/// Frees the seat: no main USN and no sub USNs.
	/// </summary>
	public void Reset()
	{
		mainUSN = 0;
		subUSNs.Clear();
	}
}
