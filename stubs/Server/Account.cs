// Part of the stand-in game server (stands in for the real gateway and its backends on 127.0.0.1):
// the accounts behind the web contents calls, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Server
{
    /// <summary>
    /// A chip gift in the gift box ("내가방"): received into the money, within the money limit.
    /// </summary>
    public class Gift
    {
        public long Srl;
        public string Title;
        public string Comments;
        public long Amount;
        public DateTime RegDate;
        public DateTime ExpiryDate;
    }

    /// <summary>
    /// A message ("쪽지") in the message box.
    /// </summary>
    public class Message
    {
        public long Srl;
        public string Title;
        public string Strapline;
        public string Content;
        public bool Read;
        public DateTime RegDate;
        public DateTime ExpiryDate;
    }

    /// <summary>
    /// What a mission counts (one count per event).
    /// </summary>
    public enum MissionKind
    {
        Attend,
        PlayRound,
        WinRound,
        TieHit,
        PairHit,
    }

    /// <summary>
    /// One of the day's missions: GameMode 0 is common, 2 Baccarat (the client's MissionGameMode).
    /// </summary>
    public class Mission
    {
        public long Srl;
        public int GameMode;
        public MissionKind Kind;
        public string Description;
        public long Target;
        public long Count;
        public long Reward;
        public bool Rewarded;

        public bool Complete
        {
            get { return Count >= Target; }
        }
    }

    /// <summary>
    /// A product effect in use ("slot" or "decision" passes) with its uses left.
    /// </summary>
    public class Effect
    {
        public string Type;
        public string Name;
        public long Count;
        public DateTime EndDate;
    }

    /// <summary>
    /// The record of one game, as the profile and the game guide show it.
    /// </summary>
    public class PlayRecord
    {
        public long TotalPlays;
        public long Wins;
        public long Ties;
        public long PlayerPairs;
        public long BankerPairs;
        public long Streak;
        public long BestStreak;
        public long MaxWin;
        /// <summary>Rounds that paid ten times the stake or more.</summary>
        public long MegaWins;
    }

    /// <summary>
    /// One VIP grade (0 normal, 1 VIP, 2 SVIP, 3 VVIP): the bet points to stay and to be promoted,
    /// and the chips of each attendance day (1 to 7).
    /// </summary>
    public class VipGrade
    {
        public int Grade;
        public long StayBetPoint;
        public long NextBetPoint;
        public long[] DayRewards;

        public long RewardSum
        {
            get { return DayRewards.Sum(); }
        }

        public static readonly VipGrade[] Table = new VipGrade[]
        {
            new VipGrade { Grade = 0, StayBetPoint = 0, NextBetPoint = 1000000, DayRewards = new long[] { 1000, 1000, 2000, 2000, 3000, 3000, 5000 } },
            new VipGrade { Grade = 1, StayBetPoint = 1000000, NextBetPoint = 10000000, DayRewards = new long[] { 10000, 10000, 20000, 20000, 30000, 30000, 50000 } },
            new VipGrade { Grade = 2, StayBetPoint = 10000000, NextBetPoint = 100000000, DayRewards = new long[] { 50000, 50000, 100000, 100000, 150000, 150000, 250000 } },
            new VipGrade { Grade = 3, StayBetPoint = 100000000, NextBetPoint = 0, DayRewards = new long[] { 200000, 200000, 400000, 400000, 600000, 600000, 1000000 } },
        };

        public static VipGrade Of(int grade)
        {
            return Table[Math.Max(0, Math.Min(Table.Length - 1, grade))];
        }
    }

    /// <summary>
    /// One user's account: chips in hand and in the safe, class (0 normal, 1 gold, 2 VIP: the two
    /// paid classes have a safe until SafeEndDate), VIP grade, refills, daily attendance, messages,
    /// gifts, missions, effects and play records. Lock Sync around reading or changing it; the
    /// methods here lock it themselves.
    /// </summary>
    public class Account
    {
        public const long RefillLine = 10000;
        public const long RefillAmount = 30000;
        public const int RefillsPerDay = 3;
        public const long TimeBonusMoney = 1000;
        public const int TimeBonusDelaySeconds = 1800;
        public const int TimeBonusPerDay = 30;

        public readonly object Sync = new object();
        private long nextSrl = 1000;

        public Account(string userKey, int usn)
        {
            UserKey = userKey;
            Usn = usn;
            Gifts = new List<Gift>();
            Messages = new List<Message>();
            Missions = new List<Mission>();
            Effects = new List<Effect>();
            Baccarat = new PlayRecord();
            Blackjack = new PlayRecord();
        }

        public string UserKey { get; private set; }
        public int Usn { get; private set; }

        public long Money;
        public long SafeMoney;
        /// <summary>
        /// Chips won above the money limit, kept aside (the lobby's "ext_pokerchip").
        /// </summary>
        public long ExceedMoney;
        /// <summary>
        /// The class bought (1 gold, 2 VIP), in force until SafeEndDate.
        /// </summary>
        public int PaidClass;
        public DateTime SafeEndDate;

        public int VipGradeNumber;
        public int VipBeforeGrade;
        public long BetPoint;
        /// <summary>
        /// A grade change not yet reported to the client ("adjust_yn").
        /// </summary>
        public bool VipAdjustPending;
        public DateTime GradeStartDay;
        public DateTime GradeEndDay;

        public int RefillsUsed;
        public DateTime RefillDay;

        public DateTime LastAttendDay;
        public int AttendDay;

        public int TimeBonusCount;
        public DateTime LastTimeBonus;

        public List<Gift> Gifts { get; private set; }
        public List<Message> Messages { get; private set; }
        public List<Mission> Missions { get; private set; }
        public DateTime MissionDay;
        public List<Effect> Effects { get; private set; }
        public PlayRecord Baccarat { get; private set; }
        public PlayRecord Blackjack { get; private set; }

        /// <summary>
        /// The class in force: the paid class while the safe's period runs, else 0.
        /// </summary>
        public int UserClass
        {
            get { return PaidClass > 0 && SafeEndDate > DateTime.Now ? PaidClass : 0; }
        }

        /// <summary>
        /// The most chips a hand may hold at this class.
        /// </summary>
        public long LimitMoney
        {
            get
            {
                switch (UserClass)
                {
                    case 1: return 100000000L;
                    case 2: return 1000000000L;
                    default: return 50000000L;
                }
            }
        }

        /// <summary>
        /// The most chips the safe may hold at this class (0: no safe).
        /// </summary>
        public long SafeLimit
        {
            get
            {
                switch (UserClass)
                {
                    case 1: return 100000000L;
                    case 2: return 1000000000L;
                    default: return 0L;
                }
            }
        }

        /// <summary>
        /// Minutes left of the safe's period, 0 once it ended.
        /// </summary>
        public long SafeRemainMinutes
        {
            get { return PaidClass > 0 ? Math.Max(0L, (long)(SafeEndDate - DateTime.Now).TotalMinutes) : 0L; }
        }

        public VipGrade Vip
        {
            get { return VipGrade.Of(VipGradeNumber); }
        }

        public long NewSrl()
        {
            lock (Sync)
            {
                return ++nextSrl;
            }
        }

        /// <summary>
        /// Refills left today.
        /// </summary>
        public int RefillsLeft
        {
            get
            {
                lock (Sync)
                {
                    if (RefillDay != DateTime.Today)
                    {
                        RefillDay = DateTime.Today;
                        RefillsUsed = 0;
                    }
                    return Math.Max(0, RefillsPerDay - RefillsUsed);
                }
            }
        }

        public bool CanRefill
        {
            get
            {
                lock (Sync)
                {
                    return Money <= RefillLine && RefillsLeft > 0;
                }
            }
        }

        /// <summary>
        /// Adds won or given chips; what goes above the money limit is kept aside in
        /// ExceedMoney. Returns the part kept aside.
        /// </summary>
        public long AddMoney(long amount)
        {
            lock (Sync)
            {
                Money += amount;
                if (Money < 0)
                {
                    Money = 0;
                }
                long over = Math.Max(0L, Money - LimitMoney);
                Money -= over;
                ExceedMoney += over;
                return over;
            }
        }

        public Gift AddGift(string title, string comments, long amount, TimeSpan keep)
        {
            lock (Sync)
            {
                Gift gift = new Gift();
                gift.Srl = NewSrl();
                gift.Title = title;
                gift.Comments = comments;
                gift.Amount = amount;
                gift.RegDate = DateTime.Now;
                gift.ExpiryDate = gift.RegDate + keep;
                Gifts.Add(gift);
                return gift;
            }
        }

        public Message AddMessage(string title, string strapline, string content, TimeSpan keep)
        {
            lock (Sync)
            {
                Message message = new Message();
                message.Srl = NewSrl();
                message.Title = title;
                message.Strapline = strapline;
                message.Content = content;
                message.RegDate = DateTime.Now;
                message.ExpiryDate = message.RegDate + keep;
                Messages.Add(message);
                return message;
            }
        }

        /// <summary>
        /// Drops the gifts and messages whose time ran out.
        /// </summary>
        public void RemoveExpired()
        {
            lock (Sync)
            {
                DateTime now = DateTime.Now;
                Gifts.RemoveAll(g => g.ExpiryDate <= now);
                Messages.RemoveAll(m => m.ExpiryDate <= now);
                Effects.RemoveAll(e => e.EndDate <= now || e.Count <= 0);
            }
        }

        /// <summary>
        /// The day's missions; a new day brings a new set.
        /// </summary>
        public List<Mission> TodayMissions()
        {
            lock (Sync)
            {
                if (MissionDay != DateTime.Today)
                {
                    ResetMissions();
                }
                return Missions;
            }
        }

        /// <summary>
        /// Gives the day's set of missions anew, counted from zero (attendance already counted
        /// when the day's bonus was paid).
        /// </summary>
        public void ResetMissions()
        {
            lock (Sync)
            {
                MissionDay = DateTime.Today;
                Missions.Clear();
                Missions.Add(new Mission { Srl = 1, GameMode = 0, Kind = MissionKind.Attend, Description = "출석하기", Target = 1, Reward = 5000 });
                Missions.Add(new Mission { Srl = 2, GameMode = 2, Kind = MissionKind.PlayRound, Description = "바카라 10판 플레이", Target = 10, Reward = 10000 });
                Missions.Add(new Mission { Srl = 3, GameMode = 2, Kind = MissionKind.WinRound, Description = "바카라 3회 승리", Target = 3, Reward = 20000 });
                Missions.Add(new Mission { Srl = 4, GameMode = 2, Kind = MissionKind.TieHit, Description = "타이 1회 적중", Target = 1, Reward = 30000 });
                Missions.Add(new Mission { Srl = 5, GameMode = 2, Kind = MissionKind.PairHit, Description = "페어 1회 적중", Target = 1, Reward = 30000 });
                if (LastAttendDay == DateTime.Today)
                {
                    CountMission(MissionKind.Attend, 1);
                }
            }
        }

        /// <summary>
        /// Takes the day's missions away (the day has none).
        /// </summary>
        public void ClearMissions()
        {
            lock (Sync)
            {
                MissionDay = DateTime.Today;
                Missions.Clear();
            }
        }

        public void CountMission(MissionKind kind, long count)
        {
            lock (Sync)
            {
                foreach (Mission mission in TodayMissions())
                {
                    if (mission.Kind == kind && !mission.Complete)
                    {
                        mission.Count = Math.Min(mission.Target, mission.Count + count);
                    }
                }
            }
        }

        /// <summary>
        /// Adds bet points; reaching the next grade's target promotes at once, with that grade's
        /// bonus sent to the gift box.
        /// </summary>
        public void AddBetPoint(long points)
        {
            lock (Sync)
            {
                BetPoint += Math.Max(0L, points);
                while (Vip.NextBetPoint > 0 && BetPoint >= Vip.NextBetPoint)
                {
                    VipBeforeGrade = VipGradeNumber;
                    VipGradeNumber++;
                    VipAdjustPending = true;
                    AddGift(CommonGradeName(VipGradeNumber) + " 승급 보너스", CommonGradeName(VipGradeNumber) + " 등급 승급을 축하합니다.", Vip.DayRewards[0], TimeSpan.FromDays(7));
                }
            }
        }

        /// <summary>
        /// Records one Baccarat round the user bet on (for the table server): play record, VIP
        /// bet points and missions. won: the bet came out ahead; winMoney: chips won (0 if none).
        /// </summary>
        public void RecordBaccaratRound(long betMoney, long winMoney, bool won, bool tieHit, bool pairHit, bool playerPair, bool bankerPair, bool tie)
        {
            lock (Sync)
            {
                PlayRecord record = Baccarat;
                record.TotalPlays++;
                if (tie)
                {
                    record.Ties++;
                }
                if (playerPair)
                {
                    record.PlayerPairs++;
                }
                if (bankerPair)
                {
                    record.BankerPairs++;
                }
                if (won)
                {
                    record.Wins++;
                    record.Streak++;
                    record.BestStreak = Math.Max(record.BestStreak, record.Streak);
                }
                else
                {
                    record.Streak = 0;
                }
                record.MaxWin = Math.Max(record.MaxWin, winMoney);

                CountMission(MissionKind.PlayRound, 1);
                if (won)
                {
                    CountMission(MissionKind.WinRound, 1);
                }
                if (tieHit)
                {
                    CountMission(MissionKind.TieHit, 1);
                }
                if (pairHit)
                {
                    CountMission(MissionKind.PairHit, 1);
                }
                AddBetPoint(betMoney);
            }
        }

        public static string CommonGradeName(int grade)
        {
            string[] names = { "일반", "VIP", "SVIP", "VVIP" };
            return names[Math.Max(0, Math.Min(names.Length - 1, grade))];
        }
    }

    /// <summary>
    /// The accounts of one GameServer (kept while it is stopped and started again), made on a
    /// user's first call. Get it with server.Accounts().
    /// </summary>
    public class AccountStore
    {
        private static readonly ConditionalWeakTable<GameServer, AccountStore> stores = new ConditionalWeakTable<GameServer, AccountStore>();

        private readonly object storeLock = new object();
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private int nextUsn = 100000;

        public static AccountStore Of(GameServer server)
        {
            return stores.GetValue(server, s => new AccountStore());
        }

        /// <summary>
        /// The account of a user key (Session.UserKey), made with the starting data on first use.
        /// </summary>
        public Account Get(string userKey)
        {
            lock (storeLock)
            {
                Account account;
                if (!accounts.TryGetValue(userKey, out account))
                {
                    account = new Account(userKey, ++nextUsn);
                    Fill(account);
                    accounts.Add(userKey, account);
                }
                return account;
            }
        }

        public Account Get(Session session)
        {
            return Get(session.UserKey ?? ("#" + session.Id));
        }

        public Account Find(string userKey)
        {
            lock (storeLock)
            {
                Account account;
                return accounts.TryGetValue(userKey, out account) ? account : null;
            }
        }

        public IList<Account> All
        {
            get
            {
                lock (storeLock)
                {
                    return accounts.Values.ToList();
                }
            }
        }

        /// <summary>
        /// The starting account: 50,000 chips (enough for the first channel only), 200,000 in a
        /// gold-class safe for 30 days, VIP grade 1 a third of the way to keeping it, three
        /// refills, some messages (one read), four small gifts, the day's missions, one effect in
        /// use and no rounds played yet.
        /// </summary>
        private static void Fill(Account account)
        {
            DateTime now = DateTime.Now;
            account.Money = 50000;
            account.SafeMoney = 200000;
            account.PaidClass = 1;
            account.SafeEndDate = now.AddDays(30);

            account.VipGradeNumber = 1;
            account.VipBeforeGrade = 1;
            account.BetPoint = 300000;
            account.GradeStartDay = new DateTime(now.Year, now.Month, 1);
            account.GradeEndDay = account.GradeStartDay.AddMonths(1).AddDays(-1);

            account.RefillDay = DateTime.Today;
            account.LastTimeBonus = now.AddSeconds(-Account.TimeBonusDelaySeconds);

            account.AddMessage("환영합니다", "바카라 테이블에 오신 것을 환영합니다.", "입문 테이블에서 가볍게 시작해 보세요.\n매일 출석하면 보너스 칩을 드립니다.", TimeSpan.FromDays(30));
            account.AddMessage("금고 이용 안내", "골드 회원은 금고를 이용할 수 있습니다.", "보유 포커칩을 금고에 보관하고 필요할 때 출금하세요.", TimeSpan.FromDays(14));
            Message read = account.AddMessage("점검 완료 안내", "정기 점검이 끝났습니다.", "이용해 주셔서 감사합니다.", TimeSpan.FromDays(3));
            read.Read = true;

            account.AddGift("출석 선물", "출석해 주셔서 감사합니다.", 10000, TimeSpan.FromDays(7));
            account.AddGift("이벤트 선물", "이벤트 참여 보상입니다.", 20000, TimeSpan.FromDays(3));
            account.AddGift("친구 선물", "친구가 보낸 선물입니다.", 5000, TimeSpan.FromHours(20));
            account.AddGift("운영자 선물", "점검 보상입니다.", 15000, TimeSpan.FromMinutes(90));

            account.Effects.Add(new Effect { Type = "decision", Name = "결정권 이용권", Count = 3, EndDate = now.AddDays(5) });

            account.ResetMissions();
        }
    }

    public static class AccountStoreExtensions
    {
        /// <summary>
        /// The accounts of this server (the web contents and the tables share them).
        /// </summary>
        public static AccountStore Accounts(this GameServer server)
        {
            return AccountStore.Of(server);
        }
    }
}
