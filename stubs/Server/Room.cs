// Part of the stand-in game server: stands in for the game server's room. One Baccarat room:
// who is in it, the seats, joining, sitting down, standing up and leaving, chat, emoticons,
// pause, refill; the game itself is its BaccaratTable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Lordedor.Protocol;
using Thrift.Protocol;

using R = Lordedor.Protocol.Room;
using GameTag = Lordedor.Protocol.Game.TAGID;
using RoomTag = Lordedor.Protocol.Room.TAGID;

namespace Server
{
    /// <summary>
    /// A user in a room, from the join answer until leaving: seated (Seat 0 to 6) or watching
    /// (Seat -1). Money is the user's account money (WEB's Account), changed by bets and
    /// settlements as they happen.
    /// </summary>
    public class RoomUser
    {
        public RoomUser(Session session, Account account, int usn, R.GameUserInfo claimed)
        {
            Session = session;
            Account = account;
            Usn = usn;
            Claimed = claimed ?? new R.GameUserInfo();
            NickName = !string.IsNullOrEmpty(Claimed.NickName) ? Claimed.NickName : "user" + usn.ToString(CultureInfo.InvariantCulture);
            Seat = -1;
            Reserve = R.EXIT_TYPE.RESERVE_NONE;
            lock (account.Sync)
            {
                BasePlays = account.Baccarat.TotalPlays;
                BaseWins = account.Baccarat.Wins;
            }
        }

        public Session Session { get; private set; }
        public Account Account { get; private set; }
        public int Usn { get; private set; }
        public string NickName { get; private set; }

        /// <summary>
        /// The GameUserInfo the client sent with its join request.
        /// </summary>
        public R.GameUserInfo Claimed { get; private set; }

        public Room Room { get; internal set; }

        /// <summary>
        /// The client's GameMain asked for the room (Room tag 1) and got its snapshot.
        /// </summary>
        public bool Entered { get; internal set; }

        public int Seat { get; internal set; }

        /// <summary>
        /// Order of sitting down: the earliest seated player is the room's boss.
        /// </summary>
        internal long SitOrder { get; set; }

        public bool Paused { get; internal set; }

        /// <summary>
        /// Left (or lost the connection) while its bets were in play: it keeps the seat until the
        /// round is over, then goes.
        /// </summary>
        public bool Gone { get; internal set; }

        /// <summary>
        /// An exit or stand-up asked for while the bets were in play, done once the round is over.
        /// </summary>
        public R.EXIT_TYPE Reserve { get; internal set; }
        internal R.Msg_ExitStandUp ReserveMessage { get; set; }

        /// <summary>
        /// The table side of a seated player: bets and their control; null while watching.
        /// </summary>
        public BaccaratTableSeat Bets { get; internal set; }

        // The record since joining the room.
        internal long BasePlays { get; private set; }
        internal long BaseWins { get; private set; }
        public int Rounds { get; internal set; }
        public int Wins { get; internal set; }
        public long ChangeMoney { get; internal set; }
        public readonly int[] ZoneBets = new int[(int)eZoneIndex.NumOfZone];
        public readonly int[] ZoneWins = new int[(int)eZoneIndex.NumOfZone];

        public long Money
        {
            get { lock (Account.Sync) { return Account.Money; } }
        }

        public bool IsSeated
        {
            get { return Seat >= 0; }
        }

