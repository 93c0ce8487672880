// Part of the stand-in game server (stands in for the real gateway and its backends on 127.0.0.1):
// its plain HTTP side, in place of the config CDN, the chat word list, the membership web API,
// the asset bundle and image hosts and the event pages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace Server
{
    /// <summary>
    /// The HTTP settings and state of one GameServer (see HttpServerExtensions).
    /// </summary>
    internal class WebState
    {
        private static readonly ConditionalWeakTable<GameServer, WebState> states = new ConditionalWeakTable<GameServer, WebState>();

        public int RequestedPort = HttpServer.DefaultPort;
        public int Port;
        public int LastPort;
        public string MinAppVersion = HttpServer.DefaultMinAppVersion;
        public readonly Members Members = new Members();

        public static WebState Of(GameServer server)
        {
            return states.GetValue(server, s => new WebState());
        }
    }

    public static class HttpServerExtensions
    {
        /// <summary>
        /// The port the HTTP side listens on at the next Start: HttpServer.DefaultPort unless set;
        /// 0 picks a free port (read it with HttpPort after Start).
        /// </summary>
        public static void SetHttpPort(this GameServer server, int port)
        {
            WebState.Of(server).RequestedPort = port;
        }

        /// <summary>
        /// The port the HTTP side listens on, 0 while stopped.
        /// </summary>
        public static int HttpPort(this GameServer server)
        {
            return WebState.Of(server).Port;
        }

        /// <summary>
        /// "http://127.0.0.1:{HttpPort}".
        /// </summary>
        public static string HttpBaseUrl(this GameServer server)
        {
            return "http://127.0.0.1:" + server.HttpPort().ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// What the client's settings name as ConfigURL: HttpBaseUrl + "/config.json".
        /// </summary>
        public static string ConfigUrl(this GameServer server)
        {
            return server.HttpBaseUrl() + "/config.json";
        }

        /// <summary>
        /// The lowest app version config.json lets in ("app_info.min_req_version"); an older
        /// client shows the update popup. HttpServer.DefaultMinAppVersion unless set.
        /// </summary>
        public static void SetMinAppVersion(this GameServer server, string version)
        {
            WebState.Of(server).MinAppVersion = version ?? string.Empty;
        }

        public static string MinAppVersion(this GameServer server)
        {
            return WebState.Of(server).MinAppVersion;
        }
    }

    /// <summary>
    /// A plain HTTP/1.1 server on 127.0.0.1 (one request per connection). It serves:
    /// /config.json (the client's settings: gateway host and port, contents base URL, app
    /// version, web pages), /filter_webgame (the chat word list: Base64 of code page 949 XML),
    /// /en/api/... (the membership web calls), /assetbundle/{platform}/{scene} (bundle bytes),
    /// /img/... (banner and profile images) and the web pages the config names.
    /// </summary>
    public class HttpServer : IServerModule
    {
        public const int DefaultPort = 20080;
        public const string DefaultMinAppVersion = "1.0.0";

        /// <summary>
        /// The version of the bundles config.json announces ("assetbundle.{scene}.version").
        /// </summary>
        public const int BundleVersion = 1;

        /// <summary>
        /// The salt the chat word list's check key is made with (GameChatFilter).
        /// </summary>
        private const string FilterKeySalt = "YOUR_FILTER_KEY_SALT";

        private static readonly string[] BundleScenes = { "Baccarat" };

        private static readonly string[] ProhibitedWords = { "씨발", "시발", "개새끼", "병신", "미친놈", "바보", "멍청이", "사기꾼", "fuck", "shit" };

        // A 4 x 4 blue PNG: every banner, event and profile image.
        private static readonly byte[] Image = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGMwSDgARwzEcQAZUhUBrbzGmgAAAABJRU5ErkJggg==");

        private GameServer server;
        private WebState state;
        private TcpListener listener;
        private Thread acceptThread;

        static HttpServer()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public void Start(GameServer server)
        {
            this.server = server;
            state = WebState.Of(server);
            // Asked for any free port: the port of the last start again if it is still free, so a
            // client that read the configured addresses finds the server again after a restart.
            listener = null;
            if (state.RequestedPort == 0 && state.LastPort != 0)
            {
                try
                {
                    listener = new TcpListener(IPAddress.Loopback, state.LastPort);
                    listener.Start();
                }
                catch (SocketException)
                {
                    listener = null;
                }
            }
            if (listener == null)
            {
                listener = new TcpListener(IPAddress.Loopback, state.RequestedPort);
                listener.Start();
            }
            state.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            state.LastPort = state.Port;

            acceptThread = new Thread(AcceptLoop);
            acceptThread.IsBackground = true;
            acceptThread.Name = "HttpAccept";
            acceptThread.Start();

            server.RegisterCommand("minversion", "[V]: shows or sets the lowest app version config.json lets in", (args, output) =>
            {
                if (args.Length > 0)
                {
                    server.SetMinAppVersion(args[0]);
                }
                output.WriteLine("  app_info.min_req_version = " + server.MinAppVersion());
            });
            server.Report("http listening on " + server.ConfigUrl());
        }

        public void Stop()
        {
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
            state.Port = 0;
        }

        private void AcceptLoop()
        {
            TcpListener current = listener;
            while (true)
            {
                TcpClient client;
                try
                {
                    client = current.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        #region HTTP
        private class Request
        {
            public string Method;
            public string Path;
            public Dictionary<string, string> Query = new Dictionary<string, string>();
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public byte[] Body = new byte[0];
        }

        private class Response
        {
            public int Status = 200;
            public string ContentType = "text/plain; charset=utf-8";
            public byte[] Body = new byte[0];

            public static Response Text(string text, string contentType)
            {
                Response response = new Response();
                response.ContentType = contentType;
                response.Body = Encoding.UTF8.GetBytes(text);
                return response;
            }

            public static Response Status404()
            {
                Response response = Text("not found", "text/plain; charset=utf-8");
                response.Status = 404;
                return response;
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    Request request = Read(stream);
                    if (request == null)
                    {
                        return;
                    }
                    Response response;
                    try
                    {
                        response = Answer(request);
                    }
                    catch (Exception e)
                    {
                        server.Report("http " + request.Path + " failed: " + e);
                        response = Response.Text("server error", "text/plain; charset=utf-8");
                        response.Status = 500;
                    }
                    Write(stream, response);
                }
                catch (Exception)
                {
                    // The client went away.
                }
            }
        }

        private static Request Read(Stream stream)
        {
            MemoryStream head = new MemoryStream();
            int matched = 0;
            while (matched < 4)
            {
                int b = stream.ReadByte();
                if (b < 0 || head.Length > 65536)
                {
                    return null;
                }
                head.WriteByte((byte)b);
                matched = (b == (matched % 2 == 0 ? '\r' : '\n')) ? matched + 1 : (b == '\r' ? 1 : 0);
            }

            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string[] first = lines[0].Split(' ');
            if (first.Length < 2)
            {
                return null;
            }

            Request request = new Request();
            request.Method = first[0].ToUpperInvariant();
            string target = first[1];
            int question = target.IndexOf('?');
            request.Path = WebUtility.UrlDecode(question >= 0 ? target.Substring(0, question) : target);
            if (question >= 0)
            {
                ParseForm(target.Substring(question + 1), request.Query);
            }
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0)
                {
                    request.Headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
                }
            }

            string lengthText;
            int length;
            if (request.Headers.TryGetValue("Content-Length", out lengthText) && int.TryParse(lengthText, out length) && length > 0)
            {
                if (length > 1 << 20)
                {
                    return null;
                }
                request.Body = new byte[length];
                int read = 0;
                while (read < length)
                {
                    int n = stream.Read(request.Body, read, length - read);
                    if (n <= 0)
                    {
                        return null;
                    }
                    read += n;
                }
            }
            return request;
        }

        private static void ParseForm(string text, Dictionary<string, string> into)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int equals = pair.IndexOf('=');
                string name = WebUtility.UrlDecode(equals >= 0 ? pair.Substring(0, equals) : pair);
                string value = equals >= 0 ? WebUtility.UrlDecode(pair.Substring(equals + 1)) : string.Empty;
                into[name] = value;
            }
        }

        private static void Write(Stream stream, Response response)
        {
            string reason = response.Status == 200 ? "OK" : response.Status == 404 ? "Not Found" : response.Status == 403 ? "Forbidden" : "Internal Server Error";
            string head = "HTTP/1.1 " + response.Status + " " + reason + "\r\n" +
                "Content-Type: " + response.ContentType + "\r\n" +
                "Content-Length: " + response.Body.Length + "\r\n" +
                "Cache-Control: no-cache\r\n" +
                "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(response.Body, 0, response.Body.Length);
            stream.Flush();
        }
        #endregion

        private Response Answer(Request request)
        {
            string path = request.Path;
            if (path == "/config.json")
            {
                return Response.Text(ConfigJson(), "application/json; charset=utf-8");
            }
            if (path == "/filter_webgame")
            {
                return ChatFilter(request);
            }
            if (path.StartsWith("/en/api/", StringComparison.Ordinal))
            {
                Dictionary<string, string> form = new Dictionary<string, string>(request.Query);
                ParseForm(Encoding.UTF8.GetString(request.Body), form);
                return Response.Text(state.Members.Call(path.Substring("/en/api/".Length), form), "application/json; charset=utf-8");
            }
            if (path.StartsWith("/assetbundle/", StringComparison.Ordinal))
            {
                return Bundle(path.Substring("/assetbundle/".Length), request);
            }
            if (path.StartsWith("/img/", StringComparison.Ordinal))
            {
                Response image = new Response();
                image.ContentType = "image/png";
                image.Body = Image;
                return image;
            }
            string title;
            if (Pages().TryGetValue(path.Split('/').Skip(1).FirstOrDefault() ?? string.Empty, out title))
            {
                return Response.Text("<html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body><h1>" + title + "</h1><p>" + WebUtility.HtmlEncode(path) + "</p></body></html>", "text/html; charset=utf-8");
            }
            return Response.Status404();
        }

        /// <summary>
        /// The web pages config.json and the banners point at, by their first path segment.
        /// </summary>
        private static Dictionary<string, string> Pages()
        {
            return new Dictionary<string, string>
            {
                { "event", "이벤트" },
                { "guide", "게임 가이드" },
                { "help", "고객 센터" },
                { "terms", "이용 약관" },
                { "privacy", "개인정보 처리방침" },
                { "fanpage", "팬 페이지" },
                { "review", "리뷰" },
                { "install", "앱 설치" },
                { "police", "보안 비밀번호" },
            };
        }

        /// <summary>
        /// config.json: the same settings under "android" and "pc" (the client's platform "M" or
        /// "P"), flattened by the client into lower-case dotted keys.
        /// </summary>
        private string ConfigJson()
        {
            string web = server.HttpBaseUrl();
            JsonObject config = new JsonObject();

            JsonObject gameserver = new JsonObject();
            gameserver["host"] = "127.0.0.1";
            gameserver["port"] = server.Port;
            gameserver["timeout"] = 10000;
            config["gameserver"] = gameserver;

            JsonObject url = new JsonObject();
            url["contents_server"] = web + "/contents";
            url["assetbundle"] = web + "/assetbundle";
            url["chat_filter"] = web + "/filter_webgame";
            url["guide_home_url"] = web + "/guide/{0}/index.html";
            url["review_url"] = web + "/review";
            url["police_punished_password"] = web + "/police";
            config["url"] = url;

            JsonObject appInfo = new JsonObject();
            appInfo["min_req_version"] = state.MinAppVersion;
            appInfo["install_url"] = web + "/install";
            config["app_info"] = appInfo;

            JsonObject membership = new JsonObject();
            membership["termsurl"] = web + "/terms";
            membership["privacyurl"] = web + "/privacy";
            membership["fanpageurl"] = web + "/fanpage";
            membership["helpurl"] = web + "/help/{0}/{1}.html";
            membership["profileimageurl"] = web + "/img/profile/{0}/{1}";
            config["membership"] = membership;

            JsonObject eventPopup = new JsonObject();
            eventPopup["name"] = "eventpopup_" + Bulletin.Of(server).Opened.ToString("yyyyMMdd");
            config["eventpopup"] = eventPopup;

            JsonObject bundles = new JsonObject();
            foreach (string scene in BundleScenes)
            {
                JsonObject bundle = new JsonObject();
                bundle["version"] = BundleVersion;
                bundles[scene] = bundle;
            }
            config["assetbundle"] = bundles;

            JsonObject root = new JsonObject();
            root["android"] = config;
            root["pc"] = config.DeepClone();
            return ContentsReply.Json(root);
        }

        /// <summary>
        /// The prohibited words: Base64 of code page 949 XML, one /root/r element per word, the
        /// word in an attribute. The check key must be MD5 of the time stamp and the salt.
        /// </summary>
        private static Response ChatFilter(Request request)
        {
            string stamp;
            string key;
            request.Query.TryGetValue("tStamp", out stamp);
            request.Query.TryGetValue("chk_key", out key);
            string expected = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes((stamp ?? string.Empty) + FilterKeySalt))).ToLowerInvariant();
            if (string.IsNullOrEmpty(stamp) || !string.Equals(key, expected, StringComparison.OrdinalIgnoreCase))
            {
                Response refused = Response.Text("bad key", "text/plain; charset=utf-8");
                refused.Status = 403;
                return refused;
            }

            StringBuilder xml = new StringBuilder();
            xml.Append("<root>");
            for (int i = 0; i < ProhibitedWords.Length; i++)
            {
                xml.Append("<r w").Append(i).Append("=\"").Append(WebUtility.HtmlEncode(ProhibitedWords[i])).Append("\"/>");
            }
            xml.Append("</root>");
            string base64 = Convert.ToBase64String(Encoding.GetEncoding(949).GetBytes(xml.ToString()));
            return Response.Text(base64, "text/plain; charset=us-ascii");
        }

        /// <summary>
        /// A scene's bundle: some bytes naming the scene and version (the engine stand-in only
        /// needs non-empty bytes). Only the scenes config.json announces exist.
        /// </summary>
        private static Response Bundle(string rest, Request request)
        {
            string[] parts = rest.Split('/');
            if (parts.Length != 2 || !BundleScenes.Contains(parts[1], StringComparer.OrdinalIgnoreCase))
            {
                return Response.Status404();
            }
            string version;
            request.Query.TryGetValue("v", out version);
            Response response = new Response();
            response.ContentType = "application/octet-stream";
            response.Body = Encoding.UTF8.GetBytes("bundle " + parts[0] + "/" + parts[1] + " v" + (version ?? BundleVersion.ToString(CultureInfo.InvariantCulture)));
            return response;
        }
    }

    /// <summary>
    /// The membership web API (MembershipUtil.WebRequest: {APIHost}/en/api/{path}, a form, and a
    /// JSON answer whose "code" is 1 on success): guest and e-mail accounts with their access
    /// tokens, kept in memory.
    /// </summary>
    internal class Members
    {
        private class Member
        {
            public string Token;
            public int Usn;
            public string Route;
            public string Email;
            public string Password;
            public string Nickname;
        }

        private const int CodeOk = 1;
        private const int CodeNoAccount = 203;
        private const int CodeWrongPassword = 204;
        private const int CodeExists = 205;

        private readonly object sync = new object();
        private readonly Dictionary<string, Member> byToken = new Dictionary<string, Member>();
        private readonly Dictionary<string, Member> byEmail = new Dictionary<string, Member>(StringComparer.OrdinalIgnoreCase);
        private int nextUsn = 500000;

        public string Call(string path, Dictionary<string, string> form)
        {
            lock (sync)
            {
                switch (path)
                {
                    case "account_mobile/join":
                        return Join(form);
                    case "auth_mobile/login":
                    case "valid/token":
                        {
                            Member member = ByToken(form);
                            return member != null ? Signed(member) : Failed(CodeNoAccount, "로그인 정보가 없습니다.");
                        }
                    case "valid/account":
                        {
                            Member member = ByEmail(form);
                            if (member == null)
                            {
                                return Failed(CodeNoAccount, "가입되지 않은 계정입니다.");
                            }
                            return member.Password == Field(form, "passwd") ? Signed(member) : Failed(CodeWrongPassword, "비밀번호가 맞지 않습니다.");
                        }
                    case "account/exists":
                        return ByEmail(form) != null ? Done() : Failed(CodeWrongPassword, "가입되지 않은 계정입니다.");
                    case "passwd/change":
                        {
                            Member member = ByToken(form);
                            if (member == null)
                            {
                                return Failed(CodeNoAccount, "로그인 정보가 없습니다.");
                            }
                            member.Password = Field(form, "passwd");
                            return Done();
                        }
                    case "passwd/mail":
                        return ByEmail(form) != null ? Done() : Failed(CodeWrongPassword, "가입되지 않은 계정입니다.");
                    case "logout/user":
                        return ByToken(form) != null ? Done() : Failed(CodeNoAccount, "로그인 정보가 없습니다.");
                    default:
                        return Failed(202, "알 수 없는 요청입니다.");
                }
            }
        }

        private static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>
        /// The client escapes the token once more before putting it in the form.
        /// </summary>
        private Member ByToken(Dictionary<string, string> form)
        {
            Member member;
            string token = WebUtility.UrlDecode(Field(form, "acc_token"));
            return byToken.TryGetValue(token, out member) ? member : null;
        }

        private Member ByEmail(Dictionary<string, string> form)
        {
            string email = DecodeEmail(Field(form, "email"));
            Member member;
            return email.Length > 0 && byEmail.TryGetValue(email, out member) ? member : null;
        }

        private static string DecodeEmail(string base64)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Route "G" makes a guest; route "S" an e-mail account (refused if the e-mail is taken).
        /// </summary>
        private string Join(Dictionary<string, string> form)
        {
            Member member = new Member();
            member.Route = Field(form, "route") == "S" ? "S" : "G";
            if (member.Route == "S")
            {
                member.Email = DecodeEmail(Field(form, "email"));
                member.Password = Field(form, "passwd");
                if (member.Email.Length == 0)
                {
                    return Failed(202, "이메일이 없습니다.");
                }
                if (byEmail.ContainsKey(member.Email))
                {
                    return Failed(CodeExists, "이미 가입된 계정입니다.");
                }
                byEmail[member.Email] = member;
            }
            member.Usn = ++nextUsn;
            member.Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            member.Nickname = (member.Route == "S" ? member.Email.Split('@')[0] : "Guest") + member.Usn;
            byToken[member.Token] = member;
            return Signed(member);
        }

        private static string Signed(Member member)
        {
            JsonObject body = new JsonObject();
            body["acc_token"] = member.Token;
            body["usn"] = member.Usn.ToString(CultureInfo.InvariantCulture);
            body["usr_id"] = member.Email ?? ("guest" + member.Usn);
            body["nickname"] = member.Nickname;
            body["mem_type"] = member.Route;
            body["img_url"] = string.Empty;
            body["push_receive"] = "Y";
            body["acctoken_save"] = "no";
            body["nation_eng"] = "KOR";
            JsonObject reply = new JsonObject();
            reply["code"] = CodeOk;
            reply["body"] = body;
            return ContentsReply.Json(reply);
        }

        private static string Done()
        {
            JsonObject reply = new JsonObject();
            reply["code"] = CodeOk;
            reply["body"] = new JsonObject();
            return ContentsReply.Json(reply);
        }

        private static string Failed(int code, string message)
        {
            JsonObject body = new JsonObject();
            body["msg"] = message;
            JsonObject reply = new JsonObject();
            reply["code"] = code;
            reply["body"] = body;
            return ContentsReply.Json(reply);
        }
    }
}
