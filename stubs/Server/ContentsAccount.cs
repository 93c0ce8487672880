// Part of the stand-in game server (stands in for the real gateway and its backends on 127.0.0.1):
// the web contents calls that change an account: refill, safe, message box, gift box, missions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    /// <summary>
    /// /do_refill, /pokerchip_safebox(_deposit, _withdraw), /my_box_cnt, /notice_list,
    /// /msg_list, /msg_read, /msg_del, /gift_list, /gift_recv, /gift_recv_all, /mission_info,
    /// /mission_reward_recv and /mission_summary. Refusals answer the error codes whose popups
    /// the client has (SequenceContents.ClassificationErrorCode).
    /// </summary>
    public class AccountContents : IServerModule
    {
        private const int ErrorInvalidParameter = 202;
        private const int ErrorNoValue = 203;
        private const int ErrorRefillCount = 232;
        private const int ErrorMissionSrl = 242;
        private const int ErrorMissionRewarded = 243;
        private const int ErrorMissionInProgress = 244;
        private const int ErrorGift = 251;
        private const int ErrorMessageRead = 261;
        private const int ErrorMessageDelete = 262;
        private const int ErrorSafe = 301;
        private const int ErrorSafeExpired = 302;
        private const int ErrorDeposit = 303;
        private const int ErrorWithdraw = 304;

        private GameServer server;

        public void Start(GameServer server)
        {
            this.server = server;
            server.RegisterContents("/do_refill", (s, p, b) => Refill(AccountOf(s)));
            server.RegisterContents("/pokerchip_safebox", (s, p, b) => Safe(AccountOf(s)));
            server.RegisterContents("/pokerchip_safebox_deposit", (s, p, b) => Deposit(AccountOf(s), new ContentsRequest(b)));
            server.RegisterContents("/pokerchip_safebox_withdraw", (s, p, b) => Withdraw(AccountOf(s), new ContentsRequest(b)));
            server.RegisterContents("/my_box_cnt", (s, p, b) => BoxCount(AccountOf(s)));
            server.RegisterContents("/notice_list", (s, p, b) => NoticeList());
            server.RegisterContents("/msg_list", (s, p, b) => MessageList(AccountOf(s)));
            server.RegisterContents("/msg_read", (s, p, b) => ReadMessage(AccountOf(s), new ContentsRequest(b)));
            server.RegisterContents("/msg_del", (s, p, b) => DeleteMessage(AccountOf(s), new ContentsRequest(b)));
            server.RegisterContents("/gift_list", (s, p, b) => GiftList(AccountOf(s)));
            server.RegisterContents("/gift_recv", (s, p, b) => ReceiveGift(AccountOf(s), new ContentsRequest(b)));
            server.RegisterContents("/gift_recv_all", (s, p, b) => ReceiveAllGifts(AccountOf(s)));
            server.RegisterContents("/mission_info", (s, p, b) => MissionInfo(AccountOf(s), new ContentsRequest(b)));
            server.RegisterContents("/mission_reward_recv", (s, p, b) => MissionReward(AccountOf(s), new ContentsRequest(b)));
            server.RegisterContents("/mission_summary", (s, p, b) => MissionSummary(AccountOf(s), new ContentsRequest(b)));
        }

        public void Stop()
        {
        }

        private Account AccountOf(Session session)
        {
            return server.Accounts().Get(session);
        }

        /// <summary>
        /// A free refill: only at or under the refill line, while the day's refills last.
        /// </summary>
        private static string Refill(Account account)
        {
            lock (account.Sync)
            {
                if (account.RefillsLeft <= 0)
                {
                    return ContentsReply.Error(ErrorRefillCount);
                }
                if (account.Money > Account.RefillLine)
                {
                    return ContentsReply.Error(ErrorNoValue);
                }
                account.RefillsUsed++;
                account.AddMoney(Account.RefillAmount);

                JsonObject body = new JsonObject();
                body["refill_money"] = Account.RefillAmount;
                body["cmoney"] = account.Money;
                body["remain_refill_cnt"] = (long)account.RefillsLeft;
                return ContentsReply.Ok(body);
            }
        }

        #region safe
        private static JsonObject SafeInfo(Account account)
        {
            JsonObject info = new JsonObject();
            info["pokerchip_cnt"] = account.Money;
            info["safe_pokerchip"] = account.SafeMoney;
            info["safe_pokerchip_limit"] = account.SafeLimit;
            info["safebox_remain_time"] = account.SafeRemainMinutes;
            info["user_class"] = (long)account.UserClass;
            info["safebox_end_date"] = account.PaidClass > 0 ? ContentsReply.DateNumber(account.SafeEndDate) : 0L;
            return info;
        }

        private static string SafeReply(Account account)
        {
            JsonObject body = new JsonObject();
            body["pokerchip_safebox_info"] = SafeInfo(account);
            return ContentsReply.Ok(body);
        }

        private static string Safe(Account account)
        {
            lock (account.Sync)
            {
                return SafeReply(account);
            }
        }

        /// <summary>
        /// 0 when the safe may be used, else the error: no safe at this class, or its period ended.
        /// </summary>
        private static int SafeUsable(Account account)
        {
            if (account.UserClass > 0)
            {
                return 0;
            }
            return account.PaidClass > 0 ? ErrorSafeExpired : ErrorSafe;
        }

        /// <summary>
        /// Moves chips from the hand into the safe: a positive amount no larger than the chips in
        /// hand, and the safe's limit not passed.
        /// </summary>
        private static string Deposit(Account account, ContentsRequest request)
        {
            lock (account.Sync)
            {
                int unusable = SafeUsable(account);
                if (unusable != 0)
                {
                    return ContentsReply.Error(unusable);
                }
                long? amount = request.Long("deposit_money");
                if (amount == null)
                {
                    return ContentsReply.Error(ErrorInvalidParameter);
                }
                if (amount.Value <= 0 || amount.Value > account.Money || account.SafeMoney + amount.Value > account.SafeLimit)
                {
                    return ContentsReply.Error(ErrorDeposit);
                }
                account.Money -= amount.Value;
                account.SafeMoney += amount.Value;
                return SafeReply(account);
            }
        }

        /// <summary>
        /// Moves chips from the safe into the hand: a positive amount no larger than the safe
        /// holds, and the hand's money limit not passed.
        /// </summary>
        private static string Withdraw(Account account, ContentsRequest request)
        {
            lock (account.Sync)
            {
                int unusable = SafeUsable(account);
                if (unusable != 0)
                {
                    return ContentsReply.Error(unusable);
                }
                long? amount = request.Long("withdraw_money");
                if (amount == null)
                {
                    return ContentsReply.Error(ErrorInvalidParameter);
                }
                if (amount.Value <= 0 || amount.Value > account.SafeMoney || account.Money + amount.Value > account.LimitMoney)
                {
                    return ContentsReply.Error(ErrorWithdraw);
                }
                account.SafeMoney -= amount.Value;
                account.Money += amount.Value;
                return SafeReply(account);
            }
        }
        #endregion

        #region message box
        private string BoxCount(Account account)
        {
            JsonObject body = new JsonObject();
            body["notice_no_list"] = Bulletin.Of(server).NoticeNumbers();
            body["msg_cnt"] = LobbyContents.UnreadMessages(account);
            body["gift_cnt"] = LobbyContents.GiftCount(account);
            return ContentsReply.Ok(body);
        }

        private string NoticeList()
        {
            JsonObject body = new JsonObject();
            body["notice_info"] = Bulletin.Of(server).Notices();
            return ContentsReply.Ok(body);
        }

        private static JsonObject MessageJson(Message message)
        {
            JsonObject entry = new JsonObject();
            entry["pdate"] = message.RegDate.ToString("yyyyMMdd");
            entry["message_srl"] = message.Srl;
            entry["title"] = message.Title;
            entry["strapline"] = message.Strapline;
            entry["content"] = message.Content;
            entry["img_type"] = 0L;
            entry["img_url"] = string.Empty;
            entry["inner_link_yn"] = "N";
            entry["link"] = string.Empty;
            entry["read_yn"] = ContentsReply.YesNo(message.Read);
            entry["reg_date"] = ContentsReply.Date(message.RegDate);
            entry["expiry_date"] = ContentsReply.Date(message.ExpiryDate);
            entry["remain_time"] = ContentsReply.Minutes(message.ExpiryDate - DateTime.Now);
            return entry;
        }

        private static string MessageList(Account account)
        {
            lock (account.Sync)
            {
                account.RemoveExpired();
                JsonArray list = new JsonArray();
                foreach (Message message in account.Messages)
                {
                    list.Add(MessageJson(message));
                }
                JsonObject body = new JsonObject();
                body["msg_info"] = list;
                body["msg_cnt"] = (long)account.Messages.Count(m => !m.Read);
                return ContentsReply.Ok(body);
            }
        }

        private static Message FindMessage(Account account, ContentsRequest request)
        {
            long? srl = request.Long("message_srl");
            account.RemoveExpired();
            return srl == null ? null : account.Messages.FirstOrDefault(m => m.Srl == srl.Value);
        }

        private static string ReadMessage(Account account, ContentsRequest request)
        {
            lock (account.Sync)
            {
                Message message = FindMessage(account, request);
                if (message == null)
                {
                    return ContentsReply.Error(ErrorMessageRead);
                }
                message.Read = true;
                JsonObject body = new JsonObject();
                body["message_srl"] = message.Srl;
                body["msg_info"] = MessageJson(message);
                return ContentsReply.Ok(body);
            }
        }

        private static string DeleteMessage(Account account, ContentsRequest request)
        {
            lock (account.Sync)
            {
                Message message = FindMessage(account, request);
                if (message == null)
                {
                    return ContentsReply.Error(ErrorMessageDelete);
                }
                account.Messages.Remove(message);
                JsonObject body = new JsonObject();
                body["message_srl"] = message.Srl;
                return ContentsReply.Ok(body);
            }
        }
        #endregion

        #region gift box
        private static JsonObject SimpleAsset(Account account)
        {
            JsonObject asset = new JsonObject();
            asset["pokerchip_cnt"] = account.Money;
            asset["safe_pokerchip"] = account.SafeMoney;
            return asset;
        }

        private static string GiftList(Account account)
        {
            lock (account.Sync)
            {
                account.RemoveExpired();
                JsonArray list = new JsonArray();
                foreach (Gift gift in account.Gifts)
                {
                    JsonObject entry = new JsonObject();
                    entry["pdate"] = gift.RegDate.ToString("yyyyMMdd");
                    entry["giftbox_srl"] = gift.Srl;
                    entry["title"] = gift.Title;
                    entry["comments"] = gift.Comments;
                    entry["reg_date"] = ContentsReply.DateNumber(gift.RegDate);
                    entry["expiry_date"] = ContentsReply.Date(gift.ExpiryDate);
                    entry["pokerchip_cnt"] = gift.Amount;
                    entry["remain_time"] = ContentsReply.Minutes(gift.ExpiryDate - DateTime.Now);
                    list.Add(entry);
                }
                JsonObject gifts = new JsonObject();
                gifts["gift_info"] = list;
                gifts["gift_cnt"] = (long)account.Gifts.Count;
                JsonObject body = new JsonObject();
                body["gift_list"] = gifts;
                return ContentsReply.Ok(body);
            }
        }

        /// <summary>
        /// Adds one gift to the chips; a gift that would take the chips over the money limit is
        /// refused (251) and stays in the box.
        /// </summary>
        private static string ReceiveGift(Account account, ContentsRequest request)
        {
            lock (account.Sync)
            {
                account.RemoveExpired();
                long? srl = request.Long("gift_srl");
                Gift gift = srl == null ? null : account.Gifts.FirstOrDefault(g => g.Srl == srl.Value);
                if (gift == null || account.Money + gift.Amount > account.LimitMoney)
                {
                    return ContentsReply.Error(ErrorGift);
                }
                account.Gifts.Remove(gift);
                account.Money += gift.Amount;

                JsonObject received = new JsonObject();
                received["gift_srl"] = gift.Srl;
                received["pdate"] = gift.RegDate.ToString("yyyyMMdd");
                received["goods_cnt"] = gift.Amount;
                JsonObject body = new JsonObject();
                body["gift_recv"] = received;
                body["simple_asset_info"] = SimpleAsset(account);
                return ContentsReply.Ok(body);
            }
        }

        /// <summary>
        /// Adds every gift to the chips, or none when their sum would pass the money limit (251).
        /// </summary>
        private static string ReceiveAllGifts(Account account)
        {
            lock (account.Sync)
            {
                account.RemoveExpired();
                long sum = account.Gifts.Sum(g => g.Amount);
                if (account.Money + sum > account.LimitMoney)
                {
                    return ContentsReply.Error(ErrorGift);
                }
                int count = account.Gifts.Count;
                account.Gifts.Clear();
                account.Money += sum;

                JsonObject received = new JsonObject();
                received["total_cnt"] = (long)count;
                received["goods_cnt"] = sum;
                JsonObject body = new JsonObject();
                body["gift_recvs"] = received;
                body["simple_asset_info"] = SimpleAsset(account);
                return ContentsReply.Ok(body);
            }
        }
        #endregion

        #region missions
        private static JsonObject MissionJson(Mission mission)
        {
            JsonObject entry = new JsonObject();
            entry["mission_srl"] = mission.Srl;
            entry["game_mode"] = (long)mission.GameMode;
            entry["mission_type"] = (long)mission.Kind;
            entry["mission_cnt"] = mission.Target;
            entry["mission_desc"] = mission.Description;
            entry["pokerchip_cnt"] = mission.Reward;
            entry["user_cnt"] = mission.Count;
            entry["complete_yn"] = ContentsReply.YesNo(mission.Complete);
            entry["reward_yn"] = ContentsReply.YesNo(mission.Rewarded);
            return entry;
        }

        /// <summary>
        /// The day's missions of the asked game mode (the client's MissionGameMode: 0 all, 1
        /// Blackjack, 2 Baccarat, 3 slots) and the common ones.
        /// </summary>
        private static List<Mission> MissionsFor(Account account, ContentsRequest request)
        {
            long mode = request.Long("game_mode") ?? 0;
            return account.TodayMissions().Where(m => mode == 0 || m.GameMode == 0 || m.GameMode == mode).ToList();
        }

        private static string MissionInfo(Account account, ContentsRequest request)
        {
            lock (account.Sync)
            {
                JsonArray list = new JsonArray();
                foreach (Mission mission in MissionsFor(account, request))
                {
                    list.Add(MissionJson(mission));
                }
                JsonObject body = new JsonObject();
                body["mission_day_of_week"] = (long)DateTime.Today.DayOfWeek + 1;
                body["mission_info"] = list;
                return ContentsReply.Ok(body);
            }
        }

        /// <summary>
        /// The reward of a completed mission goes to the gift box once.
        /// </summary>
        private static string MissionReward(Account account, ContentsRequest request)
        {
            lock (account.Sync)
            {
                long? srl = request.Long("mission_srl");
                Mission mission = srl == null ? null : account.TodayMissions().FirstOrDefault(m => m.Srl == srl.Value);
                if (mission == null)
                {
                    return ContentsReply.Error(ErrorMissionSrl);
                }
                if (mission.Rewarded)
                {
                    return ContentsReply.Error(ErrorMissionRewarded);
                }
                if (!mission.Complete)
                {
                    return ContentsReply.Error(ErrorMissionInProgress);
                }
                mission.Rewarded = true;
                account.AddGift("퀘스트 보상", mission.Description + " 완료 보상입니다.", mission.Reward, TimeSpan.FromDays(7));

                JsonObject body = new JsonObject();
                body["mission_info"] = MissionJson(mission);
                return ContentsReply.Ok(body);
            }
        }

        private static string MissionSummary(Account account, ContentsRequest request)
        {
            lock (account.Sync)
            {
                JsonObject summary = new JsonObject();
                summary["can_get_reward_cnt"] = (long)MissionsFor(account, request).Count(m => m.Complete && !m.Rewarded);
                JsonObject body = new JsonObject();
                body["mission_summary"] = summary;
                return ContentsReply.Ok(body);
            }
        }
        #endregion
    }
}
