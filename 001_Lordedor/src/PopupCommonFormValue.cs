/*
 * Serializable data for PopupCommonForm. A text line set pairs a layout style with its GameObject
 * and labels, and a button style pairs a style with a sprite name and a label color.
 */
using UnityEngine;

[System.Serializable]
public class PopupCommonFormTextLineSet
{
	// TextLine - SINGLE, DOUBLE, TRIPLE, TAILS_OVER_SINGLE, TAILS_OVER_DOUBLE
	public PopupCommonForm.TextLineFormFlag textLineStyle;
	public GameObject textLineSet;
	public UILabel[] textLabelArray;

	// Text 초기 상태로 비우기
	public void SetEmpty()
	{
		// A set with no labels assigned is left as it is.
		if (textLabelArray == null)
			return;
		
		for (int v = 0, vMax = textLabelArray.Length; v < vMax; ++v)
		{
			textLabelArray[ v ].text = string.Empty;
		}
	}
}

[System.Serializable]
public class PopupCommonFormButtonStyleData
{
	public PopupCommonForm.ButtonStyleFlag buttonStyle;
	public string buttonSpriteName;
	public Color buttonLabelColor;
}
