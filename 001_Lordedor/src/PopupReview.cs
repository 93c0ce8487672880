/*
 * Review-request popup with three pages: select, feedback and review. Each time it is enabled it
 * returns to the select page and stores the show time. Static helpers let callers decide whether
 * to show it: DidReview checks whether the review button was ever pressed, and CanShowReviewDate
 * blocks a second showing on the same day of the month. The buttons log tracking events and then
 * open the configured review URL, open the customer center, or switch pages.
 */
using UnityEngine;
using System;
using DrareVo.Common;
public class PopupReview : PopupBase<PopupReview>
{
    const string reviewKey = "PMCRREVIEW216";
    const string reviewDateKey = "BACCARATREVIEWSHOWDATE";

    [SerializeField]
    GameObject selectPage;
    [SerializeField]
    GameObject feedbackPage;
    [SerializeField]
    GameObject reviewPage;

    protected override void OnEnable()
    {
        base.OnEnable();

        selectPage.SetActive(true);
        feedbackPage.SetActive(false);
        reviewPage.SetActive(false);

        // Written in yyyyMMddHHmmss so that CanShowReviewDate can parse it back with ParseExact.
        PlayerPrefs.SetString(CommonTools.GetStringConcatUSN(reviewDateKey), ServerDate.GetNow().ToString("yyyyMMddHHmmss"));
        NmSingletonMono<UserTracking>.Instance.BeginGroupEvent("리뷰 등록하기 팝업");
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        NmSingletonMono<UserTracking>.Instance.EndGroupEvent("리뷰 등록하기 팝업", false);
    }

    public static bool DidReview()
    {
        return PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN(reviewKey));
    }

    public static bool CanShowReviewDate()
    {
        DateTime now = ServerDate.GetNow();

        if (PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN(reviewDateKey)))
        {
            string dateString = PlayerPrefs.GetString(CommonTools.GetStringConcatUSN(reviewDateKey));

            // ParseExact throws if the stored text does not match the format. OnEnable always
            // writes this format.
            DateTime myKeyDate = DateTime.ParseExact(dateString, "yyyyMMddHHmmss", null);

            // 날만 비교하기로 상의결과 나옴
            if (now.Day.Equals(myKeyDate.Day))
            {
                // Only the day of the month is compared. A popup shown on 5 March blocks a call on
                // 5 April but not one on 6 March.
                return false;
            }
        }
        return true;
    }

    void OnClickGoReview()
    {
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent("리뷰 등록하기 팝업", "물론이죠 버튼");
        if (!PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN(reviewKey)))
        {
            // Only the first press is stored. DidReview reads only whether the key exists, not the
            // stored time.
            PlayerPrefs.SetString(CommonTools.GetStringConcatUSN(reviewKey), DateTime.Now.ToString());
        }
        Application.OpenURL(DrareVo.Common.NmSingleton<GalvelioConfig>.Instance.GetGameConfig("url.review_url"));
        OnClose();
    }

    void OnClickGoFeedbackPage()
    {
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent("리뷰 등록하기 팝업", "별로에요 버튼");
        selectPage.SetActive(false);
        feedbackPage.SetActive(true);
        reviewPage.SetActive(false);
    }

    void OnClickGoReviewPage()
    {
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent("리뷰 등록하기 팝업", "기본 좋아요 버튼");
        selectPage.SetActive(false);
        feedbackPage.SetActive(false);
        reviewPage.SetActive(true);
    }	

    void OnClickCustomerService()
    {
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent("리뷰 등록하기 팝업", "네, 아쉬웠어요 버튼");
        SelleDor.Unity.PPPlugController.Instance.OpenCustomerCenter(string.Empty, null);
        OnClose();
    }

    /// <summary>
    /// Closes like OnClose but first logs which "later" button was used. OnClose3 does the same for
    /// the other page.
    /// </summary>
    public void OnClose2()
    {
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent("리뷰 등록하기 팝업", "나중에 할게요(-물론이죠) 버튼");
        OnClose();
    }

    public void OnClose3()
    {
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent("리뷰 등록하기 팝업", "나중에 할게요(-네, 아쉬웠어요) 버튼");
        OnClose();
    }
}
