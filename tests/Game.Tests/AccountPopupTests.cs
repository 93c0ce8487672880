using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DataPool;
using KLP;
using Lordedor.Protocol;
using Player;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The account and content popups, each opened as the lobby opens
    /// it (PopupTools.Create*, or the lobby's own alarms) from the start's scenes against the
    /// stand-in server in the same process, and driven with the Player's send; then the safe pad
    /// and the VIP cheer-up rule on their own.
    /// </summary>
    public class AccountPopupTests : IDisposable
    {
        TestGame game;

        public AccountPopupTests()
        {
            TestGame.FreshProcess();
        }

        public void Dispose()
        {
            if (game != null)
            {
                // The popups' closing calls are made while the program still runs: made while the
                // engine is reset, they would leave a live singleton behind for the next test.
                PopupTools.CloseAllPopups();
                game.Run("wait 0.2");
                game.Dispose();
            }
            // Verbose is switched off here so that it does not carry over into the next test.
            EngineHost.Verbose = false;
            TestGame.FreshProcess();
        }

        GameServer Server { get { return game.Host.Server; } }

        void Until(Func<bool> condition)
        {
            // Fails with the program's whole output as the message, so a timed-out wait shows what
            // the game printed.
            Assert.True(game.WaitFor(condition, 300f), game.Output);
        }

        static GameObject Popup(string name)
        {
            // The match is on a prefix because clones end in "(Clone)" and some prefabs carry a
            // suffix: "PopupPokerchipGuide" finds "PopupPokerchipGuide_free(Clone)".
            return Host.OpenPopups().FirstOrDefault(p => p.name.StartsWith(name));
        }

        /// <summary>The text of the active label on that object, or null.</summary>
        static string Text(string name)
        {
            // Only active objects that already hold a label count. GetComponents is used for the
            // same reason as in All.
            var go = EngineHost.AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name && g.GetComponents<UILabel>().Length > 0);
            return go == null ? null : go.GetComponents<UILabel>()[0].text;
        }

        static GameObject Object(string name)
        {
            return EngineHost.AllGameObjects().FirstOrDefault(g => g.name == name);
        }

        static T[] All<T>() where T : Component
        {
            // GetComponents: GetComponent on a placeholder would give it one.
            return EngineHost.AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        Account Account()
        {
            // This is the account of the first logged-in session, and these tests log in only one.
            return Server.Accounts().Get(Server.Sessions.First(s => s.IsLoggedIn));
        }

        void Console(string command)
        {
            // A command the server does not know returns false and fails the test. Its printed
            // answer is discarded.
            Assert.True(Server.ExecuteCommand(command, TextWriter.Null));
        }

        /// <summary>The common form (the popups' result message) shows this text; its button closes it.</summary>
        void Confirm(string title, string text)
        {
            // The wait is on the title as well as the popup, so a form with another title does not
            // satisfy it.
            Until(() => Popup("PopupCommonForm") != null && Text("titleTextLabel") == title);
            Assert.Equal(text, Text("textLabelArray0"));
            game.Run("send PopupCommonForm(Clone) OnClickCenterButton");
            // The wait for the close keeps the next Confirm from reading this form.
            Until(() => Popup("PopupCommonForm") == null);
        }

        /// <summary>Starts the program, with the popups' prefabs, and waits for the lobby scene.</summary>
        void StartToLobby()
        {
            game = new TestGame();
            // The scene name alone comes too early. The sequence state and a DailyBonus component
            // mark a lobby that is ready to use.
            Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "lobby"
                && Sequence.Instance.State == Sequence.ClientState.LobbyIn && All<DailyBonus>().Length > 0);
        }

        [Fact]
        public void SettingsKeepTheSwitchesAndOpenTheSdkScreensAndTheCredits()
        {
            StartToLobby();
            EngineHost.Verbose = true;
            PopupSettings settings = PopupTools.CreateSettingsPopup();
            Assert.Equal(MyInfo.Instance.UID, Text("userID"));
            // In each switch's pair of boxes, index 0 is "on" and index 1 is "off", which is why
            // allBGM1 is sent below to switch it off.
            Assert.True(EngineScope.Field<UICheckbox[]>(settings, "allBGM")[0].isChecked);

            // The "off" box of each switch, and a frame rate.
            game.Run("wait 0.1", "send allBGM1 OnClick", "send allSoundEffect1 OnClick", "send allPushNoti1 OnClick",
                "send graphicFrameLow OnClick");
            Assert.Equal("False", PlayerPrefs.GetString("CasinoBGM"));
            Assert.Equal("False", PlayerPrefs.GetString("LobbyBGM"));
            Assert.Equal("False", PlayerPrefs.GetString("CasinoSound"));
            Assert.Equal(0f, NGUITools.soundVolume);
            Assert.Equal("False", PlayerPrefs.GetString("Push"));
            Assert.Equal(GraphicFrameRate.LOW, Application.targetFrameRate);

            // Opened again, the popup shows what SettingSystem kept.
            game.Run("send PopupSettings(Clone) OnClose");
            Until(() => Popup("PopupSettings") == null);
            settings = PopupTools.CreateSettingsPopup();
            Assert.False(EngineScope.Field<UICheckbox[]>(settings, "allBGM")[0].isChecked);
            Assert.True(EngineScope.Field<UICheckbox[]>(settings, "allSoundEffect")[1].isChecked);
            Assert.False(EngineScope.Field<UICheckbox[]>(settings, "allPushNoti")[0].isChecked);
            Assert.True(EngineScope.Field<UICheckbox>(settings, "graphicFrameLow").isChecked);
            game.Run("wait 0.1", "send allBGM0 OnClick", "send graphicFrameHigh OnClick");
            Assert.Equal("True", PlayerPrefs.GetString("CasinoBGM"));
            Assert.False(EngineScope.Field<UICheckbox[]>(settings, "allBGM")[1].isChecked);
            Assert.Equal(GraphicFrameRate.HIGH, Application.targetFrameRate);
            Assert.False(EngineScope.Field<UICheckbox>(settings, "graphicFrameLow").isChecked);

            game.Run("send PopupSettings(Clone) OnClickCustomerService", "send PopupSettings(Clone) OnClickTermsAndPolicy",
                "send PopupSettings(Clone) OnClickEndingCredit");
            Assert.Contains("PPFacadeDirect: customer centre", game.Output);
            Assert.Contains("PPFacadeDirect: terms and policy", game.Output);
            Until(() => Popup("PopupEndingCredit") != null);
        }

        [Fact]
        public void ProfileShowsTheAccountAndItsButtonsOpenTheirPopupsAndLogOut()
        {
            StartToLobby();
            Account account = Account();
            PopupTools.CreateProfilePopupPMCR(MyInfo.Instance.USN);
            Until(() => Text("totalMoney") != null && Text("leftRefillCount") != null && Text("baccaratPlayCount") != null
                && Text("decisionTitle") != null && Object("vipContainer").activeSelf);
            // The total is hand plus safe. With the starting 60,000 and 200,000 it reads "260,000
            // 칩".
            Assert.Equal((account.Money + account.SafeMoney).ToString("#,0") + " 칩", Text("totalMoney"));
            Assert.Equal("(한도:" + account.LimitMoney.ToString("#,0") + " 칩)", Text("limitMoney"));
            // The refill count has no "회" suffix here, unlike the other counts.
            Assert.Equal("3", Text("leftRefillCount"));
            Assert.Equal("0회", Text("baccaratPlayCount"));
            Assert.Equal("결정권 이용권", Text("decisionTitle"));
            Assert.Equal("3회", Text("decisionEffectCount"));
            Assert.Equal("Tester", Text("userNickName"));

            // The SDK's nickname editor is not there: it answers cancelled and the name stays.
            game.Run("send PopupProfilePMCR(Clone) OnClickEditNickName", "wait 0.5");
            Assert.Equal("Tester", Text("userNickName"));

            game.Run("send PopupProfilePMCR(Clone) OnClickVIPInfo");
            Until(() => Popup("PopupVIPInfo") != null);
            Assert.Equal("VIP", Text("vipGradeText"));
            game.Run("send PopupVIPInfo(Clone) OnClose", "send PopupProfilePMCR(Clone) OnClickFreeChips");
            Until(() => Popup("PopupPokerchipGuide") != null);
            game.Run("send PopupPokerchipGuide_free(Clone) OnClose", "send PopupProfilePMCR(Clone) OnClickSafe");
            // The safe replaces the profile, which closes as the safe opens.
            Until(() => Popup("PopupSafe") != null && Popup("PopupProfilePMCR") == null);
            game.Run("send PopupSafe(Clone) OnClose");

            // Logout (through the sign-in SDK): the connection closes and the intro loads.
            PopupTools.CreateProfilePopupPMCR(MyInfo.Instance.USN);
            // Only output after this point is searched, since "scene: intro" was already printed
            // at start-up.
            int before = game.Output.Length;
            Session session = Server.Sessions.First(s => s.IsLoggedIn);
            game.Run("send PopupProfilePMCR(Clone) OnClickLogout");
            Until(() => game.Output.Substring(before).Contains("scene: intro") && !Server.Sessions.Contains(session));
            Assert.True(Intro.logoutDone);
            SessionAndLobbyTests.UntilLoggedOutAtIntro(game, Until);
        }

        [Fact]
        public void VipCheerUpShowsABandOnceAndTheClaimShowsTheUpgrade()
        {
            StartToLobby();
            // 600,000 of the 1,000,000 bet points that keep VIP: 60 %.
            Account().AddBetPoint(300000);
            // The client only sees the server's change after this refetch.
            SequenceContents.Instance.GetLobbyAndChannelInfo();
            Until(() => MyInfo.Instance.UserVIPInfo.BetPoint == 600000);

            // As a round's result hands it over.
            PopupTools.CreateVIPPopup(MyInfo.Instance.UserVIPInfo);
            Until(() => Popup("PopupVIPCheerUp") != null);
            Assert.Equal("VIP 등급 유지 60%", Text("percentGaugeText"));
            Assert.Equal("등급까지 [f7941d]40%[-] 남았습니다.", Text("remainPercent"));
            game.Run("send PopupVIPCheerUp(Clone) OnClose");
            Until(() => Popup("PopupVIPCheerUp") == null);
            PopupTools.CreateVIPPopup(MyInfo.Instance.UserVIPInfo);
            // The wait gives the popup time to appear if it would. The same band must not show
            // twice.
            game.Run("wait 0.2");
            Assert.Null(Popup("PopupVIPCheerUp"));

            // Enough for SVIP: the lobby hears of the promotion, and the bonus claim shows it.
            Account().AddBetPoint(9400000);
            SequenceContents.Instance.GetLobbyAndChannelInfo();
            Until(() => MyInfo.Instance.UserVIPInfo.Grade == 2 && MyInfo.Instance.UserVIPInfo.AdjustYN);
            game.Run("send DailyBonus OnClickClaim");
            Until(() => Popup("PopupVIPUpgrade") != null);
            Assert.Equal("오늘부터 SVIP출석 1일차로 인정됩니다.", Text("infoAttendance"));
            // The claim clears the promotion flag, so the upgrade popup is shown only once.
            Assert.False(MyInfo.Instance.UserVIPInfo.AdjustYN);

            PopupTools.CreateVIPInfoPopup(MyInfo.Instance.UserVIPInfo);
            Until(() => Popup("PopupVIPInfo") != null);
            Assert.Equal("SVIP", Text("vipGradeText"));
        }

        [Fact]
        public void SafeDepositsAndWithdrawsThroughThePadWithinItsCaps()
        {
            StartToLobby();
            Account account = Account();
            Assert.Equal(60000, account.Money);
            Assert.Equal(200000, account.SafeMoney);
            PopupTools.CreateSafePopup();
            Until(() => Text("membershipPeriodLabel") != null && Text("userAssetLabel") == "60000 칩");
            // The minutes change as the test runs, so only the days and hours are checked exactly.
            Assert.StartsWith("29일 23시간", Text("membershipPeriodLabel"));
            Assert.EndsWith("분 남음", Text("membershipPeriodLabel"));

            // A deposit of 0 is not sent.
            game.Run("send safeInterface OnClickConfirm", "wait 0.5");
            Assert.Null(Popup("PopupCommonForm"));
            Assert.Equal(200000, account.SafeMoney);

            // Digits past the chips in hand stop at them.
            game.Run(Enumerable.Repeat("send safeInterface OnClickNumber9", 7).ToArray());
            Assert.Equal("6만 칩", Text("currentValueLabel"));
            game.Run("send safeInterface OnClickConfirm");
            Confirm("금고 입금", "[f7b041]60,000 칩[-]이 입금되었습니다.");
            Assert.Equal(0, account.Money);
            // 200,000 plus 60,000 gives 260,000 in the safe, and the hand is left empty.
            Assert.Equal(260000, account.SafeMoney);
            Until(() => Text("safeAssetLabel") == "260000 칩");

            // Withdraw: Max is what the safe holds (the hand's limit is far off).
            game.Run("send PopupSafe(Clone) OnClickSelectWithdraw", "send safeInterface OnClickMax");
            Assert.Equal("26만 칩", Text("currentValueLabel"));
            // Backspace drops the last digit: 260,000 becomes 26,000, or "2만6000".
            game.Run("send safeInterface OnClickBackspace");
            Assert.Equal("2만6000 칩", Text("currentValueLabel"));
            game.Run("send safeInterface OnClickConfirm");
            Confirm("금고 출금", "[f7b041]26,000 칩[-]이 출금되었습니다.");
            Assert.Equal(26000, account.Money);
            // The safe goes from 260,000 to 234,000, and the hand from 0 to 26,000.
            Assert.Equal(234000, account.SafeMoney);
        }

        [Fact]
        public void ChipGuideRefillsOnlyUnderTheLineAndThePurchaseEndsUnpaid()
        {
            StartToLobby();
            Account account = Account();
            PopupTools.CreatePokerchipGuidePopup();
            Until(() => Text("leftRefillCountText0") == "3회");

            // Over the refill line: refused.
            game.Run("send PopupPokerchipGuide_free(Clone) OnClickRefill");
            // 60,000 in hand is over the 10,000 line, so no refill is used.
            Confirm("알림", "10000 포커칩 이하일 때\n리필이 가능합니다.");
            Assert.Equal(3, account.RefillsLeft);

            Console("money " + account.UserKey + " 5000");
            game.Run("send PopupPokerchipGuide_free(Clone) OnClose");
            Until(() => Popup("PopupPokerchipGuide") == null);
            PopupTools.CreatePokerchipGuidePopup();
            // The reopened popup refetches, so the refill is only tried once the client knows it
            // is allowed.
            Until(() => ContentsInfo.Instance.CanRefill);
            game.Run("send PopupPokerchipGuide_free(Clone) OnClickRefill");
            Confirm("무료 리필", "[f7b041]30000 칩[-]이 리필 되었습니다.");
            Until(() => Text("leftRefillCountText0") == "2회");
            // 5,000 plus the 30,000 refill gives 35,000.
            Assert.Equal(35000, account.Money);

            // The slot unlock pass: the purchase goes to the billing stand-in, which answers unpaid.
            game.Run("send PopupPokerchipGuide_free(Clone) OnClickProduct");
            Until(() => Popup("PopupPurchaseConfirm") != null);
            Assert.Equal("슬롯 잠금 해제권", Text("text1"));
            Assert.Equal("3,300원", Text("textPrice"));
            game.Run("send PopupPurchaseConfirm(Clone) OnClickRightButton");
            Confirm("구매 실패", "구매에 실패했습니다.");
            Assert.Null(Popup("PopupPurchaseComplete"));
        }

        [Fact]
        public void MessageCentreReceivesGiftsRefusesOneOverTheLimitAndReadsAndDeletesNotes()
        {
            StartToLobby();
            Account account = Account();
            PopupTools.CreateMessageCenterPopupPMCR();
            // Four gifts, and four of the notes counted by the label.
            Until(() => All<PopupGiftItemPMCR>().Length == 4 && Text("noteItemCountLabel") == "4");
            Assert.Equal("4", Text("giftItemCountLabel"));

            game.Run("send PopupGiftItemPMCR(Clone) OnClickGetGift");
            Confirm("지급 완료", "[f7b041]10,000 칩[-]이 지급 되었습니다.");
            Assert.Equal(3, account.Gifts.Count);
            // The first gift is 10,000, which brings 60,000 to 70,000.
            Assert.Equal(70000, account.Money);
            Until(() => Text("giftItemCountLabel") == "3");

            // 10,000 under the limit: the next gift (20,000), and all of them, are refused.
            Console("money " + account.UserKey + " " + (account.LimitMoney - 10000));
            SequenceContents.Instance.GetLobbyAndChannelInfo();
            // The client must see the new amount before the claim, or it would check against the
            // old one.
            Until(() => MyInfo.Instance.PokerMoney == account.LimitMoney - 10000);
            game.Run("wait 0.5", "send PopupGiftItemPMCR(Clone) OnClickGetGift");
            Confirm("포커칩 초과", "포커칩 한도를 초과하여\n선물 받기를 할 수 없습니다.");
            game.Run("send giftSet OnClickReceiveAllGift");
            Confirm("포커칩 초과", "포커칩 한도를 초과하여\n선물 받기를 할 수 없습니다.");
            Assert.Equal(3, account.Gifts.Count);

            Console("money " + account.UserKey + " 60000");
            SequenceContents.Instance.GetLobbyAndChannelInfo();
            Until(() => MyInfo.Instance.PokerMoney == 60000);
            game.Run("send giftSet OnClickReceiveAllGift");
            Confirm("선물 받기 성공", "선물 [f7b041]3개[-]를 받았습니다.");
            Assert.Empty(account.Gifts);
            Until(() => Object("noGiftSet").activeInHierarchy);

            // Notes: an unread message is read, then deleted, on the server.
            game.Run("send PopupMessageCenterPMCR(Clone) GoNoteTab");
            // Five notes are listed while the label counted four, because the label counts unread
            // notes only.
            Until(() => All<PopupNoteItemPMCR>().Length == 5);
            Message unread = account.Messages.First(m => !m.Read);
            // All rows share one name, so the unread row is picked by its key and messaged
            // directly.
            PopupNoteItemPMCR row = All<PopupNoteItemPMCR>().First(r => r.ItemKey == unread.Srl);
            row.SendMessage("OnClickRead");
            // Reading drops the unread count from 4 to 3.
            Until(() => unread.Read && row.IsContentsActivated() && Text("noteItemCountLabel") == "3");
            row.SendMessage("OnClickDelete");
            Until(() => !account.Messages.Contains(unread) && All<PopupNoteItemPMCR>().Length == 4);
        }

        [Fact]
        public void MissionsListTheDayPayARewardAndShowAnEmptyDay()
        {
            StartToLobby();
            Account account = Account();
            PopupTools.CreateQuestPopup();
            // Five missions, so one reward moves progress by 20%.
            Until(() => All<PopupQuestItem>().Length == 5);
            Assert.Equal("달성률 0 %", Text("progressLabel"));
            Assert.Equal("(1/1회)", Text("count"));

            // The day's attendance is done: its reward goes to the gift box.
            int gifts = account.Gifts.Count;
            game.Run("send PopupQuestItem(Clone) OnClickGetReward");
            Confirm("퀘스트 완료", "완료 보상이 지급되었습니다.\n내가방을 확인해 주세요.");
            Assert.Equal("달성률 20 %", Text("progressLabel"));
            Assert.True(account.TodayMissions()[0].Rewarded);
            // The reward arrives as one more gift, not as money.
            Assert.Equal(gifts + 1, account.Gifts.Count);

            // Clearing the day's missions on the server makes the reopened popup show its
            // empty-day set.
            Console("missions " + account.UserKey + " clear");
            game.Run("send PopupQuest(Clone) OnClose");
            Until(() => Popup("PopupQuest") == null);
            PopupTools.CreateQuestPopup();
            Until(() => Object("noMissionSet") != null && Object("noMissionSet").activeInHierarchy);
            Assert.Empty(All<PopupQuestItem>());
        }

        [Fact]
        public void ReviewOpensFromTheLobbyOnceADayAndLeadsToTheStoreOrTheCustomerCentre()
        {
            StartToLobby();
            EngineHost.Verbose = true;
            game.Run("send DailyBonus OnClickClaim");
            Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "lobby" && All<ChannelItem>().Length == 3);

            // A mega win at the table: a pair bet paid 11 to 1 (the player's two 8s against the
            // banker's 7), then back to the lobby.
            Console("table speed 10");
            SessionAndLobbyTests.EnterTable(game, Until);
            game.Run("send BaccaratSeatRoot/seat2 OnClick");
            Until(() => GameDefine.IsPlayerMe);
            Console("table deck " + GameDataMan.Instance.GetRoomID().Index + " 6 5 19 11");
            Until(() => GameModule.GameMain.CurrentGameState == GameState.GS_BETTING_0);
            game.Run("send Chip0 OnClick", "send ZonePlayerPair OnClick", "send BaccaratPlayButtonsRoot OnClickDeal");
            Until(() => GameModule.GameMain.CurrentGameState == GameState.GS_RESULT);
            // No review popup at the result itself: it opens only after leaving the table.
            Assert.Null(Popup("PopupReview"));
            game.Run("send BaccaratMainUI OnClickExitGame", "send PopupConfirm(Clone) OnClickConfirm");
            Until(() => Popup("PopupReview") != null);
            Assert.True(Object("selectPage").activeSelf);
            game.Run("send PopupReview(Clone) OnClickGoFeedbackPage");
            Assert.True(Object("feedbackPage").activeSelf);
            Assert.False(Object("selectPage").activeSelf);
            game.Run("send PopupReview(Clone) OnClickCustomerService");
            Until(() => Popup("PopupReview") == null);
            Assert.Contains("PPFacadeDirect: customer centre", game.Output);
            // The review date is used up once the popup has been shown. The feedback path does not
            // count as a review.
            Assert.False(PopupReview.CanShowReviewDate());
            Assert.False(PopupReview.DidReview());

            // Opened directly this time, and going to the store marks the review as done.
            PopupTools.CreateReviewPopup();
            game.Run("send PopupReview(Clone) OnClickGoReviewPage", "send PopupReview(Clone) OnClickGoReview");
            Assert.True(PopupReview.DidReview());
            Assert.Contains(Server.HttpBaseUrl() + "/review", game.Output);
        }

        static void Press(GameObject pad, string keys)
        {
            // '<' stands for backspace, and each digit sends its OnClickNumber message.
            foreach (char key in keys)
                pad.SendMessage(key == '<' ? "OnClickBackspace" : "OnClickNumber" + key);
        }

        [Fact]
        public void SafePadCapsItsEntryAndShowsKoreanUnits()
        {
            using (new EngineScope())
            {
                // 100,005,000 in hand, under a limit of 200,000,000.
                MyInfo.Instance.PokerMoney = 100005000;
                MyInfo.Instance.limitMoney = 200000000;
                var pad = new GameObject("pad").AddComponent<PopupSafeInterface>();
                UILabel value = EngineScope.Field<UILabel>(pad, "currentValueLabel");
                GameObject confirm = EngineScope.Field<GameObject>(pad, "confirmBtn");
                var sent = new List<long>();
                pad.onClickConfirm = v => sent.Add(v);

                // Deposit: up to the chips in hand, shown in units of 10,000.
                pad.SetConfirmBtnLabel("입금하기", true);
                pad.ResetInputValue();
                Assert.Equal("0 칩", value.text);
                Assert.False(confirm.activeSelf);
                Press(pad.gameObject, "100005000");
                // 100,005,000 reads as 1억, no 만 and 5000.
                Assert.Equal("1억5000 칩", value.text);
                // A tenth digit would pass the chips in hand, so the entry stays as it was.
                Press(pad.gameObject, "9");
                Assert.Equal("1억5000 칩", value.text);
                Press(pad.gameObject, "<");
                // 10,000,500 reads as "1000만500".
                Assert.Equal("1000만500 칩", value.text);
                Assert.True(confirm.activeSelf);
                // Confirm is pressed twice but sends only once.
                pad.gameObject.SendMessage("OnClickConfirm");
                pad.gameObject.SendMessage("OnClickConfirm");
                Assert.Equal(new long[] { 10000500 }, sent);

                // Max: what the safe has room for (limit 1000, 700 in it, 500 in hand).
                MyInfo.Instance.PokerMoney = 500;
                pad.SetCurrentSafeValue(700);
                pad.SetSafeMaxValue(1000);
                pad.gameObject.SendMessage("OnClickMax");
                // The safe has room for 1000 − 700 = 300, which is less than the 500 in hand.
                Assert.Equal("300 칩", value.text);

                // Withdraw: up to what the safe holds; Max up to the hand's limit.
                pad.SetConfirmBtnLabel("출금하기", false);
                pad.ResetInputValue();
                Press(pad.gameObject, "999");
                // 999 is cut to the 700 the safe holds.
                Assert.Equal("700 칩", value.text);
                MyInfo.Instance.limitMoney = 1000;
                pad.gameObject.SendMessage("OnClickMax");
                // The hand can take 1000 − 500 = 500 more.
                Assert.Equal("500 칩", value.text);

                // The unit filter enters whole units of 10,000.
                MyInfo.Instance.PokerMoney = 100005000;
                pad.SetConfirmBtnLabel("입금하기", true);
                pad.SetSafeMaxValue(1000000000);
                pad.gameObject.SendMessage("OnClickFilter");
                Press(pad.gameObject, "5");
                // With the filter on, the single digit 5 enters 50,000.
                Assert.Equal("5만 칩", value.text);
            }
        }

        [Fact]
        public void VipCheerUpShowsEachBandOncePerGradePeriod()
        {
            using (new EngineScope())
            {
                MyInfo.Instance.USN = 7;
                var vip = new UserVIPInfo { Grade = 1, GradeStartDay = "20261201", GradeEndDay = "20261231",
                    StayGradeMinBetPoint = 1000000, PromotionBetPoint = 10000000 };
                // Each call sets the points and asks once. True means a band not shown before in
                // this grade period.
                Func<long, bool> canShow = points => { vip.BetPoint = points; return PopupVIPCheerUp.CanShow(vip); };

                Assert.False(canShow(400000));
                Assert.True(canShow(550000));
                // Asking again in the same band gives false.
                Assert.False(canShow(550000));
                Assert.False(canShow(690000));
                Assert.True(canShow(750000));
                Assert.False(canShow(800000));
                Assert.True(canShow(950000));
                // Kept: the promotion's bands come next.
                Assert.True(canShow(5500000));
                Assert.False(canShow(6000000));
                Assert.True(canShow(9500000));

                // A new grade period shows the bands again.
                vip.GradeStartDay = "20270101";
                vip.GradeEndDay = "20270131";
                Assert.True(canShow(550000));
            }
        }
    }
}
