using UnityEngine;

/// <summary>
/// One card face of a Baccarat hand slot. Cards 0 to 51 show their own sprite; -1 (no card) and
/// BCR_HIDDEN_CARD_INDEX (a card dealt face down) show the card back.
/// </summary>
public class BaccaratCards : MonoBehaviour
{
    /// <summary>
    /// Sprite names of the faces: the card index in two digits, e.g. card 7 is "card_07".
    /// </summary>
    [SerializeField]
    private string faceSpriteFormat = "card_{0:D2}";

    [SerializeField]
    private string backSpriteName = "card_back";

    private int cardIndex = -1;
    private UISprite sprite = null;

    private UISprite Sprite
    {
        get
        {
            if (sprite == null)
                sprite = GetComponent<UISprite>();
            return sprite;
        }
    }

    public void SetIndex(int index)
    {
        cardIndex = index;

        if (Sprite != null)
        {
            Sprite.spriteName = IsBack() ? backSpriteName : string.Format(faceSpriteFormat, cardIndex);
        }
    }

    public void SetCardColor(Color color)
    {
        if (Sprite != null)
        {
            Sprite.color = color;
        }
    }

    /// <summary>
    /// True while the card shows its back: no card yet, or a card still hidden.
    /// </summary>
    public bool IsBack()
    {
        return cardIndex < 0 || cardIndex >= (int)Lordedor.Protocol.Baccarat.BCR_CONST.BCR_HIDDEN_CARD_INDEX;
    }
}
