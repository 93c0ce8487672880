/*
 * Drives one player seat's on-screen widgets: avatar, nickname, money, VIP grade, room-boss and
 * reserve icons, chat bubble and emoticons, all wired through serialized references and exposed
 * read-only. InitializeUIStatus puts a seat into its default look, and the OnChange and
 * OnUpdatePlayerInfo methods push player data into the labels and icons. SwapUIStatus exchanges
 * the active state of every matching widget between two seat instances, using the SwapActive
 * overloads. Those overloads do nothing when either side is null, so a seat with some widgets left
 * unassigned can still be swapped.
 */
using UnityEngine;

/// <summary>
///  목적 : Player UI에 적용
/// </summary>
[System.Serializable]
public class GamePlayerUI : GameWnd
{
    int playerIdx;
    public int PlayerIdx
    {
        get
        {
            return playerIdx;
        }
        // Besides storing the index, the setter passes it on to the emoticon sprite's
        // PositionIndex, so the two stay in step whenever a sprite is assigned.
        set
        {
            playerIdx = value;

            if (emoticonSprite != null)
                emoticonSprite.PositionIndex = value;
        }
    }

    [SerializeField]
    GameObject avatarContainer;
    public GameObject AvatarContainer
    {
        get
        {
            return avatarContainer;
        }
    }
    [SerializeField]
    UserAvatar avatar;
    public UserAvatar Avatar
    {
        get
        {
            return avatar;
        }
    }

    [SerializeField]
    GameObject nickName;
    public GameObject NickName
    {
        get
        {
            return nickName;
        }
    }

    [SerializeField]
    UILabelEllipsis nickNameLabel;
    public UILabelEllipsis NickNameLabel
    {
        get
        {
            return nickNameLabel;
        }
    }

    [SerializeField]
    GameObject money;
    public GameObject Money
    {
        get
        {
            return money;
        }
    }

    [SerializeField]
    UILabel moneyLabel;
    public UILabel MoneyLabel
    {
        get
        {
            return moneyLabel;
        }
    }

    [SerializeField]
    GameObject[] vipIcons;
    public GameObject[] VipIcons
    {
        get
        {
            return vipIcons;
        }
    }

    [SerializeField]
    GameObject roomBossIcon;
    public GameObject RoomBossIcon
    {
        get
        {
            return roomBossIcon;
        }
    }

    [SerializeField]
    GameObject chattingBubble;
    public GameObject ChattingBubble
    {
        get
        {
            return chattingBubble;
        }
    }

    [SerializeField]
    Animation chattingBubbleAni;
    public Animation ChattingBubbleAni
    {
        get
        {
            return chattingBubbleAni;
        }
    }
    [SerializeField]
    float chattingButtleShowTime = 2.5f;

    [SerializeField]
    UILabelEllipsis chattingBubbleLabel;
    public UILabelEllipsis ChattingBubbleLabel
    {
        get
        {
            return chattingBubbleLabel;
        }
    }
    public float ChattingBubbleShowTime
    {
        get
        {
            return chattingButtleShowTime;
        }
    }

    [SerializeField]
    EmoticonSprite emoticonSprite;

    [SerializeField]
    GameObject[] emoticons;
    public GameObject[] Emoticons
    {
        get
        {
            return emoticons;
        }
    }

    [SerializeField]
    GameObject exitReserveIcon;
    public GameObject ExitReserveIcon
    {
        get
        {
            return exitReserveIcon;
        }
    }

    [SerializeField]
    GameObject observeReserveIcon;
    public GameObject ObserveReserveIcon
    {
        get
        {
            return observeReserveIcon;
        }
    }


    [SerializeField]
    GameObject refillEffect;
    public GameObject RefillEffect { get { return refillEffect; } }

    [SerializeField]
    float refillEffectShowTime = 1f;
    public float RefillEffectShowTime { get { return refillEffectShowTime; } }

    [SerializeField]
    string __________________ = "__________________";

    void Start()
    {
    }

    /// <summary>
    /// Sets the default seat look: the avatar, nickname and money are shown, and every badge, the
    /// chat bubble, the emoticons, the reserve icons and the refill effect are hidden.
    /// </summary>
    public virtual void InitializeUIStatus()
    {
        CommonTools.SetActive(AvatarContainer, true);
        if(Avatar != null)
            CommonTools.SetActive(Avatar.gameObject, true);

        CommonTools.SetActive(NickName, true);
        if (NickNameLabel != null)
            CommonTools.SetActive(NickNameLabel.gameObject, true);

        CommonTools.SetActive(Money, true);
        CommonTools.SetActive(MoneyLabel, true);

        if (vipIcons != null)
            for (int i = 0; i < vipIcons.Length; ++i)
                CommonTools.SetActive(vipIcons[i], false);

        CommonTools.SetActive(RoomBossIcon, false);

        CommonTools.SetActive(ChattingBubble, false);
        if (emoticons != null)
            for (int i = 0; i < emoticons.Length; ++i)
                CommonTools.SetActive(emoticons[i], false);

        CommonTools.SetActive(ExitReserveIcon, false);
        CommonTools.SetActive(ObserveReserveIcon, false);

        CommonTools.SetActive(refillEffect, false);
    }