        /// <summary>
        /// The user as the room shows it: the client's own identity fields, the account's money,
        /// refills and VIP grade, and the record in this room.
        /// </summary>
        public R.GameUserInfo Info(bool adjustVip = false)
        {
            R.GameUserInfo info = new R.GameUserInfo();
            info.USN = Usn;
            info.Gsn = Claimed.Gsn;
            info.UID = Claimed.UID ?? string.Empty;
            info.NickName = NickName;
            info.UserType = Claimed.UserType ?? string.Empty;
            info.ProfileImage = Claimed.ProfileImage ?? string.Empty;
            info.Platform = Claimed.Platform ?? string.Empty;
            lock (Account.Sync)
            {
                info.Money = Account.Money;
                info.FMoney = Account.Money;
                info.FGameMoney = Account.Money;
                info.SafeMoney = Account.SafeMoney;
                info.ExtMoney = Account.ExceedMoney;
                info.MaxSubMoney = Account.LimitMoney;
                info.RefillCnt = Account.RefillsLeft;
                info.MaxRefillCnt = Account.RefillsPerDay;
                info.RefillPerMoney = Account.RefillAmount;
                info.RefillMinMoney = Account.RefillLine;
                info.VipInfo = Vip(Account, adjustVip);
                info.MegaWinCnt = (int)Account.Baccarat.MegaWins;
            }
            info.ChangeGamePlayMoney = ChangeMoney;
            info.FPlayTotalCnt = (int)BasePlays;
            info.PlayTotalCnt = (int)BasePlays + Rounds;
            info.FWinCnt = (int)BaseWins;
            info.WinCnt = (int)BaseWins + Wins;
            info.LoseCnt = Rounds - Wins;
            info.ZoneBettingCount = ZoneBets.ToList();
            info.ZoneWinCount = ZoneWins.ToList();
            info.IsPause = Paused;
            info.IsDisconnect = Paused;
            return info;
        }

        /// <summary>
        /// The account's VIP grade. adjust reports (and clears) a grade change not yet shown.
        /// </summary>
        private static UserVIPInfo Vip(Account account, bool adjust)
        {
            VipGrade grade = account.Vip;
            UserVIPInfo vip = new UserVIPInfo();
            vip.Grade = account.VipGradeNumber;
            vip.BeforeGrade = account.VipBeforeGrade;
            vip.GradeStartDay = account.GradeStartDay.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            vip.GradeEndDay = account.GradeEndDay.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            vip.BetPoint = account.BetPoint;
            vip.StayGradeMinBetPoint = grade.StayBetPoint;
            vip.PromotionBetPoint = grade.NextBetPoint;
            vip.RewardSum = grade.RewardSum;
            vip.PromotionRewardSum = VipGrade.Of(account.VipGradeNumber + 1).RewardSum;
            vip.DayRewards = grade.DayRewards.ToList();
            vip.AdjustYN = adjust && account.VipAdjustPending;
            if (vip.AdjustYN)
            {
                account.VipAdjustPending = false;
            }
            return vip;
        }

        public R.PlayerInfo PlayerInfo(bool adjustVip = false)
        {
            R.PlayerInfo player = new R.PlayerInfo();
            player.GameUserInfo = Info(adjustVip);
            player.Seat = Seat;
            player.State = Bets != null && Bets.InPlay ? (int)PlayerState.PS_PLAYING : (int)PlayerState.PS_WAIT;
            player.Exit_Regist = (int)Reserve;
            return player;
        }

        public R.ObserverInfo ObserverInfo()
        {
            R.ObserverInfo observer = new R.ObserverInfo();
            observer.USN = Usn;
            observer.NickName = NickName;
            return observer;
        }
    }

    /// <summary>
    /// One room of a Baccarat category (a lobby channel): its users, seven seats and the table.
    /// Lock Sync around everything; the RoomServer does so before calling in.
    /// </summary>
    public class Room
    {
        public const int SeatCount = (int)Lordedor.Protocol.Baccarat.BCR_CONST.BCR_MAX_PLAYER;

        public readonly object Sync = new object();
        private readonly List<RoomUser> users = new List<RoomUser>();
        private readonly RoomUser[] seats = new RoomUser[SeatCount];
        private readonly Random random = new Random();
        private long nextSitOrder;

        public Room(RoomServer server, long id, BaccaratChannel channel)
        {
            Server = server;
            Id = id;
            Channel = channel;
            Table = new BaccaratTable(this);
        }

        public RoomServer Server { get; private set; }
        public long Id { get; private set; }
        public BaccaratChannel Channel { get; private set; }
        public BaccaratTable Table { get; private set; }

        /// <summary>
        /// Nobody is left: the room is gone from the server.
        /// </summary>
        public bool Closed { get; private set; }

        public int Category
        {
            get { return Channel.Srl; }
        }

        /// <summary>
        /// Seated players, read without the lock for choosing a room.
        /// </summary>
        public int SeatedCount { get; private set; }

