// Part of the stand-in game server (stands in for the real gateway and its backends on 127.0.0.1).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using KLP;
using KLPCommon;

using P = bridetia.klp.protocol;
using G2C = bridetia.klp.protocol.user_gateway_to_client;
using C2G = bridetia.klp.protocol.client_to_user_gateway;

namespace Server
{
    /// <summary>
    /// The KLP user gateway: accepts the client's TCP connections on 127.0.0.1, answers version,
    /// login (DUPLICATED while the same user is connected elsewhere), logout, pause and resume,
    /// keeps the connections alive with Ping, and hands forwarded backend messages to the
    /// GameServer's registered handlers.
    /// </summary>
    public class Gateway
    {
        public const int ProtocolVersion = 1;
        public const int ServerVersion = 1;

        /// <summary>
        /// error_code of the login's content result when the user is already connected (the
        /// client's KLP_LOGIN_ERROR.DUPLICATED).
        /// </summary>
        public const int LoginErrorDuplicated = 1;

        private readonly GameServer server;
        private readonly object sessionsLock = new object();
        private readonly List<Session> sessions = new List<Session>();
        private readonly Dictionary<string, Session> users = new Dictionary<string, Session>();
        private TcpListener listener;
        private Thread acceptThread;
        private Timer keepAliveTimer;
        private int nextSessionId;

        public Gateway(GameServer server)
        {
            this.server = server;
        }

        public int Port { get; private set; }

        public IList<Session> Sessions
        {
            get
            {
                lock (sessionsLock)
                {
                    return sessions.ToArray();
                }
            }
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;

            acceptThread = new Thread(AcceptLoop);
            acceptThread.IsBackground = true;
            acceptThread.Name = "GatewayAccept";
            acceptThread.Start();

            keepAliveTimer = new Timer(KeepAlive, null, 1000, 1000);
        }

        public void Stop()
        {
            if (keepAliveTimer != null)
            {
                keepAliveTimer.Dispose();
                keepAliveTimer = null;
            }
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
            if (acceptThread != null)
            {
                acceptThread.Join(2000);
                acceptThread = null;
            }
            foreach (Session session in Sessions)
            {
                session.Close();
            }
        }

        private void AcceptLoop()
        {
            TcpListener current = listener;
            while (true)
            {
                Socket socket;
                try
                {
                    socket = current.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }

                socket.NoDelay = true;
                Session session = new Session(this, Interlocked.Increment(ref nextSessionId), socket);
                lock (sessionsLock)
                {
                    sessions.Add(session);
                }
                session.Start();
            }
        }

        private void KeepAlive(object state)
        {
            foreach (Session session in Sessions)
            {
                session.KeepAlive();
            }
        }

        internal void Report(string message)
        {
            server.Report(message);
        }

        internal void OnClosed(Session session)
        {
            lock (sessionsLock)
            {
                sessions.Remove(session);
                if (session.UserKey != null)
                {
                    Session bound;
                    if (users.TryGetValue(session.UserKey, out bound) && bound == session)
                    {
                        users.Remove(session.UserKey);
                    }
                }
            }
            Report("#" + session.Id + " closed" + (session.UserKey != null ? " (" + session.UserKey + ")" : ""));
            server.OnSessionClosed(session);
        }

        /// <summary>
        /// One message from a session, on its thread.
        /// </summary>
        internal void Handle(Session session, Datagram datagram)
        {
            Thrift.Protocol.TBase body = Serializer.Deserialize(datagram);
            if (body == null)
            {
                Report("#" + session.Id + " unknown message " + datagram.Category + "/" + datagram.Type);
                return;
            }

            if (datagram.Category != (short)P.MessageCategory.kClientToUserGateway)
            {
                Report("#" + session.Id + " category " + datagram.Category + " is not for the gateway");
                return;
            }

            switch ((C2G.MessageType)datagram.Type)
            {
                case C2G.MessageType.kReqVersion:
                    {
                        G2C.credentials.AnsVersion answer = new G2C.credentials.AnsVersion();
                        answer.Result = Result(ErrorCode.ERR_OK);
                        answer.Klp_protocol_version = ProtocolVersion;
                        answer.Klp_server_version = ServerVersion;
                        session.Send(P.MessageCategory.kUserGatewayToClient, (short)G2C.MessageType.kAnsVersion, answer);
                    }
                    break;
                case C2G.MessageType.kReqLogin:
                    Login(session, (C2G.ReqLogin)body);
                    break;
                case C2G.MessageType.kReqLogout:
                    {
                        Unbind(session);
                        G2C.credentials.AnsLogout answer = new G2C.credentials.AnsLogout();
                        answer.Result = Result(ErrorCode.ERR_OK);
                        session.Send(P.MessageCategory.kUserGatewayToClient, (short)G2C.MessageType.kAnsLogout, answer);
                    }
                    break;
                case C2G.MessageType.kPing:
                    {
                        P.Pong pong = new P.Pong();
                        pong.Time_stamp = ((P.Ping)body).Time_stamp;
                        session.Send(P.MessageCategory.kUserGatewayToClient, (short)G2C.MessageType.kPong, pong);
                    }
                    break;
                case C2G.MessageType.kPong:
                    break;
                case C2G.MessageType.kNtfPause:
                    session.Pause(((C2G.NtfPause)body).Pause_time);
                    break;
                case C2G.MessageType.kNtfResume:
                    session.Resume();
                    break;
                case C2G.MessageType.kForwardMessage:
                    Forward(session, (C2G.ForwardMessage)body);
                    break;
            }
        }

