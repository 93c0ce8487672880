// Part of the stand-in game server (stands in for the real gateway and its backends on 127.0.0.1):
// the lobby's web contents calls, computed from the caller's account and the server's channels,
// notices and banners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Server
{
    /// <summary>
    /// A Baccarat channel (the lobby's /channel_info "channel_info_bacara"): entry needs
    /// MinEntry &lt;= chips &lt; MaxEntry; a seat is kept while chips stay at MaintainMoney.
    /// </summary>
    public class BaccaratChannel
    {
        public int Srl;
        public string Name;
        public long BetMin;
        public long BetMax;
        public long MinEntry;
        public long MaxEntry;
        public long MaintainMoney;
        public long TargetMoney;
        public long[] Chips;

        public static readonly BaccaratChannel[] All = new BaccaratChannel[]
        {
            new BaccaratChannel { Srl = 1, Name = "입문 테이블", BetMin = 100, BetMax = 100000, MinEntry = 10000, MaxEntry = 10000000, MaintainMoney = 1000, TargetMoney = 1000, Chips = new long[] { 100, 500, 1000, 5000, 10000 } },
            new BaccaratChannel { Srl = 2, Name = "일반 테이블", BetMin = 1000, BetMax = 1000000, MinEntry = 100000, MaxEntry = 100000000, MaintainMoney = 10000, TargetMoney = 10000, Chips = new long[] { 1000, 5000, 10000, 50000, 100000 } },
            new BaccaratChannel { Srl = 3, Name = "고수 테이블", BetMin = 10000, BetMax = 10000000, MinEntry = 1000000, MaxEntry = 1000000000, MaintainMoney = 100000, TargetMoney = 100000, Chips = new long[] { 10000, 50000, 100000, 500000, 1000000 } },
        };

        public static BaccaratChannel Find(long srl)
        {
            return All.FirstOrDefault(c => c.Srl == srl);
        }
    }

    /// <summary>
    /// What the server shows to everyone: operator notices of the message box, event and lobby
    /// banners, and the spotlight feed (the tables add big wins with AddSpotlight).
    /// </summary>
    public class Bulletin
    {
        private static readonly ConditionalWeakTable<GameServer, Bulletin> bulletins = new ConditionalWeakTable<GameServer, Bulletin>();

        private readonly object sync = new object();
        private readonly List<KeyValuePair<DateTime, string>> spotlight = new List<KeyValuePair<DateTime, string>>();

        private Bulletin()
        {
            Opened = DateTime.Now;
            spotlight.Add(new KeyValuePair<DateTime, string>(Opened, "바카라 테이블이 열렸습니다."));
        }

        public static Bulletin Of(GameServer server)
        {
            return bulletins.GetValue(server, s => new Bulletin());
        }

        public DateTime Opened { get; private set; }

        public void AddSpotlight(string text)
        {
            lock (sync)
            {
                spotlight.Add(new KeyValuePair<DateTime, string>(DateTime.Now, text));
                if (spotlight.Count > 20)
                {
                    spotlight.RemoveAt(0);
                }
            }
        }

        public List<KeyValuePair<DateTime, string>> Spotlight()
        {
            lock (sync)
            {
                return spotlight.ToList();
            }
        }

        /// <summary>
        /// The notices in their window (from the day the server opened for two weeks).
        /// </summary>
        public JsonArray Notices()
        {
            DateTime start = Opened.Date;
            DateTime end = start.AddDays(14);
            JsonArray list = new JsonArray();
            list.Add(Notice(101, "정기 점검 안내", "매주 목요일 오전 점검이 있습니다.", "점검 시간에는 게임에 접속할 수 없습니다.\n점검 후 보상이 지급됩니다.", start, end));
            list.Add(Notice(102, "신규 테이블 오픈", "고수 테이블이 열렸습니다.", "고수 테이블에서 더 큰 베팅을 즐겨 보세요.", start.AddHours(1), end));
            return list;
        }

        private static JsonObject Notice(long no, string title, string strapline, string content, DateTime start, DateTime end)
        {
            JsonObject notice = new JsonObject();
            notice["notice_no"] = no;
            notice["member_type"] = "A";
            notice["title"] = title;
            notice["strapline"] = strapline;
            notice["content"] = content;
            notice["img_type"] = "0";
            notice["img_url"] = string.Empty;
            notice["inner_link_yn"] = "N";
            notice["link"] = string.Empty;
            notice["start_date"] = ContentsReply.Date(start);
            notice["end_date"] = ContentsReply.Date(end);
            notice["reg_date"] = ContentsReply.Date(start);
            notice["remain_time"] = ContentsReply.Minutes(end - DateTime.Now);
            return notice;
        }

        public JsonArray NoticeNumbers()
        {
            JsonArray numbers = new JsonArray();
            DateTime now = DateTime.Now;
            foreach (JsonNode notice in Notices())
            {
                DateTime end = DateTime.ParseExact((string)notice["end_date"], ContentsReply.DateFormat, null);
                if (end > now)
                {
                    numbers.Add((long)notice["notice_no"]);
                }
            }
            return numbers;
        }

        /// <summary>
        /// Event banners: an internal link, a web event (opened with /gen_hash), and one already
        /// ended, which the client leaves out.
        /// </summary>
        public JsonArray EventBanners(string web)
        {
            DateTime day = Opened.Date;
            JsonArray list = new JsonArray();
            list.Add(Banner(web + "/img/event_mission.png", "internal://mission", true, day, day.AddDays(7), 0));
            list.Add(Banner(web + "/img/event_attend.png", web + "/event/1001", false, day, day.AddDays(7), 0));
            list.Add(Banner(web + "/img/event_old.png", web + "/event/1000", false, day.AddDays(-7), day.AddSeconds(-1), 0));
            return list;
        }

        public JsonArray MainLobbyBanners(string web)
        {
            DateTime day = Opened.Date;
            JsonArray list = new JsonArray();
            list.Add(Banner(web + "/img/lobby_safe.png", "internal://safe", true, day, day.AddDays(7), 1));
            list.Add(Banner(web + "/img/lobby_vip.png", "internal://vip", true, day, day.AddDays(7), 2));
            list.Add(Banner(web + "/img/lobby_event.png", web + "/event/1001", false, day, day.AddDays(7), 3));
            return list;
        }

        public int RunningEventBanners(string web)
        {
            DateTime now = DateTime.Now;
            return EventBanners(web).Count(b => DateTime.ParseExact((string)b["start_date"], ContentsReply.DateFormat, null) <= now && DateTime.ParseExact((string)b["end_date"], ContentsReply.DateFormat, null) > now);
        }

        private static JsonObject Banner(string img, string link, bool inner, DateTime start, DateTime end, long order)
        {
            JsonObject banner = new JsonObject();
            banner["channel_display_yn"] = "Y";
            banner["start_date"] = ContentsReply.Date(start);
            banner["end_date"] = ContentsReply.Date(end);
            banner["img"] = img;
            banner["link"] = link;
            banner["inner_link_yn"] = ContentsReply.YesNo(inner);
            if (order > 0)
            {
                banner["order_no"] = order;
            }
            return banner;
        }

        /// <summary>
        /// Exit-popup banners (type "E") and the lobby's recommended games (type "R"); each links to
        /// another game's package.
        /// </summary>
        public JsonArray EpilogueBanners(string web)
        {
            JsonArray list = new JsonArray();
            list.Add(Epilogue("E", web + "/img/exit_attend.png", "com.evsavo.games.newmatgo", "exit_attend", "exit_banner_1"));
            list.Add(Epilogue("E", web + "/img/exit_vip.png", "com.evsavo.games.poker", "exit_vip", "exit_banner_2"));
            list.Add(Epilogue("R", web + "/img/game_newmatgo.png", "com.evsavo.games.newmatgo", "lobby_recommend", "recommend_newmatgo"));
            list.Add(Epilogue("R", web + "/img/game_sudda.png", "com.evsavo.games.sudda", "lobby_recommend", "recommend_sudda"));
            list.Add(Epilogue("R", web + "/img/game_poker.png", "com.evsavo.games.poker", "lobby_recommend", "recommend_poker"));
            return list;
        }

        private static JsonObject Epilogue(string type, string img, string link, string detail, string tracking)
        {
            JsonObject banner = new JsonObject();
            banner["banner_type"] = type;
            banner["img"] = img;
            banner["link"] = link;
            banner["detail_img"] = detail;
            banner["tracking_category"] = tracking;
            return banner;
        }
    }

    /// <summary>
    /// The lobby's web contents: /refill_info, /lobby, /channel_info, /bonus_daily_report,
    /// /play_info, the banners, /gen_hash, /asset_info, /effect_using, /vip_info,
    /// /spotlight_info, /product_using and /product_purchase.
    /// </summary>
    public class LobbyContents : IServerModule
    {
        private GameServer server;

        public void Start(GameServer server)
        {
            this.server = server;
            server.RegisterContents("/refill_info", (s, p, b) => RefillInfo(AccountOf(s)));
            server.RegisterContents("/lobby", (s, p, b) => Lobby(AccountOf(s)));
            server.RegisterContents("/channel_info", (s, p, b) => ChannelInfo());
            server.RegisterContents("/bonus_daily_report", (s, p, b) => DailyBonus(AccountOf(s)));
            server.RegisterContents("/play_info", (s, p, b) => PlayInfo(AccountOf(s)));
            server.RegisterContents("/epilogue_banner", (s, p, b) => Banners("epilogue_banner", Bulletin.Of(server).EpilogueBanners(Web)));
            server.RegisterContents("/event_banner", (s, p, b) => Banners("event_banner", Bulletin.Of(server).EventBanners(Web)));
            server.RegisterContents("/main_lobby_banner", (s, p, b) => Banners("main_lobby_banner", Bulletin.Of(server).MainLobbyBanners(Web)));
            server.RegisterContents("/gen_hash", (s, p, b) => GenHash(s, new ContentsRequest(b)));
            server.RegisterContents("/asset_info", (s, p, b) => AssetInfoReply(AccountOf(s)));
            server.RegisterContents("/effect_using", (s, p, b) => EffectUsing(AccountOf(s)));
            server.RegisterContents("/vip_info", (s, p, b) => VipInfoReply(AccountOf(s)));
            server.RegisterContents("/spotlight_info", (s, p, b) => Spotlight());
            server.RegisterContents("/product_using", (s, p, b) => ProductUsing(AccountOf(s)));
            server.RegisterContents("/product_purchase", (s, p, b) => ProductPurchase(new ContentsRequest(b)));
        }

        public void Stop()
        {
        }

        private Account AccountOf(Session session)
        {
            return server.Accounts().Get(session);
        }

        private string Web
        {
            get { return server.HttpBaseUrl(); }
        }

        #region shared parts of the replies
        /// <summary>
        /// The "asset_info" object: chips, safe, limits and class.
        /// </summary>
        public static JsonObject AssetInfo(Account account)
        {
            lock (account.Sync)
            {
                JsonObject asset = new JsonObject();
                asset["pokerchip_cnt"] = account.Money;
                asset["safe_pokerchip"] = account.SafeMoney;
                asset["ext_pokerchip"] = account.ExceedMoney;
                asset["own_pokerchip_limit"] = account.LimitMoney;
                asset["safe_pokerchip_limit"] = account.SafeLimit;
                asset["user_class"] = (long)account.UserClass;
                asset["safebox_remain_time"] = account.SafeRemainMinutes;
                asset["safebox_end_date"] = account.PaidClass > 0 ? ContentsReply.DateNumber(account.SafeEndDate) : 0L;
                return asset;
            }
        }

        /// <summary>
        /// The "user_vip_info" object. A grade change is reported ("adjust_yn": "Y") once.
        /// </summary>
        public static JsonObject UserVipInfo(Account account)
        {
            lock (account.Sync)
            {
                JsonObject vip = new JsonObject();
                vip["adjust_yn"] = ContentsReply.YesNo(account.VipAdjustPending);
                account.VipAdjustPending = false;
                vip["grade"] = (long)account.VipGradeNumber;
                vip["before_grade"] = (long)account.VipBeforeGrade;
                vip["grade_str_day"] = account.GradeStartDay.ToString("yyyyMMdd");
                vip["grade_end_day"] = account.GradeEndDay.ToString("yyyyMMdd");
                vip["bet_point"] = account.BetPoint;
                vip["grade_remain_sec"] = Math.Max(0L, (long)(account.GradeEndDay.AddDays(1) - DateTime.Now).TotalSeconds);
                return vip;
            }
        }

        /// <summary>
        /// The "vip_info" table, grades 0 to 3.
        /// </summary>
        public static JsonArray VipTable()
        {
            JsonArray table = new JsonArray();
            foreach (VipGrade grade in VipGrade.Table)
            {
                JsonObject entry = new JsonObject();
                entry["grade"] = (long)grade.Grade;
                entry["stay_betpoint"] = grade.StayBetPoint;
                entry["next_betpoint"] = grade.NextBetPoint;
                JsonArray rewards = new JsonArray();
                for (int day = 0; day < grade.DayRewards.Length; day++)
                {
                    JsonObject reward = new JsonObject();
                    reward["day"] = (long)(day + 1);
                    reward["reward"] = grade.DayRewards[day];
                    rewards.Add(reward);
                }
                entry["reward"] = rewards;
                entry["reward_sum"] = grade.RewardSum;
                entry["next_reward_sum"] = grade.NextBetPoint > 0 ? VipGrade.Of(grade.Grade + 1).RewardSum : 0L;
                table.Add(entry);
            }
            return table;
        }

        public static JsonObject CooltimeBonus(Account account)
        {
            lock (account.Sync)
            {
                if (account.LastTimeBonus.Date != DateTime.Today)
                {
                    account.TimeBonusCount = 0;
                }
                JsonObject bonus = new JsonObject();
                bonus["bonus_cnt"] = (long)account.TimeBonusCount;
                bonus["bonus_limit_cnt"] = (long)Account.TimeBonusPerDay;
                bonus["can_bonus"] = account.TimeBonusCount < Account.TimeBonusPerDay && (DateTime.Now - account.LastTimeBonus).TotalSeconds >= Account.TimeBonusDelaySeconds;
                bonus["bonus_delay"] = (long)Account.TimeBonusDelaySeconds;
                bonus["last_get_date"] = ContentsReply.Date(account.LastTimeBonus);
                bonus["bonus_money"] = Account.TimeBonusMoney;
                return bonus;
            }
        }

        public static long UnreadMessages(Account account)
        {
            lock (account.Sync)
            {
                account.RemoveExpired();
                return account.Messages.Count(m => !m.Read);
            }
        }

        public static long GiftCount(Account account)
        {
            lock (account.Sync)
            {
                account.RemoveExpired();
                return account.Gifts.Count;
            }
        }
        #endregion

        private static string RefillInfo(Account account)
        {
            lock (account.Sync)
            {
                JsonObject body = new JsonObject();
                body["can_refill"] = ContentsReply.YesNo(account.CanRefill);
                body["refill_min_money"] = Account.RefillLine;
                body["refill_money"] = Account.RefillAmount;
                body["remain_refill_cnt"] = (long)account.RefillsLeft;
                body["max_refill_cnt"] = (long)Account.RefillsPerDay;
                return ContentsReply.Ok(body);
            }
        }

        private string Lobby(Account account)
        {
            JsonObject body = new JsonObject();
            body["asset_info"] = AssetInfo(account);
            body["cooltime_bonus"] = CooltimeBonus(account);
            body["notice_no_list"] = Bulletin.Of(server).NoticeNumbers();
            body["msg_cnt"] = UnreadMessages(account);
            body["gift_cnt"] = GiftCount(account);
            body["event_banner_cnt"] = (long)Bulletin.Of(server).RunningEventBanners(Web);
            body["server_time"] = ContentsReply.Date(DateTime.Now);
            body["user_vip_info"] = UserVipInfo(account);
            body["vip_info"] = VipTable();
            return ContentsReply.Ok(body);
        }

        private static string ChannelInfo()
        {
            JsonArray channels = new JsonArray();
            foreach (BaccaratChannel channel in BaccaratChannel.All)
            {
                JsonObject entry = new JsonObject();
                entry["bc_srl"] = (long)channel.Srl;
                entry["channel_name"] = channel.Name;
                entry["betting_min_money"] = channel.BetMin;
                entry["betting_max_money"] = channel.BetMax;
                entry["position_min_money"] = channel.MinEntry;
                entry["position_max_money"] = channel.MaxEntry;
                entry["maintain_money"] = channel.MaintainMoney;
                entry["target_money"] = channel.TargetMoney;
                JsonArray chips = new JsonArray();
                foreach (long chip in channel.Chips)
                {
                    chips.Add(chip);
                }
                entry["chip"] = chips;
                channels.Add(entry);
            }
            JsonObject body = new JsonObject();
            body["channel_info_bacara"] = channels;
            body["channel_info_slot"] = SlotChannels();
            return ContentsReply.Ok(body);
        }

        /// <summary>
        /// The slot channels (no tables here) with the product sold for them, the slot unlock
        /// pass, which the chip guide and the purchase popup offer. Buying it goes to the billing
        /// stand-in, which answers unpaid.
        /// </summary>
        private static JsonArray SlotChannels()
        {
            JsonObject effect = new JsonObject();
            effect["effect_id"] = 1L;
            effect["effect_period"] = 7L;
            effect["effect_count"] = 10L;
            effect["effect_ref_value_1"] = 0L;
            effect["effect_ref_value_2"] = string.Empty;
            effect["effect_type"] = "slot";
            effect["effect_name"] = "슬롯 잠금 해제권";
            effect["effect_desc"] = "7일 동안 슬롯 10회 잠금 해제";

            JsonObject product = new JsonObject();
            product["product_id"] = 101L;
            product["product_store_id"] = "slot_unlock_7d";
            product["product_name"] = "슬롯 잠금 해제권";
            product["product_effect"] = "7일 / 10회";
            product["product_period"] = "7";
            product["product_desc"] = "7일 동안 슬롯을 10회 잠금 해제합니다.";
            product["product_price"] = 3300L;
            product["product_label"] = string.Empty;
            product["product_image"] = string.Empty;
            product["member_type"] = "A";
            product["store_type"] = "G";
            product["store_code"] = "GOOGLE";
            product["reg_date"] = "20240101000000";
            product["product_price_disp"] = 3300L;
            product["effects"] = new JsonArray(effect);

            JsonObject channel = new JsonObject();
            channel["ssn"] = 215L;
            channel["sc_srl"] = 1L;
            channel["channel_name"] = "슬롯";
            channel["product_info"] = new JsonArray(product);
            return new JsonArray(channel);
        }

        /// <summary>
        /// The day's attendance bonus, paid on the first call of the day: attendance on
        /// consecutive days counts 1 to 7 and starts again; the bonus is that day's reward of the
        /// user's VIP grade. Later calls the same day answer error 221 (already paid), which the
        /// client keeps without a popup.
        /// </summary>
        private static string DailyBonus(Account account)
        {
            lock (account.Sync)
            {
                DateTime today = DateTime.Today;
                if (account.LastAttendDay == today)
                {
                    return ContentsReply.Error(221);
                }
                account.AttendDay = (account.LastAttendDay == today.AddDays(-1) && account.AttendDay < 7) ? account.AttendDay + 1 : 1;
                account.LastAttendDay = today;
                long bonus = account.Vip.DayRewards[account.AttendDay - 1];
                account.AddMoney(bonus);
                account.CountMission(MissionKind.Attend, 1);

                JsonObject body = new JsonObject();
                body["cmoney"] = account.Money;
                body["bonus_money"] = bonus;
                body["attend_day"] = (long)account.AttendDay;
                body["user_vip_info"] = UserVipInfo(account);
                body["vip_info"] = VipTable();
                return ContentsReply.Ok(body);
            }
        }

        private static JsonObject Record(PlayRecord record)
        {
            JsonObject info = new JsonObject();
            info["total_play_cnt"] = record.TotalPlays;
            info["win_cnt"] = record.Wins;
            info["tie_cnt"] = record.Ties;
            info["player_pair_cnt"] = record.PlayerPairs;
            info["banker_pair_cnt"] = record.BankerPairs;
            info["streak"] = record.BestStreak;
            info["max_money"] = record.MaxWin;
            return info;
        }

        private static string PlayInfo(Account account)
        {
            lock (account.Sync)
            {
                JsonObject body = new JsonObject();
                body["play_info_bacara"] = Record(account.Baccarat);
                body["play_info_blackjack"] = Record(account.Blackjack);
                return ContentsReply.Ok(body);
            }
        }

        private static string Banners(string key, JsonArray banners)
        {
            JsonObject body = new JsonObject();
            body[key] = banners;
            return ContentsReply.Ok(body);
        }

        /// <summary>
        /// The event page's key: a hash of the user and the event code ("SK_EVT_" + event).
        /// </summary>
        private static string GenHash(Session session, ContentsRequest request)
        {
            string code = request.Text("code");
            if (string.IsNullOrEmpty(code))
            {
                return ContentsReply.Error(202);
            }
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes((session.UserKey ?? string.Empty) + ":" + code));
            JsonObject body = new JsonObject();
            body["hash"] = Convert.ToHexString(hash).ToLowerInvariant();
            return ContentsReply.Ok(body);
        }

        private static string AssetInfoReply(Account account)
        {
            JsonObject body = new JsonObject();
            body["asset_info"] = AssetInfo(account);
            return ContentsReply.Ok(body);
        }

        private static JsonArray Effects(Account account)
        {
            lock (account.Sync)
            {
                account.RemoveExpired();
                JsonArray effects = new JsonArray();
                foreach (Effect effect in account.Effects)
                {
                    JsonObject entry = new JsonObject();
                    entry["type"] = effect.Type;
                    entry["name"] = effect.Name;
                    entry["count"] = effect.Count;
                    entry["enddate"] = ContentsReply.Date(effect.EndDate);
                    effects.Add(entry);
                }
                return effects;
            }
        }

        private static string EffectUsing(Account account)
        {
            JsonObject body = new JsonObject();
            body["effect_using"] = Effects(account);
            return ContentsReply.Ok(body);
        }

        private static string VipInfoReply(Account account)
        {
            JsonObject body = new JsonObject();
            body["user_vip_info"] = UserVipInfo(account);
            body["vip_info"] = VipTable();
            return ContentsReply.Ok(body);
        }

        private string Spotlight()
        {
            JsonArray list = new JsonArray();
            foreach (KeyValuePair<DateTime, string> entry in Bulletin.Of(server).Spotlight())
            {
                JsonObject item = new JsonObject();
                item["text"] = entry.Value;
                item["reg_date"] = ContentsReply.Date(entry.Key);
                list.Add(item);
            }
            JsonObject body = new JsonObject();
            body["spotlight_info"] = list;
            return ContentsReply.Ok(body);
        }

        private static string ProductUsing(Account account)
        {
            JsonObject usingNow = new JsonObject();
            usingNow["effects"] = Effects(account);
            JsonObject body = new JsonObject();
            body["product_using"] = usingNow;
            return ContentsReply.Ok(body);
        }

        /// <summary>
        /// A purchase's receipt to turn into its product. No store payment is ever completed
        /// here (the billing stand-in answers unpaid), so no receipt is known and the answer is
        /// FAIL: the product is not given.
        /// </summary>
        private static string ProductPurchase(ContentsRequest request)
        {
            JsonObject purchase = new JsonObject();
            purchase["result"] = "FAIL";
            purchase["transaction_id"] = request.Text("transaction_id") ?? string.Empty;
            purchase["msg"] = "결제가 확인되지 않았습니다.";
            JsonObject body = new JsonObject();
            body["product_purchase"] = purchase;
            return ContentsReply.Ok(body);
        }
    }
}
