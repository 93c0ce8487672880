/*
 * Shows the signed-in user's profile popup: avatar, nickname, user ID, chip balances, class icons,
 * refill count, baccarat record, active timed effect products and VIP grade. Awake registers named
 * callbacks with SequenceContents and subscribes to MyInfo's image and name events, and OnDestroy
 * removes both. Each OnEnable resets the product and VIP widgets, fills the identity fields from
 * MyInfo, then sends the refill, play-info, asset, effect and VIP requests, whose responses fill
 * the rest as they arrive. The baccarat play count cached from the play response later gates
 * gallery or camera profile images, and button handlers open platform plugin screens or other
 * popups.
 */
using DataPool;
using KLP;
using DrareVo.Common;
using SelleDor.Unity;
using static SelleDor.Unity.Constants;
using System;
using System.Collections.Generic;
using UnityEngine;



public class PopupProfilePMCR : PopupBase<PopupProfilePMCR>
{

    [SerializeField]
    UserAvatar userAvatar;

    [SerializeField]
    UILabelEllipsis userNickName;

    [SerializeField]
    UILabelEllipsis ppUserIdText;

    public UILabel limitMoney;

    public UILabel totalMoney;

    public UILabel ownMoney;

    public UILabel safeMoney;

    public UILabel leftRefillCount;// [옵저버] 남은 리필횟수

    public UILabel baccaratPlayCount;// [옵저버] 바카라 플레이 횟수

    public UILabel baccaratTieCount;// [옵저버] 바카라 무승부 횟수

    public UILabel baccaratPlayerPairSuccessCount;// [옵저버] 바카라 플레이어 페어 성공 횟수

    public UILabel baccaratBankerPairSuccessCount;// [옵저버] 바카라 뱅커 페어 성공 횟수

    public UILabel baccaratWinningStreakCount;// [옵저버] 바카라 연승 횟수

    public UILabel baccaratMaximumWinMoney;//[옵저버]바카라 최대 획득 금액



    [SerializeField]
    GameObject goldClassIconObj;

    [SerializeField]
    GameObject silverClassIconObj;

    [SerializeField]
    GameObject safeButtonObj;

    /// <summary>
    /// Shown instead of the safe button when the user's class is neither 1 nor 2; its click goes to
    /// OnClickDisabledSafe.
    /// </summary>
    [SerializeField]
    GameObject disabledSafeButtonObj;// 강제확률상품

    /// <summary>
    /// productUsing and productUsingDecision are the two pages of the effect panel, for slot and
    /// decision records, and productNone replaces both when no effect is live.
    /// </summary>
    [SerializeField]
    GameObject productUsing;

    [SerializeField]
    GameObject productUsingShopBtn;

    [SerializeField]
    GameObject productUsingDecision;

    [SerializeField]
    GameObject productNone;

    [SerializeField]
    GameObject productNoneShopBtn;

    [SerializeField]
    GameObject productPagingBtn;

    [SerializeField]
    UILabel productTitle;

    [SerializeField]
    UILabel productEndDate;

    [SerializeField]
    UILabel productEffectCount;

    [SerializeField]
    UILabel decisionTitle;

    [SerializeField]
    UILabel decisionEndDate;

    [SerializeField]
    UILabel decisionEffectCount;


    /// <summary>
    /// Number of live effects counted by OnGetEffectUsing; only Reset sets it back to 0, so each
    /// enable starts counting from zero.
    /// </summary>
    int EffectTotalCount = 0;




    /// <summary> VIP 아이콘 생성 위치 </summary>
    [SerializeField]
    GameObject vipContainer;
    /// <summary> VIP 아이콘 </summary>
    [SerializeField]
    GameObject vipObj;
    /// <summary>
    /// Shown only for grade 0, the opposite of vipObj.
    /// </summary>
    [SerializeField]
    GameObject vipNormalObj;
    /// <summary> VIP 등급 아이콘 </summary>
    [SerializeField]
    GameObject[] vipGrades;
    [SerializeField]
    UILabel vipGradeRemainTime;


    /// <summary>
    /// Cache of values shown on the popup; baccaratPlayCount is the one read back later, by
    /// OnClickProfilePicture.
    /// </summary>
    class ProfileInfo
    {
        public long limitMoney = 0;

        public long totalMoney = 0;

        public long ownMoney = 0;

        public long safeMoney = 0;

        public long baccaratPlayCount = 0;

        public Lordedor.Protocol.UserBaseInfo userInfo = new Lordedor.Protocol.UserBaseInfo();
    }