    /// <summary>
    /// Exchanges the visible state rather than the data. A widget active on this seat and inactive
    /// on swapUI ends up inactive here and active there. Nothing happens when swapUI is null.
    /// </summary>
    public virtual void SwapUIStatus(GamePlayerUI swapUI)
    {
        if (swapUI == null)
            return;

        // The root objects are swapped too, so an empty seat and an occupied seat trade places as
        // a whole.
        SwapActive(gameObject, swapUI.gameObject);

        SwapActive(AvatarContainer, swapUI.AvatarContainer);

        if (Avatar != null)
            if (swapUI.Avatar != null)
                SwapActive(Avatar.gameObject, swapUI.Avatar.gameObject);

        SwapActive(NickName, swapUI.NickName);
        if (NickNameLabel != null)
            if (swapUI.NickNameLabel != null)
                SwapActive(NickNameLabel.gameObject, swapUI.NickNameLabel.gameObject);

        SwapActive(Money, swapUI.Money);
        SwapActive(MoneyLabel, swapUI.MoneyLabel);

        // The loop runs over this seat's icon count and reads swapUI's array at the same index.
        if (VipIcons != null)
            if (swapUI.VipIcons != null)
            {
                for (int i = 0; i < VipIcons.Length; ++i)
                    SwapActive(VipIcons[i], swapUI.VipIcons[i]);
            }


        SwapActive(RoomBossIcon, swapUI.RoomBossIcon);

        SwapActive(ChattingBubble, swapUI.ChattingBubble);
        // The Animation overload swaps the bubble's active state and then calls
        // ShowAnimationLastState on both animations.
        SwapActive(ChattingBubbleAni, swapUI.ChattingBubbleAni);
        if (ChattingBubbleLabel != null)
            if (swapUI.ChattingBubbleLabel != null)
            {
                // The bubble text is exchanged by hand because SwapActive only moves the active
                // flag, and the text has to follow the visible bubble.
                string oldText = ChattingBubbleLabel.text;
                ChattingBubbleLabel.text = swapUI.ChattingBubbleLabel.text;
                swapUI.ChattingBubbleLabel.text = oldText;
            }

        // 이모티콘 스와프
        if (Emoticons != null)
            if (swapUI.Emoticons != null)
                for (int i = 0; i < Emoticons.Length; ++i)
                    SwapActive(Emoticons[i], swapUI.Emoticons[i]);

        SwapActive(ExitReserveIcon, swapUI.ExitReserveIcon);
        SwapActive(ObserveReserveIcon, swapUI.ObserveReserveIcon);
    }

    /// <summary>
    /// Reads a's state before overwriting it, so that b receives a's old value.
    /// </summary>
    protected static void SwapActive(GameObject a, GameObject b)
    {
        if (a == null || b == null)
            return;

        bool flag = a.activeSelf;
        CommonTools.SetActive(a, b.activeSelf);
        CommonTools.SetActive(b, flag);
    }

    protected static void SwapActive(UIWidget a, UIWidget b)
    {
        if (a == null || b == null)
            return;

        SwapActive(a.gameObject, b.gameObject);
    }

    protected static void SwapActive(Animation a, Animation b)
    {
        if (a == null || b == null)
            return;

        SwapActive(a.gameObject, b.gameObject);
        CommonTools.ShowAnimationLastState(a);
        CommonTools.ShowAnimationLastState(b);
    }

    public void OnChangeAvatar(string profileImage)
    {
        if (avatar != null)
            avatar.SetAvatar(profileImage);
    }

    public void OnChangeNickName(string nickName)
    {
        if (nickNameLabel != null)
            nickNameLabel.text = nickName;
    }

    public virtual void OnChangeMoney(long money)
    {
        if (MoneyLabel != null)
            moneyLabel.text = CommonTools.MoneyFormatKorean(money);
    }

    /// <summary>
    /// Shows at most one VIP icon: the one at index grade-1. For example, grade 1 lights
    /// vipIcons[0] and grade 3 lights vipIcons[2]. A grade of 0 or above the array length hides
    /// every icon.
    /// </summary>
    public void OnChangeVIPInfo(int grade)
    {
        if (vipIcons != null)
        {
            for (int i = 0; i < vipIcons.Length; ++i)
                CommonTools.SetActive(vipIcons[i], i == (grade - 1));
        }
    }

    /// <summary>
    /// Refreshes only the avatar, nickname and money from the player's GameUserInfo. VIP and other
    /// badges are left as they are. A null pi is ignored.
    /// </summary>
    public virtual void OnUpdatePlayerInfo(Lordedor.Protocol.Room.PlayerInfo pi)
    {
        if (pi == null)
            return;

        OnChangeAvatar(pi.GameUserInfo.ProfileImage);
        OnChangeNickName(pi.GameUserInfo.NickName);
        OnChangeMoney(pi.GameUserInfo.Money);
    }
}