        public IEnumerable<RoomUser> Seated
        {
            get { return seats.Where(s => s != null).ToArray(); }
        }

        public RoomID RoomID()
        {
            RoomID id = new RoomID();
            id.SSN = (int)GALVELIOGameSSN.NGSSN_BACCARAT;
            id.Category = Category;
            id.Index = Id;
            return id;
        }

        /// <summary>
        /// The seated player who sat down first, 0 with nobody seated.
        /// </summary>
        public int BossUsn
        {
            get
            {
                RoomUser boss = seats.Where(s => s != null).OrderBy(s => s.SitOrder).FirstOrDefault();
                return boss != null ? boss.Usn : 0;
            }
        }

        /// <summary>
        /// A USN not used in the room: the client's own (its membership USN, which the client also
        /// uses to find itself at the table) when free, else the account's.
        /// </summary>
        public int ChooseUsn(int claimed, Account account)
        {
            if (claimed > 0 && !users.Any(u => u.Usn == claimed))
            {
                return claimed;
            }
            int usn = account.Usn;
            while (users.Any(u => u.Usn == usn))
            {
                usn++;
            }
            return usn;
        }

        //================================================================
        // Sending
        //================================================================
        public void Send(RoomUser user, byte[] contents)
        {
            if (!user.Gone && user.Room == this)
            {
                user.Session.SendRoomContents(contents);
            }
        }

        /// <summary>
        /// To everyone whose client is in the room (asked for the room snapshot), but except.
        /// </summary>
        public void Broadcast(byte[] contents, RoomUser except = null)
        {
            foreach (RoomUser user in users)
            {
                if (user.Entered && user != except)
                {
                    Send(user, contents);
                }
            }
        }

        public void Send(RoomUser user, RoomTag tag, TBase body)
        {
            Send(user, RoomContents.Make(GameAdlGroupID.GAGID_Room, (int)tag, body));
        }

        public void Send(RoomUser user, RoomTag tag, params int[] data)
        {
            Send(user, RoomContents.Make(GameAdlGroupID.GAGID_Room, (int)tag, data));
        }

        public void Broadcast(RoomTag tag, TBase body, RoomUser except = null)
        {
            Broadcast(RoomContents.Make(GameAdlGroupID.GAGID_Room, (int)tag, body), except);
        }

        public void Broadcast(RoomTag tag, params int[] data)
        {
            Broadcast(RoomContents.Make(GameAdlGroupID.GAGID_Room, (int)tag, data));
        }

        //================================================================
        // Joining and leaving
        //================================================================
        /// <summary>
        /// The join answer was given: the user is in the room and gets Msg_RoomInfo; the others
        /// hear of it once its client asks for the room.
        /// </summary>
        public void Add(RoomUser user)
        {
            users.Add(user);
            user.Room = this;
            SendRoomInfo(user);
        }

        public void SendRoomInfo(RoomUser user)
        {
            R.Msg_RoomInfo info = new R.Msg_RoomInfo();
            R.RoomInfo roomInfo = new R.RoomInfo();
            roomInfo.RoomID = RoomID();
            info.RoomInfo = roomInfo;
            info.Categories = BaccaratChannel.All.Select(CategoryInfo).ToList();
            info.ServerDate = DateTime.Now.ToString(ServerDate.GetDateFormat(), CultureInfo.InvariantCulture);
            Send(user, RoomTag._RoomInfo_Tag, info);
        }

        public static R.CategoryInfo CategoryInfo(BaccaratChannel channel)
        {
            R.EntryInfo entry = new R.EntryInfo();
            entry.MinBet = channel.BetMin;
            entry.MaxBet = channel.BetMax;
            entry.TableMin = channel.MinEntry;
            entry.TableMax = channel.MaxEntry;
            entry.Ante = 0;
            R.ChipInfo chip = new R.ChipInfo();
            chip.Chips = channel.Chips.ToList();
            chip.Target = channel.TargetMoney;
            R.CategoryInfo category = new R.CategoryInfo();
            category.Category = channel.Srl;
            category.Entry = entry;
            category.Chip = chip;
            return category;
        }

