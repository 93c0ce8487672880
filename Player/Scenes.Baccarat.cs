// The Baccarat table (scene "Baccarat"), as its scene file held it: BaccaratMain and BaccaratMainUI,
// the seven seats with their players and player UIs, the two hands, the five betting zones, the
// chip strip, the round timer, the shoe, the dealer, the scoreboards, the play buttons, the room's
// popups and buttons, with the UI root and camera. The scripts that other scripts reference by type
// are roots of the scene, where the scene wiring finds them; the arrays, the references between
// objects of the scene and the values set in the inspector are filled here. The animation clips'
// events (a card turned over, a card out of the shoe, the cut card drawn) are given by ClipEvent.
using System;
using System.Collections.Generic;
using System.Reflection;
using Lordedor.Protocol.Baccarat;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        const int BaccaratSeats = 7;

        static partial void AddBaccaratScene(Dictionary<string, Action> scenes)
        {
            scenes["Baccarat"] = Baccarat;
        }

        static void Baccarat()
        {
            CommonFormPrefab();
            var uiRoot = UIRootWithCamera();

            var main = Root("BaccaratMain", typeof(BaccaratMain)).GetComponent<BaccaratMain>();
            Root("BaccaratMainUI", typeof(BaccaratMainUI));
            Root("BaccaratSound", typeof(BaccaratSound));
            // The table's bets are kept by BaccaratBetControl on the client too; the server's echo of
            // the player's own bets is then dropped (Remote).
            Put(main, "useBetControl", true);
            Fill(main, "winner_effect", 7);

            // Popups and buttons of the room (GameMain): the two profile popups are the same script.
            Put(main, "gameProfilePopup", Root("GameProfilePopup", typeof(GameProfilePopup)).GetComponent<GameProfilePopup>());
            Put(main, "myGameProfilePopup", Root("MyGameProfilePopup", typeof(GameProfilePopup)).GetComponent<GameProfilePopup>());
            // The profile popups sit in the UI root, whose height places them (GameProfilePopup.SetPosition).
            GameObject.Find("GameProfilePopup").transform.parent = uiRoot.transform;
            GameObject.Find("MyGameProfilePopup").transform.parent = uiRoot.transform;
            Root("GameDealerPopup", typeof(GameDealerPopup));
            var buyIn = Root("GameBuyInPopup", typeof(GameBuyInPopup)).GetComponent<GameBuyInPopup>();
            // The amount's slider tells the popup of its moves.
            var slider = Part(buyIn.gameObject, "buyInMoneySlider", typeof(UISlider)).GetComponent<UISlider>();
            slider.eventReceiver = buyIn.gameObject;
            Put(buyIn, "buyInMoneySlider", slider);
            Root("GameJoinBuyInButton", typeof(GameJoinBuyInButton));
            Root("GameRefillBuyMoneyButton", typeof(GameRefillBuyMoneyButton));
            var buyMoney = Root("CasinoBuyMoney", typeof(CasinoBuyMoney)).GetComponent<CasinoBuyMoney>();
            // The room's refill goes to the game server (Game tag 8). Its buttons reach its handlers.
            Put(buyMoney, "doRefillByGRC", true);
            Button(buyMoney, "refillObject", buyMoney.gameObject, "OnClickRefill");
            Button(buyMoney, "buyChipsObject", buyMoney.gameObject, "OnClickBuyChips");

            BaccaratSeatsAndPlayers(main);
            BaccaratPlayButtons();
            BaccaratHands();
            BaccaratZones(main);
            BaccaratChips();
            BaccaratTimerShoeDealer();
            BaccaratScoreBoards();
            BaccaratChatAndCategories();
        }

        /// <summary>
        /// Seven seats (sit buttons telling BaccaratMain which seat), seven players and seven player
        /// UIs; player i draws on player UI i, whose empty-seat marker is seat i.
        /// </summary>
        static void BaccaratSeatsAndPlayers(BaccaratMain main)
        {
            var seatRoot = Root("BaccaratSeatRoot", typeof(BaccaratSeatRoot)).GetComponent<BaccaratSeatRoot>();
            Fill(seatRoot, "seat", BaccaratSeats);
            var playerRoot = Root("BaccaratPlayerRoot", typeof(BaccaratPlayerRoot)).GetComponent<BaccaratPlayerRoot>();
            Fill(playerRoot, "player", BaccaratSeats);
            var uiRoot = Root("BaccaratPlayerUIRoot", typeof(BaccaratPlayerUIRoot)).GetComponent<BaccaratPlayerUIRoot>();
            Fill(uiRoot, "playerUI", BaccaratSeats);

            var seats = (BaccaratSeat[])FindField(typeof(BaccaratSeatRoot), "seat").GetValue(seatRoot);
            var players = (BaccaratPlayer[])FindField(typeof(BaccaratPlayerRoot), "player").GetValue(playerRoot);
            var uis = (BaccaratPlayerUI[])FindField(typeof(BaccaratPlayerUIRoot), "playerUI").GetValue(uiRoot);
            for (int i = 0; i < BaccaratSeats; i++)
            {
                Put(seats[i].gameObject.AddComponent<GameSeat>(), "seatIndex", i);
                Touch(seats[i].gameObject, main.gameObject, "OnClickSeatDown");
                Put(players[i], "ui", uis[i]);
                Put(uis[i], "seat", seats[i]);
                Touch(uis[i].gameObject, uis[i].gameObject, "OnClickPlayer");
                Fill(uis[i], "vipIcons", 5);
                Fill(uis[i], "emoticons", 6);
                TableStuffs(uis[i]);
                Clips(uis[i]);
            }
        }

        static readonly string[] TableStuffNames = { "맥주", "프리미엄 맥주", "칵테일", "프리미엄 칵테일", "위스키", "콜라" };

        /// <summary>
        /// The table stuffs a winner is offered over the player's place (one of each kind, with its
        /// picture, here its name, and its price), the three places of an offer, and where a stuff
        /// bought lands.
        /// </summary>
        static void TableStuffs(BaccaratPlayerUI ui)
        {
            Fill(ui, "tableStuffs", TableStuffNames.Length);
            Fill(ui, "tableStuffPos", 3, new Vector3(-60f, 60f, 0f), new Vector3(0f, 60f, 0f), new Vector3(60f, 60f, 0f));
            var stuffs = (BCR_TableStuff[])FindField(typeof(BaccaratPlayerUI), "tableStuffs").GetValue(ui);
            for (int i = 0; i < stuffs.Length; i++)
            {
                var stuff = stuffs[i];
                stuff.tableStuffValue = (BCR_TABLE_STUFF)(i + 1);
                stuff.name = stuff.tableStuffValue.ToString();
                Part(stuff.gameObject, "Name", typeof(UILabel)).GetComponent<UILabel>().text = TableStuffNames[i];
                stuff.priceObject = Part(stuff.gameObject, "Price");
                stuff.priceLabel = Part(stuff.priceObject, "Label", typeof(UILabel)).GetComponent<UILabel>();
                Touch(stuff.gameObject, ui.gameObject, "OnClickTableStuff", new TableStuffTouch());
            }
        }

        /// <summary>The play buttons: betting buttons for a player, buy-in and random sit for a watcher.</summary>
        static void BaccaratPlayButtons()
        {
            var buttons = Root("BaccaratPlayButtonsRoot", typeof(BaccaratPlayButtonsRoot)).GetComponent<BaccaratPlayButtonsRoot>();
            Clips(buttons);
            // Chip buying is the room's (CasinoBuyMoney).
            Button(buttons, "buychips", GameObject.Find("CasinoBuyMoney"), "OnClickBuyChips");
            var guide = Root("BaccaratPlayGuide", typeof(BaccaratPlayGuide)).GetComponent<BaccaratPlayGuide>();
            Fill(guide, "playGuide", 4);
        }

        /// <summary>
        /// The player's and the banker's hand, three card slots each. A slot turns its card over
        /// with its own animation, whose end shows the hand's number; a card comes out of the shoe
        /// with the slot's moving card; the cut card is drawn by the slot's cut-card animation.
        /// </summary>
        static void BaccaratHands()
        {
            var shoeDelegates = new List<BaccaratEventDelegate>();
            foreach (var hand in new[] { BCR_HAND.PLAYERHAND, BCR_HAND.BANKERHAND })
            {
                var handGo = Root(hand == BCR_HAND.PLAYERHAND ? "PlayerHand" : "BankerHand", typeof(BaccaratHand));
                var script = handGo.GetComponent<BaccaratHand>();
                Put(script, "hand", hand);
                Clips(script);
                Fill(script, "handUI", 3);
                int n = 0;
                foreach (var slot in (BaccaratPlayerHandUI[])FindField(typeof(BaccaratHand), "handUI").GetValue(script))
                {
                    Clips(slot);
                    ClipEvent.Add(slot.gameObject, "CardFlip", 0.3f, "ShowUpNumber");

                    // The card on its way from the shoe and the cut card are beside the slot, which
                    // shows only once its card is turned over.
                    var moving = Part(handGo, "movingCardFromShoe" + n);
                    shoeDelegates.Add(moving.AddComponent<BaccaratEventDelegate>());
                    ClipEvent.Add(moving, "DealFromShoe", 0.3f, "OnEvent0");
                    Put(slot, "movingCardFromShoe", moving);

                    var cutCard = Part(handGo, "cutCard" + n++);
                    cutCard.AddComponent<BCR_CutCard>();
                    Put(slot, "cutCardAni", ClipEvent.Add(cutCard, "preDraw", 0.2f, "OnDrawnCutCard"));
                }
            }
            // The first two slots of each hand are the cards dealt hidden.
            var shoe = Root("BaccaratShoeRoot", typeof(BaccaratShoeRoot)).GetComponent<BaccaratShoeRoot>();
            Put(shoe, "player0", shoeDelegates[0]);
            Put(shoe, "player1", shoeDelegates[1]);
            Put(shoe, "banker0", shoeDelegates[3]);
            Put(shoe, "banker1", shoeDelegates[4]);
        }

        static readonly string[] ZoneNames = { "ZonePlayer", "ZonePlayerPair", "ZoneTie", "ZoneBanker", "ZoneBankerPair" };

        /// <summary>
        /// The five betting zones (in BCR_ZONE order): a touch bets the chosen chip, a swipe takes
        /// the zone's bet back. The money shown on each zone, the multiplier and rebet marks.
        /// </summary>
        static void BaccaratZones(BaccaratMain main)
        {
            var zones = Root("BettingZones");
            for (int i = 0; i < ZoneNames.Length; i++)
            {
                var zoneGo = Part(zones, ZoneNames[i]);
                var zone = zoneGo.AddComponent<BaccaratBettingZone>();
                Put(zone, "zone", (BCR_ZONE)i);
                var button = zoneGo.AddComponent<BaccaratBettingZoneButton>();
                Put(button, "bettingZone", zone);
                Put(button, "strBetErrorMin", "최소 {0}");
                Put(button, "strBetErrorMax", "최대 {0}");
                // The bet error bubbles, hidden, each with its text.
                foreach (var bubble in new[] { "betErrorMin", "betErrorMax", "betErrorNotEnough" })
                {
                    var go = Part(zoneGo, bubble);
                    Put(button, bubble, go);
                    Put(button, bubble + "Label", Part(go, "Label", typeof(UILabel)).GetComponent<UILabel>());
                    go.SetActive(false);
                }
                Put(button, "swipeEventTarget", main.gameObject);
                Put(button, "swipeEventMethod", "OnCancelBettingZone");
                Clips(button);
                Touch(zoneGo, main.gameObject, "OnClickBettingZone");
            }

            var background = Root("BaccaratBettingZoneBackgroundRoot", typeof(BaccaratBettingZoneBackgroundRoot)).GetComponent<BaccaratBettingZoneBackgroundRoot>();
            Fill(background, "listMultiplyRound1", 5);
            Fill(background, "listMultiplyRound2", 5);
            Fill(background, "rebetIcon", 5);
            var moneyInfo = Root("BaccaratBettingMoneyInfoRoot", typeof(BaccaratBettingMoneyInfoRoot)).GetComponent<BaccaratBettingMoneyInfoRoot>();
            Fill(moneyInfo, "bettingMoneyInfo", 5);
        }

        /// <summary>
        /// The chip strip: four chips and the MAX chip in a grid, each a check box whose touch picks
        /// it (OnClickChip2 with its place), with its money label.
        /// </summary>
        static void BaccaratChips()
        {
            var strip = Root("BettingChip", typeof(BettingChip)).GetComponent<BettingChip>();
            var grid = Part(strip.gameObject, "listGrid", typeof(UIGrid));
            Put(strip, "listGrid", grid.GetComponent<UIGrid>());
            var kinds = new[] { PokerChipsCommon.CHIPMONEY.Chip_1K, PokerChipsCommon.CHIPMONEY.Chip_5K, PokerChipsCommon.CHIPMONEY.Chip_10K,
                PokerChipsCommon.CHIPMONEY.Chip_50K, PokerChipsCommon.CHIPMONEY.Chip_100K };
            var chips = new PokerChip[kinds.Length];
            var labels = new List<UILabel>();
            var boxes = new List<UICheckbox>();
            for (int i = 0; i < kinds.Length; i++)
            {
                var chip = Part(grid, "Chip" + i, typeof(PokerChip), typeof(UIButton), typeof(UICheckbox));
                chips[i] = chip.GetComponent<PokerChip>();
                chips[i].chipMoney = kinds[i];
                boxes.Add(chip.GetComponent<UICheckbox>());
                labels.Add(Part(chip, "Label", typeof(UILabel)).GetComponent<UILabel>());
                Touch(chip, strip.gameObject, "OnClickChip2", new ChipTouch { index = i });
            }
            Put(strip, "itemList", chips);
            Put(strip, "checkboxList", boxes);
            Put(strip, "bettingChipLabels", labels);
        }

        /// <summary>The round timer (a time slider), the betting bar it hides, the round count, the dealer.</summary>
        static void BaccaratTimerShoeDealer()
        {
            var timer = Root("BaccaratRoundTimerRoot", typeof(BaccaratRoundTimerRoot)).GetComponent<BaccaratRoundTimerRoot>();
            var slider = Part(timer.gameObject, "bettingSlider", typeof(UITimeSlider));
            timer.bettingSlider = slider.GetComponent<UITimeSlider>();
            var bettingTimer = Root("BaccaratBettingTimer", typeof(BaccaratBettingTimer)).GetComponent<BaccaratBettingTimer>();
            bettingTimer.timeSlider = timer.bettingSlider;
            bettingTimer.bettingSlider = slider;

            Root("BCR_RoundCount", typeof(BCR_RoundCount));
            var dealer = Root("BaccaratDealerRoot", typeof(BaccaratDealerRoot)).GetComponent<BaccaratDealerRoot>();
            Touch(dealer.gameObject, dealer.gameObject, "OnClickDealer");
        }

        /// <summary>
        /// The scoreboard container (opened and closed over the table) with the bead plate, the big
        /// road, the three China roads, the prediction and the stats; the mini board with its own
        /// big road and bead plate.
        /// </summary>
        static void BaccaratScoreBoards()
        {
            var container = Root("BCR_ScoreBoardContainer", typeof(BCR_ScoreBoardContainer));
            var outcome = OutcomeSymbolPrefab();
            var pattern = EngineHost.Placeholder("PatternSymbol", null);
            pattern.AddComponent<BCR_ScoreBoardPatternSymbol>();

            Board<BCR_ScoreBoardBeadPlate>(container, "BeadPlate", outcome, 6, 12);
            Board<BCR_ScoreBoardBigRoad>(container, "BigRoad", outcome, 6, 24);
            string[] china = { "BigEyeBoy", "SmallRoad", "CockroachPig" };
            var roads = new BCR_ScoreBoardChina[china.Length];
            for (int i = 0; i < china.Length; i++)
            {
                roads[i] = Board<BCR_ScoreBoardChina>(container, china[i], pattern, 6, 24);
                Put(roads[i], "compareColumn", i + 1);
            }

            var predict = Part(container, "Predict").AddComponent<BCR_ScoreBoardPredict>();
            Put(predict, "bigEyeBoy", roads[0]);
            Put(predict, "smallRoad", roads[1]);
            Put(predict, "cockroachPig", roads[2]);
            foreach (var side in new[] { "player", "banker" })
            {
                object symbol = FindField(typeof(BCR_ScoreBoardPredict), side).GetValue(predict);
                var sideGo = Part(predict.gameObject, side);
                foreach (var f in symbol.GetType().GetFields())
                {
                    var mark = Part(sideGo, f.Name);
                    f.SetValue(symbol, f.FieldType == typeof(GameObject) ? (object)mark : mark.AddComponent<UISprite>());
                }
            }
            Part(container, "Stats").AddComponent<BCR_ScoreBoardStats>();

            var mini = Root("BCR_ScoreBoardMini", typeof(BCR_ScoreBoardMini)).GetComponent<BCR_ScoreBoardMini>();
            Put(mini, "bigRoad", Board<BCR_ScoreBoardBigRoad>(mini.gameObject, "MiniBigRoad", outcome, 6, 12).gameObject);
            Put(mini, "beadPlate", Board<BCR_ScoreBoardBeadPlate>(mini.gameObject, "MiniBeadPlate", outcome, 6, 8).gameObject);
            Touch(Part(mini.gameObject, "showBigRoadButton", typeof(UIButton)), mini.gameObject, "OnClickShowBigRoad");
            Touch(Part(mini.gameObject, "showBeadPlateButton", typeof(UIButton)), mini.gameObject, "OnClickShowBeadPlate");
            Put(mini, "showBigRoadButton", mini.transform.Find("showBigRoadButton").GetComponent<UIButton>());
            Put(mini, "showBeadPlateButton", mini.transform.Find("showBeadPlateButton").GetComponent<UIButton>());
        }

        /// <summary>An outcome mark of the bead plate and the big road: the winner's mark with the score, the pair dots.</summary>
        static GameObject OutcomeSymbolPrefab()
        {
            var prefab = EngineHost.Placeholder("OutcomeSymbol", null);
            prefab.AddComponent<BCR_ScoreBoardOutcomeSymbol>();
            return prefab;
        }

        static T Board<T>(GameObject parent, string name, GameObject symbolPrefab, int rows, int columns) where T : BCR_ScoreBoardBase
        {
            var board = Part(parent, name).AddComponent<T>();
            Put(board, "symbolRoot", Part(board.gameObject, "symbolRoot"));
            Put(board, "symbolPrefab", symbolPrefab);
            Put(board, "symbolGap", new Vector2(20f, -20f));
            Put(board, "displayCountInAColumn", rows);
            Put(board, "displayColumnMax", columns);
            return board;
        }

        /// <summary>
        /// The table's chat (its information list shows the results), the emoticons, and the
        /// category buttons (one for each channel, a touch picks it and finds a room of it, with the
        /// find-other-room and create-room buttons under it).
        /// </summary>
        static void BaccaratChatAndCategories()
        {
            var chat = Root("GameChat", typeof(GameChat)).GetComponent<GameChat>();
            foreach (var name in new[] { "infoUI", "chatUI" })
            {
                var part = Part(chat.gameObject, name, typeof(GameChatUI));
                var list = Part(part, "textList", typeof(UITextListEx)).GetComponent<UITextListEx>();
                list.textLabel = Part(list.gameObject, "Label", typeof(UILabel)).GetComponent<UILabel>();
                list.visibleLines = 8;
                Put(part.GetComponent<GameChatUI>(), "textList", list);
                Put(chat, name, part.GetComponent<GameChatUI>());
            }
            // The chat fields submit to the panel; the notification, outside the panel, opens it.
            foreach (var name in new[] { "pcInputUI", "mobileInputUI" })
            {
                var input = Part(chat.gameObject, name, typeof(UIInputEx)).GetComponent<UIInputEx>();
                input.eventReceiver = chat.gameObject;
                Put(chat, name, input);
            }
            Put(chat, "chatNotificatoin", Root("GameChatNotification", typeof(GameChatNotification)));
            Root("GameEmoticon", typeof(GameEmoticon));

            var select = Root("SelectCategory", typeof(SelectCategory)).GetComponent<SelectCategory>();
            var buttons = new SelectCategory.CategoryButton[3];
            for (int i = 0; i < buttons.Length; i++)
            {
                var button = Part(select.gameObject, "Category" + (i + 1), typeof(UICheckbox));
                button.GetComponent<UICheckbox>().optionCanBeNone = false;
                Part(button, "Label", typeof(UILabel));
                Touch(button, select.gameObject, "OnClickCategoryButton", new RadioTouch());
                var submenu = Part(button, "Submenu");
                submenu.SetActive(false);
                Touch(Part(submenu, "FindOtherRoom"), select.gameObject, "OnClickFindOtherRoom");
                Touch(Part(submenu, "CreateRoom"), select.gameObject, "OnClickCreateRoom");
                buttons[i] = new SelectCategory.CategoryButton { button = button, submenu = submenu, categoryNum = i + 1 };
            }
            select.categoryButtons = buttons;
        }

        //================================================================
        // What the scene file held besides the references
        //================================================================

        /// <summary>Sets a serialized field (inspector value or reference) of a scene script.</summary>
        static void Put(object script, string field, object value)
        {
            FindField(script.GetType(), field).SetValue(script, value);
        }

        /// <summary>The clips the script names (its AnimationClip fields), each named after its field.</summary>
        static void Clips(Component script)
        {
            for (var t = script.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType == typeof(AnimationClip) && f.GetValue(script) == null)
                        f.SetValue(script, new AnimationClip { name = f.Name });
                }
            }
        }

        /// <summary>The button held in the script's field, whose touch sends message to target.</summary>
        static void Button(Component script, string field, GameObject target, string message)
        {
            var button = Part(script.gameObject, field);
            Put(script, field, button);
            Touch(button, target, message);
        }

        /// <summary>
        /// A touch on the object: NGUI sends the named message to the target with the touched
        /// object, or, through the given binding, with the value the button's event carries.
        /// </summary>
        static void Touch(GameObject button, GameObject target, string message, TouchBinding binding = null)
        {
            if (binding == null)
            {
                var send = button.AddComponent<UIButtonMessage>();
                send.target = target;
                send.functionName = message;
                return;
            }
            var bound = (TouchBinding)button.AddComponent(binding.GetType());
            binding.CopyTo(bound);
            bound.target = target;
            bound.message = message;
        }
    }

    /// <summary>A button event that sends a value of its own (NGUI's event with a parameter).</summary>
    public abstract class TouchBinding : MonoBehaviour
    {
        [NonSerialized] public GameObject target;
        public string message;

        protected abstract object Value { get; }

        internal virtual void CopyTo(TouchBinding other) { }

        protected virtual void BeforeSend() { }

        void OnClick()
        {
            if (!enabled || target == null)
                return;
            BeforeSend();
            target.SendMessage(message, Value, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>A chip of the strip: its place in it.</summary>
    public class ChipTouch : TouchBinding
    {
        public int index;
        protected override object Value { get { return index; } }
        internal override void CopyTo(TouchBinding other) { ((ChipTouch)other).index = index; }
    }

    /// <summary>A table stuff choice over a player: the player UI is told which stuff was picked.</summary>
    public class TableStuffTouch : TouchBinding
    {
        protected override object Value { get { return GetComponent<BCR_TableStuff>().tableStuffValue; } }
    }

    /// <summary>
    /// A check box of a group where one is always chosen: choosing it clears the others of the
    /// group (its siblings), then the button's message goes out.
    /// </summary>
    public class RadioTouch : TouchBinding
    {
        protected override object Value { get { return null; } }

        protected override void BeforeSend()
        {
            foreach (Transform sibling in transform.parent)
            {
                var box = sibling.GetComponent<UICheckbox>();
                if (box != null && sibling != transform)
                    box.isChecked = false;
            }
            GetComponent<UICheckbox>().isChecked = true;
        }
    }

    /// <summary>
    /// An event of an animation clip: when the clip, played, reaches its end, the named message
    /// goes to the object (as the clip's event calls the object's script).
    /// </summary>
    public class ClipEvent : MonoBehaviour
    {
        public string message;
        Animation ani;
        bool wasPlaying;

        public static Animation Add(GameObject go, string clip, float length, string message)
        {
            var ani = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
            ani.AddClip(new AnimationClip { name = clip, length = length }, clip);
            ani.clip = ani.GetClip(clip);
            go.AddComponent<ClipEvent>().message = message;
            return ani;
        }

        void Update()
        {
            if (ani == null)
                ani = GetComponent<Animation>();
            bool playing = ani != null && ani.isPlaying;
            if (wasPlaying && !playing)
                SendMessage(message, SendMessageOptions.DontRequireReceiver);
            wasPlaying = playing;
        }
    }
}