    ProfileInfo profileInfo = new ProfileInfo();


    /// <summary>
    /// Callbacks are registered here rather than in OnEnable, so they stay in place while the popup
    /// is hidden and are removed only in OnDestroy.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        SequenceContents.Instance.Callback.AddCallback("OnGetUserAssetInfo", OnGetUserAssetInfo);

        SequenceContents.Instance.Callback.AddCallback("OnGetRefillInfo", OnGetRefillInfo);

        SequenceContents.Instance.Callback.AddCallback("OnGetEffectUsing", OnGetEffectUsing);



        MyInfo.Instance.onProfileImage += OnChangeProfileImage;
        MyInfo.Instance.onName += OnChangeNickName;


    }



    protected override void OnEnable()
    {
        base.OnEnable();

        // Reset runs before SetupData so the shop buttons and VIP container start hidden until the
        // new responses arrive.
        Reset();
        SetupData();

        UserTracking.Instance.BeginGroupEvent("내 프로필 팝업");
    }


    protected override void OnDisable()
    {
        base.OnDisable();

        // The end event is sent only while the tracking singleton still exists.
        if (UserTracking.IsActive)
        {
            UserTracking.Instance.EndGroupEvent("내 프로필 팝업");
        }


    }

    /// <summary>
    /// Destroy 이벤트 처리
    /// </summary>
    protected override void OnDestroy()
    {

        // Each singleton is checked before unsubscribing, so teardown does not reach Instance once
        // that singleton is no longer active.
        if (MyInfo.IsActive == true)
        {
            MyInfo.Instance.onProfileImage -= OnChangeProfileImage;
            MyInfo.Instance.onName -= OnChangeNickName;
        }

        if (SequenceContents.IsActive == true)
        {
            SequenceContents.Instance.Callback.RemoveCallback("OnGetUserAssetInfo", OnGetUserAssetInfo);
            SequenceContents.Instance.Callback.RemoveCallback("OnGetRefillInfo", OnGetRefillInfo);

            SequenceContents.Instance.Callback.RemoveCallback("OnGetEffectUsing", OnGetEffectUsing);
        }

        base.OnDestroy();
    }


    /// <summary>
    /// On resume the loading indicator is hidden at once, and on both pause and resume HideLoading
    /// hides it again one second later.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false) // 게임으로 돌아왔을대!
        {
            PopupTools.ShowLoading(false);
        }
        Invoke("HideLoading", 1f);
    }

    void HideLoading()
    {
        PopupTools.ShowLoading(false);
    }


    void OnGetUserAssetInfo(object message)
    {
        MyInfo myInfo = MyInfo.Instance;

        // Returns before touching any label when the popup is not active, since this named
        // callback stays registered while the popup is hidden.
        if (!IsActive)
            return;

        profileInfo.limitMoney = myInfo.limitMoney;

        profileInfo.ownMoney = myInfo.PokerMoney;
        profileInfo.safeMoney = myInfo.safeMoney;

        // The total is derived, e.g. own 1,000 plus safe 500 shows 1,500 칩; limit, total and safe
        // use MoneyFormatPMCR while own money uses the Korean money format.
        profileInfo.totalMoney = profileInfo.ownMoney + profileInfo.safeMoney;


        limitMoney.text = CommonTools.GetWholeString("(한도:", CommonTools.MoneyFormatPMCR(profileInfo.limitMoney), " 칩)");
        totalMoney.text = CommonTools.GetWholeString(CommonTools.MoneyFormatPMCR(profileInfo.totalMoney), " 칩");
        ownMoney.text = CommonTools.MoneyFormatKorean(profileInfo.ownMoney, 0, true) + " 칩";
        safeMoney.text = CommonTools.GetWholeString(CommonTools.MoneyFormatPMCR(profileInfo.safeMoney), " 칩");

        // Class 1 shows the silver icon and class 2 the gold icon, and both enable the safe
        // button; any other value hides both icons and shows the disabled safe button instead.
        switch (myInfo.classInfo)
        {
            case 1:
                silverClassIconObj.SetActive(true);
                goldClassIconObj.SetActive(false);
                safeButtonObj.SetActive(true);
                disabledSafeButtonObj.SetActive(false);
                break;
            case 2:
                silverClassIconObj.SetActive(false);
                goldClassIconObj.SetActive(true);
                safeButtonObj.SetActive(true);
                disabledSafeButtonObj.SetActive(false);
                break;
            default:
                silverClassIconObj.SetActive(false);
                goldClassIconObj.SetActive(false);
                safeButtonObj.SetActive(false);
                disabledSafeButtonObj.SetActive(true); // 강제확률상품
                break;
        }
    }

    /// <summary>
    /// Handles the /play_info response; every key is cast directly, so a missing key or a value
    /// that is not a long throws before any label is set.
    /// </summary>
    private void OnGetPlayRecord(object message, object jsonData)
    {
        var dic = message as Dictionary<string, object>;

        var recOneOnOne = dic["play_info_bacara"] as Dictionary<string, object>;

        // Despite the local name this holds total_play_cnt, the total number of baccarat games,
        // which is cached for the profile image gate.
        long playerWinCount = (long)recOneOnOne["total_play_cnt"];
        profileInfo.baccaratPlayCount = playerWinCount;

        long tieCount = (long)recOneOnOne["tie_cnt"];
        long playerPairSuccessCount = (long)recOneOnOne["player_pair_cnt"];
        long bankerPairSuccessCount = (long)recOneOnOne["banker_pair_cnt"];
        long winningStreakCount = (long)recOneOnOne["streak"];
        long maxwin_money = (long)recOneOnOne["max_money"];


        baccaratPlayCount.text = CommonTools.GetWholeString(playerWinCount, "회");
        baccaratTieCount.text = CommonTools.GetWholeString(tieCount, "회");
        baccaratPlayerPairSuccessCount.text = CommonTools.GetWholeString(playerPairSuccessCount, "회");
        baccaratBankerPairSuccessCount.text = CommonTools.GetWholeString(bankerPairSuccessCount, "회");
        baccaratWinningStreakCount.text = CommonTools.GetWholeString(winningStreakCount, "회");
        baccaratMaximumWinMoney.text = CommonTools.GetWholeString(CommonTools.MoneyFormatPMCR(maxwin_money), " 칩");

        // Hides the loading indicator once the record is shown.
        PopupTools.ShowLoading(false);
    }


    /// <summary>
    /// Receives the named refill callback; remain_refill_cnt must be present as a long.
    /// </summary>
    void OnGetRefillInfo(object message)
    {
        var dic = message as Dictionary<string, object>;

        var remainRefillCount = (long)dic["remain_refill_cnt"];

        leftRefillCount.text = remainRefillCount.ToString();

    }


    /// <summary>
    /// Keeps the avatar in step with MyInfo's profile image event for as long as the popup exists.
    /// </summary>
    void OnChangeProfileImage(string image)
    {
        userAvatar.SetAvatar(image);
    }

    void OnChangeNickName(string nickname)
    {
        userNickName.text = nickname;
    }




    void OnClickProfilePicture() // [ 펍 :: 갤러리/카메라 기능을 이용한 프로필 이미지 등록 오픈 판수 ]//
    {
        UserTracking.Instance.OneGroupEvent("내 프로필 팝업", "사진 수정 버튼");


        // The gate uses the count from the last play-info response: 299 games gives false and 300
        // gives true, and before that response arrives the cached count is 0.
        bool isAvailableGalleryOrGallery = profileInfo.baccaratPlayCount >= 300;

        PPPlugController.Instance.OpenProfileImage(
            isAvailableGalleryOrGallery
            , "갤러리/카메라 기능을 이용한 프로필 이미지 등록은 바카라 300판 이상 부터 가능합니다."
            , new PPEventHandler(
            (string msg) =>
            {
                // The success payload is JSON whose value field is the new image string, which is
                // written back to MyInfo.
                var req = (Dictionary<string, object>)MiniJSON.Json.Deserialize(msg);
                string image = req["value"] as string;

                MyInfo.Instance.ProfileImage = image;

            },
            (string msg) =>
            {
            }));
    }

    void OnClickEditNickName()
    {
        PPPlugController.Instance.OpenProfile(SelleDor.Unity.Constants.ProfileType.nickname, new PPEventHandler(
        (string msg) =>
        {
            // The plugin returns JSON carrying value.nickname, and only that nickname is written
            // to MyInfo.
            var req = (Dictionary<string, object>)MiniJSON.Json.Deserialize(msg);
            var atts = req["value"] as Dictionary<string, object>;
            string nickname = atts["nickname"] as string;

            MyInfo.Instance.NickName = nickname;
        },
        (string msg) =>
        {
        }));
    }
    void OnClickDashboard()
    {
        PPPlugController.Instance.OpenDashboard(new PPEventHandler(
        (string msg) =>
        {
            var req = (Dictionary<string, object>)MiniJSON.Json.Deserialize(msg);
            var atts = req["value"] as Dictionary<string, object>;
            // The dashboard result carries value.logout, and only a true value starts the platform
            // logout sequence.
            bool logout = (bool)atts["logout"];

            // 로그아웃 이었다면 
            if (logout)
            {
                Sequence.Instance.LogoutSelleDor();
            }
        },
        (string msg) =>
        {
        }));
    }

    void OnClickFreeChips()
    {
        UserTracking.Instance.OneGroupEvent("내 프로필 팝업", "충전 가이드 버튼");


        PopupTools.CreatePokerchipGuidePopup(PopupLayer.Max);
    }

    void OnClickSafe()
    {
        // The profile popup closes before the safe popup opens.
        OnClose();

        PopupTools.CreateSafePopup(true, PopupLayer.Max);
    }
    public void OnClickDisabledSafe()
    {
        PopupTools.CreateSafeGuidePopup(false, PopupLayer.Max);
    }

    void OnClickLogout()
    {
        PPPlugController.Instance.Logout(new PPEventHandler(
        (string msg) =>
        {
            // On plugin success the game logout runs and Intro.logoutDone is raised.
            Sequence.Instance.Logout();
            Intro.logoutDone = true;
        },
        (string msg) =>
        {
        }));
    }

    void OnClickRefillInfo()
    {
        UserTracking.Instance.OneGroupEvent("내 프로필 팝업", "리필 정보");
    }

    /// <summary>
    /// The usn argument is not used; Initialize only resets the widgets.
    /// </summary>
    public void Initialize(int usn)
    {
        Reset();
    }


    /// <summary>
    /// Hides both shop buttons, zeroes the effect counter and hides the VIP container until
    /// OnGetVIPInfo shows it again.
    /// </summary>
    void Reset()
    {
        productNoneShopBtn.SetActive(false);
        productUsingShopBtn.SetActive(false);

        this.EffectTotalCount = 0;

        CommonTools.SetActive(vipContainer, false);

    }

    void SetupData()
    {
        userAvatar.SetAvatar(MyInfo.Instance.ProfileImage);
        userNickName.text = MyInfo.Instance.NickName;
        ppUserIdText.text = MyInfo.Instance.UID;


        // The requests go out together with no ordering between responses; asset and effect
        // responses go to SequenceContents handlers, while play and VIP responses come straight to
        // this popup.
        SequenceContents.Instance.GetRefillInfo();
        SequenceContents.Instance.APICall("/play_info", OnGetPlayRecord);
        SequenceContents.Instance.APICall("/asset_info", SequenceContents.Instance.OnGetUserAssetInfo);
        SequenceContents.Instance.APICall("/effect_using", SequenceContents.Instance.OnGetEffectUsing);

        // VIP 정보 요청
        SequenceContents.Instance.APICall("/vip_info", OnGetVIPInfo);
    }

    void OnClickProduct()
    {

        PopupTools.CreatePokerchipGuidePopup(PopupLayer.Max);
        UserTracking.Instance.OneGroupEvent("내 프로필 팝업", "상품 보기 버튼");

    }
    /// <summary>
    /// Swaps the two effect pages: whichever was visible is hidden and the other is shown.
    /// </summary>
    void OnClickProductPaging()
    {
        bool value = productUsing.activeSelf;

        productUsing.SetActive(!value);
        productUsingDecision.SetActive(value);
    }


    /// <summary>
    /// Scans the effect_using records; a slot or decision record counts only if its enddate is
    /// still in the future, and then fills that type's title, remaining days and count labels.
    /// </summary>
    private void OnGetEffectUsing(object message)                         //확률상품 이펙트 정보
    {
        double slotRemianSecond = 0;
        double decisionRemianSecond = 0;

        var dic = message as Dictionary<string, object>;

        if (dic == null)
            return;

        if (dic.ContainsKey("effect_using"))
        {
            var effectList = dic["effect_using"] as List<object>;

            for (int i = 0; effectList != null && i < effectList.Count; i++)
            {
                var record = effectList[i] as Dictionary<string, object>;

                if ((string)record["type"] == "slot")
                {
                    string endDateString = (string)record["enddate"];
                    TimeSpan remainTime = ServerDate.GetLeftTime(endDateString);

                    if (remainTime.TotalSeconds > 0)
                    {
                        slotRemianSecond = remainTime.TotalSeconds;
                        EffectTotalCount++;

                        // Remaining days truncate, e.g. 2 days 16 hours gives 2일.
                        int day = (int)remainTime.TotalDays;

                        productEndDate.text = day.ToString() + "일";
                        // count arrives boxed as a long, so it is unboxed to long before narrowing
                        // to int.
                        int count = (int)(long)record["count"];
                        productEffectCount.text = count.ToString() + "회";
                        productTitle.text = (string)record["name"];
                    }
                }
                else if ((string)record["type"] == "decision")
                {
                    string endDateString = (string)record["enddate"];
                    TimeSpan remainTime = ServerDate.GetLeftTime(endDateString);

                    if (remainTime.TotalSeconds > 0)
                    {
                        decisionRemianSecond = remainTime.TotalSeconds;
                        EffectTotalCount++;

                        int day = (int)remainTime.TotalDays;

                        decisionEndDate.text = day.ToString() + "일";
                        int count = (int)(long)record["count"];
                        decisionEffectCount.text = count.ToString() + "회";
                        decisionTitle.text = (string)record["name"];
                    }
                }
            }

            // With no live effects only the empty panel shows.
            if (EffectTotalCount == 0)
            {
                productNone.SetActive(true);

                productUsing.SetActive(false);
                productUsingDecision.SetActive(false);

                productPagingBtn.SetActive(false);
            }
            else if (EffectTotalCount == 1)
            {
                // With one live effect the absent type keeps 0 seconds, so a lone slot effect
                // shows productUsing and a lone decision effect shows productUsingDecision.
                productNone.SetActive(false);

                productUsing.SetActive(slotRemianSecond > decisionRemianSecond);
                productUsingDecision.SetActive(!(slotRemianSecond > decisionRemianSecond));

                productPagingBtn.SetActive(false);
            }
            else if (EffectTotalCount == 2)
            {
                // With two live effects the paging button appears, and the starting page is chosen
                // by comparing the two remaining times.
                productNone.SetActive(false);

                productPagingBtn.SetActive(true);

                productUsing.SetActive(slotRemianSecond < decisionRemianSecond);
                productUsingDecision.SetActive(!(slotRemianSecond < decisionRemianSecond));
            }
        }
    }

    /// <summary>
    /// VIP 정보를 받아와, UI 갱신.
    /// </summary>
    private void OnGetVIPInfo(object message, object jsonData)
    {
        // Stores user_vip_info and the vip_info table in ContentsInfo, then reads the user's VIP
        // info back through MyInfo.
        Dictionary<string, object> dic = message as Dictionary<string, object>;

        NmSingleton<ContentsInfo>.Instance.UserVIPInfo = dic["user_vip_info"] as Dictionary<string, object>;
        NmSingleton<ContentsInfo>.Instance.VIPInfoTable = dic["vip_info"] as List<object>;

        Lordedor.Protocol.UserVIPInfo ui = MyInfo.Instance.UserVIPInfo;

        // When AdjustYN is set, the adjustment popup opens before the grade widgets are refreshed.
        if (ui.AdjustYN)
        {
            // 자동조정 팝업
            PopupTools.CreateVIPPopup(ui);
        }

        // Grade is 1-based: grade 3 turns on vipGrades[2] only, while grade 0 leaves all of them
        // off and shows vipNormalObj instead of vipObj.
        for (int i = 0; i < vipGrades.Length; ++i)
        {
            CommonTools.SetActive(vipGrades[i], (i == ui.Grade - 1));
        }
        vipGradeRemainTime.text = NmSingleton<ContentsInfo>.Instance.GetGradeRemainTime();

        CommonTools.SetActive(vipObj, ui.Grade > 0);
        CommonTools.SetActive(vipNormalObj, ui.Grade == 0);
        // The container hidden by Reset is shown once the grade widgets are set.
        CommonTools.SetActive(vipContainer, true);
    }

    /// <summary>
    /// Opens the VIP info popup from the VIP member area; OnClickVIPInfoDetail opens it from the
    /// regular member area and also passes 1.
    /// </summary>
    void OnClickVIPInfo()
    {
        PopupTools.CreateVIPInfoPopup(MyInfo.Instance.UserVIPInfo);
        UserTracking.Instance.OneGroupEvent("내 프로필 팝업", "내 VIP정보 영역[자세히 보기] 버튼 : VIP회원");
    }

    void OnClickVIPInfoDetail()
    {
        PopupTools.CreateVIPInfoPopup(MyInfo.Instance.UserVIPInfo, 1);
        UserTracking.Instance.OneGroupEvent("내 프로필 팝업", "내 VIP정보 영역[자세히 보기] 버튼 : 일반회원");
    }
}
