using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DataPool;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SharedTests
    {
        /// <summary>
        /// Three servers with timeouts 100, 200 and 300; "abc" in the policy ports cannot be read
        /// as a number.
        /// </summary>
        const string ServersConfig = "{\"gameServers\":[{\"host\":\"127.0.0.1\",\"port\":1,\"timeout\":100},"
            + "{\"host\":\"127.0.0.2\",\"port\":2,\"timeout\":200},{\"host\":\"127.0.0.3\",\"port\":3,\"timeout\":300}],"
            + "\"gameservers_policy_ports\":\"843,abc\"}";

        [Fact]
        public void DefaultBettingChipIsFoundAmongTheChips()
        {
            var channel = new TableGameChannelData { chips = new List<long> { 100, 500, 1000, 5000, 10000 }, defaultBettingMoney = 500 };
            // 500 is at index 1.
            Assert.Equal(1, channel.FindDefaultBettingChipIndex());
            channel.defaultBettingMoney = 700;
            // 700 is not among the chips, so index 0 comes back.
            Assert.Equal(0, channel.FindDefaultBettingChipIndex());
        }

        [Fact]
        public void AppVersionIsOldOnlyWhenLowerAtTheFirstDifferentSegment()
        {
            // Segments compare as numbers: 9 is lower than 10.
            Assert.True(MarketAppInfo.IsMineIsOld("1.9", "1.10"));
            // A missing segment loses to 1 but ties with 0, as the next line shows.
            Assert.True(MarketAppInfo.IsMineIsOld("1.2", "1.2.1"));
            Assert.False(MarketAppInfo.IsMineIsOld("1.2", "1.2.0"));
            Assert.False(MarketAppInfo.IsMineIsOld("2.0", "1.10.3"));
            // A segment that is not a number, or an empty version, does not count as old.
            Assert.False(MarketAppInfo.IsMineIsOld("1.x", "1.2"));
            Assert.False(MarketAppInfo.IsMineIsOld("", "1.2"));
        }

        /// <summary>Each server of the list in the order ClientInfo hands them to NSAPInfo.</summary>
        static List<string> ServerList()
        {
            ClientInfo info = ClientInfo.Instance;
            info.ReadConnectionNSAP();
            var list = new List<string>();
            for (int i = 0; i < info.ConnectionNSAPCount(); i++)
            {
                // The index picks which entry SetAppInfoNSAP copies into NSAPInfo.
                info.indexConnectionNSAP = i;
                info.SetAppInfoNSAP();
                list.Add(NSAPInfo.Instance.host + ":" + NSAPInfo.Instance.port + "/" + NSAPInfo.Instance.timeout);
            }
            // Reset to the first entry once every entry has been read.
            info.indexConnectionNSAP = 0;
            return list;
        }

        [Fact]
        public void ClientInfoListsTheServersWithTheLastGoodOneFirst()
        {
            using (new EngineScope())
            {
                try
                {
                    Assert.True(GalvelioConfig.Instance.ParseConfig(0, ServersConfig));
                    ClientInfo.Instance.RecordSuccessHostPort("success_gameserver_hostport", "127.0.0.3", 3);
                    List<string> list = ServerList();
                    Assert.Equal(new[] { "127.0.0.3:3", "127.0.0.2:2", "127.0.0.1:1" }, list.ConvertAll(s => s.Split('/')[0]));
                    // 843 is kept, and DEFAULT_POLICY_PORT takes the place of "abc".
                    Assert.Equal(new[] { 843, ClientInfo.DEFAULT_POLICY_PORT }, NSAPInfo.Instance.policy_ports);

                    // Without a server list, the single gameserver entry with the default port.
                    Assert.True(GalvelioConfig.Instance.ParseConfig(0, "{\"gameserver\":{\"host\":\"127.0.0.9\"}}"));
                    // Port and timeout fall back to the defaults when the entry leaves them out.
                    Assert.Equal(new[] { "127.0.0.9:" + ClientInfo.DEFAULT_CONNECTION_PORT + "/" + ClientInfo.DEFAULT_CONNECTION_TIMEOUT }, ServerList());
                }
                finally
                {
                    // GalvelioConfig.Instance outlives the scope, so its config is cleared for
                    // later tests.
                    GalvelioConfig.Instance.ClearConfig();
                }
            }
        }

        [Fact]
        public void ClientInfoKeepsEachServersTimeoutWhenItReordersThem()
        {
            using (new EngineScope())
            {
                try
                {
                    GalvelioConfig.Instance.ParseConfig(0, ServersConfig);
                    ClientInfo.Instance.RecordSuccessHostPort("success_gameserver_hostport", "127.0.0.3", 3);
                    Assert.Equal(new[] { "127.0.0.3:3/300", "127.0.0.2:2/200", "127.0.0.1:1/100" }, ServerList());
                }
                finally
                {
                    GalvelioConfig.Instance.ClearConfig();
                }
            }
        }

        [Fact]
        public void GalvelioConfigReadsThePlatformSectionOfConfigJson()
        {
            const string json = "{\"pc\":{\"gameServers\":[]},\"android\":{\"gameServers\":[{\"host\":\"127.0.0.1\",\"port\":20001}],"
                + "\"app_info\":{\"min_req_version\":\"1.2.0\",\"review\":true},"
                + "\"url\":{\"contents_server\":\"http://127.0.0.1/contents\",\"pokerchip_shop_param\":\"com.shop?a=1&b=2\"}}}";
            // Port 0 lets the system choose a free port, which is released for HttpListener to
            // take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            string asked = null;
            // GetContext blocks, so the one request is served on its own thread.
            var serving = new Thread(() =>
            {
                try
                {
                    // Once the listener is closed, GetContext throws HttpListenerException, which
                    // ends the thread if no request came.
                    HttpListenerContext c = http.GetContext();
                    asked = c.Request.Url.PathAndQuery;
                    byte[] body = Encoding.UTF8.GetBytes(json);
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
                catch (HttpListenerException) { }
            });
            serving.Start();
            using (new EngineScope())
            {
                try
                {
                    bool done = false;
                    string error = null;
                    var host = new GameObject("host").AddComponent<Recorder>();
                    host.StartCoroutine(GalvelioConfig.Instance.ReadConfigFromConfigJsonCDN("http://127.0.0.1:" + port + "/config.json", 10f, () => done = true, e => error = e));
                    // Up to 2000 frames with a 2 ms sleep each, at least 4 seconds, before the
                    // asserts run.
                    for (int i = 0; i < 2000 && !done && error == null; i++)
                    {
                        EngineHost.Frame();
                        Thread.Sleep(2);
                    }

                    Assert.Null(error);
                    Assert.True(done);
                    // The request adds p= and 14 digits to the path.
                    Assert.Matches(@"^/config\.json\?p=\d{14}$", asked);
                    GalvelioConfig config = GalvelioConfig.Instance;
                    // Only the android section is read: pc lists no servers, yet the count is 1.
                    Assert.Equal("1", config.GetGameConfig("gameServers.count"));
                    // Keys match regardless of letter case.
                    Assert.Equal("127.0.0.1", config.GetGameConfig("GAMESERVERS[0].HOST"));
                    Assert.Equal(20001, config.GetGameConfig("gameservers[0].port", 0));
                    Assert.True(config.GetGameConfig("app_info.review", false));
                    Assert.Equal("1.2.0", config.GetGameConfig("app_info.min_req_version"));
                    // The shop parameter is split at the '?', which stays with the intent part.
                    Assert.Equal("com.shop", ContentsInfo.Instance.pokerChipShopByPass.packageName);
                    Assert.Equal("?a=1&b=2", ContentsInfo.Instance.pokerChipShopByPass.intentParam);
                }
                finally
                {
                    GalvelioConfig.Instance.ClearConfig();
                    // Closing the listener ends a waiting GetContext, so Join returns.
                    http.Close();
                    serving.Join();
                }
            }
        }
    }
}
