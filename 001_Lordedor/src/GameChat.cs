/*
 * Shows the in-game chat panel with an info tab and a chat tab, and sends what the player types.
 * The live instance sits in a static field, and static members reach it through null-checked
 * properties, so most static calls do nothing while no instance exists. The static SetActive opens
 * the panel in view mode on the last tab shown. Enter or the send button leads to
 * OnClickSendButton, which starts SendToGRC; that coroutine checks that chat is allowed, applies
 * GameChatFilter's rate limit and masking, and hands the message to GameNetwork. Lines arrive
 * through AddChatMessage, AddInfoMessage, AddAnnounceMessage and AddChatWaning.
 */
using Opencoding.Console;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DrareVo.Common;
using DrareVo.KLP;
using KLP;
using Lordedor.Protocol;
using Lordedor.Protocol.Game;
using Lordedor.Vsp.GRCClient;
using Thrift.Protocol;

public class GameChat : MonoBehaviour
{
    private enum ChatMode
    {
        Info,
        Chat
    }

    static private GameChat instance = null;
    static private GameChat Instance { get { return instance; } }

    [SerializeField]
    private GameObject chatNotificatoin;
    static private GameObject ChatNotificatoin
    {
        get { return (Instance != null) ? Instance.chatNotificatoin : null; }
    }

    [SerializeField]
    private Animation chatNotificatoinAni;
    static private Animation ChatNotificatoinAni
    {
        get { return (Instance != null) ? Instance.chatNotificatoinAni : null; }
    }

    [SerializeField]
    private GameObject viewMode;
    [SerializeField]
    private GameObject inputMode;
    [SerializeField]
    private GameObject selectInput;

    private UIInputEx inputUI;

    [SerializeField]
    private UIInputEx mobileInputUI;
    [SerializeField]
    private UIInputEx pcInputUI;

    static private GameObject InputMode
    {
        get { return (Instance != null) ? Instance.inputMode : null; }
    }

    static private UIInputEx InputUI
    {
        get { return (Instance != null) ? Instance.inputUI : null; }
    }

    static private GameObject ViewMode
    {
        get { return (Instance != null) ? Instance.viewMode : null; }
    }

    [SerializeField]
    private GameChatUI infoUI;
    [SerializeField]
    private GameChatUI chatUI;

    static private GameChatUI InfoUI
    {
        get { return (Instance != null) ? Instance.infoUI : null; }
    }

    static private GameChatUI ChatUI
    {
        get { return (Instance != null) ? Instance.chatUI : null; }
    }

    [SerializeField]
    private UILabelEllipsis nicknameLabelEllipsis;

    static private UILabelEllipsis NicknameLabelEllipsis
    {
        get { return (Instance != null) ? Instance.nicknameLabelEllipsis : null; }
    }

    private GameObject adminCommandListener;
    private string adminCommandMethod = "OnAdminCommand";
    private ChatMode chatMode;

    private bool isIgnoreNextEnter = false;
    private bool isSubmmited = false;

    private bool backupKeyboardHideInput = false;

    private bool touchScreenMode = true;

    void Awake()
    {
        // The static API uses whichever instance woke last; OnDestroy clears it.
        instance = this;
        // Touch devices start on the info tab and others on the chat tab. After that, SetActive
        // reopens on whichever tab was last shown.
        chatMode = UnityEngine.TouchScreenKeyboard.isSupported ? ChatMode.Info : ChatMode.Chat;
    }

    void Start()
    {
        if(GameModule.GameMain != null)
        {
            adminCommandListener = GameModule.GameMain.gameObject;
        }

        CommonTools.SetActive(NicknameLabelEllipsis, false);
    }

    void OnDestroy()
    {
        instance = null;
    }

    void OnEnable()
    {
        // The notification is hidden while chat is open and shown again in OnDisable, so
        // AddChatMessage only replays its animation while chat is closed.
        CommonTools.SetActive(chatNotificatoin, false);

        touchScreenMode = UnityEngine.TouchScreenKeyboard.isSupported;

        // touchScreenMode records the touch support used for this choice, and Update compares it
        // each frame to react when that support changes.
        inputUI = touchScreenMode ? mobileInputUI : pcInputUI;
        backupKeyboardHideInput = UnityEngine.TouchScreenKeyboard.hideInput;
    }

    void OnDisable()
    {
        if (inputUI != null)
        {
            inputUI.text = string.Empty;
        }

        CommonTools.SetActive(chatNotificatoin, true);

        TouchScreenKeyboard.hideInput = backupKeyboardHideInput;
    }

