/*
 * Lists the player's gifts and claims them one at a time or all at once. Initialize clears the
 * view and requests /gift_list. The answer comes back through
 * ContentsInfo.OnAssignDisplayGiftList, which is handled here only while subscribed in OnEnable;
 * it is parsed, sorted newest first and turned into rows. Each row calls OnRequestReceiveGift by
 * SendMessage, which sends /gift_recv after a chip-limit check, and the answer removes that row.
 * totalPokerchipCount tracks the chips still listed for the receive-all limit check, and canInput
 * blocks repeated requests for 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using KLP;
using DrareVo.Common;
using DataPool;
using UnityEngine;

public class PopupGiftPMCR : PopupItemListBasePMCR<PopupGiftItemPMCR>
{
    private const string LP = "[PopupGiftPMCR.";
    #region Private Variables

    private bool canInput = true;
    private int totalGiftCount = 0;
    private long totalPokerchipCount = 0;

    #endregion Private Variables

    #region public variables

    [SerializeField] private int giftListMax = 20;
    [SerializeField] private GameObject noGiftSet;
    [SerializeField] private GameObject noContentsFrame;
    [SerializeField] private GameObject ReceiveAllSet;

    #endregion public variables

    private void Awake()
    {
        // grid is laid out again whenever rows are added or removed.
        grid = list.GetComponent<UIGrid>();

        // Keeps giftListMax at 1 or more, whatever value the inspector holds.
        if (0 >= giftListMax) giftListMax = 1;
    }

    protected override void OnEnable()
    {
        // When the message center isn't active, no handlers are subscribed and base.OnEnable is
        // skipped too, so list answers don't reach this popup.
        if (!PopupMessageCenterPMCR.IsActive) return;

        ContentsInfo.Instance.OnAssignDisplayGiftList += OnAssignDisplayGiftList;
        ContentsInfo.Instance.OnAssignReceiveGift += OnAssignReceiveGift;
        ContentsInfo.Instance.OnAssignReceiveAllGift += OnAssignReceiveAllGift;

        // When rows are already present, the drag panel's scroll is reset to its start so a
        // reopened list begins at the top.
        if (null != dragPanel && null != itemList && 0 < itemList.Count)
        {
            dragPanel.SetDragAmount(0f, 0f, false);
        }

        base.OnEnable();
    }

    protected override void OnDisable()
    {
        // Unsubscribes in every case, including when OnEnable returned before subscribing.
        ContentsInfo.Instance.OnAssignDisplayGiftList -= OnAssignDisplayGiftList;
        ContentsInfo.Instance.OnAssignReceiveGift -= OnAssignReceiveGift;
        ContentsInfo.Instance.OnAssignReceiveAllGift -= OnAssignReceiveAllGift;

        base.OnDisable();
    }

    public void Initialize()
    {
        // Reset hides the empty and receive-all sets and moves the list back to the origin before
        // the loading indicator is shown; OnAssignDisplayGiftList hides the indicator again.
        Reset();

        ShowLoading(true);
        RequestDisplayGiftList();
    }

    private void Reset()
    {
        noGiftSet.SetActive(false);
        ReceiveAllSet.SetActive(false);
        list.transform.localPosition = new Vector3(0f, 0f, 0f);
        dragPanel.enabled = true;
    }

    private void SetNoGift(bool _activation)
    {
        noGiftSet.SetActive(_activation);
        noContentsFrame.SetActive(_activation);
    }

    #region API Call & Handler

    private void RequestDisplayGiftList()
    {
        SequenceContents.Instance.APICall("/gift_list",
            SequenceContents.Instance.OnDisplayGiftList);
    }

    private void OnAssignDisplayGiftList(Dictionary<string, object> answer)
    {
        ShowLoading(false);
        // A null answer shows the empty state.
        if (null == answer)
        {
            SetNoGift(true);
            ReceiveAllSet.SetActive(false);
            return;
        }

        // Existing rows and the chip total are cleared so that the rebuilt list and the total
        // match only this answer.
        Clear();
        totalPokerchipCount = 0;
        SetNoGift(false);

        List<object> giftInfoList = answer["gift_info"] as List<object>;

        // A missing or empty gift_info list is treated the same as having no gifts.
        if (null == giftInfoList)
        {
            SetNoGift(true);
            ReceiveAllSet.SetActive(false);
            return;
        }
        else if (0 >= giftInfoList.Count)
        {
            SetNoGift(true);
            ReceiveAllSet.SetActive(false);
            return;
        }

        List<GiftInfo> argGiftList = new List<GiftInfo>();

        for (int i = 0; i < giftInfoList.Count; i++)
        {
            Dictionary<string, object> giftItem = giftInfoList[i] as Dictionary<string, object>;
            GiftInfo tempGift = new GiftInfo();
            tempGift.pdate = giftItem["pdate"].ToString();
            tempGift.giftbox_srl = System.Convert.ToInt64(giftItem["giftbox_srl"]);
            tempGift.title = giftItem["title"].ToString();
            tempGift.comments = giftItem["comments"].ToString();
            tempGift.reg_date = System.Convert.ToInt64(giftItem["reg_date"]);
            tempGift.expiry_date = giftItem["expiry_date"].ToString();
            tempGift.pokerchip_cnt = System.Convert.ToInt64(giftItem["pokerchip_cnt"]);
            // The sum over every gift, which OnClickReceiveAllGift checks against the chip limit.
            totalPokerchipCount += tempGift.pokerchip_cnt;
            tempGift.remain_time = System.Convert.ToInt64(giftItem["remain_time"]);

            argGiftList.Add(tempGift);
        }

        // Newest registration comes first: gifts with reg_date 30, 10 and 20 are shown as 30, 20,
        // 10.
        List<GiftInfo> orderedGiftList = argGiftList.OrderByDescending(present => present.reg_date).ToList();

        totalGiftCount = orderedGiftList.Count;

        for (int i = 0; i < totalGiftCount; ++i)
        {
            GiftInfo currItemInfo = orderedGiftList[i];
            PopupGiftItemPMCR itemBase = AddItem();
            // giftbox_srl becomes the row's key, which OnAssignReceiveGift later passes to
            // FindItem to remove the row; eventReceiver points the row's click back at this
            // object.
            itemBase.ItemKey = currItemInfo.giftbox_srl;
            itemBase.eventReceiver = gameObject;
            itemBase.SetItem(currItemInfo.pdate, currItemInfo.reg_date, currItemInfo.title, currItemInfo.comments, currItemInfo.pokerchip_cnt,
                currItemInfo.remain_time);
        }

        grid.Reposition();
        // Receive-all controls appear only with more than three gifts: 4 shows them, 3 hides them.
        ReceiveAllSet.SetActive(3 < totalGiftCount);
    }

    private void OnRequestReceiveGift(PopupGiftItemPMCR.GiftKeyInfo _itemKeyInfo)
    {
        // Ignored while the 0.2-second lock from a previous request is still running.
        if (!canInput) return;

        // Checks only this gift's chips against the player's limit; if it is over the limit, a
        // notice popup opens and no request is sent.
        if (MyInfo.Instance.IsOverLimitMoney(_itemKeyInfo.pokerchipCount))
        {
            PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup(
                "포커칩 초과",
                "포커칩 한도를 초과하여\n선물 받기를 할 수 없습니다.",
                null,
                "확인",
                0f,
                PopupLayer.Max);
            return;
        }

        Hashtable keyValues = new Hashtable();
        keyValues.Add("pdate", _itemKeyInfo.pdate);
        keyValues.Add("gift_srl", _itemKeyInfo.giftbox_srl);
        SequenceContents.Instance.APICall("/gift_recv",
            keyValues,
            SequenceContents.Instance.OnReceiveGift);

        // The lock is set after the call; any pending recovery is cancelled first so the
        // 0.2-second wait restarts from this click.
        canInput = false;

        if (IsInvoking("InvokeInputRecovery"))
            CancelInvoke("InvokeInputRecovery");

        Invoke("InvokeInputRecovery", 0.2f);
    }

    private void OnAssignReceiveGift(Dictionary<string, object> answer)
    {
        if (null == answer) return;

        // The server-reported goods_cnt is subtracted from the total, so a later receive-all check
        // counts only the gifts still listed.
        long pokerchipCount = System.Convert.ToInt64(answer["goods_cnt"]);
        totalPokerchipCount -= pokerchipCount;

        PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup(
            "지급 완료",
            "[f7b041]" + CommonTools.MoneyFormatPMCR(pokerchipCount) + " 칩[-]이 지급 되었습니다.",
            null,
            "확인",
            0f,
            PopupLayer.Max);

        var receivedGiftSrl = System.Convert.ToInt64(answer["gift_srl"]);
        // The row is found by the gift_srl in the answer, not by the row that was clicked.
        PopupGiftItemPMCR item = FindItem(receivedGiftSrl);
        if (null != item) RemoveItem(item);
        ReceiveAllSet.SetActive(3 < itemList.Count);
        // After removal, the grid is laid out again, or the empty state is shown when no rows
        // remain.
        if (0 < itemList.Count)
        {
            grid.Reposition();
        }
        else
        {
            noGiftSet.SetActive(true);
            noContentsFrame.SetActive(true);
        }
    }

    private void OnClickReceiveAllGift()
    {
        if (!canInput) return;

        // Uses the sum of all listed gifts' chips, so a total over the limit blocks the whole
        // claim.
        if (MyInfo.Instance.IsOverLimitMoney(totalPokerchipCount))
        {
            PopupTools.CreateCommonConfirmPopup(
                "포커칩 초과",
                "포커칩 한도를 초과하여\n선물 받기를 할 수 없습니다.",
                null,
                "확인",
                0f,
                PopupLayer.Max);
            return;
        }

        SequenceContents.Instance.APICall("/gift_recv_all",
            SequenceContents.Instance.OnReceiveAllGift);

        canInput = false;

        if (IsInvoking("InvokeInputRecovery"))
            CancelInvoke("InvokeInputRecovery");

        Invoke("InvokeInputRecovery", 0.2f);
    }

    private void OnAssignReceiveAllGift(Dictionary<string, object> answer)
    {
        if (null == answer) return;

        string itemCountString = answer["total_cnt"].ToString();

        // total_cnt is compared as text, so the success popup appears for any value other than the
        // string 0.
        if (!itemCountString.Equals("0"))
        {
            PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup(
                "선물 받기 성공",
                "선물 [f7b041]" + itemCountString + "개[-]를 받았습니다.",
                null,
                "확인",
                0f,
                PopupLayer.Max);
        }

        // Instead of removing rows one by one, the list is emptied and reloaded from /gift_list.
        Clear();
        RequestDisplayGiftList();
    }

    #endregion API Call & Handler

    /// <summary>
    /// Scheduled 0.2 seconds after each request to allow input again.
    /// </summary>
    private void InvokeInputRecovery()
    {
        this.canInput = true;
    }

    /// <summary>
    /// Holds one parsed gift_info entry, used only while the rows are being built.
    /// </summary>
    private class GiftInfo
    {
        public string pdate;
        public long giftbox_srl;
        public string title;
        public string comments;
        public long pokerchip_cnt;
        public long reg_date;
        public string expiry_date;
        public long remain_time;
    }
}
