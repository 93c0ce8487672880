/*
 * Keeps content state for the client (refill limits, daily bonus tables, shop and mission data,
 * gifts, notes, achievements, product and VIP data) and tells listeners when it changes. Each
 * property setter stores the value and then calls its matching Action field if one is attached.
 * The disable flags, CanRefill, RefillCount and RefillTime notify only on an actual change, and
 * SpotlightInfoData notifies only when the list content differs. Assigning VIPInfoTable or
 * UserVIPInfo rebuilds the user VIP record held by DataPool.MyInfo from both dictionaries. The
 * lookup helpers search slotChannelData for a channel or its first product.
 */
using System;
using System.Collections.Generic;
using DrareVo.Common;

public class ContentsInfo : NmSingleton<ContentsInfo>
{
    /// <summary>
    /// These three start null. ClearDailyBonusInfo calls Clear on each of them, so each must first
    /// be assigned through BonusInfo, RewardInfo and BonusMoneyTableData.
    /// </summary>
    private Dictionary<string, object> bonusInfo;
    private Dictionary<string, object> rewardInfo;
    private List<string> bonusMoneyTableData;

    /// <summary>
    /// Plain auto-properties with no change callback, unlike most state here.
    /// </summary>
    public long DailyBonusResult { get; set; }
    public bool IsBonusMoneyExcced { get; set; }

    /// <summary>
    /// Backing flags for the three disable properties; they start false, so assigning false first
    /// fires nothing.
    /// </summary>
    private bool reviewDisable;
    private bool fbLikeDisable;
    private bool inviteDisable;

    /// <summary>
    /// Invoked with the new value only when the matching flag actually flips, never on a repeated
    /// assignment of the same value.
    /// </summary>
    public Action<bool> OnReviewDisable;
    public Action<bool> OnFbLikeDisable;
    public Action<bool> OnInviteDisable;

    public Action<ShopInfo> OnShopInfo;
    public Action<LevelMissionInfo> OnLevelMissionInfo;

    public Action<Dictionary<string, object>> OnAssignBonusInfo;
    public Action<Dictionary<string, object>> OnAssignRewardInfo;
    public Action<List<string>> OnAssignMoneyTableInfo;

    public Action<AvatarRewardInfo> OnAvatarRewardInfo;
    public Action<AllGamePlayInfo> OnAllGamePlayInfo;
    public Action<RewardMissionInfo> OnLevelMissionInfo2;
    public Action<RewardMissionInfo> OnFollowersRewardInfo;
    public Action<RewardMissionInfo> OnGiftsRewardInfo;

    public List<TableGameChannelData> blackjackChannelData;
    public List<TableGameChannelData> baccaratChannelData;
    public List<SlotChannelData> slotChannelData;

    public List<EpilogueBannerItem> recommendedGameList;
    public List<EpilogueBannerItem> epilogueBannerList;
    public List<EventBannerItemData> eventBannerList;
    public List<MainLobbyBannerItemData> mainLobbyBannerList;

    /// <summary>
    /// These start as fresh instances, so the getters return non-null objects before any
    /// assignment. The setters replace the whole object, null included, and pass it to the
    /// callback.
    /// </summary>
    private ShopInfo shopInfoData = new ShopInfo();
    private AvatarRewardInfo avatarRewardInfoData = new AvatarRewardInfo();
    private AllGamePlayInfo allGamePlayInfoData = new AllGamePlayInfo();
    private RewardMissionInfo levelMissionInfoData2 = new RewardMissionInfo();
    private RewardMissionInfo followersRewardInfoData = new RewardMissionInfo();
    private RewardMissionInfo giftsRewardInfoData = new RewardMissionInfo();
    private LevelMissionInfo levelMissionInfoData = new LevelMissionInfo();
    public AdvertisementInfo adsInfo = new AdvertisementInfo();
    public PokerChipShopByPass pokerChipShopByPass = new PokerChipShopByPass();
    public ProductEndData productEndData = new ProductEndData();

