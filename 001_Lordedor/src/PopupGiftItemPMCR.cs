/*
 * Shows one gift row and counts down its remaining time. SetItem fills the labels, stores the key
 * data and starts a repeating once-a-minute tick that lowers the cached minute count and redraws
 * it. OnDisable stops that tick. A click sends a GiftKeyInfo for this row to eventReceiver through
 * SendMessage("OnRequestReceiveGift") and plays the receive sound.
 */
using System;
using System.Text;
using UnityEngine;

public class PopupGiftItemPMCR : PopupItemBasePMCR
{
    public Status status;
    /// <summary>
    /// Bundles what the receiver needs for one claim: pdate and giftbox_srl for the request, and
    /// pokerchipCount for the chip-limit check.
    /// </summary>
    public class GiftKeyInfo
    {
        public string pdate;
        public long giftbox_srl;
        public long pokerchipCount;

        public GiftKeyInfo(string _pdate, long _srl, long _pokerchipCount)
        {
            pdate = _pdate;
            giftbox_srl = _srl;
            pokerchipCount = _pokerchipCount;
        }
    }

    public enum Status
    {
        Default = 0,
        AniPlayFinish = 1,
        ConfirmFinish = 2,
    }

    #region SerializeField

    [SerializeField] private UILabelEllipsis title;
    [SerializeField] private UILabelEllipsis comments;
    [SerializeField] private UILabel chipCountLabel;
    [SerializeField] private UILabel remainTimeLabel;
    [SerializeField] private AudioClip receiveGiftSound;

    #endregion SerializeField

    #region Private variables

    /// <summary>
    /// Holds minutes, not seconds; each tick subtracts one and SetRemainTime splits the value into
    /// days, hours and minutes.
    /// </summary>
    private long cashedRemainTime;
    private string pdate;
    private long pokerChipCount;

    #endregion Private variables

    void OnDisable()
    {
        if (IsInvoking("CountRemainTime"))
        {
            CancelInvoke("CountRemainTime");
        }
    }

    public void SetItem(string _pdate, long _date, string _title, string _comments, long _pokerChipCount, long _remainTime)
    {
        // An empty title or comment keeps whatever text the label already had.
        if (string.Empty != _title) title.text = _title;
        pdate = _pdate;
        pokerChipCount = _pokerChipCount;
        if (string.Empty != _comments) comments.text = _comments;
        chipCountLabel.text = CommonTools.MoneyFormatPMCR(_pokerChipCount);
        cashedRemainTime = _remainTime;
        SetRemainTime(cashedRemainTime);
        // DateTime.Today is midnight, so its Second is 0 and the first tick comes 60 seconds after
        // this call, then every 60 seconds.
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
            // At zero the repeat is cancelled, but the label is still drawn once more, which shows
            // the expired text.
            CancelInvoke("CountRemainTime");
        }

        SetRemainTime(cashedRemainTime);
    }

    /// <summary>
    /// Shared by every row, so each call empties it first and copies it into the label before
    /// returning.
    /// </summary>
    private static StringBuilder stringBuilder = new StringBuilder();

    private void SetRemainTime(long _totalMinuteValue)
    {
        // Only the largest nonzero unit is shown: 1500 minutes gives days 1, hours 1, minutes 0
        // and renders (1일남음).
        long days = _totalMinuteValue / 1440;
        long hours = (_totalMinuteValue % 1440) / 60;
        long minutes = (_totalMinuteValue % 1440) % 60;

        StringBuilder sb = stringBuilder.Remove(0, stringBuilder.Length);
        sb.Append("(");
        if (0 < days)
        {
            sb.Append(days).Append("일");
        }
        if (0 >= days && 0 < hours)
        {
            sb.Append(hours).Append("시간");
        }
        if (0 >= days && 0 >= hours && 0 < minutes)
        {
            sb.Append(minutes).Append("분");
        }

        // A length of 1 means only the opening parenthesis was written, as happens for zero or
        // negative minutes, so the expired text is used instead.
        if (1 < sb.Length)
        {
            sb.Append("남음");
        }
        else
        {
            sb.Append("기간만료");
        }
        sb.Append(")");

        if (null != remainTimeLabel) remainTimeLabel.text = stringBuilder.ToString();
    }

    public void OnClickGetGift()
    {
        eventReceiver.SendMessage("OnRequestReceiveGift", new GiftKeyInfo(pdate, ItemKey, pokerChipCount));
        SoundSystem.Instance.PlaySound(receiveGiftSound);
    }
}
