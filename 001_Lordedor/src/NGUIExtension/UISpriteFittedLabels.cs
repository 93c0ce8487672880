using UnityEngine;

/// <summary>
/// Background sprite that sizes itself to the labels under it: its width becomes the widest active
/// label's printed width plus padding on both sides, never less than minWidth. It refits when a
/// label's text changes, or at once through UpdateNow.
/// </summary>
[AddComponentMenu("GALVELIO/NGUI Extension/Sprite Fitted Labels")]
public class UISpriteFittedLabels : MonoBehaviour
{
	public float padding = 10f;

	public float minWidth = 0f;

	private string fittedTexts = null;

	void Update()
	{
		UpdateNow(false);
	}

	/// <summary>
	/// Without force, nothing is done while the labels show the texts of the last fit.
	/// </summary>
	public void UpdateNow(bool force)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite == null)
		{
			return;
		}

		UILabel[] labels = GetComponentsInChildren<UILabel>();

		string texts = string.Empty;
		for (int i = 0; i < labels.Length; i++)
		{
			texts += labels[i].text + "\n";
		}

		if (!force && texts == fittedTexts)
		{
			return;
		}
		fittedTexts = texts;

		float width = 0f;
		for (int i = 0; i < labels.Length; i++)
		{
			// A label's size is in units of its scale, so 4.5 at a scale of 20 is 90 wide.
			float labelWidth = labels[i].relativeSize.x * labels[i].cachedTransform.localScale.x;
			width = Mathf.Max(width, labelWidth);
		}

		Transform spriteTransform = sprite.cachedTransform;
		Vector3 scale = spriteTransform.localScale;
		scale.x = Mathf.Max(minWidth, width + padding * 2f);
		spriteTransform.localScale = scale;
		sprite.MarkAsChanged();
	}
}
