using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of lines shown in a label, newest at the bottom, as a chat log. Past maxEntries the
/// oldest lines are dropped. With visibleLines above 0 the label shows that many lines, ending at
/// the scroll position; new lines keep the view at the end unless it was scrolled up.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Text List Ex")]
public class UITextListEx : MonoBehaviour
{
	public UILabel textLabel;

	public int maxEntries = 50;

	public int visibleLines = 0;

	private List<string> lines = new List<string>();

	// Number of lines up to and including the last one shown.
	private int endLine = 0;

	private UILabel Label
	{
		get
		{
			if (textLabel == null)
			{
				textLabel = GetComponentInChildren<UILabel>();
			}
			return textLabel;
		}
	}

	public void Add(string text)
	{
		bool atEnd = (endLine == lines.Count);

		if (text == null)
		{
			text = string.Empty;
		}

		string[] split = text.Split('\n');
		for (int i = 0; i < split.Length; i++)
		{
			lines.Add(split[i]);
		}

		// Dropping old lines moves the scroll position up with them.
		if (maxEntries > 0 && lines.Count > maxEntries)
		{
			int drop = lines.Count - maxEntries;
			lines.RemoveRange(0, drop);
			endLine = Mathf.Max(0, endLine - drop);
		}

		if (atEnd)
		{
			endLine = lines.Count;
		}

		UpdateLabel();
	}

	public void Clear()
	{
		lines.Clear();
		endLine = 0;
		UpdateLabel();
	}

	public void GotoEndLine()
	{
		endLine = lines.Count;
		UpdateLabel();
	}

	/// <summary>
	/// Mouse wheel or drag over the list: positive steps scroll back towards older lines.
	/// </summary>
	void OnScroll(float delta)
	{
		if (visibleLines <= 0)
		{
			return;
		}

		int first = Mathf.Min(visibleLines, lines.Count);
		endLine = Mathf.Clamp(endLine - Mathf.RoundToInt(delta), first, lines.Count);
		UpdateLabel();
	}

	private void UpdateLabel()
	{
		UILabel label = Label;
		if (label == null)
		{
			return;
		}

		int start = (visibleLines > 0) ? Mathf.Max(0, endLine - visibleLines) : 0;
		int end = (visibleLines > 0) ? endLine : lines.Count;

		label.text = string.Join("\n", lines.GetRange(start, end - start).ToArray());
	}
}
