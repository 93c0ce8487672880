// Part of the stand-in game server: stands in for the game server's lobby of rooms and its room
// server. Joins (RandomJoinRoom, JoinRoom, CreateAndJoinRoom) and leaves rooms for the gateway's
// lobby messages, hands the room contents to the user's room, runs the tables' clocks, and the
// "table" and "forceexit" console commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using KLP;
using Thrift.Protocol;

using P = bridetia.klp.protocol;
using C2L = bridetia.klp.protocol.client_to_lobby;
using L2C = bridetia.klp.protocol.lobby_to_client;
using R = Lordedor.Protocol.Room;

namespace Server
{
    /// <summary>
    /// The rooms of the server. A Baccarat category is a lobby channel (BaccaratChannel.Srl), the
    /// gateway's category id being 213 * 1000 + that (KLPCategory). RandomJoinRoom takes the
    /// fullest room of the category with a free seat (not the room the user left a moment ago,
    /// so "find another room" finds another), or makes one.
    /// </summary>
    public class RoomServer : IServerModule
    {
        private const string UserItem = "Room.User";
        private static readonly TimeSpan ChangeRoomWindow = TimeSpan.FromSeconds(10);

        private readonly object sync = new object();
        private readonly Dictionary<long, Room> rooms = new Dictionary<long, Room>();
        private readonly Dictionary<string, KeyValuePair<long, DateTime>> lastLeft = new Dictionary<string, KeyValuePair<long, DateTime>>();
        private long nextRoomId;
        private Thread clock;
        private volatile bool running;

        public GameServer GameServer { get; private set; }

        public void Start(GameServer server)
        {
            GameServer = server;
            server.RoomHandler = OnRoomContents;
            server.RegisterForward(P.MessageCategory.kClientToLobby, OnLobby);
            server.SessionClosed += OnSessionClosed;
            server.RegisterCommand("forceexit", "USER: puts the user out of its room with the room's force exit", ForceExit);
            server.RegisterCommand("table", "table [speed N | deck ROOM CARD.. | cut ROOM N] - the rooms and seats; speed N runs the table states N times faster; deck stacks the next cards (0..51), cut moves the cut card", Command);

            running = true;
            clock = new Thread(Clock);
            clock.IsBackground = true;
            clock.Name = "RoomClock";
            clock.Start();
        }

        public void Stop()
        {
            running = false;
            if (clock != null)
            {
                clock.Join(2000);
                clock = null;
            }
            if (GameServer != null)
            {
                GameServer.SessionClosed -= OnSessionClosed;
            }
        }

        public IList<Room> Rooms
        {
            get
            {
                lock (sync)
                {
                    return rooms.Values.OrderBy(r => r.Id).ToList();
                }
            }
        }

        public Room FindRoom(long id)
        {
            lock (sync)
            {
                Room room;
                return rooms.TryGetValue(id, out room) ? room : null;
            }
        }

        /// <summary>
        /// The room user of a session, null when it is in no room.
        /// </summary>
        public static RoomUser UserOf(Session session)
        {
            object user;
            return session.Items.TryGetValue(UserItem, out user) ? (RoomUser)user : null;
        }

        /// <summary>
        /// Room tag 27 (the user's money now) to the room the session is in, if any: for money
        /// changed outside the room (the console, the web contents).
        /// </summary>
        public static void SendMoney(Session session)
        {
            RoomUser user = UserOf(session);
            Room room = user != null ? user.Room : null;
            if (room == null)
            {
                return;
            }
            lock (room.Sync)
            {
                if (user.Room == room)
                {
                    room.SendMoney(user);
                }
            }
        }

        private void Clock()
        {
            while (running)
            {
                foreach (Room room in Rooms)
                {
                    bool closed;
                    lock (room.Sync)
                    {
                        try
                        {
                            room.Table.Tick();
                        }
                        catch (Exception e)
                        {
                            GameServer.Report("room " + room.Id + " table failed: " + e);
                        }
                        closed = room.Closed;
                    }
                    if (closed)
                    {
                        Forget(room);
                    }
                }
                Thread.Sleep(10);
            }
        }

        private void Forget(Room room)
        {
            lock (sync)
            {
                rooms.Remove(room.Id);
            }
        }