        /// <summary>
        /// The user leaves (the gateway's leave request, or its connection closed). A player whose
        /// bets are in play keeps the seat until the round is over. True when the room is now
        /// empty and closed.
        /// </summary>
        public bool Leave(RoomUser user)
        {
            if (user.Room != this || user.Gone)
            {
                return Closed;
            }
            if (user.IsSeated && Table.StakesLocked(user))
            {
                user.Gone = true;
                user.Reserve = R.EXIT_TYPE.EXIT_NORMAL;
                return Closed;
            }
            Remove(user);
            return Closed;
        }

        private void Remove(RoomUser user)
        {
            if (user.IsSeated)
            {
                Table.RefundIfBetting(user);
                StandUp(user, true);
            }
            users.Remove(user);
            if (user.Entered)
            {
                R.Msg_RoomJoinExit_Ntf ntf = new R.Msg_RoomJoinExit_Ntf();
                ntf.ObserverInfo = user.ObserverInfo();
                Broadcast(RoomTag._RoomExit_Ntf_Tag, ntf, user);
            }
            user.Room = null;
            if (users.Count == 0)
            {
                Closed = true;
                Table.Close();
            }
        }

        //================================================================
        // Requests
        //================================================================
        public void Handle(RoomUser user, RoomRequest request)
        {
            switch (request.Group)
            {
                case GameAdlGroupID.GAGID_Room:
                    HandleRoom(user, request);
                    break;
                case GameAdlGroupID.GAGID_Game:
                    if (user.Entered)
                    {
                        HandleGame(user, request);
                    }
                    break;
                case GameAdlGroupID.GAGID_Baccarat_Multi:
                case GameAdlGroupID.GAGID_Test:
                    if (user.Entered)
                    {
                        Table.Handle(user, request);
                    }
                    break;
            }
        }

        private void HandleRoom(RoomUser user, RoomRequest request)
        {
            switch ((RoomTag)request.Tag)
            {
                case RoomTag._RoomInfo_Tag:
                    // The client's rejoin after a resume (GameModule.LoadGame(true)) ends its pause.
                    if (user.Paused)
                    {
                        Pause(user, false);
                    }
                    SendRoomInfo(user);
                    break;
                case RoomTag._RoomSnapshot_OnJoin_Tag:
                    {
                        int? version = request.ReadInt();
                        if (version != (int)R.GameVersionCheck.GameVersion)
                        {
                            Send(user, RoomTag._MismatchVersion_Tag);
                            return;
                        }
                        Enter(user);
                    }
                    break;
                case RoomTag._SitDown_Req_Tag:
                    if (user.Entered)
                    {
                        int? seat = request.ReadInt();
                        SitDown(user, seat.HasValue ? seat.Value : R.Constants.SitDown_EmptyRandom);
                    }
                    break;
                case RoomTag._Exit_StandUp_Req_Tag:
                    {
                        R.Msg_ExitStandUp message = new R.Msg_ExitStandUp();
                        if (user.Entered && request.Load(message))
                        {
                            ExitStandUp(user, message);
                        }
                    }
                    break;
                case RoomTag._UserNetworkPauseStatus_Tag:
                    {
                        R.Msg_UserNetworkPauseStatus message = new R.Msg_UserNetworkPauseStatus();
                        if (request.Load(message))
                        {
                            Pause(user, message.IsPause);
                        }
                    }
                    break;
            }
        }