    public bool ReviewDisable
    {
        get
        {
            return reviewDisable;
        }
        set
        {
            // Returning early on an equal value keeps listeners to real transitions; the same
            // pattern guards FBLikeDisable and InviteDisable.
            if (reviewDisable == value)
                return;

            reviewDisable = value;

            if (OnReviewDisable != null)
                OnReviewDisable(value);
        }
    }

    public bool FBLikeDisable
    {
        get
        {
            return fbLikeDisable;
        }
        set
        {
            if (fbLikeDisable == value)
                return;

            fbLikeDisable = value;

            if (OnFbLikeDisable != null)
                OnFbLikeDisable(value);
        }
    }

    public bool InviteDisable
    {
        get
        {
            return inviteDisable;
        }
        set
        {
            if (inviteDisable == value)
                return;

            inviteDisable = value;

            if (OnInviteDisable != null)
                OnInviteDisable(value);
        }
    }

    #region Refill
    /// <summary>
    /// Starts true, so assigning true before any false raises no OnCanRefill call.
    /// </summary>
    private bool canRefill = true;
    public Action<bool> OnCanRefill;

    public bool CanRefill
    {
        get
        {
            return canRefill;
        }
        set
        {
            if (canRefill == value)
                return;

            canRefill = value;

            if (OnCanRefill != null)
                OnCanRefill(canRefill);
        }
    }

    /// <summary>
    /// Starts at -1, a value the setter itself never stores, so the first assignment always differs
    /// and notifies, even when it is 0.
    /// </summary>
    private int refillCount = -1;
    public Action<Int32> OnRefillCount;

    public int RefillCount
    {
        get
        {
            return refillCount;
        }
        set
        {
            // The comparison uses the raw value before clamping: with 0 stored, assigning -5
            // passes this check, stores Math.Max(-5, 0) = 0 and still fires OnRefillCount(0).
            if (refillCount == value)
                return;

            refillCount = Math.Max(value, 0);

            if (OnRefillCount != null)
                OnRefillCount(refillCount);
        }
    }

    public Action<Int32> OnLeftRefillCount;

    private int leftRefillCount;
    public int LeftRefillCount
    {
        get
        {
            return leftRefillCount;
        }
        set
        {
            // There is no equality guard here, so every assignment notifies, even with an
            // unchanged count; RefillMinMoney behaves the same.
            leftRefillCount = value;

            if (OnLeftRefillCount != null)
                OnLeftRefillCount(leftRefillCount);
        }
    }

    public Action<Int64> OnRefillMinMoney;

    private long refillMinMoney;
    public long RefillMinMoney
    {
        get
        {
            return refillMinMoney;
        }
        set
        {
            refillMinMoney = value;

            if (OnRefillMinMoney != null)
                OnRefillMinMoney(refillMinMoney);
        }
    }

    /// <summary>
    /// Stored with no callback, so listeners are not told when the maximum changes.
    /// </summary>
    private int maxRefillCount;
    public int MaxRefillCount
    {
        get
        {
            return maxRefillCount;
        }
        set
        {
            maxRefillCount = value;
        }
    }

    /// <summary>
    /// Starts at default(DateTime), so assigning that same value later is treated as no change and
    /// fires nothing.
    /// </summary>
    private DateTime refillTime = new DateTime();
    public Action<DateTime> OnRefillTime;

    public DateTime RefillTime
    {
        get
        {
            return refillTime;
        }
        set
        {
            if (refillTime == value)
                return;

            refillTime = value;

            if (OnRefillTime != null)
                OnRefillTime(refillTime);
        }
    }

    #endregion
    #region Daily

    public List<string> BonusMoneyTableData
    {
        get
        {
            return bonusMoneyTableData;
        }
        set
        {
            // The list reference is stored as given and the same instance is passed to listeners,
            // so later changes to it are seen through both.
            bonusMoneyTableData = value;

            if (OnAssignMoneyTableInfo != null)
                OnAssignMoneyTableInfo(value);
        }
    }

    public Dictionary<string, object> BonusInfo
    {
        get
        {
            return bonusInfo;
        }
        set
        {
            bonusInfo = value;

            if (OnAssignBonusInfo != null)
                OnAssignBonusInfo(value);
        }
    }