        //================================================================
        // Lobby messages
        //================================================================
        private void OnLobby(Session session, short type, TBase body)
        {
            switch ((C2L.MessageType)type)
            {
                case C2L.MessageType.kReqRandomJoinRoom:
                    {
                        C2L.ReqRandomJoinRoom request = (C2L.ReqRandomJoinRoom)body;
                        L2C.AnsRandomJoinRoom answer = new L2C.AnsRandomJoinRoom();
                        BaccaratChannel channel = ChannelOf(request.Category_id);
                        Room room = channel != null ? FindOrCreate(session, channel, request.Auto_create) : null;
                        answer.Result = Gateway.Result(room != null ? ErrorCode.ERR_OK : ErrorCode.ERR_NOT_FOUND);
                        answer.Category_id = request.Category_id;
                        answer.Room_id = room != null ? room.Id : 0;
                        answer.Contents_error_code = room != null ? 0 : (int)Lordedor.Protocol.RESULT_CODE.GRC_ERR_CREATEROOM;
                        Join(session, room, request.User_info, () => session.Send(P.MessageCategory.kLobbyToClient, (short)L2C.MessageType.kAnsRandomJoinRoom, answer));
                    }
                    break;
                case C2L.MessageType.kReqJoinRoom:
                    {
                        C2L.ReqJoinRoom request = (C2L.ReqJoinRoom)body;
                        L2C.AnsJoinRoom answer = new L2C.AnsJoinRoom();
                        Room room = FindRoom(request.Room_id);
                        answer.Result = Gateway.Result(room != null ? ErrorCode.ERR_OK : ErrorCode.ERR_NOT_FOUND);
                        answer.Category_id = room != null ? CategoryId(room.Channel) : 0;
                        answer.Room_id = request.Room_id;
                        answer.Contents_error_code = room != null ? 0 : (int)Lordedor.Protocol.RESULT_CODE.LBS_JOIN_ROOM;
                        Join(session, room, request.User_info, () => session.Send(P.MessageCategory.kLobbyToClient, (short)L2C.MessageType.kAnsJoinRoom, answer));
                    }
                    break;
                case C2L.MessageType.kReqCreateAndJoinRoom:
                    {
                        C2L.ReqCreateAndJoinRoom request = (C2L.ReqCreateAndJoinRoom)body;
                        L2C.AnsCreateAndJoinRoom answer = new L2C.AnsCreateAndJoinRoom();
                        BaccaratChannel channel = ChannelOf(request.Category_id);
                        Room room = channel != null ? Create(channel) : null;
                        answer.Result = Gateway.Result(room != null ? ErrorCode.ERR_OK : ErrorCode.ERR_NOT_FOUND);
                        answer.Category_id = request.Category_id;
                        answer.Room_id = room != null ? room.Id : 0;
                        answer.Contents_error_code = room != null ? 0 : (int)Lordedor.Protocol.RESULT_CODE.LBS_CREATE_ROOM;
                        Join(session, room, request.User_info, () => session.Send(P.MessageCategory.kLobbyToClient, (short)L2C.MessageType.kAnsCreateAndJoinRoom, answer));
                    }
                    break;
                case C2L.MessageType.kReqLeaveRoom:
                    {
                        Leave(session);
                        L2C.AnsLeaveRoom answer = new L2C.AnsLeaveRoom();
                        answer.Result = Gateway.Result(ErrorCode.ERR_OK);
                        session.Send(P.MessageCategory.kLobbyToClient, (short)L2C.MessageType.kAnsLeaveRoom, answer);
                    }
                    break;
                default:
                    GameServer.Report("#" + session.Id + " lobby message " + type + " not served");
                    break;
            }
        }

        public static int CategoryId(BaccaratChannel channel)
        {
            return KLPCategory.ConvertKLPCategory((int)Lordedor.Protocol.GALVELIOGameSSN.NGSSN_BACCARAT, channel.Srl);
        }

        private static BaccaratChannel ChannelOf(int categoryId)
        {
            if (KLPCategory.ConvertSSN(categoryId) != (int)Lordedor.Protocol.GALVELIOGameSSN.NGSSN_BACCARAT)
            {
                return null;
            }
            return BaccaratChannel.Find(KLPCategory.ConvertCategory(categoryId));
        }

        private Room Create(BaccaratChannel channel)
        {
            lock (sync)
            {
                Room room = new Room(this, ++nextRoomId, channel);
                rooms.Add(room.Id, room);
                return room;
            }
        }

        private Room FindOrCreate(Session session, BaccaratChannel channel, bool autoCreate)
        {
            long avoid = 0;
            lock (sync)
            {
                KeyValuePair<long, DateTime> left;
                if (session.UserKey != null && lastLeft.TryGetValue(session.UserKey, out left) && DateTime.Now - left.Value < ChangeRoomWindow)
                {
                    avoid = left.Key;
                }
                Room found = rooms.Values
                    .Where(r => r.Channel == channel && !r.Closed && r.Id != avoid && r.SeatedCount < Room.SeatCount)
                    .OrderByDescending(r => r.SeatedCount).ThenBy(r => r.Id)
                    .FirstOrDefault();
                if (found != null || !autoCreate)
                {
                    return found;
                }
            }
            return Create(channel);
        }

        /// <summary>
        /// Leaves the session's room if any, answers, then puts the user in the room (which sends
        /// it Msg_RoomInfo). The user is the session's account; its GameUserInfo comes from the
        /// request.
        /// </summary>
        private void Join(Session session, Room room, byte[] userInfo, Action answer)
        {
            Leave(session);
            if (room == null)
            {
                answer();
                return;
            }

            R.GameUserInfo claimed = new R.GameUserInfo();
            if (userInfo != null && userInfo.Length > 0)
            {
                using (MemoryStream stream = new MemoryStream(userInfo))
                {
                    claimed.Load(stream);
                }
            }
            Account account = GameServer.Accounts().Get(session);

            while (true)
            {
                lock (room.Sync)
                {
                    if (!room.Closed)
                    {
                        RoomUser user = new RoomUser(session, account, room.ChooseUsn(claimed.USN, account), claimed);
                        session.Items[UserItem] = user;
                        answer();
                        room.Add(user);
                        GameServer.Report("#" + session.Id + " joined room " + room.Id + " as usn " + user.Usn);
                        return;
                    }
                }
                // Emptied meanwhile: a new room of the same category instead.
                room = Create(room.Channel);
            }
        }