    void Update()
    {
        // Enter either focuses the input or sends. When the input submits, OnSubmit sets both
        // flags, so on that Enter's key-up the focus step is skipped and OnClickSendButton sends.
        // A plain Enter with nothing submitted only focuses the input field.
        if (Input.GetKeyUp(KeyCode.Return))
        {
            if (isIgnoreNextEnter == false)
            {
                OnSelectInput();
            }
            isIgnoreNextEnter = false;

            if (isSubmmited == true)
            {
                OnClickSendButton();
            }
        }

        if (touchScreenMode != TouchScreenKeyboard.isSupported)
        {
            // Turning the panel off and then on runs the static SetActive path again, which
            // restores view mode and the last tab.
            SetActive(false);
            SetActive(true);
        }
    }

    /// <summary>
    /// On touch devices the view and input panels swap. Elsewhere both stay as they are, and only
    /// the select-input object is toggled.
    /// </summary>
    private void ChangeViewMode()
    {
        if (TouchScreenKeyboard.isSupported)
        {
            CommonTools.SetActive(inputMode, false);
            CommonTools.SetActive(viewMode, true);
        }

        CommonTools.SetActive(selectInput, true);
    }

    private void ChangeInputMode()
    {
        if (TouchScreenKeyboard.isSupported)
        {
            CommonTools.SetActive(inputMode, true);
            CommonTools.SetActive(viewMode, false);
        }

        CommonTools.SetActive(selectInput, false);
    }

    private void OnSelectInput()
    {
        if (inputUI != null)
        {
            // Skipped when the field is already focused, so a repeated Enter does not re-enter
            // input mode.
            if (inputUI.selected == false)
            {
                ChangeInputMode();
                inputUI.selected = true;
            }
        }
    }

    #region public static methods

    static public void SetActive(bool value)
    {
        if (Instance == null) return;

        CommonTools.SetActive(Instance.gameObject, value);

        if (value)
        {
            Instance.ChangeViewMode();

            // Without a touch keyboard, the chat tab opens with the input focused straight away.
            if (Instance.chatMode == ChatMode.Chat)
            {
                Instance.ChangeChatUI();

                if (!TouchScreenKeyboard.isSupported)
                {
                    Instance.OnSelectInput();
                }
            }
            else
            {
                Instance.ChangeInfoUI();
            }
        }
    }

    static public bool IsActive()
    {
        if (Instance != null)
        {
            if (Instance.gameObject != null)
            {
                return Instance.gameObject.activeSelf;
            }
        }

        return false;
    }

    private void ChangeInfoUI()
    {
        if (chatUI != null)
        {
            CommonTools.SetActive(chatUI.gameObject, false);
        }

        if (infoUI != null)
        {
            CommonTools.SetActive(infoUI.gameObject, true);

            if (infoUI.TextList != null)
            {
                infoUI.TextList.GotoEndLine();
            }
        }

        chatMode = ChatMode.Info;
    }

    private void ChangeChatUI()
    {
        if (infoUI != null)
        {
            CommonTools.SetActive(infoUI.gameObject, false);
        }

        if (chatUI != null)
        {
            CommonTools.SetActive(chatUI.gameObject, true);

            if (chatUI.TextList != null)
            {
                chatUI.TextList.GotoEndLine();
            }
        }

        chatMode = ChatMode.Chat;
        // Showing the chat tab counts as reading it, so the unread counter on GameModule drops to
        // zero.
        KLPMessageMonoSingleton<GameModule>.Instance.UnreadChatCount = 0;
    }

    static public bool IsChatMode()
    {
        if (Instance == null) return false;

        return Instance.chatMode == ChatMode.Chat;
    }

    private void OnChangeInputRatioScale(Vector3 scale)
    {
        if (inputUI != null)
        {
            if (inputUI.label != null)
            {
                var preview = 90;
                // Example: a scale.x of 600 gives a label line width of 510.
                inputUI.label.lineWidth = (int)scale.x - preview;
            }
        }
    }

    private void OnClickSendButton()
    {
        if (inputUI != null)
        {
            ChangeViewMode();

            // Symbols are stripped before the empty check, so text made only of symbols is not
            // sent. The length cap applies only when maxChars is positive.
            string text = NGUITools.StripSymbols(inputUI.text);

            if (!string.IsNullOrEmpty(text))
            {
                if(inputUI.maxChars > 0)
                {
                    if(text.Length > inputUI.maxChars)
                    {
                        text = CommonTools.SafeSubstring(text, inputUI.maxChars);
                    }
                }

                ChangeChatUI();
                // SendToGRC has no yield return before its send, so it runs to the end in this
                // frame. Its warnings go to the chat list, which ChangeChatUI has just shown.
                StartCoroutine(SendToGRC(GameDefine.MyUSN, GameDefine.MyNickName, text));

                if (inputUI != null)
                {
                    inputUI.text = string.Empty;
                    inputUI.selected = false;
                }

                if (ChatNotificatoin != null)
                {
                    var chatAni = ChatNotificatoin.GetComponentInChildren<Animation>();
                    if (chatAni != null)
                    {
                        chatAni.Play();
                    }
                }
            }
        }

        // Cleared on every path, so a submit that sent nothing does not trigger a later send.
        isSubmmited = false;
    }

