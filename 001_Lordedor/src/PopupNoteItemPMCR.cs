/*
 * Shows one note or notice row with a read icon, a date and a remaining-time countdown, and can
 * expand to show its full contents. SetItem or SetNoticeItem fills the labels, turns the end date
 * into whole minutes left and restarts a once-a-minute tick that lowers and redraws that count.
 * OnDisable stops the tick. Clicks go to eventReceiver by SendMessage: an unread row asks for
 * OnRequestReadNote, a read row or the close button asks for OnCloseContents, and delete asks for
 * OnRequestDeleteNote.
 */
using System;
using System.Text;
using UnityEngine;

public class PopupNoteItemPMCR : PopupItemBasePMCR
{
    /// <summary>
    /// Carries the pdate and row key the receiver needs to read or delete this note.
    /// </summary>
    public class NoteKeyInfo
    {
        public string pdate;
        public long itemKey;

        public NoteKeyInfo(string _pdate, long _itemKey)
        {
            pdate = _pdate;
            itemKey = _itemKey;
        }
    }

    #region SerializeField

    [SerializeField] private GameObject unconfirmedNoteIcon;
    [SerializeField] private GameObject confirmedNoteIcon;
    [SerializeField] private UILabelEllipsis title;
    [SerializeField] private UILabelEllipsis strapline;
    [SerializeField] private UILabel dateLabel;
    [SerializeField] private UILabel remainTimeLabel;
    [SerializeField] private GameObject normalSet;
    [SerializeField] private GameObject contentsSet;
    [SerializeField] private UILabel contentsLabel;

    #endregion SerializeField

    #region Private variables

    private string pdate;
    private long cashedRemainTime;

    #endregion Private variables

    void OnDisable()
    {
        if (IsInvoking("CountRemainTime"))
        {
            CancelInvoke("CountRemainTime");
        }
    }

    public void SetItem(string _pdate, bool _confiremed, string _title, string _strapline, string _contents, string _date, string _enddate)
    {
        // Exactly one of the two icons is shown, chosen by the confirmed flag.
        unconfirmedNoteIcon.SetActive(!_confiremed);
        confirmedNoteIcon.SetActive(_confiremed);
        pdate = _pdate;
        // An empty title, strapline or contents leaves the label's existing text in place.
        if (string.Empty != _title)
        {
            title.text = _title;
        }

        if (string.Empty != _strapline)
        {
            strapline.text = _strapline;
        }

        if (string.Empty != _contents)
        {
            contentsLabel.text = _contents;
        }

        dateLabel.text = CommonTools.ConverDateFormat(_date, "yyyyMMddHHmmss", "yyyy.MM.dd HH:mm");
        // Whole minutes until the end date, truncated toward zero, so 90.7 minutes left becomes
        // 90; an end date already past gives zero or less, which shows as expired.
        cashedRemainTime = (long)ServerDate.GetLeftTime(_enddate).TotalMinutes;
        SetRemainTime(cashedRemainTime);
        // Cancelling first keeps a reused row from running two ticks at once, which would subtract
        // two minutes every minute.
        CancelInvoke("CountRemainTime");
        InvokeRepeating("CountRemainTime", 60 - DateTime.Today.Second, 60);
    }

    public void SetNoticeItem(string _state, string _title, string _strapline, string _contents, string startDate, string endDate)
    {
        // Only the read state switches the icons; any other state leaves them as they were.
        if (_state == "read") SetConfimedNote();

        // Unlike SetItem, these labels are set even when the text is empty.
        title.text = _title;
        strapline.text = _strapline;
        contentsLabel.text = _contents;

        dateLabel.text = CommonTools.ConverDateFormat(startDate, "yyyyMMddHHmmss", "yyyy.MM.dd HH:mm");
        cashedRemainTime = (long)ServerDate.GetLeftTime(endDate).TotalMinutes;
        SetRemainTime(cashedRemainTime);
        CancelInvoke("CountRemainTime");
        InvokeRepeating("CountRemainTime", 60 - DateTime.Today.Second, 60);
    }

    private void CountRemainTime()
    {
        if (0 < cashedRemainTime)
        {
            cashedRemainTime--;
        }
        else
        {
            CancelInvoke("CountRemainTime");
        }
        SetRemainTime(cashedRemainTime);
    }

    /// <summary>
    /// Shared by every row; each call clears it first and copies it into the label before
    /// returning.
    /// </summary>
    private static StringBuilder stringBuilder = new StringBuilder();

    /// <summary>
    /// Only the largest nonzero unit is written, wrapped in parentheses: 150 minutes gives hours 2
    /// and renders (2시간 남음). Zero or negative minutes write 기간만료 with no parentheses.
    /// </summary>
    private void SetRemainTime(long _totalMinuteValue)
    {
        long days = _totalMinuteValue / 1440;
        long hours = (_totalMinuteValue % 1440) / 60;
        long minutes = (_totalMinuteValue % 1440) % 60;

        stringBuilder.Remove(0, stringBuilder.Length);
        if (0 < days)
        {
            stringBuilder.Append(days).Append("일");
        }
        if (0 >= days && 0 < hours)
        {
            stringBuilder.Append(hours).Append("시간");
        }
        if (0 >= days && 0 >= hours && 0 < minutes)
        {
            stringBuilder.Append(minutes).Append("분");
        }

        if (0 < stringBuilder.Length)
        {
            stringBuilder.Insert(0, "(");
            stringBuilder.Append(" 남음)");
        }
        else
        {
            stringBuilder.Append("기간만료");
        }

        if (null != remainTimeLabel)
            remainTimeLabel.text = stringBuilder.ToString();
    }

    #region Conctents

    public bool IsContentsActivated()
    {
        // True while the expanded contents view is shown in the hierarchy.
        return contentsSet.activeInHierarchy;
    }

    public void SetContentsActivation(bool _activation)
    {
        // The normal row and the contents view are always toggled as opposites.
        normalSet.SetActive(!_activation);
        contentsSet.SetActive(_activation);
    }

    public void SetConfimedNote()
    {
        unconfirmedNoteIcon.SetActive(false);
        confirmedNoteIcon.SetActive(true);
    }

    #endregion Conctents

    #region Event Handler

    private void OnClickRead()
    {
        // Whether the confirmed icon is shown decides the action: an unread note asks the receiver
        // to read it, and a read note asks it to close the contents.
        if (!confirmedNoteIcon.activeInHierarchy)
            eventReceiver.SendMessage("OnRequestReadNote", new NoteKeyInfo(pdate, ItemKey));
        else
            eventReceiver.SendMessage("OnCloseContents", ItemKey);

    }

    private void OnClickClose()
    {
        eventReceiver.SendMessage("OnCloseContents", ItemKey);
    }

    protected override void OnClickDelete()
    {
        eventReceiver.SendMessage("OnRequestDeleteNote", new NoteKeyInfo(pdate, ItemKey));
    }

    #endregion Event Handler
}