        internal static P.Result Result(ErrorCode code)
        {
            P.Result result = new P.Result();
            result.Code = (int)code;
            return result;
        }

        /// <summary>
        /// MemberInfo is the GSN as text, or "ver2|" and JSON whose "selledor" token (else "udid")
        /// names the user. A user connected on another session gets DUPLICATED, unless the login asks
        /// to kick ("asset_req_kick": "yes") or repeats a login already answered DUPLICATED on this
        /// connection: then the other session is told NtfLogout(DUPLICATED) and closed.
        /// </summary>
        private void Login(Session session, C2G.ReqLogin request)
        {
            string memberInfo = request.Member_info != null ? Encoding.UTF8.GetString(request.Member_info) : string.Empty;
            string userKey = memberInfo;
            bool kick = false;
            if (memberInfo.StartsWith("ver2|", StringComparison.Ordinal))
            {
                try
                {
                    using (JsonDocument json = JsonDocument.Parse(memberInfo.Substring(5)))
                    {
                        string token = Text(json.RootElement, "selledor");
                        string udid = Text(json.RootElement, "udid");
                        userKey = !string.IsNullOrEmpty(token) ? token : (!string.IsNullOrEmpty(udid) ? udid : userKey);
                        kick = Text(json.RootElement, "asset_req_kick") == "yes";
                    }
                }
                catch (JsonException)
                {
                    AnswerLogin(session, ErrorCode.ERR_INVALID_MESSAGE, "{\"error_code\":101,\"error_desc\":\"invalid member info\"}");
                    return;
                }
            }

            if (string.IsNullOrEmpty(userKey))
            {
                AnswerLogin(session, ErrorCode.ERR_INVALID_MESSAGE, "{\"error_code\":101,\"error_desc\":\"invalid member info\"}");
                return;
            }

            Session other = null;
            lock (sessionsLock)
            {
                Session bound;
                if (users.TryGetValue(userKey, out bound) && bound != session)
                {
                    if (!kick && session.DuplicatedUserKey != userKey)
                    {
                        session.DuplicatedUserKey = userKey;
                        other = bound;
                    }
                    else
                    {
                        users.Remove(userKey);
                        bound.UserKey = null;
                        bound.IsLoggedIn = false;
                        KickDuplicated(bound);
                    }
                }

                if (other == null)
                {
                    if (session.UserKey != null && session.UserKey != userKey)
                    {
                        users.Remove(session.UserKey);
                    }
                    users[userKey] = session;
                    session.UserKey = userKey;
                    session.MemberInfo = memberInfo;
                    session.MembershipType = (MembershipType)request.Membership_type;
                    session.IsLoggedIn = true;
                    session.DuplicatedUserKey = null;
                }
            }

            if (other != null)
            {
                Report("#" + session.Id + " login " + userKey + ": DUPLICATED (on #" + other.Id + ")");
                AnswerLogin(session, ErrorCode.ERR_DUPLICATED, "{\"error_code\":" + LoginErrorDuplicated + ",\"error_desc\":\"already connected\"}");
                return;
            }

            Report("#" + session.Id + " login " + userKey);
            AnswerLogin(session, ErrorCode.ERR_OK, string.Empty);

            G2C.credentials.NtfLoginComplete complete = new G2C.credentials.NtfLoginComplete();
            Func<Session, P.UserLocation> attached = server.AttachedLocation;
            P.UserLocation location = attached != null ? attached(session) : null;
            complete.Is_attached = location != null;
            if (location == null)
            {
                location = new P.UserLocation();
                location.Type = (int)UserLocationType.NONE;
            }
            complete.User_location = location;
            session.Send(P.MessageCategory.kUserGatewayToClient, (short)G2C.MessageType.kNtfLoginComplete, complete);

            server.OnLoggedIn(session);
        }