    private void OnSubmit()
    {
        isSubmmited = true;
        isIgnoreNextEnter = true;
    }

    private void ProcessAdminCommand(string command)
    {
        if (inputUI != null)
        {
            inputUI.text = string.Empty;
            inputUI.selected = false;
        }

        if (adminCommandListener != null)
        {
            // Uses Unity's SendMessage to call OnAdminCommand by name on the GameMain object found
            // in Start. Without that object, the command is dropped after the input is cleared.
            adminCommandListener.SendMessage(adminCommandMethod, command);
        }
    }

    static public IEnumerator SendToGRC(int USN, string nickName, string message)
    {
        if (GameChat.Instance == null) yield break;

        // The checks run in order: chat allowed, then the repeat limiter, then word masking. A
        // failing check adds a localized warning to the chat list and sends nothing.
        if (GameModule.GameMain == null || false == GameModule.GameMain.IsEnableChat())
        {
            GameChat.AddChatWaning(SettingSystem.Instance.Localize("Game.Chat.Warning.DiableChatCondition"));
            yield break;
        }

        if (GameChatFilter.Instance.IsRepeatChat(message))
        {
            GameChat.AddChatWaning(SettingSystem.Instance.Localize("Game.Chat.Warning.RepeatChat"));
            yield break;
        }
        Msg_Chatting body = new Msg_Chatting();
        body.USN = USN;
        body.NickName = nickName;
        // Masking runs after IsRepeatChat, so the limiter counts the length of the unmasked text.
        body.Message = GameChatFilter.Instance.FilterMsg(message);
        // This method does not add the message to the list.
        GameNetwork.Send(GameAdlGroupID.GAGID_Game, (uint)Lordedor.Protocol.Game.TAGID._Chatting_Tag, body as TBase);
    }

    static public void AddChatMessage(string nickName, string message, bool isMe)
    {
        if (Instance == null) return;

        if (ChatUI != null)
        {
            if (ChatUI.TextList != null)
            {
                ChatUI.TextList.gameObject.SetActive(true);
                // isMe picks a separate localized format. Both formats receive the shortened
                // nickname as {0} and the message as {1}.
                if (isMe)
                {
                    ChatUI.TextList.Add(string.Format(SettingSystem.Instance.Localize("Game.Chat.Message.Me"), GetNickNameEllipsis(nickName), message));
                }
                else
                {
                    ChatUI.TextList.Add(string.Format(SettingSystem.Instance.Localize("Game.Chat.Message"), GetNickNameEllipsis(nickName), message));
                }
            }
        }

        if (ChatNotificatoin != null)
        {
            if (ChatNotificatoin.activeSelf == true)
            {
                if (ChatNotificatoinAni != null)
                {
                    // Rewind and then Play restarts the animation from its start even if it is
                    // still playing.
                    ChatNotificatoinAni.Rewind();
                    ChatNotificatoinAni.Play();
                }
            }
        }
    }

    static public void AddInfoMessage(string message)
    {
        if (Instance == null) return;

        if (InfoUI != null)
        {
            if (InfoUI.TextList != null)
            {
                InfoUI.TextList.Add(message);
            }
        }
    }

    static public void AddAnnounceMessage(string message)
    {
        if (Instance == null) return;

        // Announcements go to the info list using the same format that AddChatWaning uses for the
        // chat list.
        AddInfoMessage(string.Format(SettingSystem.Instance.Localize("Game.Info.Message.Important"), message));
    }

    static public void AddChatWaning(string message)
    {
        if (Instance == null) return;

        if (ChatUI != null)
        {
            if (ChatUI.TextList != null)
            {
                ChatUI.TextList.gameObject.SetActive(true);
                ChatUI.TextList.Add(string.Format(SettingSystem.Instance.Localize("Game.Info.Message.Important"), message));
            }
        }
    }

    private void OnClickClose()
    {
        SetActive(false);
    }

    static public string GetNickNameEllipsis(string nickName)
    {
        // The label is hidden in Start and is used only to measure: the name is assigned and its
        // text read back, so any shortening the label applies reaches the caller. Without the
        // label, the name passes through unchanged.
        if (NicknameLabelEllipsis != null)
        {
            NicknameLabelEllipsis.text = nickName;
            return NicknameLabelEllipsis.text;
        }

        return nickName;
    }

    static public bool OnKeyUpEscape()
    {
        if(IsActive() == false)
        {
            return false;
        }

        // Returns true only when it closed the chat, so the caller can tell whether Escape was
        // used.
        SetActive(false);
        return true;
    }
    #endregion
}