        private void HandleGame(RoomUser user, RoomRequest request)
        {
            switch ((GameTag)request.Tag)
            {
                case GameTag._NextFlowState_Req_Tag:
                    {
                        int? state = request.ReadInt();
                        if (state.HasValue)
                        {
                            Table.OnNextFlowState(user, (GameState)state.Value);
                        }
                    }
                    break;
                case GameTag._Chatting_Tag:
                    {
                        Lordedor.Vsp.GRCClient.Msg_Chatting chat = new Lordedor.Vsp.GRCClient.Msg_Chatting();
                        if (request.Load(chat) && !string.IsNullOrEmpty(chat.Message))
                        {
                            chat.USN = user.Usn;
                            chat.NickName = user.NickName;
                            Broadcast(RoomContents.Make(GameAdlGroupID.GAGID_Game, (int)GameTag._Chatting_Tag, chat));
                        }
                    }
                    break;
                case GameTag._Emoticon_Tag:
                    {
                        request.ReadInt();
                        int? emoticon = request.ReadInt();
                        if (emoticon.HasValue)
                        {
                            Broadcast(RoomContents.Make(GameAdlGroupID.GAGID_Game, (int)GameTag._Emoticon_Tag, user.Usn, emoticon.Value));
                        }
                    }
                    break;
                case GameTag._FreeRefill_Req_Tag:
                    Refill(user);
                    break;
            }
        }

        /// <summary>
        /// The client's GameMain is up: the room snapshot (which opens its gate) and the table's
        /// snapshot; the others hear of a first entry.
        /// </summary>
        private void Enter(RoomUser user)
        {
            bool again = user.Entered;
            user.Entered = true;

            R.Msg_RoomSnapshot_OnJoin snapshot = new R.Msg_RoomSnapshot_OnJoin();
            snapshot.MyInfo = user.Info();
            snapshot.RoomBossUSN = BossUsn;
            R.GAMEINFO_base gameInfo = new R.GAMEINFO_base();
            gameInfo.DealerUSN = 0;
            snapshot.GameInfo = gameInfo;
            snapshot.PlayingPractice = false;
            snapshot.IsReconnect = again;
            int emptySeat = Enumerable.Range(0, SeatCount).FirstOrDefault(i => seats[i] == null, -1);
            snapshot.EmptySeat = user.IsSeated ? user.Seat : emptySeat;
            snapshot.InviterUSN = 0;
            snapshot.GameState = (int)Table.State;
            snapshot.GameStateTime = Table.StateTime;
            snapshot.PlayerInfos = Seated.Select(s => s.PlayerInfo()).ToList();
            snapshot.AWaiterInfos = new List<R.PlayerInfo>();
            snapshot.ObserverInfos = users.Where(u => u.Entered && !u.IsSeated && !u.Gone).Select(u => u.ObserverInfo()).ToList();
            Send(user, RoomTag._RoomSnapshot_OnJoin_Tag, snapshot);

            Table.SendSnapshot(user);

            if (!again)
            {
                R.Msg_RoomJoinExit_Ntf ntf = new R.Msg_RoomJoinExit_Ntf();
                ntf.ObserverInfo = user.ObserverInfo();
                Broadcast(RoomTag._RoomJoin_Ntf_Tag, ntf, user);
            }
        }

        /// <summary>
        /// A seat (or any free one for SitDown_EmptyRandom), refused with a RESULT_CODE when the
        /// user sits already, its money is outside the table's limits or no seat is free.
        /// </summary>
        public void SitDown(RoomUser user, int seat)
        {
            RESULT_CODE reject = RESULT_CODE.SVR_SUCCESS;
            long money = user.Money;
            List<int> free = Enumerable.Range(0, SeatCount).Where(i => seats[i] == null).ToList();
            if (user.IsSeated)
            {
                reject = RESULT_CODE.GRC_ERR_SITDOWN_ALREADY_SITDOWN;
            }
            else if (money <= 0 || money < Channel.MinEntry)
            {
                reject = RESULT_CODE.GRC_ERR_SITDOWN_NOTENOUGHMONEY;
            }
            else if (money >= Channel.MaxEntry)
            {
                reject = RESULT_CODE.GRC_ERR_SITDOWN_TOOMUCHMONEY;
            }
            else if (free.Count == 0 || (seat != R.Constants.SitDown_EmptyRandom && !free.Contains(seat)))
            {
                reject = RESULT_CODE.GRC_ERR_SITDOWN_NOEMPTYSEAT;
            }

            if (reject != RESULT_CODE.SVR_SUCCESS)
            {
                Send(user, RoomTag._SitDown_Reject_Tag, (int)reject);
                return;
            }

            if (seat == R.Constants.SitDown_EmptyRandom)
            {
                seat = free[random.Next(free.Count)];
            }
            seats[seat] = user;
            user.Seat = seat;
            user.SitOrder = ++nextSitOrder;
            user.Reserve = R.EXIT_TYPE.RESERVE_NONE;
            user.Bets = new BaccaratTableSeat(Table, user);
            SeatedCount = seats.Count(s => s != null);

            R.Msg_PlayerInfo_OnSitDown sat = new R.Msg_PlayerInfo_OnSitDown();
            sat.PlayerInfo = user.PlayerInfo();
            sat.RoomBossUSN = BossUsn;
            sat.NowDealerUSN = 0;
            sat.BettingBossUSN = BossUsn;
            Broadcast(RoomTag._PlayerInfo_OnSitDown_Tag, sat);

            Table.OnSitDown(user);
        }

