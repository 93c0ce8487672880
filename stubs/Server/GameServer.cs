// Part of the stand-in game server (stands in for the real gateway and its backends on 127.0.0.1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Thrift.Protocol;

using P = bridetia.klp.protocol;

namespace Server
{
    /// <summary>
    /// Answers a web contents call (ReqBribevelBusinessContents) for one path. requestJson is the
    /// call's body; the return value is the whole reply JSON, e.g.
    /// {"status":"OK","code":0,"body":{...}} or {"status":"ERROR","code":N}.
    /// </summary>
    public delegate string ContentsHandler(Session session, string path, string requestJson);

    /// <summary>
    /// Gets the room contents a client sent (GameNetwork's bytes: int32 group, int32 tag, data).
    /// Answer with session.SendRoomContents.
    /// </summary>
    public delegate void RoomHandler(Session session, byte[] contents);

    /// <summary>
    /// Gets a forwarded message of one backend category (e.g. kClientToLobby): its type and body.
    /// </summary>
    public delegate void ForwardHandler(Session session, short type, TBase body);

    /// <summary>
    /// A console command: the words after its name, and where to print.
    /// </summary>
    public delegate void CommandHandler(string[] args, TextWriter output);

    /// <summary>
    /// The stand-in game server on 127.0.0.1: the KLP gateway (Gateway, Session) and the parts
    /// registered by IServerModule classes. Handlers run on the connection's own thread: calls for
    /// one session come one at a time, calls for different sessions at the same time.
    /// </summary>
    public class GameServer
    {
        private readonly object registryLock = new object();
        private readonly Dictionary<string, ContentsHandler> contents = new Dictionary<string, ContentsHandler>();
        private readonly Dictionary<P.MessageCategory, ForwardHandler> forwards = new Dictionary<P.MessageCategory, ForwardHandler>();
        private readonly SortedDictionary<string, KeyValuePair<string, CommandHandler>> commands = new SortedDictionary<string, KeyValuePair<string, CommandHandler>>();
        private readonly List<IServerModule> modules = new List<IServerModule>();
        private Gateway gateway;

        public GameServer()
        {
            Log = Console.Out;
            RegisterCommand("help", "lists the commands", (args, output) =>
            {
                foreach (KeyValuePair<string, KeyValuePair<string, CommandHandler>> command in Commands())
                {
                    output.WriteLine("  " + command.Key + " - " + command.Value.Key);
                }
            });
            RegisterCommand("sessions", "lists the connections and their users", (args, output) =>
            {
                foreach (Session session in Sessions)
                {
                    output.WriteLine("  #" + session.Id + " " + (session.IsLoggedIn ? session.UserKey : "(not logged in)") + (session.IsPaused ? " paused" : ""));
                }
            });
        }

        /// <summary>
        /// Where the server reports what happens (logins, disconnections); TextWriter.Null silences it.
        /// </summary>
        public TextWriter Log { get; set; }

        /// <summary>
        /// The port the gateway listens on, 0 while stopped.
        /// </summary>
        public int Port
        {
            get { return gateway != null ? gateway.Port : 0; }
        }

        /// <summary>
        /// Room contents from clients; null drops them.
        /// </summary>
        public RoomHandler RoomHandler { get; set; }

        /// <summary>
        /// Where a user who logs in still is, for NtfLoginComplete: a GAME location makes the client go
        /// back into that room. Null, or a null result, means nowhere (the client goes to the lobby).
        /// </summary>
        public Func<Session, P.UserLocation> AttachedLocation { get; set; }

        /// <summary>
        /// After a login was answered OK.
        /// </summary>
        public event Action<Session> LoggedIn;

        /// <summary>
        /// After a connection closed, for whatever reason.
        /// </summary>
        public event Action<Session> SessionClosed;

        public IList<Session> Sessions
        {
            get { return gateway != null ? gateway.Sessions : new List<Session>(); }
        }

