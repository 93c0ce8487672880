/*
 * Shows the mission list inside the quest popup and lets the player claim mission rewards. On
 * enable it subscribes to two ContentsInfo events, shows a loading indicator and sends a
 * /mission_info request. The list handler rebuilds one PopupQuestItem row per mission, keyed by
 * mission serial, and computes a completion percentage. A reward click on a row comes back by
 * message to OnRequestGetReward, which posts /mission_reward_recv. The reward handler finds the
 * row by the same serial and updates it in place. progressValue_ and totalMissionCount_ are shared
 * by both handlers, so a reward reply that arrives before any list leaves the count at zero and
 * shows the dash label.
 */
using DrareVo.Common;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PopupMissionList : PopupItemListBasePMCR<PopupQuestItem>
{
    //
    // Private Constants
    //

    private const string blackjackIconName = "quest_icon_02";
    private const string blackjackGrayIconName = "quest_icon_02_grey";

    private const string bacarattIconName = "quest_icon_03";
    private const string bacarattGrayIconName = "quest_icon_03_grey";

    private const string slotsIconName = "quest_icon_01";
    private const string slotsGrayIconName = "quest_icon_01_grey";

    /// <summary>
    /// Both icon lookups use this for game mode 0, so mode 0 has no separate gray sprite.
    /// </summary>
    private const string commonIconName = "mail_icon_01";

    private const string LP = "[PopupMissionList.";

    /// <summary>
    /// Shown instead of the rows when the reply is null, has no mission_info list, or the list is
    /// empty.
    /// </summary>
    [SerializeField]
    private GameObject noMissionSet;
    [SerializeField]
    private UILabel progressLabel;
    [SerializeField]
    private PopupDayOfWeekNoticeItem dayOfWeekNoticeListItem;

    //
    // Private Variables
    //

    private int progressValue_ = 0;
    /// <summary>
    /// progressValue_ above counts missions already rewarded, and this holds the mission count of
    /// the last list reply. Both are set in OnAssignDisplayMissionList and read again when a reward
    /// reply arrives.
    /// </summary>
    private int totalMissionCount_ = 0;
    /// <summary>
    /// Reused for the percentage label and emptied before each use.
    /// </summary>
    private StringBuilder stringBuilder = new StringBuilder();


    //
    // MonoBehaviour Functions
    //

    void Awake()
    {
        // grid is looked up once here. OnAssignDisplayMissionList calls grid.Reposition after
        // adding rows, so Awake must have run by then.
        grid = list.GetComponent<UIGrid>();
    }

    protected override void OnEnable()
    {
        // When the quest popup isn't active, the method returns before subscribing, requesting or
        // calling base.OnEnable.
        if (false == PopupBase<PopupQuestHandler>.IsActive)
            return;

        // regist event
        NmSingleton<ContentsInfo>.Instance.OnAssignDisplayMissionList += OnAssignDisplayMissionList;
        NmSingleton<ContentsInfo>.Instance.OnAssignGetMissionReward += OnAssignGetMissionReward;

        // The indicator stays up until one of the assign handlers calls ShowLoading(false).
        ShowLoading(true);

        // The handlers are attached above, before the request, so they are in place when the
        // answer is delivered.
        OnRequestDisplayMissionList();

        base.OnEnable();
    }

    protected override void OnDisable()
    {
        // unregist event
        NmSingleton<ContentsInfo>.Instance.OnAssignDisplayMissionList -= OnAssignDisplayMissionList;
        // OnDisable unsubscribes even when OnEnable returned early; removing a handler that was
        // never added has no effect.
        NmSingleton<ContentsInfo>.Instance.OnAssignGetMissionReward -= OnAssignGetMissionReward;

        base.OnDisable();
    }


    //
    // Events from SequenceContent
    //

    private void OnRequestDisplayMissionList()
    {
        // Asks for the baccarat-mode mission list. The reply is handed to
        // SequenceContents.OnDisplayMissionList, and the rows are built when
        // OnAssignDisplayMissionList fires.
        System.Collections.Hashtable requestMessage = new System.Collections.Hashtable();

        requestMessage.Add("game_mode", MissionGameMode.BACCARAT);

        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.APICall(
            "/mission_info",
            requestMessage,
            new SequenceContents.ApiHandler(KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.OnDisplayMissionList));
    }

    private void OnAssignDisplayMissionList(Dictionary<string, object> answer)
    {
        // Loading is hidden first, so every exit below, including the empty-list returns, clears
        // it.
        ShowLoading(false);

        if (null == answer)
        {
            noMissionSet.SetActive(true); // 완료할 수 잇는 미션이 없음
            return;
        }

        // The Dictionary indexer throws if mission_info is absent. A value of another type becomes
        // null through 'as' and takes the empty path.
        List<object> missionList = answer["mission_info"] as List<object>;
        if (null == missionList)
        {
            noMissionSet.SetActive(true); // 완료할 수 잇는 미션이 없음
            return;
        }

        if (0 >= missionList.Count)
        {
            noMissionSet.SetActive(true); // 완료할 수 잇는 미션이 없음
            return;
        }

        // Clear runs only once the reply holds at least one mission, so the early returns above
        // leave any earlier rows as they were.
        Clear();
        noMissionSet.SetActive(false);

        // mission_day_of_week goes through GetDayName; out-of-range values get the fallback label.
        dayOfWeekNoticeListItem.SetDayOfWeek(GetDayName(Convert.ToInt64(answer["mission_day_of_week"])));

        // 달성률 정보
        progressValue_ = 0;
        // Both counters are reset here, so a new list replaces the earlier percentage instead of
        // adding to it.
        totalMissionCount_ = missionList.Count;

        // 미션 리스트
        for (int i = 0; i < totalMissionCount_; i++)
        {
            // A null or non-dictionary entry, or a missing key in the reads below, throws, and the
            // rest of the list is not built.
            Dictionary<string, object> mission = missionList[i] as Dictionary<string, object>;
            long missionSrlValue = Convert.ToInt64(mission["mission_srl"]);
            long gameMode = Convert.ToInt64(mission["game_mode"]);
            long completeCount = Convert.ToInt64(mission["mission_cnt"]);
            string missiosDesc = mission["mission_desc"].ToString();
            long rewardValue = Convert.ToInt64(mission["pokerchip_cnt"]);
            long userCount = Convert.ToInt64(mission["user_cnt"]);
            // For example, user_cnt 7 with mission_cnt 5 displays as (5/5회) with a full progress
            // bar.
            if (userCount > completeCount)
                userCount = completeCount; // 실제 하고 있는 횟수는 0이겠지만 리워드만 날린 경우 이렇게 될수 있음.

            bool isCompleteMission = CommonTools.ConvertAPIBool(mission["complete_yn"].ToString());
            bool isReceiveReward = CommonTools.ConvertAPIBool(mission["reward_yn"].ToString());

            var desc = new StringBuilder();

            // Rewarded missions show 완료; all others show a count such as (3/5회).
            if (isCompleteMission && isReceiveReward)
            {
                desc.Remove(0, desc.Length);
                desc.Append("완료");
            }
            else
            {
                desc.Remove(0, desc.Length);
                desc.Append("(");
                desc.Append(userCount);
                desc.Append("/");
                desc.Append(completeCount);
                desc.Append("회)");
            }

            string iconName = GetMissionIconName(gameMode);
            string iconGrayName = GetMissionGrayIconName(gameMode);
            // This fraction goes to the row's slider; 3 of 5 gives 0.6.
            float progressValue = (float)userCount / (float)completeCount;
            var item = AddItem();
            // Rows are keyed by mission_srl so that OnAssignGetMissionReward can find this row
            // with FindItem.
            item.ItemKey = missionSrlValue;
            // Pointing the row at this GameObject lets PopupQuestItem.OnClickGetReward reach
            // OnRequestGetReward through SendMessage.
            item.eventReceiver = gameObject;
            item.SetData(missionSrlValue, gameMode, missiosDesc, desc.ToString(), iconName, iconGrayName, rewardValue, progressValue);

            // Not complete gives ON_PROGRESS, and complete but unclaimed gives READY_FOR_REWARD.
            // Complete and claimed gives COMPLETED, the one case counted toward the percentage.
            if (false == isCompleteMission)
            {
                item.SetState(PopupQuestItem.QuestItemState.ON_PROGRESS);
            }
            else if (false == isReceiveReward)
            {
                item.SetState(PopupQuestItem.QuestItemState.READY_FOR_REWARD);
            }
            else
            {
                item.SetState(PopupQuestItem.QuestItemState.COMPLETED);
                ++progressValue_;
            }
        }

        if (0 < progressValue_)
        {
            stringBuilder.Remove(0, stringBuilder.Length);
            stringBuilder.Append("달성률 ");
            // The percent is an integer and truncated: 2 rewarded of 3 gives 200 / 3 = 66.
            stringBuilder.Append(progressValue_ * 100 / totalMissionCount_);
            stringBuilder.Append(" %");
            progressLabel.text = stringBuilder.ToString();
        }
        else
        {
            progressLabel.text = "달성률 0 %";
        }

        // Lays out the rows just added.
        grid.Reposition();
    }

    /// <summary>
    /// Switches on _value - 1, so 1 gives 일요일 and 7 gives 토요일 in the order listed; any value
    /// outside 1..7 falls through to the fallback.
    /// </summary>
    private string GetDayName(long _value)
    {
        if (1 <= _value && 7 >= _value)
        {
            switch (_value - 1)
            {
                case 0:
                    return "일요일";
                case 1:
                    return "월요일";
                case 2:
                    return "화요일";
                case 3:
                    return "수요일";
                case 4:
                    return "목요일";
                case 5:
                    return "금요일";
                case 6:
                    return "토요일";
            }
        }

        return "퀘스트"; // 잘못 된 값일 경우
    }

    /// <summary>
    /// Game mode 0 to 3 selects the common, blackjack, baccarat or slots sprite; other values
    /// return an empty name.
    /// </summary>
    private string GetMissionIconName(long _gameType)
    {
        if (0 <= _gameType && 3 >= _gameType)
        {
            switch (_gameType)
            {
                case 0:
                    return commonIconName;
                case 1:
                    return blackjackIconName;
                case 2:
                    return bacarattIconName;
                case 3:
                    return slotsIconName;
            }
        }

        return string.Empty; // 잘못 된 값일 경우
    }

    /// <summary>
    /// Uses the same mapping as GetMissionIconName but with the gray sprites, except that mode 0
    /// reuses commonIconName.
    /// </summary>
    private string GetMissionGrayIconName(long _gameMode)
    {
        if (0 <= _gameMode && 3 >= _gameMode)
        {
            switch (_gameMode)
            {
                case 0:
                    return commonIconName;
                case 1:
                    return blackjackGrayIconName;
                case 2:
                    return bacarattGrayIconName;
                case 3:
                    return slotsGrayIconName;
            }
        }

        return string.Empty; // 잘못 된 값일 경우
    }

    /// <summary>
    /// Packs two values into one key; mode 2 and type 15 give 20015. Keys stay distinct only while
    /// _missionType is between 0 and 9999.
    /// </summary>
    private long GetItemKey(long _gmaeMode, long _missionType)
    {
        return _gmaeMode * 10000 + _missionType;
    }

    /// <summary>
    /// Reached by name from PopupQuestItem.OnClickGetReward through SendMessage, with the row's
    /// mission serial.
    /// </summary>
    private void OnRequestGetReward(long _srlValue)
    {
        System.Collections.Hashtable requestMessage = new System.Collections.Hashtable();

        requestMessage.Add("mission_srl", _srlValue);

        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.APICall(
            "/mission_reward_recv",
            requestMessage,
            new SequenceContents.ApiHandler(KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.OnGetMissionReward));
    }

    private void OnAssignGetMissionReward(Dictionary<string, object> answer)
    {
        ShowLoading(false);

        if (null == answer)
            return;

        // Here mission_info is a single mission dictionary, not a list. Its mission_srl locates
        // the existing row, and a reply for a row no longer present is ignored.
        Dictionary<string, object> mission = answer["mission_info"] as Dictionary<string, object>;
        long gameMode = Convert.ToInt64(mission["game_mode"]);
        long missionSrl = Convert.ToInt64(mission["mission_srl"]); 
        long itemKey = missionSrl;
        PopupQuestItem questItem = FindItem(itemKey);
        if (null == questItem)
            return;

        long completeCount = Convert.ToInt64(mission["mission_cnt"]);
        string missiosDesc = mission["mission_desc"].ToString();
        long rewardValue = Convert.ToInt64(mission["pokerchip_cnt"]);
        long userCount = Convert.ToInt64(mission["user_cnt"]);

        bool isCompleteMission = CommonTools.ConvertAPIBool(mission["complete_yn"].ToString());
        bool isReceiveReward = CommonTools.ConvertAPIBool(mission["reward_yn"].ToString());

        var desc = new StringBuilder();

        if (isCompleteMission && isReceiveReward)
        {
            desc.Remove(0, desc.Length);
            desc.Append("완료");
        }
        else
        {
            desc.Remove(0, desc.Length);
            desc.Append("(");
            desc.Append(userCount);
            desc.Append("/");
            desc.Append(completeCount);
            desc.Append("회)");
        }

        string iconName = GetMissionIconName(gameMode);
        string iconGrayName = GetMissionGrayIconName(gameMode);
        // The row is refreshed with the same field rules as in the list build, but in place.
        float progressValue = (float)userCount / (float)completeCount;
        questItem.eventReceiver = gameObject;
        questItem.SetData(missionSrl, gameMode, missiosDesc, desc.ToString(), iconName, iconGrayName, rewardValue, progressValue);

        if (false == isCompleteMission)
        {
            questItem.SetState(PopupQuestItem.QuestItemState.ON_PROGRESS);
        }
        else if (false == isReceiveReward)
        {
            questItem.SetState(PopupQuestItem.QuestItemState.READY_FOR_REWARD);
        }
        else
        {
            // The confirmation appears only when the reply marks the reward as received, and the
            // rewarded counter then grows by one.
            PopupTools.CreateCommonConfirmPopup(
                "퀘스트 완료",
                "완료 보상이 지급되었습니다.\n내가방을 확인해 주세요.",
                null,
                "확인",
                0.0f,
                PopupLayer.Max);
            questItem.SetState(PopupQuestItem.QuestItemState.COMPLETED);
            ++progressValue_;
        }

        // The totalMissionCount_ check avoids dividing by zero when no list has been loaded; that
        // case, like zero rewarded, shows 달성률 - %. With 3 of 4 rewarded, the label reads 달성률 75 %.
        if (0 < progressValue_ && 0 < totalMissionCount_)
        {
            stringBuilder.Remove(0, stringBuilder.Length);
            stringBuilder.Append("달성률 ");
            stringBuilder.Append(progressValue_ * 100 / totalMissionCount_);
            stringBuilder.Append(" %");
            progressLabel.text = stringBuilder.ToString();
        }
        else
        {
            progressLabel.text = "달성률 - %";
        }
    }
}