    public Dictionary<string, object> RewardInfo
    {
        get
        {
            return rewardInfo;
        }
        set
        {
            rewardInfo = value;

            if (OnAssignRewardInfo != null)
                OnAssignRewardInfo(value);
        }
    }

    /// <summary>
    /// The three cooltime values are plain storage; nothing here reacts to their changes.
    /// </summary>
    private long cooltimeBonusMoney;
    public long CooltimeBonusMoney
    {
        get
        {
            return cooltimeBonusMoney;
        }
        set
        {
            cooltimeBonusMoney = value;
        }
    }

    private double cooltimeBonusTime;
    public double CooltimeBonusTime
    {
        get
        {
            return cooltimeBonusTime;
        }
        set
        {
            cooltimeBonusTime = value;
        }
    }

    private int cooltimeDailyMaxCount;
    public int CooltimeDailyMaxCount
    {
        get
        {
            return cooltimeDailyMaxCount;
        }
        set
        {
            cooltimeDailyMaxCount = value;
        }
    }

    /// <summary>
    /// Empties the stored collections in place without firing any callback. Anyone holding these
    /// same instances sees them become empty.
    /// </summary>
    public void ClearDailyBonusInfo()
    {
        bonusInfo.Clear();
        rewardInfo.Clear();
        bonusMoneyTableData.Clear();
    }

    #endregion Daily

    public ShopInfo ShopInfoData
    {
        get
        {
            return shopInfoData;
        }
        set
        {
            // ShopInfoData and the data properties below fire their callback on every assignment,
            // even when the same object is assigned again.
            shopInfoData = value;

            if (OnShopInfo != null)
                OnShopInfo(shopInfoData);
        }
    }

    public LevelMissionInfo LevelMissionInfoData
    {
        get
        {
            return levelMissionInfoData;
        }
        set
        {
            levelMissionInfoData = value;

            if (OnLevelMissionInfo != null)
                OnLevelMissionInfo(value);
        }
    }

    public AvatarRewardInfo AvatarRewardInfoData
    {
        get
        {
            return avatarRewardInfoData;
        }
        set
        {
            avatarRewardInfoData = value;

            if (OnAvatarRewardInfo != null)
                OnAvatarRewardInfo(value);
        }
    }

    public AllGamePlayInfo AllGamePlayInfoData
    {
        get
        {
            return allGamePlayInfoData;
        }
        set
        {
            allGamePlayInfoData = value;

            if (OnAllGamePlayInfo != null)
                OnAllGamePlayInfo(value);
        }
    }

    public RewardMissionInfo LevelMissionInfoData2
    {
        get
        {
            return levelMissionInfoData2;
        }
        set
        {
            levelMissionInfoData2 = value;

            if (OnLevelMissionInfo2 != null)
                OnLevelMissionInfo2(value);
        }
    }

    public RewardMissionInfo FollowersRewardInfoData
    {
        get
        {
            return followersRewardInfoData;
        }
        set
        {
            followersRewardInfoData = value;

            if (OnFollowersRewardInfo != null)
                OnFollowersRewardInfo(value);
        }
    }

    public RewardMissionInfo GiftsRewardInfoData
    {
        get
        {
            return giftsRewardInfoData;
        }
        set
        {
            giftsRewardInfoData = value;

            if (OnGiftsRewardInfo != null)
                OnGiftsRewardInfo(value);
        }
    }

    #region 안전 금고

    private Dictionary<string, object> safeInfo;

    public Action<Dictionary<string, object>> OnAssignSafeInfo;

    public Dictionary<string, object> SafeInfo
    {
        get { return this.safeInfo; }
        set
        {
            // SafeInfo and the gift, note, achievement and mission dictionaries below all follow
            // one rule: store the reference, then notify every time with no equality check.
            this.safeInfo = value;

            if (this.OnAssignSafeInfo != null)
                this.OnAssignSafeInfo(value);
        }
    }
    #endregion

    #region 선물인박스

    private Int64 giftCount;

    public Action<Int64> OnAssignGiftCount;

