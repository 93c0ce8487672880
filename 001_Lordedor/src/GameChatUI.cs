/*
 * Exposes serialized references to the chat text list, the mode button and the current-mode object
 * as read-only properties, and empties the text list on Awake so no stale lines show.
 */
using UnityEngine;

public class GameChatUI : MonoBehaviour
{
    [SerializeField]
    private UITextListEx textList;

    [SerializeField]
    private UIButton changeModeButton;

    [SerializeField]
    private GameObject currentMode;

    public UITextListEx TextList
    {
        get
        {
            return textList;
        }
    }

    public UIButton ChangeModeButton
    {
        get
        {
            return changeModeButton;
        }
    }

   public GameObject CurrentMode
    {
        get
        {
            return currentMode;
        }
    }

    private void Awake()
    {
        if (textList != null)
        {
            textList.Clear();
        }
    }
}
