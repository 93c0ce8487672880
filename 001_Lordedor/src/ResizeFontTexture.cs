/*
 * Asks the font to hold the "|" glyph at size 1000 in its texture.
 */
using UnityEngine;

public class ResizeFontTexture : MonoBehaviour
{
	[SerializeField]Font font;
	FontStyle style;
	string prepairString = "|";
	int fontSize = 1000;
	
	public void DoResizeFontTexture()
	{
		if(font != null)
			font.RequestCharactersInTexture(prepairString, fontSize, style);
	}
}