        /// <summary>
        /// Listens on 127.0.0.1:port (0 picks a free port; read it from Port), then starts the modules.
        /// </summary>
        public void Start(int port)
        {
            if (gateway != null)
            {
                throw new InvalidOperationException("already started");
            }

            gateway = new Gateway(this);
            gateway.Start(port);
            Report("gateway listening on 127.0.0.1:" + gateway.Port);

            foreach (Type type in typeof(GameServer).Assembly.GetTypes())
            {
                if (typeof(IServerModule).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    IServerModule module = (IServerModule)Activator.CreateInstance(type);
                    modules.Add(module);
                    module.Start(this);
                }
            }
        }

        public void Stop()
        {
            foreach (IServerModule module in modules)
            {
                module.Stop();
            }
            modules.Clear();

            if (gateway != null)
            {
                gateway.Stop();
                gateway = null;
            }
        }

        /// <summary>
        /// Registers the answer of a web contents path ("/lobby"). The call's URL is the configured
        /// contents server base plus the path; the longest registered path the URL's path ends with
        /// answers it.
        /// </summary>
        public void RegisterContents(string path, ContentsHandler handler)
        {
            lock (registryLock)
            {
                contents[path] = handler;
            }
        }

        /// <summary>
        /// Registers the handler of a backend category other than the web gateway and the room
        /// (which have RegisterContents and RoomHandler): kClientToLobby, kClientToFriends.
        /// </summary>
        public void RegisterForward(P.MessageCategory category, ForwardHandler handler)
        {
            lock (registryLock)
            {
                forwards[category] = handler;
            }
        }

        public void RegisterCommand(string name, string help, CommandHandler handler)
        {
            lock (registryLock)
            {
                commands[name] = new KeyValuePair<string, CommandHandler>(help, handler);
            }
        }

        /// <summary>
        /// Runs one console line ("name arg arg..."). False when no command has that name.
        /// </summary>
        public bool ExecuteCommand(string line, TextWriter output)
        {
            string[] words = (line ?? string.Empty).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }

            KeyValuePair<string, CommandHandler> command;
            lock (registryLock)
            {
                if (!commands.TryGetValue(words[0], out command))
                {
                    return false;
                }
            }
            command.Value(words.Skip(1).ToArray(), output);
            return true;
        }

        private List<KeyValuePair<string, KeyValuePair<string, CommandHandler>>> Commands()
        {
            lock (registryLock)
            {
                return commands.ToList();
            }
        }

        internal ContentsHandler FindContents(string url, out string path)
        {
            string urlPath = url ?? string.Empty;
            Uri uri;
            if (Uri.TryCreate(urlPath, UriKind.Absolute, out uri))
            {
                urlPath = uri.AbsolutePath;
            }

            lock (registryLock)
            {
                path = null;
                ContentsHandler found = null;
                foreach (KeyValuePair<string, ContentsHandler> entry in contents)
                {
                    if (urlPath.EndsWith(entry.Key, StringComparison.Ordinal) && (path == null || entry.Key.Length > path.Length))
                    {
                        path = entry.Key;
                        found = entry.Value;
                    }
                }
                return found;
            }
        }

        internal ForwardHandler FindForward(P.MessageCategory category)
        {
            lock (registryLock)
            {
                ForwardHandler handler;
                return forwards.TryGetValue(category, out handler) ? handler : null;
            }
        }

        internal void OnLoggedIn(Session session)
        {
            Action<Session> handler = LoggedIn;
            if (handler != null)
            {
                handler(session);
            }
        }

        internal void OnSessionClosed(Session session)
        {
            Action<Session> handler = SessionClosed;
            if (handler != null)
            {
                handler(session);
            }
        }

        internal void Report(string message)
        {
            TextWriter log = Log;
            if (log != null)
            {
                lock (log)
                {
                    log.WriteLine("[server] " + message);
                }
            }
        }
    }
}
