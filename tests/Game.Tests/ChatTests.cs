using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataPool;
using Lordedor.Protocol;
using Player;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Chat, emoticons and profiles at the Baccarat table, each from the
    /// start against the stand-in server; then GameChatFilter's masking and repeat rules.
    /// </summary>
    public class ChatTests : IDisposable
    {
        TestGame game;

        public void Dispose()
        {
            if (game != null)
                game.Dispose();
            BaccaratTiming.Speed = 1.0;
        }

        void Until(Func<bool> condition, float seconds = 120f)
        {
            for (float t = 0; t < seconds && !condition(); t += EngineHost.FrameTime)
            {
                EngineHost.Frame();
                System.Threading.Thread.Sleep(3);
            }
            Assert.True(condition(), game.Output + "--- the screen:\n" + game.Show());
        }

        string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

        static BaccaratMain Table { get { return GameModule.GameMain as BaccaratMain; } }

        string Console(string command)
        {
            var output = new StringWriter();
            Assert.True(game.Host.Server.ExecuteCommand(command, output));
            return output.ToString();
        }

        /// <summary>From the start to a seat at the first channel's table.</summary>
        void StartToSeat(int seat)
        {
            game = new TestGame();
            Console("table speed 10");
            Until(() => Scene == "lobby" && EngineHost.AllGameObjects().Count(g => g.name == "BaccaratChannelItem(Clone)") == 3);
            EngineHost.AllGameObjects().First(g => g.name == "BaccaratChannelItem(Clone)").SendMessage("EnterGameRoom");
            Until(() => Scene != "lobby" || Host.OpenPopups().Any(p => p.name.StartsWith("PopupGameGuide")));
            if (Scene == "lobby")
                game.Run("send PopupGameGuide_baccarat(Clone) OnClose");
            Until(() => Scene == "Baccarat" && Table != null && GameNetwork.isGameMsgEnable && !Host.OpenPopups().Any());
            game.Run("send BaccaratSeatRoot/seat" + seat + " OnClick");
            Until(() => GameDefine.IsPlayerMe);
        }

        static GameState State { get { return Table.CurrentGameState; } }

        static T Find<T>(string name) where T : Component
        {
            return EngineHost.AllGameObjects().Where(g => g.name == name).SelectMany(g => g.GetComponents<T>()).First();
        }

        static List<string> ChatLines
        {
            get { return EngineScope.Field<List<string>>(EngineScope.Field<GameChatUI>(Find<GameChat>("GameChat"), "chatUI").TextList, "lines"); }
        }

        /// <summary>Types the text into the table's chat field and presses its send button.</summary>
        void Say(string text)
        {
            game.Run("type mobileInputUI " + text, "send GameChat OnClickSendButton");
        }

        /// <summary>Bets at the table and deals: the bet control's first round is done, chat opens.</summary>
        void BetAndDeal()
        {
            Until(() => State == GameState.GS_BETTING_0);
            game.Run("send Chip1 OnClick", "send ZoneBanker OnClick", "send BaccaratPlayButtonsRoot OnClickDeal");
            Until(() => Table.IsEnableChat());
            // The rest of the round at its own pace, so the chat stays open while the test talks.
            Console("table speed 0.2");
        }

        [Fact]
        public void TableChatIsMaskedRelayedRateLimitedAndNeedsABet()
        {
            StartToSeat(2);
            var filter = GameChatFilter.Instance;
            var words = EngineScope.Field<Dictionary<string, string>>(filter, "prohibitWordDictionary");
            // The word list from the server (Base64 of code page 949 XML).
            Until(() => words.ContainsKey("바보") && words.ContainsKey("fuck"), 20f);

            // The chat panel opens from its notification button, on its info view (a touch device).
            game.Run("send GameChatNotification OnClick");
            Assert.True(GameChat.IsActive() && !GameChat.IsChatMode());

            // Seated but no bet yet: refused with a warning, nothing sent.
            int before = ChatLines.Count;
            Say("hello");
            Until(() => ChatLines.Count == before + 1, 5f);
            Assert.Equal("[알림] 베팅을 한 뒤에 채팅을 할 수 있습니다.", ChatLines.Last());

            BetAndDeal();
            before = ChatLines.Count;
            Say("[ff0000]너 바보[-]  fuck you");
            Assert.Equal("", Find<UIInputEx>("mobileInputUI").text);
            // Back from the server into the list and into my seat's bubble, the words masked.
            Until(() => ChatLines.Count == before + 1, 10f);
            Assert.Equal("[나] Tester: 너 **  **** you", ChatLines.Last());
            Until(() => GameObject.Find("BaccaratPlayerUIRoot/playerUI2").GetComponentsInChildren<UILabel>(true).Any(l => l.text == "너 **  **** you"), 5f);

            // An empty message (after stripping) sends nothing.
            before = ChatLines.Count;
            Say("");
            game.Run("wait 0.5");
            Assert.Equal(before, ChatLines.Count);

            // The Return key after a submit sends as the button does (a fresh burst counts here:
            // 1 so far, under 2 s apart: the 2nd, 3rd and 4th pass, the 5th is refused).
            game.Run("type mobileInputUI two", "key Return", "wait 0.1");
            Say("three");
            Say("four");
            Until(() => ChatLines.Count == before + 3, 10f);
            Say("five");
            Until(() => ChatLines.Count == before + 4, 5f);
            Assert.Equal("[알림] 채팅을 너무 자주 입력했습니다. 잠시 후 다시 입력해 주세요.", ChatLines.Last());
            game.Run("wait 0.5");
            Assert.Equal(before + 4, ChatLines.Count);

            // Still blocked later on; after the 60 s block (moved back here) chat passes again.
            long minute = TimeSpan.FromSeconds(61).Ticks;
            EngineScope.SetField(filter, "lastTick", EngineScope.Field<long>(filter, "lastTick") - minute);
            EngineScope.SetField(filter, "lastRepeatTick", EngineScope.Field<long>(filter, "lastRepeatTick") - minute);
            Say("six");
            Until(() => ChatLines.Count == before + 5, 10f);
            Assert.Equal("[나] Tester: six", ChatLines.Last());
        }

        static bool Active(string name)
        {
            return EngineHost.AllGameObjects().Any(g => g.name == name && g.activeInHierarchy);
        }

        static GameObject Emoticon(int seat, int index)
        {
            var ui = EngineHost.AllGameObjects().First(g => Host.PathOf(g.transform) == "BaccaratPlayerUIRoot/playerUI" + seat).GetComponent<BaccaratPlayerUI>();
            return ui.Emoticons[index];
        }

        [Fact]
        public void EmoticonsAreRelayedAndShownOnTheSendersSeat()
        {
            StartToSeat(3);
            // The emoticon panel's button opens once seated; a pick sends it and closes the panel.
            game.Run("send GameEmoticon OnClickShowPopup", "send GameEmoticon OnClickGood");
            Until(() => Emoticon(3, (int)GameDefine.Emoticon.Good).activeSelf, 10f);
            Assert.False(Emoticon(3, (int)GameDefine.Emoticon.Greeting).activeSelf);

            // From my own profile popup too: the next one replaces it.
            game.Run("send BaccaratPlayerUIRoot/playerUI3 OnClickPlayer");
            var mine = Find<GameProfilePopup>("MyGameProfilePopup");
            Until(() => mine.IsVisible(), 5f);
            mine.OnClickEmoticon(GameDefine.Emoticon.Sad);
            Until(() => Emoticon(3, (int)GameDefine.Emoticon.Sad).activeSelf, 10f);
            Assert.False(Emoticon(3, (int)GameDefine.Emoticon.Good).activeSelf);
            Assert.False(mine.IsVisible());

            // Standing up: nothing is sent.
            game.Run("send BaccaratMain OnClickStandUp");
            Until(() => !GameDefine.IsPlayerMe, 10f);
            game.Run("send GameEmoticon OnClickHappy", "wait 0.5");
            Assert.False(Emoticon(3, (int)GameDefine.Emoticon.Happy).activeSelf);
        }

        [Fact]
        public void ProfilePopupShowsTheRecordAndTheDealerPopupTheRules()
        {
            StartToSeat(1);
            // The dealer popup shows the table's rules on joining, for its time.
            var dealer = Find<GameDealerPopup>("GameDealerPopup");
            Assert.Equal("최소 10K", dealer.transform.Find("buyInMin").GetComponent<UILabel>().text);
            Assert.Equal("최대 10M", dealer.transform.Find("buyInMax").GetComponent<UILabel>().text);
            Until(() => !dealer.IsActive(), 10f);

            // A round won on the banker: 4 5 (9) against 3 5 (8).
            Console("table deck " + GameDataMan.Instance.GetRoomID().Index + " 1 28 3 29");
            Until(() => State == GameState.GS_BETTING_0);
            game.Run("send Chip1 OnClick", "send ZoneBanker OnClick", "send BaccaratPlayButtonsRoot OnClickDeal");
            Until(() => State == GameState.GS_RESULT);
            Until(() => State != GameState.GS_RESULT);

            // My seat: my own popup, with the room's record, the play count and the win rate.
            game.Run("send BaccaratPlayerUIRoot/playerUI1 OnClickPlayer");
            var mine = Find<GameProfilePopup>("MyGameProfilePopup");
            Until(() => mine.IsVisible(), 5f);
            Assert.Equal("475", mine.transform.Find("recordInRoom").GetComponent<UILabel>().text);
            Assert.Equal("1판", mine.transform.Find("totalRecord").GetComponent<UILabel>().text);
            Assert.Equal("승률 100%", mine.transform.Find("totalWinRate").GetComponent<UILabel>().text);
            Assert.False(Find<GameProfilePopup>("GameProfilePopup").IsVisible());
            // It closes by itself after 3 s; an empty seat shows nothing.
            Until(() => !mine.IsVisible(), 10f);
            game.Run("send BaccaratPlayerUIRoot/playerUI4 OnClickPlayer", "wait 0.2");
            Assert.False(mine.IsVisible() || Find<GameProfilePopup>("GameProfilePopup").IsVisible());
        }

        static GameChatFilter FilterWith(params string[] words)
        {
            var filter = GameChatFilter.Instance;
            var list = EngineScope.Field<Dictionary<string, string>>(filter, "prohibitWordDictionary");
            for (int i = 0; i < words.Length; i++)
                list[words[i]] = "w" + i;
            return filter;
        }

        [Fact]
        public void FilterMasksProhibitedWordsThroughSpacesSymbolsAndCase()
        {
            using (new EngineScope())
            {
                var filter = FilterWith("바보", "fuck");
                Assert.Equal("hello there", filter.FilterMsg("hello there"));
                Assert.Equal("너 ** 같아", filter.FilterMsg("너 바보 같아"));
                // Split by spaces or symbols, or in other case: still found, the rest kept.
                Assert.Equal("* * 야", filter.FilterMsg("바 보 야"));
                Assert.Equal("*.* 야", filter.FilterMsg("바.보 야"));
                Assert.Equal("oh **** it", filter.FilterMsg("oh FuCk it"));
                Assert.Equal("*_*_*_* off", filter.FilterMsg("f_u_c_k off"));
            }
        }

        [Fact]
        public void FilterReadsTheWordListFromTheServer()
        {
            game = new TestGame();
            // The list is asked for once the config is read (the room's entry makes the filter).
            Until(() => Scene == "lobby");
            var filter = GameChatFilter.Instance;
            var words = EngineScope.Field<Dictionary<string, string>>(filter, "prohibitWordDictionary");
            // The config names the list's address; the check key is accepted, the Base64 of code
            // page 949 XML read.
            Until(() => words.ContainsKey("개새끼") && words.ContainsKey("shit"), 20f);
            Assert.Equal("** ****", filter.FilterMsg("병신 shit"));
        }

        [Fact]
        public void AFailedWordListDownloadLeavesTextUnmasked()
        {
            using (new EngineScope())
            {
                // No config: the address leads nowhere; the download fails without throwing.
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                var filter = GameChatFilter.Instance;
                bool done = false;
                var routine = filter.ReadFilterFileFromBribevelUrl("http://127.0.0.1:1/filter_webgame", 5f, () => done = true);
                for (int i = 0; i < 1000 && routine.MoveNext(); i++)
                    System.Threading.Thread.Sleep(5);
                Assert.False(done);
                Assert.Equal("바보 fuck", filter.FilterMsg("바보 fuck"));
            }
        }

        [Fact]
        public void MoreThanThreeQuickRepeatsBlockChatForAMinute()
        {
            using (new EngineScope())
            {
                var filter = GameChatFilter.Instance;
                // The first message and three more under 2 s apart pass; the next is refused.
                for (int i = 0; i < 4; i++)
                    Assert.False(filter.IsRepeatChat("hi " + i));
                Assert.True(filter.IsRepeatChat("hi 4"));
                Assert.True(filter.IsRepeatChat("hi 5"));

                // Slower messages stay refused while the block lasts.
                long back = TimeSpan.FromSeconds(3).Ticks;
                EngineScope.SetField(filter, "lastTick", EngineScope.Field<long>(filter, "lastTick") - back);
                Assert.True(filter.IsRepeatChat("later"));

                // Over a minute after the block began (and 2 s after the last): chat again.
                long minute = TimeSpan.FromSeconds(61).Ticks;
                EngineScope.SetField(filter, "lastTick", EngineScope.Field<long>(filter, "lastTick") - minute);
                EngineScope.SetField(filter, "lastRepeatTick", EngineScope.Field<long>(filter, "lastRepeatTick") - minute);
                Assert.False(filter.IsRepeatChat("back"));
                Assert.False(filter.IsRepeatChat("and again"));
            }
        }
    }
}
