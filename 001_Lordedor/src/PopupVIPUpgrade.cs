/*
 * Shows the VIP grade-change popup. Initialize picks the promotion panel or the stay/demotion
 * panel by comparing Grade with BeforeGrade, fills the reward and notice labels, plays a sound and
 * can schedule an automatic close. The sound handle and the tracking category are kept in fields,
 * so OnDisable can stop the sound and end the group that OnEnable began. OnClose runs the stored
 * callback before the base close.
 */
using UnityEngine;
using System;

using DrareVo.Common;
using Lordedor.Protocol;

/// <summary>
/// VIP승격팝업
/// </summary>
public class PopupVIPUpgrade : PopupBase<PopupVIPUpgrade>
{

    /// <summary>
    /// Grade Object
    /// </summary>
    [Serializable]
    class GradeObj
    {
        public GameObject obj;
        public GameObject[] vipGrade;
    }

    /// <summary>
    /// upgrade 승격
    /// </summary>
    [SerializeField]
    GradeObj upgrade;

    /// <summary>
    /// 유지 or 강등
    /// </summary>
    [SerializeField]
    GradeObj stayOrDown;

    /// <summary>
    /// 일수 보상
    /// </summary>
    [SerializeField]
    UILabel reward;

    /// <summary>
    /// 정보 보상
    /// </summary>
    [SerializeField]
    UILabel infoReward;

    /// <summary>
    /// 정보 출석
    /// </summary>
    [SerializeField]
    UILabel infoAttendance;
        
    /// <summary>
    /// 사운드
    /// </summary>
    [SerializeField]
    AudioClip sound;
    AudioSource soundPlayer;

    Action onClose;

    string GAEventCategory = string.Empty;

    /// <summary>
    /// 설정
    /// </summary>
    public void Initialize(UserVIPInfo userVIPInfo, bool isDailyBonus, float timeout, Action onClose)
    {
        // 승격자체가 없는경우		
        CommonTools.SetActive(upgrade.obj, false);
        CommonTools.SetActive(stayOrDown.obj, false);

        // 승격
        GradeObj gradeObj = null;
        // Equal grades count as a stay, so only a strict rise selects the promotion panel.
        if (userVIPInfo.Grade > userVIPInfo.BeforeGrade)
        {
            gradeObj = upgrade;
          
            GAEventCategory = "VIP등급 승격 알림 팝업";
        }
        else // 유지 or 강등
        {
            gradeObj = stayOrDown;

            GAEventCategory = "VIP 등급 유지/강등 알림 팝업";
        }

        CommonTools.SetActive(gradeObj.obj, true);
        for (int i = 0; i < gradeObj.vipGrade.Length; ++i)
        {
            // Grade n lights slot n - 1, and grade 0 leaves every slot hidden.
            CommonTools.SetActive(gradeObj.vipGrade[i], i == userVIPInfo.Grade - 1);
        }

        // 일수 보상
        if (userVIPInfo.DayRewards != null)
        {
            // A null or empty list leaves the label's previous text in place.
            if (userVIPInfo.DayRewards.Count > 0)
                reward.text = CommonTools.MoneyFormatKorean(userVIPInfo.DayRewards[0], 2, false);
        }

        CommonTools.SetActive(reward, true);

        // 정보 보상
        infoReward.text = string.Format("{0} 보너스가 내가방으로 지급되었습니다.", CommonDefine.vipGradeName[userVIPInfo.Grade]);
        // The bonus notice is hidden when the call is for the daily bonus.
        CommonTools.SetActive(infoReward, !isDailyBonus);

        // 정보 출석
        infoAttendance.text =string.Format( "오늘부터 {0}출석 1일차로 인정됩니다.", CommonDefine.vipGradeName[userVIPInfo.Grade]);
        CommonTools.SetActive(infoAttendance, true);

        soundPlayer = SoundSystem.Instance.PlaySound(sound);

        this.onClose = onClose;
        // Cancels any auto-close still pending from an earlier Initialize, so only the latest
        // timeout fires; a timeout of zero or less schedules no close.
        CancelInvoke("OnClose");
        if (timeout > 0f)
            Invoke("OnClose", timeout);
    }

 
    protected override void OnEnable()
    {
        base.OnEnable();

        // The category is empty until Initialize has chosen one, so an enable before that begins
        // no group.
        if (!string.IsNullOrEmpty(GAEventCategory))
            NmSingletonMono<UserTracking>.Instance.BeginGroupEvent(GAEventCategory);
    }
    
    protected override void OnDisable()
    {
        base.OnDisable();

        if (soundPlayer != null)
        {
            SoundSystem.Instance.StopSound(soundPlayer);
            soundPlayer = null;
        }

        if (!string.IsNullOrEmpty(GAEventCategory))
            NmSingletonMono<UserTracking>.Instance.EndGroupEvent(GAEventCategory);
    }


    /// <summary>
    /// 종료
    /// </summary>
    public override void OnClose()
    {
        // Cancelling first keeps a scheduled close from running the callback a second time after a
        // manual close.
        CancelInvoke("OnClose");

        if (onClose != null)
            onClose();

        base.OnClose();
    }
}