    public Int64 GiftCount
    {
        get { return this.giftCount; }
        set
        {
            // Notifies on every assignment, so a count that has not changed still triggers
            // listeners.
            this.giftCount = value;

            if (this.OnAssignGiftCount != null)
                this.OnAssignGiftCount(value);
        }
    }

    private Dictionary<string, object> giftList;

    public Action<Dictionary<string, object>> OnAssignDisplayGiftList;

    public Dictionary<string, object> GiftList
    {
        get { return this.giftList; }
        set
        {
            this.giftList = value;

            if (this.OnAssignDisplayGiftList != null)
                this.OnAssignDisplayGiftList(value);
        }
    }

    private Dictionary<string, object> receiveGift;

    public Action<Dictionary<string, object>> OnAssignReceiveGift;

    public Dictionary<string, object> ReceiveGift
    {
        get { return this.receiveGift; }
        set
        {
            this.receiveGift = value;

            if (this.OnAssignReceiveGift != null)
                this.OnAssignReceiveGift(value);
        }
    }

    private Dictionary<string, object> receiveAllGift;

    public Action<Dictionary<string, object>> OnAssignReceiveAllGift;

    public Dictionary<string, object> ReceiveAllGift
    {
        get { return this.receiveAllGift; }
        set
        {
            this.receiveAllGift = value;

            if (this.OnAssignReceiveAllGift != null)
                this.OnAssignReceiveAllGift(value);
        }
    }
    #endregion

    #region 쪽지함

    private Int64 noticeCount;

    public Action<Int64> OnAssignNoticeCount;

    public Int64 NoticeCount
    {
        get { return this.noticeCount; }
        set
        {
            // NoticeCount and NoteCount are separate counters with separate callbacks; setting one
            // does not touch the other.
            this.noticeCount = value;

            if (this.OnAssignNoticeCount != null)
                this.OnAssignNoticeCount(value);
        }
    }

    private Int64 noteCount;

    public Action<Int64> OnAssignNoteCount;

    public Int64 NoteCount
    {
        get { return this.noteCount; }
        set
        {
            this.noteCount = value;

            if (this.OnAssignNoteCount != null)
                this.OnAssignNoteCount(value);
        }
    }

    private Dictionary<string, object> noteList;

    public Action<Dictionary<string, object>> OnAssignDisplayNoteList;

    public Dictionary<string, object> NoteList
    {
        get { return this.noteList; }
        set
        {
            this.noteList = value;

            if (this.OnAssignDisplayNoteList != null)
                this.OnAssignDisplayNoteList(value);
        }
    }

    private Dictionary<string, object> readNote;

    public Action<Dictionary<string, object>> OnAssignReadNote;

    public Dictionary<string, object> ReadNote
    {
        get { return this.readNote; }
        set
        {
            this.readNote = value;

            if (this.OnAssignReadNote != null)
                this.OnAssignReadNote(value);
        }
    }

    private Dictionary<string, object> deleteNote;

    public Action<Dictionary<string, object>> OnAssignDeleteNote;

    public Dictionary<string, object> DeleteNote
    {
        get { return this.deleteNote; }
        set
        {
            this.deleteNote = value;

            if (this.OnAssignDeleteNote != null)
                this.OnAssignDeleteNote(value);
        }
    }
    #endregion

    #region 업적

    private Dictionary<string, object> achievementList;

    public Action<Dictionary<string, object>> OnAssignDisplayAchievementList;
    public Dictionary<string, object> AchievementList
    {
        get { return this.achievementList; }
        set
        {
            this.achievementList = value;

            if (this.OnAssignDisplayAchievementList != null)
                this.OnAssignDisplayAchievementList(value);
        }
    }

    private Dictionary<string, object> getAchievementReward;

    public Action<Dictionary<string, object>> OnAssignGetAchievementReward;

    public Dictionary<string, object> GetAchievementReward
    {
        get { return this.getAchievementReward; }
        set
        {
            this.getAchievementReward = value;

            if (this.OnAssignGetAchievementReward != null)
                this.OnAssignGetAchievementReward(value);
        }
    }
    #endregion

