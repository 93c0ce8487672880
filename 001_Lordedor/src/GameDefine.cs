/*
 * Static session state shared across the game client: the local player's info and money, the room
 * boss and dealer, practice and reconnect flags, and fixed feature switches. Several setters raise
 * static Action callbacks (money, player status, invite status) that UI components subscribe to.
 * These delegates outlive any scene object, so subscribers must unsubscribe. Clear resets the
 * session through the setters, so it can fire those callbacks.
 */
using System;
using DrareVo.Common;
using DataPool;
using Lordedor.Protocol;
using Lordedor.Protocol.Room;

public static class GameDefine
{
    public enum Emoticon
    {
        Greeting,
        Good,
        Angry,
        Happy,
        Sad,
        Boast,
    }

    public const bool USE_TABLEMONEY = false;
    public const bool USE_BACCARAT_DOUBLE = false;
    public const bool USE_SOCIAL_FRIEND = false;
    public const bool USE_LOBBY_GUIDE = false;

    public static int RoomBossUSN { get; set; }
    public static GAMEINFO_base GameInfo { get; set; }
    /// <summary>
    /// Starts as an empty instance rather than null, so MyUSN and MyNickName return its defaults
    /// until MyInfo is assigned or Clear nulls it.
    /// </summary>
    public static GameUserInfo myInfo = new GameUserInfo();
    public static Action<long> onChangeMyMoney = null;

    public static int MyUSN
    {
        get
        {
            return MyInfo != null ? MyInfo.USN : 0;
        }
    }

    public static string MyNickName
    {
        get
        {
            return MyInfo != null ? MyInfo.NickName : string.Empty;
        }
    }

    public static bool isPlayerMe = false;
    public static Action<bool> onChangePlayerMe = null;

    public static bool IsPlayerMe
    {
        get
        {
            return isPlayerMe;
        }
        set
        {
            isPlayerMe = value;

            // Fires on every assignment, even when the value is unchanged, unlike
            // IsFirstInviteeMe.
            if (onChangePlayerMe != null)
            {
                onChangePlayerMe(value);
            }
        }
    }

    public static int DealerUSN
    {
        get
        {
            return GameInfo != null ? GameInfo.DealerUSN : 0;
        }
        set
        {
            if (GameInfo != null)
            {
                GameInfo.DealerUSN = value;
            }
        }
    }

    public static bool IsPracticeGame { get; set; }
    public static bool IsReconnect { get; set; }

    public static void Clear()
    {
        RoomBossUSN = 0;
        GameInfo = null;
        // Because this goes through the setters, Clear always notifies onChangePlayerMe with
        // false, and it notifies onChangeInviteStatus only if the invite flag was true. Assigning
        // null to MyInfo skips the money update, so onChangeMyMoney is not raised.
        MyInfo = null;
        IsPlayerMe = false;
        IsFirstInviteeMe = false;
        IsPracticeGame = false;
        IsReconnect = false;
        showLimitMoneyPopup = false;
    }

    public static GameUserInfo MyInfo
    {
        get
        {
            return myInfo;
        }
        set
        {
            if (value == null)
            {
                myInfo = null;
                return;
            }

            // Stores the result of GameNetwork.Clone rather than value itself. It then routes the
            // money through MyMoney so onChangeMyMoney fires and the DataPool PokerMoney matches.
            myInfo = GameNetwork.Clone(value);
            MyMoney = value.Money;
            NmSingleton<DataPool.MyInfo>.Instance.PokerMoney = MyMoney;
        }
    }

    public static long MyMoney
    {
        get
        {
            return myInfo != null ? myInfo.Money : 0L;
        }
        set
        {
            // With no info set the amount is not stored, but listeners are still notified with the
            // new value.
            if (myInfo != null)
            {
                myInfo.Money = value;
            }
            if(onChangeMyMoney != null)
            {
                onChangeMyMoney(value);
            }
        }
    }


    private static bool isFirstInviteeMe = false;
    public static bool IsFirstInviteeMe
    {
        get
        {
            return isFirstInviteeMe;
        }
        set
        {
            // Only a real change updates the flag and notifies listeners.
            if (isFirstInviteeMe != value)
            {
                isFirstInviteeMe = value;
                if (onChangeInviteStatus != null)
                {
                    onChangeInviteStatus(value);
                }
            }
        }
    }

    public static Action<bool> onChangeInviteStatus = null;
    public static bool showLimitMoneyPopup = false;
    public static MoneyCurrency GameMoneyCurrency = MoneyCurrency.None;

    public static int GetMaxPlayer(uint ssn)
    {
        // Any SSN not listed here, including values outside the enum, falls through to a single
        // seat.
        switch ((GALVELIOGameSSN)ssn)
        {
            case GALVELIOGameSSN.NGSSN_BACCARAT:
            {
                return 7;
            }
            case GALVELIOGameSSN.NGSSN_BLACKJACK_MULTI:
            {
                return 5;
            }
        }

        return 1;
    }
}