        /// <summary>
        /// Empties the user's seat and tells everyone (Room tag 7).
        /// </summary>
        public void StandUp(RoomUser user, bool exitRoom)
        {
            if (!user.IsSeated)
            {
                return;
            }
            seats[user.Seat] = null;
            user.Seat = -1;
            user.Bets = null;
            user.Reserve = R.EXIT_TYPE.RESERVE_NONE;
            SeatedCount = seats.Count(s => s != null);

            R.Msg_Ntf_StandUp ntf = new R.Msg_Ntf_StandUp();
            ntf.StandUpUSN = user.Usn;
            ntf.ExitRoom = exitRoom;
            ntf.RoomBossUSN = BossUsn;
            ntf.NowDealerUSN = 0;
            ntf.BettingBossUSN = BossUsn;
            Broadcast(RoomTag._Ntf_StandUp_Tag, ntf);
        }

        /// <summary>
        /// Room tag 6: RESERVE_OBSERVE stands up, the other kinds leave the room (the client is
        /// told with Room tag 8 and then asks the gateway to leave), RESERVE_NONE takes back a
        /// reservation. While the player's bets are in play, the request is reserved (Room tag 9)
        /// and done when the round is over.
        /// </summary>
        private void ExitStandUp(RoomUser user, R.Msg_ExitStandUp message)
        {
            R.EXIT_TYPE reason = (R.EXIT_TYPE)message.Reason;
            if (reason == R.EXIT_TYPE.RESERVE_NONE)
            {
                user.Reserve = R.EXIT_TYPE.RESERVE_NONE;
                user.ReserveMessage = null;
                Broadcast(RoomTag._Ntf_Regist_Exit_StandUp_Tag, user.Usn, (int)R.EXIT_TYPE.RESERVE_NONE);
                return;
            }
            if (reason == R.EXIT_TYPE.RESERVE_OBSERVE && !user.IsSeated)
            {
                Send(user, RoomTag._Ntf_Regist_Exit_StandUp_Tag, user.Usn, (int)R.EXIT_TYPE.RESERVE_NONE);
                return;
            }
            if (user.IsSeated && Table.StakesLocked(user))
            {
                user.Reserve = reason;
                user.ReserveMessage = message;
                Broadcast(RoomTag._Ntf_Regist_Exit_StandUp_Tag, user.Usn, (int)reason);
                return;
            }
            DoExitStandUp(user, message);
        }

        private void DoExitStandUp(RoomUser user, R.Msg_ExitStandUp message)
        {
            R.EXIT_TYPE reason = (R.EXIT_TYPE)message.Reason;
            bool observe = reason == R.EXIT_TYPE.RESERVE_OBSERVE;
            if (user.IsSeated)
            {
                Table.RefundIfBetting(user);
                StandUp(user, !observe);
            }
            if (observe)
            {
                // Hides the client's loading, shown since it asked.
                Send(user, RoomTag._Ntf_Regist_Exit_StandUp_Tag, user.Usn, (int)R.EXIT_TYPE.RESERVE_NONE);
                return;
            }

            R.Msg_ExitStandUp exit = new R.Msg_ExitStandUp();
            exit.Reason = (int)reason;
            exit.RoomID = message.RoomID ?? RoomID();
            exit.InviterUSN = message.InviterUSN;
            exit.InviteeSeatType = message.InviteeSeatType;
            Send(user, RoomTag._Exit_Tag, exit);
        }

