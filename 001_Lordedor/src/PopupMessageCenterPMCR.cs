/*
 * Hosts the note and gift tabs of the message center and keeps their badge counts. OnEnable
 * subscribes to ContentsInfo events, requests /my_box_cnt and picks a tab. OnDisable unsubscribes,
 * requests the counts again and refreshes lobby and channel info. List and receive answers update
 * ContentsInfo.NoteCount or GiftCount, while the count handlers redraw the badges from
 * ContentsInfo rather than from their argument. Switching tabs toggles the two sets and sends
 * Initialize to the set being shown so that it reloads.
 */
using DrareVo.Common;
using UnityEngine;
using System.Text;
using KLP;
using System.Collections.Generic;

public class PopupMessageCenterPMCR : PopupBase<PopupMessageCenterPMCR>
{
    /// <summary>
    /// The text a badge label holds when its count is zero or less; AutoSelectTab compares against
    /// it.
    /// </summary>
    private const string zeroStr = "0";
    private const string LP = "[PopupMessageCenterPMCR.";

    #region SerializedField

    [SerializeField] private GameObject noteTab;
    [SerializeField] private GameObject giftTab;
    [SerializeField] private GameObject receieveAllGiftSet;
    [SerializeField] private UILabel noteItemCountLabel;
    [SerializeField] private UILabel giftItemCountLabel;
    [SerializeField] private GameObject noteSet;
    [SerializeField] private GameObject giftSet;
    [SerializeField] private UISprite noteGirl;
    [SerializeField] private UISprite giftGirl;
    /// <summary>
    /// The badge cap: any count above it is shown as the cap followed by +.
    /// </summary>
    [SerializeField] private int maxNoticeCount = 99;

    #endregion SerializedField

    private StringBuilder stringBuilder = new StringBuilder();

    protected override void OnEnable() {
        ContentsInfo.Instance.OnAssignNoticeCount += OnAssignNoticeCount;
        ContentsInfo.Instance.OnAssignNoteCount += OnAssignNoteCount;
        ContentsInfo.Instance.OnAssignDisplayNoteList += OnAssignDisplayNoteList;
        ContentsInfo.Instance.OnAssignReadNote += OnAssignReadNote;

        ContentsInfo.Instance.OnAssignGiftCount += onAssignGiftCount;
        ContentsInfo.Instance.OnAssignDisplayGiftList += OnAssignDisplayGiftList;
        ContentsInfo.Instance.OnAssignReceiveGift += OnAssignReceiveGift;

        // AutoSelectTab runs right after the count request is sent, so it chooses by whatever text
        // the badge labels hold at that moment.
        RefreshNoticeCount();
        AutoSelectTab();
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        ContentsInfo.Instance.OnAssignNoticeCount -= OnAssignNoticeCount;
        ContentsInfo.Instance.OnAssignNoteCount -= OnAssignNoteCount;
        ContentsInfo.Instance.OnAssignDisplayNoteList -= OnAssignDisplayNoteList;
        ContentsInfo.Instance.OnAssignReadNote -= OnAssignReadNote;

        ContentsInfo.Instance.OnAssignGiftCount -= onAssignGiftCount;
        ContentsInfo.Instance.OnAssignDisplayGiftList -= OnAssignDisplayGiftList;
        ContentsInfo.Instance.OnAssignReceiveGift -= OnAssignReceiveGift;

        RefreshNoticeCount();
        RefreshChannelInfo();
        base.OnDisable();
    }

    private void RefreshNoticeCount()
    {
        SequenceContents.Instance.APICall("/my_box_cnt",
            SequenceContents.Instance.OnMyBoxCount);
    }

    private void RefreshChannelInfo()
    {
        SequenceContents.Instance.GetLobbyAndChannelInfo();
    }

    #region Note Tab

    private void OnAssignDisplayNoteList(Dictionary<string, object> answer)
    {
        if (null == answer)
        {
            return;
        }

        // Counts only unread notes: five entries of which two have read_yn true give 3.
        List<object> msgInfoList = answer["msg_info"] as List<object>;
        long noteCount = 0;
        for (int i = 0, cnt = msgInfoList.Count; i < cnt; ++i)
        {
            Dictionary<string, object> noticeInfo = msgInfoList[i] as Dictionary<string, object>;
            if (!CommonTools.ConvertAPIBool(noticeInfo["read_yn"].ToString()))
            {
                ++noteCount;
            }
        }

        ContentsInfo.Instance.NoteCount = noteCount;
    }