        private void Leave(Session session)
        {
            RoomUser user = UserOf(session);
            if (user == null)
            {
                return;
            }
            object removed;
            session.Items.TryRemove(UserItem, out removed);
            Room room = user.Room;
            if (room == null)
            {
                return;
            }
            bool closed;
            lock (room.Sync)
            {
                closed = room.Leave(user);
            }
            if (session.UserKey != null)
            {
                lock (sync)
                {
                    lastLeft[session.UserKey] = new KeyValuePair<long, DateTime>(room.Id, DateTime.Now);
                }
            }
            if (closed)
            {
                Forget(room);
            }
        }

        /// <summary>
        /// The room's force exit (Room tag 24) to the user's sessions that are in a room, which
        /// then leave it.
        /// </summary>
        private void ForceExit(string[] args, TextWriter output)
        {
            if (args.Length < 1)
            {
                output.WriteLine("  usage: forceexit USER");
                return;
            }
            List<Session> sessions = GameServer.Sessions.Where(s => UserOf(s) != null && (s.UserKey == args[0] || "#" + s.Id == args[0])).ToList();
            foreach (Session session in sessions)
            {
                session.SendRoomContents(RoomContents.Make(Lordedor.Protocol.GameAdlGroupID.GAGID_Room, (int)R.TAGID._ForceExit_Tag));
                Leave(session);
            }
            output.WriteLine("  put " + sessions.Count + " session(s) of " + args[0] + " out of their room");
        }

        private void OnSessionClosed(Session session)
        {
            Leave(session);
        }

        //================================================================
        // Room contents
        //================================================================
        private void OnRoomContents(Session session, byte[] contents)
        {
            RoomRequest request = RoomRequest.Parse(contents);
            if (request == null)
            {
                return;
            }
            RoomUser user = UserOf(session);
            Room room = user != null ? user.Room : null;
            if (room == null)
            {
                // Not in a room (e.g. a reconnect to a room that is gone): the client is sent out.
                if (request.Group == Lordedor.Protocol.GameAdlGroupID.GAGID_Room &&
                    (request.Tag == (int)R.TAGID._RoomInfo_Tag || request.Tag == (int)R.TAGID._RoomSnapshot_OnJoin_Tag))
                {
                    session.SendRoomContents(RoomContents.Make(Lordedor.Protocol.GameAdlGroupID.GAGID_Room, (int)R.TAGID._ForceExit_Tag));
                }
                return;
            }
            lock (room.Sync)
            {
                if (user.Room == room)
                {
                    room.Handle(user, request);
                }
            }
        }

        //================================================================
        // Console
        //================================================================
        private void Command(string[] args, TextWriter output)
        {
            if (args.Length >= 2 && args[0] == "speed")
            {
                double speed;
                if (!double.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out speed) || speed <= 0)
                {
                    output.WriteLine("  usage: table speed N (N > 0; 1 is the normal pace)");
                    return;
                }
                BaccaratTiming.Speed = speed;
                output.WriteLine("  table speed " + speed.ToString(CultureInfo.InvariantCulture) + ": betting " + BaccaratTiming.Scale(BaccaratTiming.Betting0Ms) + " ms");
                return;
            }
            if (args.Length >= 3 && (args[0] == "deck" || args[0] == "cut"))
            {
                long id;
                Room room = long.TryParse(args[1], out id) ? FindRoom(id) : null;
                List<int> values = new List<int>();
                int value;
                foreach (string arg in args.Skip(2))
                {
                    if (int.TryParse(arg, out value))
                    {
                        values.Add(value);
                    }
                }
                if (room == null || values.Count == 0)
                {
                    output.WriteLine("  usage: table deck ROOM CARD.. | table cut ROOM N");
                    return;
                }
                lock (room.Sync)
                {
                    if (args[0] == "deck")
                    {
                        room.Table.Shoe.Stack(values);
                    }
                    else
                    {
                        room.Table.Shoe.SetCutCard(values[0]);
                    }
                }
                output.WriteLine("  room " + id + ": " + args[0] + " " + string.Join(" ", values));
                return;
            }
            if (args.Length > 0)
            {
                output.WriteLine("  usage: table [speed N | deck ROOM CARD.. | cut ROOM N]");
                return;
            }

            IList<Room> all = Rooms;
            output.WriteLine("  speed " + BaccaratTiming.Speed.ToString(CultureInfo.InvariantCulture) + ", " + all.Count + " room(s)");
            foreach (Room room in all)
            {
                lock (room.Sync)
                {
                    foreach (string line in room.Describe())
                    {
                        output.WriteLine("  " + line);
                    }
                }
            }
        }
    }
}
