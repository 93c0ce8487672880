using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using DataPool;
using KLP;
using Player;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The session and lobby jobs, each from the start's
    /// scene table against the stand-in server in the same process.
    /// </summary>
    public class SessionAndLobbyTests : IDisposable
    {
        TestGame game;

        public SessionAndLobbyTests()
        {
            TestGame.FreshProcess();
        }

        public void Dispose()
        {
            if (game != null)
                game.Dispose();
            TestGame.FreshProcess();
        }

        GameServer Server { get { return game.Host.Server; } }

        /// <summary>
        /// Runs frames until the condition holds, within 300 s of game time. Frames are paced at 5 ms of
        /// real time (about seven times faster than the game's clock): the game's own time-outs (10 s for
        /// a reconnect, 5 s for config.json) then still leave the server's replies room on a busy machine.
        /// </summary>
        void Until(Func<bool> condition)
        {
            for (float t = 0; t < 300f && !condition(); t += EngineHost.FrameTime)
            {
                EngineHost.Frame();
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(condition(), game.Output + "--- the screen:\n" + game.Show() + "\n--- state: " + Sequence.Instance.State
                + ", sessions " + string.Join(",", (Server != null ? Server.Sessions : new List<Session>()).Select(x => x.Id + (x.IsLoggedIn ? "+" : "-"))) + ", time " + Time.time);
        }

        /// <summary>Whether a web contents call of that path waits for its answer.</summary>
        static bool PendingCall(string path)
        {
            var handlers = (System.Collections.IDictionary)typeof(SequenceContents).GetField("apiHandler", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(SequenceContents.Instance);
            return handlers.Contains(path);
        }

        string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

        static GameObject Popup(string name)
        {
            return Host.OpenPopups().FirstOrDefault(p => p.name.StartsWith(name));
        }

        static T Find<T>() where T : Component
        {
            // GetComponents: GetComponent on a placeholder would give it one.
            return EngineHost.AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
        }

        string Console(string command)
        {
            var output = new StringWriter();
            Assert.True(Server.ExecuteCommand(command, output));
            return output.ToString();
        }

        Account Account()
        {
            return Server.Accounts().Get(Server.Sessions.First(s => s.IsLoggedIn));
        }

        /// <summary>Starts the program and waits for the lobby with its channels.</summary>
        void StartToLobby()
        {
            game = new TestGame();
            Until(() => Scene == "lobby" && Sequence.Instance.State == Sequence.ClientState.LobbyIn
                && (Find<DailyBonus>() != null || Find<ChannelItem>() != null));
        }

        /// <summary>
        /// Starts to the lobby and claims the day's bonus, as a first entry of the day shows it; the
        /// running event's popup counts as seen already.
        /// </summary>
        void StartToLobbyPanel()
        {
            StartToLobby();
            Until(() => Find<DailyBonus>() != null);
            global::PlayerPrefs.SetString(CommonTools.GetStringConcatUSN(GalvelioConfig.Instance.GetGameConfig("eventpopup.name")), "true");
            game.Run("send DailyBonus OnClickClaim");
            Until(() => Find<LobbyUI>() != null && Find<ChannelItem>() != null && !Host.OpenPopups().Any());
        }

        /// <summary>From the lobby to the first channel's table, past a first entry's game guide.</summary>
        internal static void EnterTable(TestGame game, Action<Func<bool>> until)
        {
            Func<string> scene = () => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            EngineHost.AllGameObjects().First(g => g.name == "BaccaratChannelItem(Clone)").SendMessage("EnterGameRoom");
            until(() => scene() != "lobby" || Popup("PopupGameGuide") != null);
            if (scene() == "lobby")
                game.Run("send PopupGameGuide_baccarat(Clone) OnClose");
            until(() => scene() == "Baccarat" && GameNetwork.isGameMsgEnable);
        }

        void EnterTable()
        {
            EnterTable(game, Until);
        }

        [Fact]
        public void StartSignsInWithTheSettingsUserAndLoadsTheLobby()
        {
            StartToLobby();

            Assert.Contains("scene: intro", game.Output);
            Assert.Contains("scene: Loading", game.Output);
            Assert.Contains("scene: lobby", game.Output);
            Assert.Equal(1001, MyInfo.Instance.USN);
            Assert.Equal("Tester", MyInfo.Instance.NickName);
            Assert.Equal(Server.HttpBaseUrl() + "/contents", GalvelioConfig.Instance.GetGameConfig("url.contents_server"));
        }

        // The start's check: config.json cannot be read three times.
        [Fact]
        public void ConfigThatCannotBeReadEndsInTheTerminationPopup()
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            GalvelioEnvironment.Instance.Value.ConfigURL = "http://127.0.0.1:" + port + "/config.json";

            game = new TestGame(withServer: false);

            Until(() => Popup("PopupTermination") != null);
            Assert.Equal("intro", Scene);
        }

        [Fact]
        public void LoginOpensTheSessionAndFetchesTheLobbyContents()
        {
            StartToLobby();

            var session = Server.Sessions.Single();
            Assert.True(session.IsLoggedIn);
            Assert.Equal(Sequence.ClientState.LobbyIn, Sequence.Instance.State);
            Until(() => MyInfo.Instance.PokerMoney == Account().Money);
            Assert.Equal(3, ContentsInfo.Instance.baccaratChannelData.Count);
        }

        // The lobby's check: an error answer to /channel_info is asked again (at most twice in a row) with the same handler.
        [Fact]
        public void ChannelInfoErrorIsAskedAgainWithTheSameHandler()
        {
            StartToLobby();
            int answered = 0;
            var contents = SequenceContents.Instance;
            contents.APICall("/channel_info", (message, json) => answered++);

            var error = new KLP.AnsBribevelBusinessContents();
            error.URL = GalvelioConfig.Instance.GetGameConfig("url.contents_server") + "/channel_info";
            error.BusinessContentsMessage = "{\"status\":\"ERROR\",\"code\":221}";
            var onApiCall = typeof(SequenceContents).GetMethod("OnAPICall", BindingFlags.Instance | BindingFlags.NonPublic);
            onApiCall.Invoke(contents, new object[] { error });

            Until(() => answered == 1);

            // Errors in a row: the first two are asked again with no popup, the third shows it.
            error.BusinessContentsMessage = "{\"status\":\"ERROR\",\"code\":202}";
            contents.APICall("/channel_info", (message, json) => answered++);
            for (int i = 0; i < 3; i++)
            {
                Assert.Null(Popup("PopupCommonForm"));
                onApiCall.Invoke(contents, new object[] { error });
            }
            Assert.NotNull(Popup("PopupCommonForm"));
        }

        [Fact]
        public void LogoutZeroesTheMoneyClosesTheConnectionAndLoadsIntro()
        {
            StartToLobbyPanel();
            Assert.True(MyInfo.Instance.PokerMoney > 0);
            long moneyAtIntro = -1;
            bool connectedAtIntro = true;
            EngineHost.SceneLoaded += name =>
            {
                if (name == "intro" && moneyAtIntro < 0)
                {
                    moneyAtIntro = MyInfo.Instance.PokerMoney;
                    connectedAtIntro = KLPConnector.Instance.IsConnected;
                }
            };

            // From the settings: intro waits for the login button, with no disconnected popup.
            game.Run("send LobbyUI OnClickMenu settings", "send PopupSettings(Clone) OnClickLogOut");

            Until(() => moneyAtIntro >= 0);
            Assert.Equal(0, moneyAtIntro);
            Assert.False(connectedAtIntro);
            UntilLoggedOutAtIntro();
            game.Run("send Intro OnClickLogin");
            Until(() => Scene == "lobby" && Sequence.Instance.State == Sequence.ClientState.LobbyIn);

            // The profile's sign-out (the platform dashboard's logout).
            Sequence.Instance.LogoutSelleDor();
            Until(() => Scene == "intro");
            UntilLoggedOutAtIntro();
        }

        /// <summary>
        /// Intro shows its login button, and a while later nobody has logged in again and no
        /// disconnected popup has opened.
        /// </summary>
        internal static void UntilLoggedOutAtIntro(TestGame game, Action<Func<bool>> until)
        {
            until(() => Host.FindObject("loginButton") != null && Host.FindObject("loginButton").activeInHierarchy);
            game.Run("wait 5");
            Assert.Equal("intro", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.DoesNotContain(game.Host.Server.Sessions, s => s.IsLoggedIn);
            Assert.DoesNotContain("popup: PopupDisconnected", game.Output);
        }

        void UntilLoggedOutAtIntro()
        {
            UntilLoggedOutAtIntro(game, Until);
        }

        [Fact]
        public void StoppedServerOpensTheDisconnectedPopupAndReconnectLogsInAgain()
        {
            StartToLobbyPanel();
            int port = Server.Port;

            Server.Stop();
            Until(() => Popup("PopupDisconnected") != null);
            // The popup tries once by itself; with the server down it offers the retry.
            Until(() => game.Show().Contains("다시 시도 하시겠습니까?"));

            Server.Start(port);
            game.Run("send PopupDisconnected(Clone) OnClickReconnect");

            Until(() => Popup("PopupDisconnected") == null && Sequence.Instance.State == Sequence.ClientState.LobbyIn
                && Server.Sessions.Any(s => s.IsLoggedIn));
        }

        // The duplicate login from elsewhere: the notice, then the logout.
        [Fact]
        public void LoginFromElsewhereShowsTheNoticeAndLogsOut()
        {
            StartToLobbyPanel();

            Console("kick #" + Server.Sessions.Single().Id);

            Until(() => Host.OpenPopups().Any(p => p.GetComponentsInChildren<UILabel>().Any(l => l.text.Contains("중복"))));
            Until(() => Scene == "intro");
        }

        [Fact]
        public void PauseAndResumeReachTheGateway()
        {
            StartToLobbyPanel();
            var session = Server.Sessions.Single();

            game.Run("pause true");
            Until(() => session.IsPaused);

            game.Run("pause false");
            Until(() => !session.IsPaused);
            Assert.Equal(Sequence.ClientState.LobbyIn, Sequence.Instance.State);

            // Seated: the room's rejoin after the resume ends the seat's pause, and its bets count.
            Console("table speed 10");
            EnterTable();
            game.Run("send BaccaratSeatRoot/seat2 OnClick");
            Until(() => GameDefine.IsPlayerMe);
            game.Run("pause true");
            Until(() => Console("table").Contains(" paused"));
            game.Run("pause false");
            Until(() => !Console("table").Contains(" paused") && GameNetwork.isGameMsgEnable
                && GameModule.GameMain.CurrentGameState == GameState.GS_BETTING_0);
            game.Run("send Chip2 OnClick", "send ZonePlayer OnClick");
            Until(() => Console("table").Contains("bets P 1000"));
        }

        [Fact]
        public void OperatorNoticeOpensTheNoticePopup()
        {
            StartToLobbyPanel();

            Console("notice 111 오늘 밤 점검이 있습니다$내일 아침에 끝납니다");

            Until(() => Popup("PopupPMSNotice") != null && game.Show().Contains(": 오늘 밤 점검이 있습니다"));
            Assert.Contains(": 내일 아침에 끝납니다", game.Show());

            // The inspection in a room: the lobby shows it, and the client stays out.
            EnterTable();
            Console("notice 555 지금 점검합니다$곧 끝납니다");
            Until(() => Scene == "lobby" && game.Show().Contains(": 지금 점검합니다") && !Server.Sessions.Any(s => s.IsLoggedIn));
            game.Run("wait 10");
            Assert.DoesNotContain("popup: PopupDisconnected", game.Output);
            Assert.DoesNotContain(Server.Sessions, s => s.IsLoggedIn);
        }

        [Fact]
        public void BackKeyClosesTheTopPopupOrOpensTheExitPopup()
        {
            StartToLobbyPanel();

            game.Run("key Escape");
            Until(() => Popup("PopupExitGame") != null);

            game.Run("key Escape");
            Until(() => Popup("PopupExitGame") == null);
            Assert.Equal("lobby", Scene);
        }

        [Fact]
        public void ExitPopupShowsAnEpilogueBannerAndExits()
        {
            StartToLobbyPanel();
            game.Run("key Escape");
            Until(() => Popup("PopupExitGame") != null);
            var exit = Popup("PopupExitGame").GetComponent<PopupExitGame>();
            var link = typeof(PopupExitGame).GetField("urlLink", BindingFlags.Instance | BindingFlags.NonPublic);
            Until(() => !string.IsNullOrEmpty((string)link.GetValue(exit)));
            Assert.Contains(ContentsInfo.Instance.epilogueBannerList, b => b.urlLink == (string)link.GetValue(exit));
            // The banner's link is an app's package: without the app, its store page opens.
            game.Run("send PopupExitGame(Clone) OnClickLinkUrl");
            Assert.Matches(@"OpenURL market://details\?id=[a-z]+(\.[a-z]+)+&referrer=", game.Output);

            game.Run("send PopupExitGame(Clone) OnClickExit");

            Until(() => EngineHost.QuitRequested);
        }

        [Fact]
        public void LobbyEntryShowsTheLobbyPanelAndItsPendingAlarm()
        {
            StartToLobby();
            Until(() => Find<DailyBonus>() != null);
            // The class bought with the safe ends while I play.
            Console("safeend " + Account().UserKey);

            game.Run("send DailyBonus OnClickClaim");

            Until(() => Find<LobbyUI>() != null && Find<DailyBonus>() == null);
            Assert.Contains("LobbyUI/pokerMoneyLabel: " + CommonTools.MoneyFormatPMCR(Account().Money) + " 칩", game.Show());
            Assert.Null(Popup("PopupSafeGuide"));

            // Signed in again, the lobby tells that it has ended.
            game.Run("send LobbyUI OnClickMenu settings", "send PopupSettings(Clone) OnClickLogOut");
            UntilLoggedOutAtIntro();
            game.Run("send Intro OnClickLogin");
            Until(() => Scene == "lobby" && Popup("PopupSafeGuide") != null);
        }

        [Fact]
        public void DailyBonusShowsTheDaysBonusAndClaimReturnsToTheLobby()
        {
            StartToLobby();
            Until(() => Find<DailyBonus>() != null);

            var screen = game.Show();
            Assert.Contains("DailyBonus/bonusMoneyLabel: ", screen);
            Assert.Contains("DailyBonus/pokerMoneyLabel: " + CommonTools.MoneyFormatPMCR(Account().Money) + " 칩", screen);
            Assert.Null(Find<LobbyUI>());

            game.Run("key Escape");

            Until(() => Find<LobbyUI>() != null && Find<DailyBonus>() == null);
        }

        [Fact]
        public void ChannelsListTheirLimitsAndTooFewChipsOpenTheShortagePopup()
        {
            StartToLobbyPanel();
            var screen = game.Show();
            Assert.Contains("channelTitle: 입문 테이블", screen);
            Assert.Contains("betInfoLabel:    1만", screen);
            Assert.Contains("channelTitle: 고수 테이블", screen);
            Assert.Contains("betInfoLabel:    100만", screen);

            var items = EngineHost.AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<ChannelItem>()).ToList();
            Assert.Equal(3, items.Count);
            Assert.False(items[2].enterableChannel);
            items[2].SendMessage("EnterGameRoom");

            Until(() => Popup("PopupCommonForm") != null);
            screen = game.Show();
            Assert.Contains("titleTextLabel: 포커칩 부족", screen);
            Assert.Contains("보유 포커칩이 [f7b041]" + CommonTools.MoneyFormat(1000000, MoneyType.Normal, true) + "칩 이상[-]일 경우", screen);
        }

        [Fact]
        public void RecommendedTabListsTheGamesAndOpensTheirLink()
        {
            StartToLobbyPanel();

            // The recommended tab's checkbox.
            Find<ChannelUI>().OnActivate3(true);
            Until(() => ContentsInfo.Instance.recommendedGameList != null
                && EngineHost.AllGameObjects().Count(g => g.name.StartsWith("RecommendedGameItem") && g.activeInHierarchy) == ContentsInfo.Instance.recommendedGameList.Count);
            Assert.NotEmpty(ContentsInfo.Instance.recommendedGameList);

            var item = EngineHost.AllGameObjects().First(g => g.name.StartsWith("RecommendedGameItem") && g.activeInHierarchy);
            item.SendMessage("OnClickMoveToRecommendGame");
            EngineHost.Frame();

            Assert.Contains(ContentsInfo.Instance.recommendedGameList[0].urlLink, game.Output);
        }

        [Fact]
        public void TutorialShowsItsFiveStepsToAPlayerWhoHasPlayed()
        {
            StartToLobbyPanel();
            // The lobby's own first showing has asked /play_info already (no plays then: no tutorial).
            Until(() => !PendingCall("/play_info"));
            lock (Account().Sync)
                Account().Baccarat.TotalPlays = 1;
            var tutorial = EngineHost.AllGameObjects().SelectMany(g => g.GetComponents<LobbyTutorial>()).Single();
            var steps = (GameObject[])typeof(LobbyTutorial).GetField("stepArr", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tutorial);
            bool hidden = false;

            tutorial.Show(() => hidden = true);

            Until(() => steps[0].activeInHierarchy);
            for (int i = 1; i < 5; i++)
            {
                game.Run("send LobbyTutorial OnClickNextStep");
                Assert.True(steps[i].activeInHierarchy && !steps[i - 1].activeInHierarchy);
            }
            Assert.False(hidden);
            game.Run("send LobbyTutorial OnClickNextStep");
            Assert.True(hidden);
            Assert.False(steps[4].activeInHierarchy);
            Assert.Equal("false", global::PlayerPrefs.GetString(CommonTools.GetStringConcatUSN("ShowLobbyTutorialBaccarat")));
        }

        [Fact]
        public void EventBannersOpenTheirScreenOrAskForAHashAndOpenThePage()
        {
            StartToLobby();
            Until(() => Find<DailyBonus>() != null);
            // The lobby panel shows first, and the day's bonus hides it before the entry popups come
            // (after the tutorial's /play_info): the claim shows it again, and the entry popups with
            // it, among them what the lobby opens while an event runs.
            Until(() => !PendingCall("/play_info"));
            Assert.Null(Popup("PopupEvents"));
            game.Run("send DailyBonus OnClickClaim");
            Until(() => Popup("PopupEvents") != null && ContentsInfo.Instance.eventBannerList != null && EngineHost.AllGameObjects().Count(g => g.activeInHierarchy && g.GetComponents<EventBannerItem>().Length > 0) == ContentsInfo.Instance.eventBannerList.Count);
            var banners = EngineHost.AllGameObjects().Where(g => g.activeInHierarchy && g.GetComponents<EventBannerItem>().Length > 0).ToList();
            var web = banners.First(g => !CommonTools.IsInternalLink(g.GetComponents<UrlTextureItem>()[0].link));
            var webLink = web.GetComponents<UrlTextureItem>()[0].link;
            var inside = banners.FirstOrDefault(g => CommonTools.IsInternalLink(g.GetComponents<UrlTextureItem>()[0].link));

            web.SendMessage("OnClickEventBannerItem");

            Until(() => Popup("PopupEvents").GetComponents<UniWebView>().Length > 0);
            var url = Popup("PopupEvents").GetComponents<UniWebView>()[0].url;
            Assert.StartsWith(webLink + "?usn=1001&gsn=", url);
            Assert.Matches("&hash=[0-9a-f]+", url);

            // An internal link opens the game's own screen instead.
            if (inside != null)
            {
                inside.SendMessage("OnClickEventBannerItem");
                Until(() => Host.OpenPopups().Count() > 1);
            }
        }
    }
}