        private static string Text(JsonElement root, string name)
        {
            JsonElement value;
            if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.String)
            {
                return value.GetString();
            }
            return null;
        }

        private void AnswerLogin(Session session, ErrorCode code, string contentResult)
        {
            G2C.credentials.AnsLogin answer = new G2C.credentials.AnsLogin();
            answer.Result = Result(code);
            answer.Content_result = contentResult;
            session.Send(P.MessageCategory.kUserGatewayToClient, (short)G2C.MessageType.kAnsLogin, answer);
        }

        private void KickDuplicated(Session old)
        {
            Report("#" + old.Id + " logged out: the same user logged in elsewhere");
            G2C.credentials.NtfLogout logout = new G2C.credentials.NtfLogout();
            logout.Reason = (int)RemoveUserReason.DUPLICATED;
            old.Send(P.MessageCategory.kUserGatewayToClient, (short)G2C.MessageType.kNtfLogout, logout);
            old.Close();
        }

        private void Unbind(Session session)
        {
            lock (sessionsLock)
            {
                if (session.UserKey != null)
                {
                    Session bound;
                    if (users.TryGetValue(session.UserKey, out bound) && bound == session)
                    {
                        users.Remove(session.UserKey);
                    }
                    Report("#" + session.Id + " logout " + session.UserKey);
                }
                session.UserKey = null;
                session.IsLoggedIn = false;
            }
        }

        /// <summary>
        /// A backend message inside a ForwardMessage: the web gateway's contents calls, the room's
        /// contents, and the other categories to their registered handlers. Only a logged-in
        /// session is forwarded.
        /// </summary>
        private void Forward(Session session, C2G.ForwardMessage forward)
        {
            if (!session.IsLoggedIn)
            {
                Report("#" + session.Id + " forward before login dropped");
                return;
            }

            byte[] enveloped = forward.Enveloped_message != null ? forward.Enveloped_message : new byte[0];
            Datagram inner = Datagram.Deserialize(enveloped, enveloped.Length);
            Thrift.Protocol.TBase body = Serializer.Deserialize(inner);
            if (body == null)
            {
                Report("#" + session.Id + " unknown forwarded message " + (inner != null ? inner.Category + "/" + inner.Type : "(empty)"));
                return;
            }

            P.MessageCategory category = (P.MessageCategory)inner.Category;
            if (category == P.MessageCategory.kClientToWebGateway && inner.Type == (short)P.client_to_web_gateway.MessageType.kReqBribevelBusinessContents)
            {
                Contents(session, (P.client_to_web_gateway.ReqBribevelBusinessContents)body);
                return;
            }

            if (category == P.MessageCategory.kClientToRoom && inner.Type == (short)P.client_to_room.MessageType.kForwardRoomContents)
            {
                RoomHandler room = server.RoomHandler;
                if (room == null)
                {
                    Report("#" + session.Id + " room contents dropped: no room");
                    return;
                }
                byte[] contents = ((P.client_to_room.ForwardRoomContents)body).Contents_message;
                room(session, contents != null ? contents : new byte[0]);
                return;
            }

            ForwardHandler handler = server.FindForward(category);
            if (handler == null)
            {
                Report("#" + session.Id + " no backend for " + category + "/" + inner.Type);
                return;
            }
            handler(session, inner.Type, body);
        }

        /// <summary>
        /// The reply repeats the URL exactly. A path nobody registered is answered with an empty
        /// message, which the client takes as a failed call.
        /// </summary>
        private void Contents(Session session, P.client_to_web_gateway.ReqBribevelBusinessContents request)
        {
            string path;
            ContentsHandler handler = server.FindContents(request.Url, out path);
            string reply = string.Empty;
            RoomUser inRoom = RoomServer.UserOf(session);
            long moneyBefore = inRoom != null ? inRoom.Money : 0;
            if (handler == null)
            {
                Report("#" + session.Id + " no contents handler for " + request.Url);
            }
            else
            {
                try
                {
                    reply = handler(session, path, request.Business_contents_message != null ? request.Business_contents_message : string.Empty);
                }
                catch (Exception e)
                {
                    Report("#" + session.Id + " contents " + path + " failed: " + e);
                }
            }

            P.web_gateway_to_client.AnsBribevelBusinessContents answer = new P.web_gateway_to_client.AnsBribevelBusinessContents();
            answer.Url = request.Url;
            answer.Business_contents_message = reply != null ? reply : string.Empty;
            session.Send(P.MessageCategory.kWebGatewayToClient, (short)P.web_gateway_to_client.MessageType.kAnsBribevelBusinessContents, answer);
            // Money the call changed reaches the room the user is in as well.
            if (inRoom != null && inRoom.Money != moneyBefore)
            {
                RoomServer.SendMoney(session);
            }
        }
    }
}
