using UnityEngine;

/// <summary>
/// Label that cuts its text and ends it with an ellipsis when the text is longer than maxChars
/// characters or prints wider than lineWidth pixels. Zero turns either limit off. The cut happens
/// when the text is set, so reading text back gives what the label shows, even while it is hidden.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Label Ellipsis")]
public class UILabelEllipsis : UILabel
{
	public int maxChars = 0;

	public string ellipsis = "...";

	public override string text
	{
		get
		{
			return base.text;
		}
		set
		{
			base.text = Ellipsize(value);
		}
	}

	/// <summary>
	/// For example, with maxChars 5, "Nickname" becomes "Nickn...". Under a width limit, characters
	/// are taken off the end until the rest and the ellipsis fit together.
	/// </summary>
	private string Ellipsize(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return value;
		}

		string result = value;
		bool cut = false;

		if (maxChars > 0 && result.Length > maxChars)
		{
			result = result.Substring(0, maxChars);
			cut = true;
		}

		if (lineWidth > 0 && PrintedWidth(cut ? result + ellipsis : result) > lineWidth)
		{
			while (result.Length > 0 && PrintedWidth(result + ellipsis) > lineWidth)
			{
				result = result.Substring(0, result.Length - 1);
			}
			cut = true;
		}

		return cut ? result + ellipsis : result;
	}
}