    private void OnAssignReadNote(Dictionary<string, object> answer)
    {
        if (null == answer)
        {
            return;
        }

        // Reading one note lowers the count by one, clamped at 0, so an extra read answer at 0
        // leaves it at 0.
        long count = ContentsInfo.Instance.NoteCount;
        count--;
        if (0 > count) count = 0;
        ContentsInfo.Instance.NoteCount = count;
    }

    private void OnAssignNoteCount(long _noteCountDoNotUse)
    {
        // The argument is ignored; the badge shows NoteCount plus NoticeCount as stored in
        // ContentsInfo, so either change redraws the same sum.
        RefreshNoteCount(ContentsInfo.Instance.NoteCount + ContentsInfo.Instance.NoticeCount);
    }

    private void OnAssignNoticeCount(long _noteCountDoNotUse)
    {
        RefreshNoteCount(ContentsInfo.Instance.NoteCount + ContentsInfo.Instance.NoticeCount);
    }

    private void RefreshNoteCount(long _noteCount)
    {
        // A count of zero or less writes the zero text and hides the badge's parent object.
        if (0 >= _noteCount)
        {
            noteItemCountLabel.text = zeroStr;
            noteItemCountLabel.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            stringBuilder.Remove(0, stringBuilder.Length);
            // With the cap at 99, 150 renders as 99+ and 99 renders as 99.
            if (maxNoticeCount < _noteCount)
            {
                stringBuilder.Append(maxNoticeCount).Append("+");
            }
            else
            {
                stringBuilder.Append(_noteCount);
            }

            noteItemCountLabel.transform.parent.gameObject.SetActive(true);
            noteItemCountLabel.text = stringBuilder.ToString();
        }
    }

    #endregion Note Tab

    #region Gift Tab

    private void OnAssignDisplayGiftList(Dictionary<string, object> answer)
    {
        if (null == answer)
        {
            return;
        }

        List<object> giftInfoList = answer["gift_info"] as List<object>;

        // The gift count is the number of listed gifts; no read state is involved.
        ContentsInfo.Instance.GiftCount = giftInfoList.Count;
    }

    private void OnAssignReceiveGift(Dictionary<string, object> answer)
    {
        if (null == answer)
        {
            return;
        }

        // One received gift lowers the count by one, never below 0.
        long count = ContentsInfo.Instance.GiftCount;
        count--;
        if (0 > count) count = 0;
        ContentsInfo.Instance.GiftCount = count;
    }

    private void onAssignGiftCount(long _giftCountDoNotUse)
    {
        // The argument is ignored and the badge is redrawn from ContentsInfo.GiftCount.
        RefreshGiftCount(ContentsInfo.Instance.GiftCount);
    }

    private void RefreshGiftCount(long _giftCount)
    {
        if (0 >= _giftCount)
        {
            giftItemCountLabel.text = zeroStr;
            giftItemCountLabel.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            StringBuilder sb = stringBuilder.Remove(0, stringBuilder.Length);
            if (maxNoticeCount < _giftCount)
            {
                stringBuilder.Append(maxNoticeCount).Append("+");
            }
            else
            {
                stringBuilder.Append(_giftCount);
            }

            giftItemCountLabel.transform.parent.gameObject.SetActive(true);
            giftItemCountLabel.text = sb.ToString();
        }
    }

    #endregion Gift Tab

    #region Contents

    public void AutoSelectTab()
    {
        // Prefers the gift tab when it has a badge count, then the note tab, and falls back to the
        // gift tab when both show zero.
        if (giftItemCountLabel.text != zeroStr)
            GoGiftTab();
        else if (noteItemCountLabel.text != zeroStr)
            GoNoteTab();
        else
            GoGiftTab();
    }

    public void GoGiftTab()
    {
        // The tab's objects are activated before Initialize is sent, so its components are
        // enabled, and any subscriptions they make in OnEnable are in place, before it starts
        // loading.
        giftTab.SetActive(true);
        noteTab.SetActive(false);
        giftSet.SetActive(true);
        noteSet.SetActive(false);

        giftSet.gameObject.SendMessage("Initialize");

        // Giving the active tab's sprite the higher depth puts it in front of the other.
        giftGirl.depth = 1;
        noteGirl.depth = 0;

        ShowLoading(false);
    }

    public void GoNoteTab()
    {
        giftTab.SetActive(false);
        noteTab.SetActive(true);
        giftSet.SetActive(false);
        noteSet.SetActive(true);

        noteSet.gameObject.SendMessage("Initialize");

        giftGirl.depth = 0;
        noteGirl.depth = 1;

        // The receive-all controls are hidden for the note tab; GoGiftTab doesn't touch them.
        receieveAllGiftSet.SetActive(false);

        ShowLoading(false);
    }

    #endregion Contents
}