    #region 미션
    private Dictionary<string, object> missionList;

    public Action<Dictionary<string, object>> OnAssignDisplayMissionList;
    public Dictionary<string, object> MissionList
    {
        get { return this.missionList; }
        set
        {
            this.missionList = value;

            if (this.OnAssignDisplayMissionList != null)
                this.OnAssignDisplayMissionList(value);
        }
    }

    private Dictionary<string, object> getMissionReward;

    public Action<Dictionary<string, object>> OnAssignGetMissionReward;

    public Dictionary<string, object> GetMissionReward
    {
        get { return this.getMissionReward; }
        set
        {
            this.getMissionReward = value;

            if (this.OnAssignGetMissionReward != null)
                this.OnAssignGetMissionReward(value);
        }
    }
    #endregion

    private Int64 canGetMissionRewardCount;

    public Action<Int64> OnAssignCanGetMissionRewardCount;

    public Int64 CanGetMissionRewardCount
    {
        get { return this.canGetMissionRewardCount; }
        set
        {
            // Each assignment is passed straight on to OnAssignCanGetMissionRewardCount.
            this.canGetMissionRewardCount = value;

            if (this.OnAssignCanGetMissionRewardCount != null)
                this.OnAssignCanGetMissionRewardCount(value);
        }
    }

    /// <summary>
    /// Linear search that returns the first entry whose gameSsn and category both match. It returns
    /// null when slotChannelData is unset or nothing matches.
    /// </summary>
    public SlotChannelData GetSlotChannelData
        (Lordedor.Protocol.GALVELIOGameSSN ssn, UInt32 category)
    {
        if (slotChannelData == null)
            return null;

        foreach (var productInfo in slotChannelData)
        {
            if (productInfo.gameSsn == ssn && productInfo.category == category)
                return productInfo;
        }

        return null;
    }

    private bool eventInProgress;

    public Action<bool> OnAssignEventInProgress;
    public bool EventInProgress
    {
        get
        {
            return eventInProgress;
        }
        set
        {
            // Like the dictionaries, this notifies on every assignment, not just when the flag
            // changes.
            eventInProgress = value;

            if (OnAssignEventInProgress != null)
                OnAssignEventInProgress(value);
        }
    }

    #region ProductInfo
    public List<ProductInfoData> productInfoData;
    private Dictionary<string, object> productInfo;
    public Action<Dictionary<string, object>> OnAssignGetProductInfo;
    private Dictionary<string, object> productUsing;
    public Action<Dictionary<string, object>> OnAssignGetProductUsing;

    /// <summary>
    /// Walks the channels in order and stops at the first one that yields a product. For channels
    /// [empty list, null productInfo, [A, B]], indices 0 and 1 give null and index 2 returns A.
    /// slotChannelData must be non-null because its Count is read directly.
    /// </summary>
    public ProductInfoData GetChannelSlotProductInfo()
    {
        ProductInfoData item = null;
        for (int i = 0, count = slotChannelData.Count; i < count; i++)
        {
            item = GetChannelSlotProductInfo(i);
            if (item != null)
                break;
        }
        return item;
    }

    /// <summary>
    /// srl is a channel index into slotChannelData and must be non-negative. An index at or past
    /// the end gives null, as does a channel whose productInfo is null or empty. Otherwise only the
    /// first product of that channel is returned.
    /// </summary>
    public ProductInfoData GetChannelSlotProductInfo(int srl)
    {
        ProductInfoData item = null;
        int chCount = slotChannelData.Count;
        if (srl < chCount)
        {
            if (slotChannelData[srl].productInfo != null)
            {
                if (slotChannelData[srl].productInfo.Count > 0)
                    item = slotChannelData[srl].productInfo[0];
            }
        }
        return item;
    }

    public Dictionary<string, object> ProductInfoDic
    {
        get { return this.productInfo; }
        set
        {
            // ProductInfoDic and ProductUsingDic store the dictionary and notify on every
            // assignment.
            this.productInfo = value;
            if (this.OnAssignGetProductInfo != null)
                this.OnAssignGetProductInfo(value);
        }
    }

