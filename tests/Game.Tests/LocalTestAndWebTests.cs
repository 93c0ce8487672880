using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DataPool;
using KLP;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The local test screen and the web host's start, from the start's scene table and commands.
    /// </summary>
    public class LocalTestAndWebTests : IDisposable
    {
        TestGame game;

        public LocalTestAndWebTests()
        {
            // Singletons and prefs are reset before and after each test so no state carries
            // between tests.
            TestGame.FreshProcess();
        }

        public void Dispose()
        {
            if (game != null)
                game.Dispose();
            TestGame.FreshProcess();
        }

        void Until(Func<bool> condition)
        {
            // Waits up to 300 and reports the game's output when the condition never holds.
            Assert.True(game.WaitFor(condition, 300f), game.Output);
        }

        static string Message()
        {
            var label = GameObject.Find("LocalTest/labelMessage");
            return label != null ? label.GetComponent<UILabel>().text : null;
        }

        [Fact]
        public void LocalTestRefusesBadFieldsThenLogsInAndReachesTheLobby()
        {
            game = new TestGame();
            SceneManager.LoadScene("localtest");
            // Typing waits until the screen is ready and the game config has a server host.
            Until(() => Message() == "Ready!" && GalvelioConfig.Instance.GetGameConfig("gameserver.host") != "");

            game.Run("type inputUSN abc", "send LocalTest OnClickConnect");
            Assert.Equal("Please enter a number in USN Field", Message());
            game.Run("type inputUSN 123", "type inputCategory 0", "send LocalTest OnClickCreateRoom");
            Assert.Equal("Please enter a number bigger than 0 in Categroy Field", Message());
            // A refused field opens no session on the server.
            Assert.Empty(game.Host.Server.Sessions);

            game.Run("send LocalTest OnClickConnect");
            Until(() => SceneManager.GetActiveScene().name == "lobby" && Sequence.Instance.State == Sequence.ClientState.LobbyIn);
            // The typed USN is sent as the login user key.
            Assert.Equal("123", game.Host.Server.Sessions.Single(s => s.IsLoggedIn).UserKey);
            Assert.Equal(123, MyInfo.Instance.USN);
            Assert.Equal(123, PlayerPrefs.GetInt("LocalTest.USN", 0));
            Assert.Equal("127.0.0.1", PlayerPrefs.GetString("LocalTest.NCS_IP", ""));
            Assert.True(KLPConnector.Instance.IsConnected);
            Assert.Equal("Korean", Localization.instance.currentLanguage);

            game.Run("quit");
            Assert.True(EngineHost.QuitRequested);
            Assert.False(KLPConnector.Instance.IsConnected);
        }

        [Fact]
        public void WebStartupFillsTheAccountAndTheConfig()
        {
            // The web start reads its account and config from the JSON file, so no server is
            // needed.
            game = new TestGame(withServer: false);
            string sample = Path.Combine(RepoRoot(), "Player", "web-startup.json");

            string output = game.Run("web " + sample);
            Assert.Contains("ExternalCall seastar.game.sendWeb(EVENT_LOG, WebStartUpSuccess, Startup, 80, 0, )", output);
            Assert.True(SequenceWeb.Instance.ValidSession);
            Assert.Equal(1001, MyInfo.Instance.USN);
            Assert.Equal("webuser001@127.0.0.1", MyInfo.Instance.UID);
            Assert.Equal("WebUser001", MyInfo.Instance.NickName);
            Assert.Equal("chavatar-03", MyInfo.Instance.ProfileImage);
            Assert.Equal("S", MyInfo.Instance.UserType);
            Assert.Equal("web-token-1001", MyInfo.Instance.AuthKey);
            Assert.Equal("live", ClientInfo.Instance.Environment);
            Assert.Equal("Korean", Localization.instance.currentLanguage);
            Assert.Equal("서버와 연결이 종료되었습니다.", Localization.Localize("Popup.Disconnected.Message"));
            Assert.Equal("web-reward-1", PlayerPrefs.GetString("reward_id"));
            Assert.Equal("127.0.0.1", GalvelioConfig.Instance.GetGameConfig("gameserver.host"));
            Assert.Equal(20001, GalvelioConfig.Instance.GetGameConfig("gameserver.port", 0));
            Assert.Equal("http://127.0.0.1:20080/contents", GalvelioConfig.Instance.GetGameConfig("url.contents_server"));

            // A start that reports an error leaves the account as it was.
            string failed = Path.Combine(Path.GetTempPath(), "web-startup-" + Guid.NewGuid().ToString("N") + ".json");
            // Reports error 7 with a different usn. That usn must not replace the 1001 set above.
            File.WriteAllText(failed, "{ \"errorcode\": \"7\", \"usn\": 2002 }");
            try
            {
                game.Run("web " + failed);
            }
            finally
            {
                File.Delete(failed);
            }
            Assert.Equal(1001, MyInfo.Instance.USN);
        }

        /// <summary>The repository, two folders above this file (tests/Game.Tests).</summary>
        static string RepoRoot([CallerFilePath] string thisFile = "")
        {
            // CallerFilePath gives this source file's path at compile time. Two folders up from
            // tests/Game.Tests is the repository root.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", ".."));
        }
    }
}
