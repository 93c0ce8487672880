/*
 * Two-stage game guide. A confirm panel comes first; accepting it shows the pages in order, Next
 * advances, and moving past the last page closes the popup. Initialize is expected before Start,
 * because Start's tracking uses gameSsn. OnClose logs whether the guide was finished, skipped or
 * declined, ends the tracking groups, and then runs the close callback.
 */
using Lordedor.Protocol;
using System;
using UnityEngine;
using DrareVo.Common;

public class PopupGameGuide : PopupBase<PopupGameGuide>
{
    Action CloseCallBack;

    [SerializeField]
    GameObject confirmPopup;
    [SerializeField]
    GameObject guidePopup;
    [SerializeField]
    GameObject[] pages;
    [SerializeField]
    GameObject buttonSkip;

    GALVELIOGameSSN gameSsn;
    int currentPage;
    bool isGuidePopup;

    protected override void Start()
    {
        base.Start();

        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(false);
        }

        confirmPopup.SetActive(true);
        guidePopup.SetActive(false);
        buttonSkip.SetActive(true);

        NmSingletonMono<UserTracking>.Instance.BeginGroupEventSSN(gameSsn, "게임 가이드 체크");
    }

    public void Initialize(GALVELIOGameSSN ssn, Action callback)
    {
        gameSsn = ssn;
        CloseCallBack = callback;
    }

    public override void OnClose()
    {
        if (isGuidePopup == true)
        {
            // currentPage equals pages.Length only after Next moves past the last page. For
            // example, with 3 pages the third Next sets it to 3 and logs completion; closing
            // earlier logs a skip.
            NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN(gameSsn, "게임 가이드 실행", currentPage == pages.Length ? "가이드 완료" : "스킵 종료");
            NmSingletonMono<UserTracking>.Instance.EndGroupEventSSN(gameSsn, "게임 가이드 실행", false);
        }
        else
        {
            NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN(gameSsn, "게임 가이드 체크", "취소 버튼");
        }
        // The check group is ended on both branches, because it was begun in Start in every case.
        NmSingletonMono<UserTracking>.Instance.EndGroupEventSSN(gameSsn, "게임 가이드 체크", false);
        base.OnClose();

        if(CloseCallBack != null)
            CloseCallBack();
    }

    //Page1,2,3 순서로 넘어간다.
    public void UpdateGuide()
    {
        int totalPageCount = pages.Length;
        // currentPage starts at 0 and only increases, so the page that OnClickGuide showed is
        // hidden first.
        if (currentPage >= 0)
        {
            pages[currentPage].SetActive(false);
        }
        currentPage++;
        if (currentPage < totalPageCount )
        {
            pages[currentPage].SetActive(true);
            // With 3 pages, the skip button hides on index 2, so the last page can only be left
            // through Next or Exit.
            if(currentPage+1 == totalPageCount )
                buttonSkip.SetActive(false);
        }
        else
        {
            OnClose();
        }
    }

    public void OnClickGuide()
    {
        NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN(gameSsn, "게임 가이드 체크", "확인 버튼");
        isGuidePopup = true;
        NmSingletonMono<UserTracking>.Instance.BeginGroupEventSSN(gameSsn, "게임 가이드 실행");
        confirmPopup.SetActive(false);
        guidePopup.SetActive(true);
        // Shows page 0, because currentPage has not moved yet. This needs at least one page.
        pages[currentPage].SetActive(true);
    }

    public void OnClickNext()
    {
        UpdateGuide();
    }

    public void OnClickExit()
    {
        OnClose();
    }
}
