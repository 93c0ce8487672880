using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DataPool;
using Lordedor.Protocol;
using Lordedor.Protocol.Baccarat;
using Player;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The Baccarat table's jobs, each from the start: the lobby, a
    /// channel, the table scene of the start's scene table, against the stand-in server in the same
    /// process with its table states sped up; then the settlement sums.
    /// </summary>
    public class BaccaratTableTests : IDisposable
    {
        TestGame game;

        public void Dispose()
        {
            if (game != null)
                game.Dispose();
            BaccaratTiming.Speed = 1.0;
        }

        /// <summary>Runs frames until the condition holds, within 120 s of game time.</summary>
        void Until(Func<bool> condition, float seconds = 120f)
        {
            for (float t = 0; t < seconds && !condition(); t += EngineHost.FrameTime)
            {
                EngineHost.Frame();
                System.Threading.Thread.Sleep(3);
            }
            Assert.True(condition(), game.Output + "--- the screen:\n" + game.Show() + "\n--- " + Console("table"));
        }

        /// <summary>The text was printed (a popup's or a scene's).</summary>
        void Printed(string text)
        {
            Until(() => game.Output.Contains(text), 10f);
        }

        string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

        static T Find<T>() where T : Component
        {
            // GetComponents: GetComponent on a placeholder would give it one.
            return EngineHost.AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
        }

        string Console(string command)
        {
            var output = new StringWriter();
            Assert.True(game.Host.Server.ExecuteCommand(command, output));
            return output.ToString();
        }

        static BaccaratMain Table { get { return GameModule.GameMain as BaccaratMain; } }

        static GameState State { get { return Table.CurrentGameState; } }

        static string Label(string path)
        {
            var go = GameObject.Find(path);
            var label = go != null ? go.GetComponents<UILabel>().FirstOrDefault() : null;
            return label != null && go.activeInHierarchy ? label.text : null;
        }

        /// <summary>
        /// From the start to the table of the channel (1 to 3), watching: the table's states run
        /// speed times faster.
        /// </summary>
        void StartToTable(int channel = 1, double speed = 10, long money = 0)
        {
            game = new TestGame();
            Console("table speed " + speed.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (money > 0)
            {
                // The account of the start's sign-in user (SignIn.json), before it signs in.
                var account = game.Host.Server.Accounts().Get("local-token-1001");
                lock (account.Sync) account.Money = money;
            }
            Until(() => Scene == "lobby" && EngineHost.AllGameObjects().Count(g => g.name == "BaccaratChannelItem(Clone)") == 3);
            var item = EngineHost.AllGameObjects().Where(g => g.name == "BaccaratChannelItem(Clone)").ElementAt(channel - 1);
            item.SendMessage("EnterGameRoom");
            // A first entry offers the game guide.
            Until(() => Scene != "lobby" || Host.OpenPopups().Any(p => p.name.StartsWith("PopupGameGuide")));
            if (Scene == "lobby")
                game.Run("send PopupGameGuide_baccarat(Clone) OnClose");
            Until(() => Scene == "Baccarat" && Table != null && GameNetwork.isGameMsgEnable && !Host.OpenPopups().Any());
        }


        Account Me
        {
            get { return game.Host.Server.Accounts().Get(game.Host.Server.Sessions.First(x => x.IsLoggedIn)); }
        }

        long RoomIndex { get { return GameDataMan.Instance.GetRoomID().Index; } }

        /// <summary>The next cards the table deals (0..51: suit * 13 + rank, rank 0 the two, 12 the ace).</summary>
        void Stack(params int[] cards)
        {
            Console("table deck " + RoomIndex + " " + string.Join(" ", cards));
        }

        void Sit(int seat)
        {
            game.Run("send BaccaratSeatRoot/seat" + seat + " OnClick");
            Until(() => GameDefine.IsPlayerMe);
        }

        void UntilState(GameState state)
        {
            Until(() => State == state);
        }

        static bool Active(string path)
        {
            var go = GameObject.Find(path);
            return go != null && go.activeInHierarchy;
        }

        static BaccaratPlayer MePlayer { get { return Table.FindPlayer(GameDefine.MyUSN) as BaccaratPlayer; } }

        [Fact]
        public void SeatDownStandUpAndTheRejects()
        {
            StartToTable();
            Assert.False(GameDefine.IsPlayerMe);
            Assert.True(Active("BaccaratSeatRoot/seat2"));

            Sit(2);
            Until(() => Label("BaccaratPlayerUIRoot/playerUI2/nickNameLabel") == "Tester");
            Assert.Contains("seat 2: Tester", Console("table"));
            Assert.False(Active("BaccaratSeatRoot/seat2"));

            // Already seated: another seat asks nothing.
            game.Run("send BaccaratSeatRoot/seat4 OnClick", "wait 0.5");
            Assert.Contains("seat 2: Tester", Console("table"));
            Assert.DoesNotContain("seat 4:", Console("table"));

            // Another player sitting down leaves my limit and safe money as they are.
            long limit = MyInfo.Instance.limitMoney, safe = MyInfo.Instance.safeMoney;
            var other = MePlayer.PI.Clone();
            other.GameUserInfo.USN = 2002;
            other.GameUserInfo.NickName = "Guest";
            other.GameUserInfo.MaxSubMoney = limit + 1;
            other.GameUserInfo.SafeMoney = safe + 1;
            other.Seat = 5;
            var sat = new Lordedor.Protocol.Room.Msg_PlayerInfo_OnSitDown();
            sat.PlayerInfo = other;
            Notice(GameAdlGroupID.GAGID_Room, (int)Lordedor.Protocol.Room.TAGID._PlayerInfo_OnSitDown_Tag, sat);
            Until(() => Label("BaccaratPlayerUIRoot/playerUI5/nickNameLabel") == "Guest");
            Assert.Equal(limit, MyInfo.Instance.limitMoney);
            Assert.Equal(safe, MyInfo.Instance.safeMoney);

            // Standing up: the room's stand-up request, answered by the stand-up notice.
            game.Run("send BaccaratMain OnClickStandUp");
            Until(() => !GameDefine.IsPlayerMe && Active("BaccaratSeatRoot/seat2"));
            Assert.DoesNotContain("seat 2:", Console("table"));
            Assert.Null(Label("BaccaratPlayerUIRoot/playerUI2/nickNameLabel"));

            // Money below the table's minimum: the server refuses the seat with a popup.
            lock (Me.Sync) Me.Money = 5000;
            game.Run("send BaccaratPlayButtonsRoot OnClickRandomSit");
            Until(() => Host.OpenPopups().Any(x => x.name.StartsWith("PopupCommonForm")));
            Printed("테이블 최소 금액보다 적어");
            Assert.False(GameDefine.IsPlayerMe);
        }

        [Fact]
        public void BetsWithChipsAndButtonsAndTheirChecks()
        {
            StartToTable();
            // The table waits while nobody sits.
            UntilState(GameState.GS_WAIT_CANNOTPLAY);
            lock (Me.Sync) Me.Money = 10600;
            Sit(1);
            // Not a betting state: nothing is sent.
            UntilState(GameState.GS_SHUFFLE);
            game.Run("send Chip2 OnClick", "send ZonePlayer OnClick", "wait 0.1");
            Assert.Contains("bets P 0 PP 0", Console("table"));

            UntilState(GameState.GS_BETTING_0);
            game.Run("send Chip3 OnClick", "send ZonePlayer OnClick", "send ZonePlayer OnClick", "send Chip0 OnClick", "send ZoneTie OnClick");
            Until(() => Console("table").Contains("bets P 10000 PP 0 T 100 B 0 BP 0"));
            Assert.Equal("1만", Label("BaccaratBettingMoneyInfoRoot/bettingMoneyInfo0/labelMoneyMine"));
            Assert.Equal("10,100", Label("BaccaratPlayerUIRoot/playerUI1/labelBettingMoney"));
            Assert.Equal(500L, MePlayer.Money);

            // Too little money for the chip: the not-enough bubble on the zone.
            game.Run("send Chip3 OnClick", "send ZonePlayer OnClick");
            Until(() => Active("BettingZones/ZonePlayer/betErrorNotEnough"));
            Assert.Equal("금액이 충분하지 않습니다.", Label("BettingZones/ZonePlayer/betErrorNotEnough/Label"));

            // The swipe takes the tie bet back; Reset takes all back.
            game.Run("send ZoneTie OnBettingCancel");
            Until(() => Console("table").Contains("bets P 10000 PP 0 T 0"));
            game.Run("send BaccaratPlayButtonsRoot OnClickReset");
            Until(() => Console("table").Contains("money 10600 bets P 0 PP 0 T 0 B 0 BP 0"));
            Until(() => MePlayer.Money == 10600);

            // Bet and deal: the betting ends before its time.
            game.Run("send Chip1 OnClick", "send ZoneBanker OnClick", "send BaccaratPlayButtonsRoot OnClickDeal");
            Until(() => State == GameState.GS_DEALCARD_HIDDENS || State == GameState.GS_DEALCARD_BREAK || State == GameState.GS_RESULT);
            Assert.Contains("B 500", Console("table"));

            // Next game: rebet puts the last stake back, x2 doubles it, pass ends the betting.
            UntilState(GameState.GS_BETTING_0);
            game.Run("send BaccaratPlayButtonsRoot OnClickRebet");
            Until(() => Console("table").Contains("B 500 BP 0"));
            game.Run("send BaccaratPlayButtonsRoot OnClickX2Bet");
            Until(() => Console("table").Contains("B 1000 BP 0"));
            game.Run("send BaccaratPlayButtonsRoot OnClickReset", "wait 0.2", "send BaccaratPlayButtonsRoot OnClickPass");
            Until(() => State != GameState.GS_BETTING_0);
            Assert.Contains("bets P 0 PP 0 T 0 B 0 BP 0", Console("table"));
        }

        // The double table: a second betting round doubles the first round's zones.
        [Fact]
        public void SecondBettingRoundOfTheDoubleTableDoublesTheStakes()
        {
            StartToTable(channel: 3, money: 2000000);
            Assert.Equal(3u, GameDataMan.Instance.GetRoomCategory());
            Sit(0);
            UntilState(GameState.GS_BETTING_0);
            long money = MePlayer.Money;
            game.Run("send Chip0 OnClick", "send ZonePlayer OnClick", "send BaccaratPlayButtonsRoot OnClickDeal");
            Until(() => Console("table").Contains("P 10000 PP 0") && MePlayer.Money == money - 10000);
            // Rebet and x2 belong to the first round, Double to the second.
            UntilState(GameState.GS_BETTING_1);
            game.Run("send BaccaratPlayButtonsRoot OnClickRebetDouble");
            Until(() => Console("table").Contains("P 20000 PP 0") && MePlayer.Money == money - 20000);
            lock (Me.Sync) Assert.Equal(money - 20000, Me.Money);
            game.Run("send BaccaratPlayButtonsRoot OnClickDeal");
            UntilState(GameState.GS_RESULT);
        }

        [Fact]
        public void RoundDealsShowsTheResultAndPaysByTheRules()
        {
            StartToTable();
            Sit(0);
            // Player 4 4 (8, a pair) against banker 7 K (7).
            Stack(2, 5, 15, 11);
            UntilState(GameState.GS_BETTING_0);
            game.Run("send Chip2 OnClick", "send ZonePlayer OnClick", "send Chip0 OnClick", "send ZonePlayerPair OnClick");
            Until(() => Console("table").Contains("P 1000 PP 100"));
            Assert.Equal(58900L, MePlayer.Money);
            game.Run("send BaccaratPlayButtonsRoot OnClickDeal");

            UntilState(GameState.GS_RESULT);
            Until(() => Label("PlayerHand/label") == "8" && Label("BankerHand/label") == "7");
            // Player 1:1 (+1000) and the player pair 11:1 (+1100).
            Until(() => Label("BaccaratPlayerUIRoot/playerUI0/getMoneyLabel") == "+2100");
            Until(() => MePlayer.Money == 62100);
            lock (Me.Sync) Assert.Equal(62100L, Me.Money);
            Assert.Equal("8", Label("BCR_ScoreBoardContainer/BeadPlate/symbolRoot/OutcomeSymbol(Clone)/playerScore"));
            Assert.True(Active("BCR_ScoreBoardContainer/BeadPlate/symbolRoot/OutcomeSymbol(Clone)/playerPair"));
            Assert.Equal("1", Label("BCR_ScoreBoardContainer/Stats/numberOfPlayerPair"));

            // Banker 4 5 (9) against player 3 5 (8): the banker's 0.95:1, the player's stake lost.
            Stack(1, 28, 3, 29);
            UntilState(GameState.GS_BETTING_0);
            game.Run("send Chip2 OnClick", "send ZoneBanker OnClick", "send BaccaratPlayButtonsRoot OnClickDeal");
            UntilState(GameState.GS_RESULT);
            Until(() => Label("BaccaratPlayerUIRoot/playerUI0/getMoneyLabel") == "+950");
            Until(() => MePlayer.Money == 63050);
            Assert.Equal("1", Label("BCR_ScoreBoardContainer/Stats/numberOfBanker"));
            Assert.Equal("2", Label("BCR_RoundCount/countLabel").Split(' ').Last());

            // Player 3 5 and banker 2 6, both 8: the tie pays 8:1 and gives the banker stake back.
            Stack(1, 0, 3, 4);
            UntilState(GameState.GS_BETTING_0);
            game.Run("send Chip2 OnClick", "send ZoneBanker OnClick", "send Chip0 OnClick", "send ZoneTie OnClick", "send BaccaratPlayButtonsRoot OnClickDeal");
            UntilState(GameState.GS_RESULT);
            Until(() => EngineHost.AllGameObjects().Any(g => g.name == "OutcomeSymbol(Clone)" && g.transform.parent.parent.name == "BeadPlate" && g.transform.Find("tieScore").gameObject.activeSelf));
            Until(() => Label("BaccaratPlayerUIRoot/playerUI0/getMoneyLabel") == "+800");
            Until(() => MePlayer.Money == 63850);
        }

        static int Symbols(string board)
        {
            var root = GameObject.Find(board + "/symbolRoot");
            return root == null ? -1 : root.transform.childCount;
        }

        static bool BoardOpen { get { return EngineScope.Field<bool>(Find<BCR_ScoreBoardContainer>(), "isOpen"); } }

        /// <summary>Plays a round: bets the chip on the zone and deals; the next cards are the stacked ones.</summary>
        void PlayRound(int chip, string zone, params int[] cards)
        {
            Stack(cards);
            UntilState(GameState.GS_BETTING_0);
            game.Run("send Chip" + chip + " OnClick", "send " + zone + " OnClick", "send BaccaratPlayButtonsRoot OnClickDeal");
            UntilState(GameState.GS_RESULT);
        }

        [Fact]
        public void ScoreboardsAddTheOutcomesAndTheBackKeyClosesThemFirst()
        {
            StartToTable();
            Sit(3);
            Assert.True(Active("BCR_ScoreBoardContainer/Predict/player/inactive"));
            // Player 8 against 7, then banker 9 against 8.
            PlayRound(2, "ZonePlayer", 2, 5, 3, 11);
            PlayRound(2, "ZoneBanker", 1, 28, 3, 29);
            Until(() => Symbols("BCR_ScoreBoardContainer/BigRoad") == 2);
            Assert.Equal(2, Symbols("BCR_ScoreBoardContainer/BeadPlate"));
            // The banker's win starts the big road's second column.
            var marks = GameObject.Find("BCR_ScoreBoardContainer/BigRoad/symbolRoot").transform;
            Assert.NotEqual(marks.GetChild(0).localPosition.x, marks.GetChild(1).localPosition.x);
            Assert.Equal("1", Label("BCR_ScoreBoardContainer/Stats/numberOfPlayers"));
            Assert.Equal("1", Label("BCR_ScoreBoardContainer/Stats/numberOfBanker"));
            Assert.Equal(2, Symbols("BCR_ScoreBoardMini/MiniBigRoad"));

            // The mini board shows the bead plate instead.
            game.Run("send BCR_ScoreBoardMini/showBeadPlateButton OnClick");
            Assert.True(Active("BCR_ScoreBoardMini/MiniBeadPlate"));
            Assert.False(Active("BCR_ScoreBoardMini/MiniBigRoad"));

            // Opened, the board is what the back key closes first; then the room asks whether to leave.
            game.Run("send BCR_ScoreBoardContainer OnClickScoreBoardOpenClose");
            Assert.True(BoardOpen);
            game.Run("key Escape", "wait 0.1");
            Assert.False(BoardOpen);
            Assert.DoesNotContain(Host.OpenPopups(), x => x.name.StartsWith("PopupConfirm"));
            game.Run("key Escape", "wait 0.1");
            Until(() => Host.OpenPopups().Any(x => x.name.StartsWith("PopupConfirm")));
            Printed("게임을 나가시겠습니까?");
            game.Run("send PopupConfirm(Clone) OnClickClose", "wait 0.1");

            // Auto open: the board opens when the betting starts, and closes again by itself.
            game.Run("send BCR_ScoreBoardContainer/autoOpenCheckbox OnClick", "send BCR_ScoreBoardContainer OnClickAuto");
            Assert.Equal(1, global::PlayerPrefs.GetInt("Baccarat.scoreboard.autoopen"));
            Until(() => State != GameState.GS_BETTING_0);
            Until(() => State == GameState.GS_BETTING_0 && BoardOpen);
            Until(() => !BoardOpen);

            // The cut card out, the next round comes from a new shoe: the boards start over.
            Console("table cut " + RoomIndex + " 416");
            PlayRound(2, "ZonePlayer");
            Until(() => State == GameState.GS_SHUFFLE);
            Until(() => Symbols("BCR_ScoreBoardContainer/BeadPlate") == 0 && Label("BCR_ScoreBoardContainer/Stats/numberOfPlayers") == "0");
            Until(() => Label("BCR_RoundCount/countLabel") == "Round 1");
        }

        [Fact]
        public void DealerTalksAtTheOpeningTheResultTheCutCardAndWhenTouched()
        {
            StartToTable(speed: 5);
            var said = new HashSet<string>();
            Func<bool> listen = () => { var text = Label("BaccaratDealerRoot/dealerBigLabel"); if (text != null) said.Add(text); return false; };
            Sit(0);
            Until(() => listen() || said.Contains("새 슈로 게임을 시작합니다. 행운을 빌어요!"));

            // A player's win: one of the dealer's congratulations.
            PlayRound(2, "ZonePlayer", 2, 5, 3, 11);
            string[] congratulations = { "축하드립니다! 좋은 승부였어요.", "멋진 승리입니다!", "오늘 운이 좋으시네요!", "대단한 한 판이었어요. 축하드려요!" };
            Until(() => listen() || said.Overlaps(congratulations));

            // Touched with nothing to say, the dealer jokes.
            var dealer = Find<BaccaratDealerRoot>();
            Until(() => EngineScope.Field<List<int>>(dealer, "msgList").Count == 0);
            game.Run("send BaccaratDealerRoot OnClick");
            Assert.Contains(Label("BaccaratDealerRoot/dealerBigLabel"), new[] { "저도 한 판 하고 싶네요.", "카드를 섞는 게 제 특기랍니다.", "오늘 테이블 분위기가 좋네요!" });

            // The cut card drawn: the last round of the shoe.
            Console("table cut " + RoomIndex + " 416");
            UntilState(GameState.GS_BETTING_0);
            game.Run("send Chip2 OnClick", "send ZonePlayer OnClick", "send BaccaratPlayButtonsRoot OnClickDeal");
            Until(() => listen() || said.Contains("컷 카드가 나왔습니다. 이번 슈의 마지막 판입니다."));
        }

        [Fact]
        public void WinnerIsOfferedTableStuffAndTheOneBoughtIsThrown()
        {
            StartToTable();
            Sit(5);
            PlayRound(2, "ZonePlayer", 2, 5, 3, 11);
            UntilState(GameState.GS_BCR_TABLESTUFF);
            var offer = new List<GameObject>();
            Until(() => (offer = Find<BaccaratPlayerUIRoot>().GetPlayerUI(5).GetComponentsInChildren<BCR_TableStuff>().Select(x => x.gameObject).ToList()).Count == 3);
            var pick = offer[0];
            var stuff = pick.GetComponent<BCR_TableStuff>();
            long price = long.Parse(stuff.priceLabel.text);
            Assert.True(stuff.priceLabel.gameObject.activeInHierarchy);
            long before;
            lock (Me.Sync) before = Me.Money;

            game.Run("send BaccaratPlayerUIRoot/playerUI5/" + pick.name + " OnClick");
            // Thrown onto the player's place; the offer closes and the price is paid.
            Until(() => GameObject.Find("BaccaratPlayerUIRoot/playerUI5/tableStuffThrow/" + pick.name + "(Clone)") != null);
            Until(() => !Find<BaccaratPlayerUIRoot>().GetPlayerUI(5).GetComponentsInChildren<BCR_TableStuff>().Any(x => x.transform.parent.name == "playerUI5"));
            lock (Me.Sync) Assert.Equal(before - price, Me.Money);
            Until(() => MePlayer.Money == before - price);
        }

        [Fact]
        public void LeavesOrChangesTheRoomThroughTheCategoryButtons()
        {
            StartToTable();
            long first = RoomIndex;
            Assert.True(Active("SelectCategory/Category1/Submenu"));
            Assert.Contains("최대", Label("SelectCategory/Category2/Label"));

            // Another room of the same category.
            game.Run("send SelectCategory/Category1/Submenu/FindOtherRoom OnClick");
            Until(() => RoomIndex != first && Scene == "Baccarat" && Table != null && GameNetwork.isGameMsgEnable);
            Assert.Equal(1u, GameDataMan.Instance.GetRoomCategory());

            // A room of the category chosen.
            long second = RoomIndex;
            game.Run("send SelectCategory/Category2 OnClick");
            Until(() => GameDataMan.Instance.GetRoomCategory() == 2u && Table != null && GameNetwork.isGameMsgEnable);
            Assert.NotEqual(second, RoomIndex);
            Assert.Contains("일반 테이블, category 2", Console("table"));

            // A new room.
            long third = RoomIndex;
            game.Run("send SelectCategory/Category2/Submenu/CreateRoom OnClick");
            Until(() => RoomIndex != third && Table != null && GameNetwork.isGameMsgEnable);

            // Leaving: the exit button asks, and the lobby comes back.
            game.Run("send BaccaratMainUI OnClickExitGame", "wait 0.1");
            Until(() => Host.OpenPopups().Any(x => x.name.StartsWith("PopupConfirm")));
            game.Run("send PopupConfirm(Clone) OnClickConfirm");
            Until(() => Scene == "lobby" && Sequence.Instance.State == Sequence.ClientState.LobbyIn);
            Assert.Contains("0 room(s)", Console("table"));
        }

        void Notice(GameAdlGroupID group, int tag, Thrift.Protocol.TBase body = null)
        {
            var answer = new KLP.ForwardFromRoomContents();
            answer.ContentsMessage = body != null ? RoomContents.Make(group, tag, body) : RoomContents.Make(group, tag);
            GameModule.Instance.OnRcvGameMsg(answer);
        }

        [Fact]
        public void RoomNoticesShowTheirPopupsAndChanges()
        {
            StartToTable();
            var info = EngineHost.AllGameObjects().First(g => Host.PathOf(g.transform) == "GameChat/infoUI/textList/Label").GetComponent<UILabel>();

            // Watchers coming and going.
            var guest = new Lordedor.Protocol.Room.ObserverInfo();
            guest.USN = 2002;
            guest.NickName = "Guest";
            var ntf = new Lordedor.Protocol.Room.Msg_RoomJoinExit_Ntf();
            ntf.ObserverInfo = guest;
            int watchers = GameModule.Observers.Count;
            Notice(GameAdlGroupID.GAGID_Room, (int)Lordedor.Protocol.Room.TAGID._RoomJoin_Ntf_Tag, ntf);
            Assert.Equal(watchers + 1, GameModule.Observers.Count);
            Assert.Contains("Guest님이 입장했습니다.", info.text);
            Notice(GameAdlGroupID.GAGID_Room, (int)Lordedor.Protocol.Room.TAGID._RoomExit_Ntf_Tag, ntf);
            Assert.Equal(watchers, GameModule.Observers.Count);
            Assert.Contains("Guest님이 퇴장했습니다.", info.text);

            // Money over the limit: the part above it is set aside, and a banner says so.
            Sit(0);
            Stack(2, 5, 3, 11);
            UntilState(GameState.GS_BETTING_0);
            game.Run("send Chip2 OnClick", "send ZonePlayer OnClick");
            Until(() => Console("table").Contains("P 1000"));
            lock (Me.Sync) Me.Money = Me.LimitMoney - 100;
            game.Run("send BaccaratPlayButtonsRoot OnClickDeal");
            Until(() => game.Output.Contains("보유 한도 초과"));
            Assert.Equal(1900L, ClientInfo.Instance.moneyExceededByLimitMoney);
            Until(() => MePlayer.Money == Me.LimitMoney);

            // The safe period over, put out of the room: the notice, then the lobby, where the end
            // of the class is told first; then the chip guide and the money set aside.
            Console("safeend " + Me.UserKey);
            // The lobby's own /lobby answer tells the client before the lobby starts, as from the start.
            SequenceContents.Instance.GetLobbyInfo();
            Until(() => MyInfo.Instance.classInfo == 0);
            Console("forceexit " + Me.UserKey);
            Until(() => Host.OpenPopups().Any(x => x.name.StartsWith("PopupConfirm")));
            Printed("게임방에서 퇴장되었습니다.");
            game.Run("send PopupConfirm(Clone) OnClickConfirm");
            Until(() => Scene == "lobby" && Host.OpenPopups().Any(x => x.name.StartsWith("PopupSafeGuide")));
            Assert.DoesNotContain(Host.OpenPopups(), x => x.name.StartsWith("PopupPokerchipGuide"));
            game.Run("send PopupSafeGuide(Clone) OnClose");
            Until(() => Host.OpenPopups().Any(x => x.name.StartsWith("PopupPokerchipGuide"))
                && Host.OpenPopups().Any(x => x.name.StartsWith("PopupMessageLimitMoneyExceeded")));
        }

        [Fact]
        public void BuyInPopupAndTheRoomsRefill()
        {
            StartToTable();
            // A watcher who can pay the table: join and random sit; no chip buying.
            Until(() => Active("GameJoinBuyInButton") && !Active("GameRefillBuyMoneyButton"));
            Assert.True(Active("BaccaratPlayButtonsRoot/randomsit"));
            Assert.False(Active("BaccaratPlayButtonsRoot/buychips"));

            // Buy-in: the amount starts at the table's minimum; Max takes what the money allows.
            game.Run("send BaccaratPlayButtonsRoot OnClickBuyIn");
            Until(() => Active("GameBuyInPopup"));
            Assert.Equal("10,000", Label("GameBuyInPopup/buyInMoneyLabel"));
            game.Run("send GameBuyInPopup OnClickMax", "wait 0.1");
            Assert.Equal("60,000", Label("GameBuyInPopup/buyInMoneyLabel"));
            game.Run("key Escape", "wait 0.1");
            Assert.False(Active("GameBuyInPopup"));

            // A lost round leaves my money under the table's minimum: the room offers its refill.
            lock (Me.Sync) Me.Money = 10500;
            Sit(6);
            PlayRound(2, "ZonePlayer", 5, 2, 11, 3);
            Until(() => Active("CasinoBuyMoney/refillObject") && MePlayer.Money == 9500);
            // Over the refill line by the time it is touched, the server refuses it.
            lock (Me.Sync) Me.Money = 20000;
            game.Run("send CasinoBuyMoney/refillObject OnClick");
            Until(() => Host.OpenPopups().Any(x => x.name.StartsWith("PopupCommonForm")));
            Printed("LOB_ERR_REFILLMONEY_PAID_FAIL");
            game.Run("send PopupCommonForm(Clone) OnClose", "wait 0.1");
            // Offered again at the next state, it is paid through the room, and then hidden.
            lock (Me.Sync) Me.Money = 9500;
            var state = State;
            Until(() => State != state);
            game.Run("send CasinoBuyMoney/refillObject OnClick");
            Until(() => MePlayer.Money == 9500 + Account.RefillAmount);
            lock (Me.Sync) Assert.Equal(9500 + Account.RefillAmount, Me.Money);
            Until(() => !Active("CasinoBuyMoney/refillObject"));

            // Under the table's minimum again, I watch: chip buying and refill instead of joining.
            Stack(5, 2, 11, 3);
            UntilState(GameState.GS_BETTING_0);
            game.Run(Enumerable.Repeat("send ZonePlayer OnClick", 6).Prepend("send Chip3 OnClick").Append("send BaccaratPlayButtonsRoot OnClickDeal").ToArray());
            Until(() => MePlayer.Money == 9500);
            game.Run("send BaccaratMain OnClickStandUp");
            Until(() => !GameDefine.IsPlayerMe);
            Until(() => Active("GameRefillBuyMoneyButton") && Active("BaccaratPlayButtonsRoot/buychips"));
            Assert.False(Active("BaccaratPlayButtonsRoot/randomsit"));
            // Buying chips: the lobby, with the purchase to confirm.
            game.Run("send BaccaratPlayButtonsRoot/buychips OnClick");
            Until(() => Scene == "lobby" && Host.OpenPopups().Any(x => x.name.StartsWith("PopupPurchaseConfirm")));
        }

        // Money changed outside the room: the console's, then the chip guide's refill (web contents).
        [Fact]
        public void MoneyChangedOutsideTheRoomReachesTheRoom()
        {
            StartToTable();
            Sit(2);
            Console("money local-token-1001 1500");
            Until(() => MePlayer.Money == 1500 && Active("CasinoBuyMoney/refillObject"));
            // A lost round leaves 500: stood up, with the chip guide.
            PlayRound(2, "ZonePlayer", 5, 2, 11, 3);
            Until(() => !GameDefine.IsPlayerMe && Host.OpenPopups().Any(x => x.name.StartsWith("PopupPokerchipGuide")));
            game.Run("send PopupPokerchipGuide_free(Clone) OnClickRefill");
            Until(() => Label("CasinoBuyMoney/myInfo/refillMoneyLabel") == "+30K");
            Until(() => Label("CasinoBuyMoney/myInfo/gameMoney") == "30,500" && !Active("CasinoBuyMoney/refillObject"));
        }

        // The settlement sums: what is already on a zone, and what a result gives each player.
        [Fact]
        public void SettlementSumsOfTheZonesAndTheResult()
        {
            StartToTable();
            Sit(4);

            var amount = new Msg_BCR_BetAmount();
            amount.Player = 1000;
            amount.PlayerPair = 100;
            amount.Tie = 200;
            amount.Banker = 3000;
            amount.BankerPair = 400;
            var calc = typeof(BaccaratMain).GetMethod("CalcSumBetted", BindingFlags.Instance | BindingFlags.NonPublic);
            Func<BCR_ZONE, long> sum = zone => (long)calc.Invoke(Table, new object[] { zone, amount });
            Assert.Equal(new long[] { 1000, 100, 200, 3000, 400, 0 },
                new[] { BCR_ZONE.ZONE_PLAYER, BCR_ZONE.ZONE_PLAYERPAIR, BCR_ZONE.ZONE_TIE, BCR_ZONE.ZONE_BANKER, BCR_ZONE.ZONE_BANKERPAIR, BCR_ZONE.ZONE_MAX }.Select(sum));

            // Each zone counts its collect when it has one, else its payoff.
            Func<long[][], string> shown = zones =>
            {
                var settlement = new Msg_BCR_StandUp();
                settlement.USN = GameDefine.MyUSN;
                settlement.Settlements = zones.Select(z => { var e = new BCR_BetSettlement(); e.Zone = (int)z[0]; e.Collect = z[1]; e.Payoff = z[2]; return e; }).ToList();
                var result = new BCR_PlayerResult();
                result.USN = GameDefine.MyUSN;
                result.PlayerInfo = MePlayer.PI;
                result.Settlement = settlement;
                var msg = new Msg_BCR_Result();
                msg.Results = new List<BCR_PlayerResult> { result };
                Find<BaccaratPlayerUIRoot>().OnRcvResultNtf(msg);
                return Label("BaccaratPlayerUIRoot/playerUI4/getMoneyLabel");
            };
            Assert.Equal("+100", shown(new[] { new long[] { 0, 1000, 0 }, new long[] { 1, 0, 1100 } }));
            Assert.Equal("-500", shown(new[] { new long[] { 3, 500, 0 }, new long[] { 2, 0, 0 } }));
            Assert.Equal("-300", shown(new[] { new long[] { 3, 300, 700 } }));
            Assert.Equal("+0", shown(new long[0][]));
        }
    }
}