    public Dictionary<string, object> ProductUsingDic
    {
        get { return this.productUsing; }
        set
        {
            this.productUsing = value;
            if (this.OnAssignGetProductUsing != null)
                this.OnAssignGetProductUsing(value);
        }
    }
    #endregion

    #region NoticeList
    public Action<Dictionary<string, object>> OnAssignDisplayNoticeList;
    private Dictionary<string, object> noticeList;

    public Dictionary<string, object> NoticeList
    {
        get { return this.noticeList; }
        set
        {
            // Notifies on every assignment, even with the same dictionary.
            this.noticeList = value;
            if (this.OnAssignDisplayNoticeList != null)
                this.OnAssignDisplayNoticeList(value);
        }
    }
    #endregion

    private List<SpotlightInfo> spotlightInfoList;
    public Action<List<SpotlightInfo>> OnAssignNewSpotlightInfoList;
    /// <summary>
    /// Unlike the other setters, this one notifies only when the spotlight content changes.
    /// </summary>
    public List<SpotlightInfo> SpotlightInfoData
    {
        get
        {
            return spotlightInfoList;
        }
        set
        {
            // A change is detected when the list goes from null or empty to non-empty, or from
            // non-null to null or to a different count. For example, old null with new [a] gives
            // true, and old [a] with new null gives true. Old null with new null or empty gives
            // false.
            bool newInfo = false;

            if ((spotlightInfoList == null || spotlightInfoList.Count == 0) && (value != null && value.Count > 0))
                newInfo = true;

            if (spotlightInfoList != null && (value == null || spotlightInfoList.Count != value.Count))
            {
                newInfo = true;
            }

            if (!newInfo)
            {
                if (value != null)
                {
                    if (spotlightInfoList != null)
                    {
                        // With equal non-null counts, entries are compared by position on text and
                        // time. Old [a, b] and new [a, c] with c's text differing sets newInfo at
                        // i = 1. Two empty lists run no iterations and stay unchanged.
                        if (spotlightInfoList.Count == value.Count)
                        {
                            for (int i = 0; i < value.Count; i++)
                            {
                                if (spotlightInfoList[i].text != value[i].text ||
                                    spotlightInfoList[i].time != value[i].time)
                                {
                                    newInfo = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // The new list is always stored, even when no change was detected; only the callback
            // depends on newInfo.
            spotlightInfoList = value;
            if (newInfo && this.OnAssignNewSpotlightInfoList != null)
                this.OnAssignNewSpotlightInfoList(value);
        }
    }

    private List<object> vipInfoTable;
    public List<object> VIPInfoTable
    {
        get
        {
            return vipInfoTable;
        }
        set
        {
            // Assigning either VIPInfoTable or UserVIPInfo rebuilds the VIP record, so they may be
            // set in any order. Until userVIPInfo is set, the rebuild writes the record back
            // unchanged.
            vipInfoTable = value;
            UpdateUserVIPInfo();
        }
    }

    private Dictionary<string, object> userVIPInfo;
    public Dictionary<string, object> UserVIPInfo
    {
        get
        {
            return userVIPInfo;
        }
        set
        {
            userVIPInfo = value;
            UpdateUserVIPInfo();
        }
    }

    /// <summary>
    /// Reads the current VIP record from DataPool.MyInfo and copies the grade, dates and bet point
    /// from userVIPInfo. It then fills the grade-derived fields from the vipInfoTable entry for
    /// that grade. It skips the table step when vipInfoTable is null and the whole copy when
    /// userVIPInfo is null, leaving those fields as they were.
    /// </summary>
    private void UpdateUserVIPInfo()
    {
        Lordedor.Protocol.UserVIPInfo userVIP = DataPool.MyInfo.Instance.UserVIPInfo;
        if (userVIPInfo != null)
        {
            // AdjustYN is only ever switched on here: once true, a later dictionary carrying "N"
            // does not reset it. The comparison ignores case, so "y" also counts.
            if (!userVIP.AdjustYN)
                userVIP.AdjustYN = "Y".Equals(userVIPInfo["adjust_yn"] as string, StringComparison.OrdinalIgnoreCase);
            // The dictionary indexer needs every one of these keys to be present. Numbers go
            // through Convert.ToInt64 so that any numeric type stored under the key is accepted
            // before the narrowing int cast.
            userVIP.Grade = (int)Convert.ToInt64(userVIPInfo["grade"]);
            userVIP.BeforeGrade = (int)Convert.ToInt64(userVIPInfo["before_grade"]);
            userVIP.GradeStartDay = userVIPInfo["grade_str_day"] as string;
            userVIP.GradeEndDay = userVIPInfo["grade_end_day"] as string;
            userVIP.BetPoint = Convert.ToInt64(userVIPInfo["bet_point"]);

            if (vipInfoTable != null)
            {
                // Picks the first table entry whose "grade" value equals the user's grade. Every
                // entry must be a dictionary holding a "grade" key.
                Dictionary<string, object> gradeInfo =
                    vipInfoTable.Find(x => Convert.ToInt64((x as Dictionary<string, object>)["grade"]) ==
                        userVIP.Grade) as Dictionary<string, object>;

                if (gradeInfo != null)
                {
                    userVIP.StayGradeMinBetPoint = Convert.ToInt64(gradeInfo["stay_betpoint"]);
                    // A new list replaces the old one, so rewards from a previous grade never
                    // carry over. If "reward" is not a list, DayRewards is left empty.
                    userVIP.DayRewards = new List<long>();
                    List<object> rewardList = gradeInfo["reward"] as List<object>;
                    if (rewardList != null)
                    {
                        // Builds exactly seven rewards in day order, so DayRewards[0] is day 1 and
                        // DayRewards[6] is day 7. Each of days 1 to 7 must have an entry in the
                        // reward list.
                        for (int i = 0; i < 7; ++i)
                        {
                            Dictionary<string, object> dayRewardInfo =
                                rewardList.Find(x => Convert.ToInt64((x as Dictionary<string, object>)["day"]) ==
                                    (i + 1)) as Dictionary<string, object>;

                            userVIP.DayRewards.Add(
                                Convert.ToInt64(dayRewardInfo["reward"]));
                        }
                    }
                    userVIP.RewardSum = Convert.ToInt64(gradeInfo["reward_sum"]);
                    userVIP.PromotionBetPoint = Convert.ToInt64(gradeInfo["next_betpoint"]);
                    userVIP.PromotionRewardSum = Convert.ToInt64(gradeInfo["next_reward_sum"]);
                }
                else
                {
                    // With no table entry for the grade, the derived fields become zero and
                    // DayRewards holds a single 0 rather than seven entries.
                    userVIP.StayGradeMinBetPoint = 0;
                    userVIP.DayRewards = new List<long>();
                    userVIP.DayRewards.Add(0);
                    userVIP.RewardSum = 0;
                    userVIP.PromotionBetPoint = 0;
                    userVIP.PromotionRewardSum = 0;
                }
            }
        }
        // The record is written back on every call, including when userVIPInfo is null and nothing
        // was copied.
        DataPool.MyInfo.Instance.UserVIPInfo = userVIP;
    }

    /// <summary>
    /// Formats the seconds left in the current grade. A missing dictionary or key counts as 0
    /// seconds. useSpace is passed through to CommonTools.ToFormatString.
    /// </summary>
    public string GetGradeRemainTime(bool useSpace = true)
    {
        Int64 gradeRemainSec = 0;
        if (UserVIPInfo != null)
        {
            if (UserVIPInfo.ContainsKey("grade_remain_sec"))
                gradeRemainSec = Convert.ToInt64(UserVIPInfo["grade_remain_sec"]);
        }
        // Seconds become ticks through TimeSpan.TicksPerSecond; for example 3661 seconds gives 1
        // hour, 1 minute and 1 second.
        TimeSpan openTerm = new TimeSpan(gradeRemainSec * TimeSpan.TicksPerSecond);
        return CommonTools.ToFormatString(openTerm, useSpace);
    }
}
