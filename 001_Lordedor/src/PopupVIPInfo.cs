/*
 * Fills a two-tab VIP popup from a UserVIPInfo and the shared VIPInfoTable. The first tab shows
 * the player's grade, stay and promotion gauges and daily rewards. The second lists the bet-point
 * thresholds and attendance rewards for each grade. Initialize writes every label in one pass.
 * ActivateTab, the click handlers and OnDisable only switch tab visibility, set the guide scroll
 * position and keep one analytics group event open under GAEventCategory, ending the previous
 * group before beginning the next.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using DrareVo.Common;
using Lordedor.Protocol;

/// <summary>
/// VIP안내 팝업
/// </summary>
public class PopupVIPInfo : PopupBase<PopupVIPInfo>
{

    /// <summary>
    /// 탭 정보
    /// </summary>
    [Serializable]
    public class TabInfo
    {
        /// <summary>
        /// Activate shows active and contents together and shows deactive only for the opposite
        /// state, so all three objects reflect one tab state.
        /// </summary>
        public GameObject active;
        public GameObject deactive;
        public GameObject contents;
    }

    /// <summary>
    /// 퍼센트 게이지
    /// </summary>
    [Serializable]
    public class PercentGague
    {
        public GameObject obj;
        /// <summary>
        /// Initialize shows at most one sprite per gauge, chosen by grade, and writes its
        /// fillAmount as the percent divided by 100.
        /// </summary>
        public UISprite[] gauges;
        public UILabel text;
    }

    /// <summary>
    /// VIP 승격/유지 베팅칩 정보
    /// </summary>
    [Serializable]
    public class VIPBetPointInfo
    {
        public UILabel promotion;
        public UILabel stay;
    }

    /// <summary>
    /// VIP출석기본상정보
    /// </summary>
    [Serializable]
    public class VIPAttendanceRewardInfo
    {
        public UILabel[] days;
        public UILabel sum;
    }

    ///===================================================================
    ///  내VIP정보 
    /// <summary>
    ///  VIP안내 탭
    /// </summary>
    [SerializeField]
    private TabInfo vipInfoTab;
    [SerializeField]
    private TabInfo vipGuideTab;

    /// <summary>
    /// 내VIP 정보 Object
    /// </summary>
    [SerializeField]
    private GameObject normalInfoObj;
    [SerializeField]
    private GameObject vipInfoObj;

    /// <summary>
    /// VIP등급정보
    /// </summary>
    [SerializeField]
    private UILabel vipGradeText;
    /// <summary>
    /// Indexed by the raw grade, 0 included, so it needs an entry for every grade the user info can
    /// carry.
    /// </summary>
    [SerializeField]
    private Color[] vipGradeColor;
    [SerializeField]
    private UILabel gradeRemainTime;
    [SerializeField]
    private PercentGague percentGauge1;
    [SerializeField]
    private PercentGague percentGauge2;
    [SerializeField]
    private UILabel gaugeInfoText;
    [SerializeField]
    private UILabel totalReward;
    /// <summary>
    /// Written in step with userVIPInfo.DayRewards, so it must hold at least as many labels as that
    /// list has entries.
    /// </summary>
    [SerializeField]
    private UILabel[] dayRewards;

    ///===================================================================
    ///  VIP안내
    /// <summary>
    /// 스크롤링 영역
    /// </summary>
    [SerializeField]
    private UIDraggablePanel vipGuideDragPanel;
    [SerializeField]
    private float vipGuideDragAmount;
    [SerializeField]
    private float vipDetailDragAmount = 1f;

    /// <summary>
    /// VIP별 베팅칩누적
    /// </summary>
    [SerializeField]
    private VIPBetPointInfo[] vipBetPointInfos;

    /// <summary>
    /// VIP출석기본상
    /// </summary>
    [SerializeField]
    private UILabel maxGradeTotalReward;
    /// <summary>
    /// Row k shows grade k + 1, and its days label d shows that grade's table entry for day d + 1.
    /// </summary>
    [SerializeField]
    private VIPAttendanceRewardInfo[] vipAttendanceRewardInfo;

    /// <summary>
    /// Names the tracking group that is currently open; it stays empty until a tab is first
    /// activated.
    /// </summary>
    string GAEventCategory = string.Empty;

    /// <summary>
    /// 설정
    /// </summary>
    public void Initialize(UserVIPInfo userVIPInfo, int activateTab)
    {
        // 내VIP정보
        CommonTools.SetActive(normalInfoObj, userVIPInfo.Grade == 0);
        CommonTools.SetActive(vipInfoObj, userVIPInfo.Grade > 0);

        // VIP등급정보
        vipGradeText.text = CommonDefine.vipGradeName[userVIPInfo.Grade];
        // Name and color both index by the raw grade, so grade 0 uses the first entry of each.
        vipGradeText.color = vipGradeColor[userVIPInfo.Grade];
        gradeRemainTime.text = string.Format("{0} [7b532f]남음[-]", ContentsInfo.Instance.GetGradeRemainTime(true));
        float promotionPercent = 0;

        // 다음 등급보상을 위한 포인트
        int nextGrade = userVIPInfo.Grade;

        // 유지 달성 시 승격 정보
        promotionPercent = CommonDefine.GetVIPGradeStayPercent(userVIPInfo);
        // Once the stay target is met, the gauges track promotion to the next grade. For example,
        // grade 1 with 100% stay and 40% promotion gives nextGrade 2 and percent 40, while 60%
        // stay leaves nextGrade 1 and percent 60.
        if (promotionPercent >= 100)
        {
            ++nextGrade;
            promotionPercent = CommonDefine.GetVIPGradePromotionPercent(userVIPInfo);
        }

        // 위넹기 체크
        if (nextGrade > 3)
            nextGrade = 3;

        // 등급이 0인 경우 1로 체크해서 게이지정보보여준다
        int currGrade = userVIPInfo.Grade;
        // Grade 0 borrows grade 1's sprite slot and name so gauge 1 still has something to show.
        if (currGrade == 0)
            currGrade = 1;

        // 게이지 채우기
        for (int i = 0; i < percentGauge1.gauges.Length; ++i)
        {
            // Only index currGrade - 1 is visible. It fills to the percent while the target is
            // still the current grade and is full once the target has moved on. For example, grade
            // 1 at 60% stay gives index 0 at 0.6, and at 100% stay gives index 0 full.
            CommonTools.SetActive(percentGauge1.gauges[i], (currGrade - 1) == i);
            percentGauge1.gauges[i].fillAmount = (currGrade == nextGrade) ? promotionPercent / 100f : 1f;
        }

        // 게이지텍스트
        percentGauge1.text.text = string.Format("{0} 등급 {1} {2:0.##}%", 
                                                CommonDefine.vipGradeName[currGrade],
                                                userVIPInfo.Grade == currGrade ? "유지" : "승격",
                                                (currGrade == nextGrade) ? promotionPercent : 100);
        
        // 게이지2
        CommonTools.SetActive(percentGauge2.obj, userVIPInfo.Grade > 0 && userVIPInfo.Grade < 3);
        for (int i = 0; i < percentGauge2.gauges.Length; ++i)
        {
            // Gauge 2 shows only for grades 1 and 2, and its sprite appears only after nextGrade
            // has moved past the grade. For example, grade 1 with 40% promotion lights index 1 at
            // 0.4; otherwise every sprite stays hidden at fill 0.
            CommonTools.SetActive(percentGauge2.gauges[i], userVIPInfo.Grade != nextGrade && (nextGrade - 1) == i);
            percentGauge2.gauges[i].fillAmount = (userVIPInfo.Grade == nextGrade) ? 0f : promotionPercent / 100f;
        }

        // While the target is still the current grade, this text shows the promotion reward sum
        // instead of a percent.
        percentGauge2.text.text = (currGrade == nextGrade) ? string.Format("다음혜택: 최대 {0}칩", CommonTools.MoneyFormatKorean(userVIPInfo.PromotionRewardSum, 2, true)) :
                                    string.Format("{0} 등급 승격 {1:0.##}%", CommonDefine.vipGradeName[nextGrade], promotionPercent);

        // 게이지텍스트정보
        gaugeInfoText.text = string.Format("@ VIP 포인트 누적 가능기간 : {0}.{1}~{2}.{3}    (100 VIP 포인트 = 베팅칩 100칩)",
                                           userVIPInfo.GradeStartDay.Substring(4, 2), userVIPInfo.GradeStartDay.Substring(6, 2),
                                           userVIPInfo.GradeEndDay.Substring(4, 2), userVIPInfo.GradeEndDay.Substring(6, 2));

        totalReward.text = string.Format("최대 {0}칩", CommonTools.MoneyFormatKorean(userVIPInfo.RewardSum, 2, true));
        // The loop follows the server list, not the label array, so labels beyond its count keep
        // their previous text.
        for (int i = 0; i < userVIPInfo.DayRewards.Count; ++i)
        {
            dayRewards[i].text = CommonTools.MoneyFormatKorean(userVIPInfo.DayRewards[i], 2, true) + "칩";
        }

        // VIP안내
        List<object> vipInfos = ContentsInfo.Instance.VIPInfoTable;

        ///===================================
        /// VIPBeyPointInfos
        var info = vipInfos.Find(
                                x => Convert.ToInt64((x as Dictionary<string, object>)["grade"]) == 3) as Dictionary<string, object>;
        // Each Find here returns null when no row has the wanted grade, and the index that follows
        // then throws. The table therefore needs rows for grade 3, grades 0 through
        // vipBetPointInfos.Length, and every attendance grade.
        maxGradeTotalReward.text = string.Format("VVIP회원이 되시면 7일 동안 [f7941d]최대 {0}칩[a08d74]의 보너스 혜택을 받을 수 있습니다.",
                                            CommonTools.MoneyFormatKorean(Convert.ToInt64(info["reward_sum"]), 2, true));

        for (int i = 0; i < vipBetPointInfos.Length; ++i )
        {
            info = vipInfos.Find(
                                    x => Convert.ToInt64((x as Dictionary<string, object>)["grade"]) == i) as Dictionary<string, object>;
            // Row i pairs grade i's next_betpoint with grade i + 1's stay_betpoint. For example,
            // row 0 reads the rows for grades 0 and 1.
            vipBetPointInfos[i].promotion.text = CommonTools.MoneyFormatKorean(Convert.ToInt64(info["next_betpoint"]), 2, true) + "칩";

            info = vipInfos.Find(
                                    x => Convert.ToInt64((x as Dictionary<string, object>)["grade"]) == i + 1) as Dictionary<string, object>;
            vipBetPointInfos[i].stay.text = CommonTools.MoneyFormatKorean(Convert.ToInt64(info["stay_betpoint"]), 2, true) + "칩";
        }
        ///===================================
        



        ///===================================
        /// VIPAttendanceRewardInfo

        for (int k = 0; k < vipAttendanceRewardInfo.Length; ++k)
        {
            info = vipInfos.Find(
                                    x => Convert.ToInt64((x as Dictionary<string, object>)["grade"]) == k + 1) as Dictionary<string, object>;
            var dayReward = info["reward"] as List<object>;
            for (int d = 0; d < vipAttendanceRewardInfo[k].days.Length; ++d)
            {
                // Day rewards are matched by their day field rather than by list position, so the
                // reward list may come in any order.
                var rewardDayInfo = dayReward.Find(x => Convert.ToInt64((x as Dictionary<string, object>)["day"]) == d + 1) as Dictionary<string, object>;
                vipAttendanceRewardInfo[k].days[d].text = CommonTools.MoneyFormatKorean(Convert.ToInt64(rewardDayInfo["reward"]), 2, true) + "칩";
            }

            vipAttendanceRewardInfo[k].sum.text = CommonTools.MoneyFormatKorean(Convert.ToInt64(info["reward_sum"]), 2, true) + "칩";
        }
        ///===================================
        

    }

    /// <summary>
    /// 탭 활성화
    /// </summary>
    public void ActivateTab(int tab)
    {
        if (tab == 0)
            OnActivateTab1();
        else
            OnActivateTab2();
    }
    
    void OnActivateTab1()
    {
        Activate(vipInfoTab, true);
        Activate(vipGuideTab, false);

        // Ending the open group before beginning a new one keeps at most one tracking group
        // active; the first activation finds the category empty and only begins.
        if (!string.IsNullOrEmpty(GAEventCategory))
            NmSingletonMono<UserTracking>.Instance.EndGroupEvent(GAEventCategory);

        GAEventCategory = "내 VIP정보 팝업";
        NmSingletonMono<UserTracking>.Instance.BeginGroupEvent(GAEventCategory);
    }

    void OnActivateTab2()
    {
        OnActivateTab2(0f);
    }

    void OnActivateTab2(float dragAmount)
    {
        Activate(vipInfoTab, false);
        Activate(vipGuideTab, true);

        // OnActivateTab2() passes 0, which scrolls the guide back to its start on a plain tab
        // switch.
        vipGuideDragPanel.SetDragAmount(0, dragAmount, false);

        if (!string.IsNullOrEmpty(GAEventCategory))
            NmSingletonMono<UserTracking>.Instance.EndGroupEvent(GAEventCategory);

        GAEventCategory = "VIP안내 팝업";
        NmSingletonMono<UserTracking>.Instance.BeginGroupEvent(GAEventCategory);
    }

    void OnClickActivateTab1()
    {
        // The click is logged under the tab being left, before ActivateTab replaces the category.
        if (!string.IsNullOrEmpty(GAEventCategory))
            NmSingletonMono<UserTracking>.Instance.OneGroupEvent(GAEventCategory, "내 VIP정보 탭");

        ActivateTab(0);
    }

    void OnClickActivateTab2()
    {
        if (!string.IsNullOrEmpty(GAEventCategory))
            NmSingletonMono<UserTracking>.Instance.OneGroupEvent(GAEventCategory, "VIP안내 탭");

        ActivateTab(1);
    }

    void OnClickVIPGuide()
    {
        // Here the switch runs first, so the button press is logged under the guide tab's
        // category.
        OnActivateTab2(vipGuideDragAmount);
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent(GAEventCategory, "[VIP 선정기준 보기] 버튼");
    }

    void OnClickVIPDetail()
    {
        OnActivateTab2(vipDetailDragAmount);
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent(GAEventCategory, "[VIP혜택 자세히 보기] 버튼");
    }

    /// <summary>
    /// 활성화
    /// </summary>
    void Activate(TabInfo tab, bool isActive)
    {
        CommonTools.SetActive(tab.active, isActive);
        CommonTools.SetActive(tab.deactive, !isActive);
        CommonTools.SetActive(tab.contents, isActive);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Closes whichever tracking group is still open when the popup is disabled.
        if (!string.IsNullOrEmpty(GAEventCategory))
            NmSingletonMono<UserTracking>.Instance.EndGroupEvent(GAEventCategory);
    }
}