        /// <summary>
        /// Sends a user out of its seat with an exit kind of the server's (e.g. EXIT_NOMONEY): the
        /// client stays in the room.
        /// </summary>
        public void ForceStandUp(RoomUser user, R.EXIT_TYPE reason)
        {
            StandUp(user, false);
            R.Msg_ExitStandUp exit = new R.Msg_ExitStandUp();
            exit.Reason = (int)reason;
            exit.RoomID = RoomID();
            Send(user, RoomTag._Exit_Tag, exit);
        }

        /// <summary>
        /// After a round: reserved stand-ups and exits are done, and the users gone meanwhile
        /// leave.
        /// </summary>
        public void DoReservations()
        {
            foreach (RoomUser user in Seated)
            {
                if (user.Gone)
                {
                    user.Gone = false;
                    Remove(user);
                }
                else if (user.Reserve != R.EXIT_TYPE.RESERVE_NONE)
                {
                    R.Msg_ExitStandUp message = user.ReserveMessage;
                    if (message == null)
                    {
                        message = new R.Msg_ExitStandUp();
                        message.Reason = (int)user.Reserve;
                    }
                    user.Reserve = R.EXIT_TYPE.RESERVE_NONE;
                    user.ReserveMessage = null;
                    DoExitStandUp(user, message);
                }
            }
        }

        private void Pause(RoomUser user, bool pause)
        {
            user.Paused = pause;
            if (user.IsSeated)
            {
                Broadcast(RoomContents.Make(GameAdlGroupID.GAGID_Room, (int)(pause ? RoomTag._DisconnectPlayer_Tag : RoomTag._ReconnectPlayer_Tag), user.Usn), user);
            }
        }

        /// <summary>
        /// Game tag 8: the day's free refill, at or under the refill line (as the lobby's
        /// /do_refill); refused with Room tag 2.
        /// </summary>
        private void Refill(RoomUser user)
        {
            Account account = user.Account;
            lock (account.Sync)
            {
                if (account.RefillsLeft <= 0)
                {
                    Send(user, RoomTag._Ntf_Error_Tag, (int)RESULT_CODE.LOB_ERR_REFILLCOUNT);
                    return;
                }
                if (account.Money > Account.RefillLine)
                {
                    Send(user, RoomTag._Ntf_Error_Tag, (int)RESULT_CODE.LOB_ERR_REFILLMONEY_PAID_FAIL);
                    return;
                }
                account.RefillsUsed++;
                account.AddMoney(Account.RefillAmount);
            }
            SendMoney(user);
        }

        /// <summary>
        /// Room tag 27 to everyone: the user's money now.
        /// </summary>
        public void SendMoney(RoomUser user)
        {
            R.Msg_ChangeMoneyNtf ntf = new R.Msg_ChangeMoneyNtf();
            ntf.USN = user.Usn;
            long money = user.Money;
            ntf.Money = money;
            ntf.FGameMoney = money;
            Broadcast(RoomTag._ChangeMoneyNtf_Tag, ntf);
        }

        /// <summary>
        /// One line per seat and the users watching, for the console.
        /// </summary>
        public IEnumerable<string> Describe()
        {
            yield return "room " + Id + " (" + Channel.Name + ", category " + Category + "): " + Table.Describe();
            for (int i = 0; i < SeatCount; i++)
            {
                RoomUser user = seats[i];
                if (user != null)
                {
                    yield return "  seat " + i + ": " + user.NickName + " usn " + user.Usn + " (" + user.Session.UserKey + ") money " + user.Money +
                        " bets " + (user.Bets != null ? user.Bets.Describe() : "-") +
                        (user.Reserve != R.EXIT_TYPE.RESERVE_NONE ? " reserved " + user.Reserve : "") + (user.Gone ? " gone" : "") + (user.Paused ? " paused" : "");
                }
            }
            foreach (RoomUser user in users.Where(u => !u.IsSeated))
            {
                yield return "  watching: " + user.NickName + " usn " + user.Usn + " (" + user.Session.UserKey + ")" + (user.Entered ? "" : " joining");
            }
        }
    }
}
