// Part of the stand-in game server (stands in for the real gateway and its backends on 127.0.0.1).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using KLP;
using KLPCommon;
using Thrift.Protocol;

using P = bridetia.klp.protocol;
using G2C = bridetia.klp.protocol.user_gateway_to_client;

namespace Server
{
    /// <summary>
    /// One client connection to the gateway: its reader thread, what it sends, and its user once
    /// logged in. Items holds what the server's parts keep for the connection (its table, ...).
    /// </summary>
    public class Session
    {
        private readonly Gateway gateway;
        private readonly Socket socket;
        private readonly NetworkStream stream;
        private readonly object sendLock = new object();
        private readonly object stateLock = new object();
        private Thread readThread;
        private bool closed;
        private DateTime lastReceived = DateTime.Now;
        private DateTime lastPing = DateTime.Now;
        private double pauseSeconds;

        internal Session(Gateway gateway, int id, Socket socket)
        {
            this.gateway = gateway;
            this.socket = socket;
            this.stream = new NetworkStream(socket, false);
            Id = id;
            Items = new ConcurrentDictionary<string, object>();
        }

        public int Id { get; private set; }

        /// <summary>
        /// The user, as the login named it (the GSN text, or the sign-in token); null before login.
        /// </summary>
        public string UserKey { get; internal set; }

        /// <summary>
        /// The login's MemberInfo as text: the GSN, or "ver2|" and JSON.
        /// </summary>
        public string MemberInfo { get; internal set; }

        public MembershipType MembershipType { get; internal set; }

        public bool IsLoggedIn { get; internal set; }

        /// <summary>
        /// The user a login on this connection was answered DUPLICATED for.
        /// </summary>
        internal string DuplicatedUserKey { get; set; }

        public bool IsPaused
        {
            get { lock (stateLock) { return pauseSeconds > 0; } }
        }

        public bool IsClosed
        {
            get { lock (stateLock) { return closed; } }
        }

        public ConcurrentDictionary<string, object> Items { get; private set; }

        internal void Start()
        {
            readThread = new Thread(ReadLoop);
            readThread.IsBackground = true;
            readThread.Name = "GatewaySession" + Id;
            readThread.Start();
        }

        private void ReadLoop()
        {
            gateway.Report("#" + Id + " connected from " + socket.RemoteEndPoint);
            try
            {
                while (true)
                {
                    Datagram datagram = FrameCodec.Read(stream);
                    if (datagram == null)
                    {
                        break;
                    }
                    lock (stateLock)
                    {
                        lastReceived = DateTime.Now;
                    }
                    gateway.Handle(this, datagram);
                }
            }
            catch (Exception e)
            {
                if (!IsClosed)
                {
                    gateway.Report("#" + Id + " " + e.GetType().Name + ": " + e.Message);
                }
            }
            Close();
            gateway.OnClosed(this);
        }

        /// <summary>
        /// Sends a message. A message of a backend category (lobby, room, web gateway, friends to
        /// client) goes inside a gateway ForwardMessage, as the real backends' messages do.
        /// </summary>
        public void Send(P.MessageCategory category, short type, TBase body)
        {
            Datagram datagram = Serializer.Serialize((short)category, type, body);
            P.ServerType serverType;
            if (IsFromBackend(category, out serverType))
            {
                G2C.ForwardMessage forward = new G2C.ForwardMessage();
                forward.Server_type = serverType;
                forward.Enveloped_message = Datagram.Serialize(datagram);
                datagram = Serializer.Serialize((short)P.MessageCategory.kUserGatewayToClient, (short)G2C.MessageType.kForwardMessage, forward);
            }

            byte[] frame = FrameCodec.ToFrame(datagram);
            lock (sendLock)
            {
                if (IsClosed)
                {
                    return;
                }
                try
                {
                    stream.Write(frame, 0, frame.Length);
                }
                catch (Exception e)
                {
                    gateway.Report("#" + Id + " send failed: " + e.Message);
                    Close();
                }
            }
        }

        /// <summary>
        /// Room contents to the client (ForwardFromRoomContents): int32 group, int32 tag, data.
        /// </summary>
        public void SendRoomContents(byte[] contents)
        {
            P.room_to_client.ForwardFromRoomContents message = new P.room_to_client.ForwardFromRoomContents();
            message.Contents_message = contents;
            Send(P.MessageCategory.kRoomToClient, (short)P.room_to_client.MessageType.kForwardFromRoomContents, message);
        }

        /// <summary>
        /// A web contents push (NtfBribevelBusinessContents): JSON {"cmd", "param"}.
        /// </summary>
        public void SendContentsNtf(string json)
        {
            P.web_gateway_to_client.NtfBribevelBusinessContents message = new P.web_gateway_to_client.NtfBribevelBusinessContents();
            message.Business_contents_message = json;
            Send(P.MessageCategory.kWebGatewayToClient, (short)P.web_gateway_to_client.MessageType.kNtfBribevelBusinessContents, message);
        }

        /// <summary>
        /// Closes the connection after what was sent so far.
        /// </summary>
        public void Close()
        {
            lock (stateLock)
            {
                if (closed)
                {
                    return;
                }
                closed = true;
            }
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
                // Already reset by the client.
            }
            socket.Close();
        }

        internal void Pause(double seconds)
        {
            lock (stateLock)
            {
                pauseSeconds = Math.Max(0, seconds);
                lastReceived = DateTime.Now;
            }
            gateway.Report("#" + Id + " paused for " + seconds + " s");
        }

        internal void Resume()
        {
            lock (stateLock)
            {
                pauseSeconds = 0;
                lastReceived = DateTime.Now;
            }
            gateway.Report("#" + Id + " resumed");
        }

        /// <summary>
        /// Called every second: a Ping every KeepAlive.PingIntervalSeconds, and the connection closed
        /// once it has been silent for the time-out (while paused, for the pause time).
        /// </summary>
        internal void KeepAlive()
        {
            bool ping;
            bool expired;
            lock (stateLock)
            {
                if (closed)
                {
                    return;
                }
                DateTime now = DateTime.Now;
                double limit = pauseSeconds > 0 ? pauseSeconds : KLPCommon.KeepAlive.TimeOutSeconds;
                expired = (now - lastReceived).TotalSeconds > limit;
                ping = (now - lastPing).TotalSeconds >= KLPCommon.KeepAlive.PingIntervalSeconds;
                if (ping)
                {
                    lastPing = now;
                }
            }

            if (expired)
            {
                gateway.Report("#" + Id + " keep-alive time-out");
                Close();
                return;
            }
            if (ping)
            {
                P.Ping message = new P.Ping();
                message.Time_stamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                Send(P.MessageCategory.kUserGatewayToClient, (short)G2C.MessageType.kPing, message);
            }
        }

        private static bool IsFromBackend(P.MessageCategory category, out P.ServerType serverType)
        {
            switch (category)
            {
                case P.MessageCategory.kLobbyToClient:
                    serverType = P.ServerType.kLobby;
                    return true;
                case P.MessageCategory.kRoomToClient:
                    serverType = P.ServerType.kRoom;
                    return true;
                case P.MessageCategory.kWebGatewayToClient:
                    serverType = P.ServerType.kWebGateway;
                    return true;
                case P.MessageCategory.kFriendsToClient:
                    serverType = P.ServerType.kFriends;
                    return true;
                default:
                    serverType = P.ServerType.kUserGateway;
                    return false;
            }
        }
    }
}
