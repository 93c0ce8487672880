using System.Collections.Generic;
using System.Linq;
using BACCARAT;
using Lordedor.Protocol.Baccarat;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BaccaratTests
    {
        /// <summary>
        /// Short names for the winner codes, so the outcome lists below read as a shoe.
        /// </summary>
        const int P = OUTCOMEBACCARAT.WINNER.PLAYER, B = OUTCOMEBACCARAT.WINNER.BANKER, T = OUTCOMEBACCARAT.WINNER.TIE;

        /// <summary>A bet control wired as BaccaratMain wires it: table 1000 to 5000, my money here.</summary>
        sealed class Bets
        {
            public long Money;
            public STATES States;
            public readonly List<Msg_BCR_BetError> Errors = new List<Msg_BCR_BetError>();
            public readonly BetAmount Prev1 = new BetAmount(), Prev2 = new BetAmount(), Curr1 = new BetAmount(), Curr2 = new BetAmount();
            public readonly BaccaratBetControl Control = new BaccaratBetControl();

            public Bets(long money)
            {
                Money = money;
                // Table limits are 1000 to 5000. The money getter and setter go through Money, so
                // a test can set the balance directly. Errors only accumulate, and the latest
                // state is kept in States.
                Control.Init(1000, 5000, new BETAMOUNT(), Prev1, Prev2, Curr1, Curr2, () => Money, v => Money = v,
                    e => Errors.AddRange(e.BetErrors), s => States = s, a => { });
            }

            public void Bet(BCR_ZONE zone, long chip) { Control.BetChip(zone, chip); }

            public void Press(BCR_BETBUTTON button) { Control.BetButton(button); }

            /// <summary>
            /// Errors is never cleared, so this is the most recent refusal. It throws if no error
            /// was raised yet.
            /// </summary>
            public string LastError { get { var e = Errors[Errors.Count - 1]; return (BCR_BETERROR)e.Error + " " + e.Param1; } }
        }

        /// <summary>
        /// Zone order in the asserted strings: Player/PlayerPair/Tie/Banker/BankerPair.
        /// </summary>
        static string Amount(BetAmount a) { return a.amount.Player + "/" + a.amount.PlayerPair + "/" + a.amount.Tie + "/" + a.amount.Banker + "/" + a.amount.BankerPair; }

        [Fact]
        public void ChipsKeepToTheZoneLimitsAndPlayerExcludesBanker()
        {
            var b = new Bets(10000);
            b.Control.Start(7, BCR_BETROUND.BETROUND_FIRST);
            Assert.True(b.States.GetZone(BCR_ZONE.ZONE_PLAYER) && b.States.GetZone(BCR_ZONE.ZONE_BANKER));
            Assert.False(b.States.GetButton(BCR_BETBUTTON.BETBUTTON_DEAL));

            b.Bet(BCR_ZONE.ZONE_PLAYER, 500);
            // Param1 carries the limit that was broken: 1000 here, 5000 below, 0 where no limit
            // applies.
            Assert.Equal("BETERROR_MIN_ILLEGAL 1000", b.LastError);
            b.Bet(BCR_ZONE.ZONE_PLAYER, 1000);
            Assert.False(b.States.GetZone(BCR_ZONE.ZONE_BANKER));
            Assert.True(b.States.GetButton(BCR_BETBUTTON.BETBUTTON_DEAL));
            b.Bet(BCR_ZONE.ZONE_BANKER, 1000);
            Assert.Equal("BETERROR_ZONE_ILLEGAL 0", b.LastError);
            // 1000 already staked plus 4500 makes 5500, which is over the 5000 maximum.
            b.Bet(BCR_ZONE.ZONE_PLAYER, 4500);
            Assert.Equal("BETERROR_MAX_ILLEGAL 5000", b.LastError);
            // The side zones take a tenth of the table minimum.
            b.Bet(BCR_ZONE.ZONE_TIE, 100);
            Assert.Equal("1000/0/100/0/0", Amount(b.Curr1));
            // 10000 - 1000 on Player - 100 on Tie = 8900.
            Assert.Equal(8900, b.Money);

            // Taking the Player stake back opens Banker again.
            b.Press(BCR_BETBUTTON.BETBUTTON_RESET_PLAYER);
            // Reset returns the 1000 Player stake: 8900 + 1000 = 9900.
            Assert.Equal(9900, b.Money);
            Assert.True(b.States.GetZone(BCR_ZONE.ZONE_BANKER));

            // A chip above the money left is refused, and nothing is taken or staked.
            b.Money = 800;
            b.Bet(BCR_ZONE.ZONE_PLAYER, 1000);
            Assert.Equal("BETERROR_MONEY_NOTENOUGH 0", b.LastError);
            Assert.Equal(800, b.Money);
            Assert.Equal("0/0/100/0/0", Amount(b.Curr1));
        }

        [Fact]
        public void DoubleRebetAndX2StakeFromThePreviousAmounts()
        {
            var b = new Bets(10000);
            b.Control.Start(7, BCR_BETROUND.BETROUND_FIRST);
            b.Bet(BCR_ZONE.ZONE_PLAYER, 1000);
            b.Bet(BCR_ZONE.ZONE_TIE, 200);
            b.Press(BCR_BETBUTTON.BETBUTTON_DEAL);
            Assert.True(b.Control.IsDone(BCR_BETROUND.BETROUND_FIRST));

            // Second round: only the zones of the first, and Double stakes the first round again.
            b.Control.Start(7, BCR_BETROUND.BETROUND_SECOND);
            Assert.False(b.States.GetZone(BCR_ZONE.ZONE_BANKER));
            b.Press(BCR_BETBUTTON.BETBUTTON_DOUBLE);
            Assert.Equal("1000/0/200/0/0", Amount(b.Curr2));
            // The first round took 1200, leaving 8800. Double takes the same 1200 again: 7600.
            Assert.Equal(7600, b.Money);
            b.Press(BCR_BETBUTTON.BETBUTTON_DEAL);

            // Next game: x2 with rebet on stakes twice the previous game's first round.
            b.Control.GameClear();
            b.Control.Start(7, BCR_BETROUND.BETROUND_FIRST);
            Assert.True(b.States.GetButton(BCR_BETBUTTON.BETBUTTON_REBET));
            // Twice the previous first round: 2 × (1000 + 200) = 2400.
            Assert.Equal(2400, STATES.GetADLMsg(b.States).X2BetMoney);
            b.Press(BCR_BETBUTTON.BETBUTTON_X2);
            Assert.Equal("2000/0/400/0/0", Amount(b.Curr1));
            // GameClear returns no money, so 7600 - 2400 = 5200.
            Assert.Equal(5200, b.Money);

            // Rebet puts the previous stake back; x2 then doubles what lies on the table.
            b.Press(BCR_BETBUTTON.BETBUTTON_RESET);
            b.Press(BCR_BETBUTTON.BETBUTTON_REBET);
            Assert.Equal("1000/0/200/0/0", Amount(b.Curr1));
            // Reset gives back 2400 (7600), then Rebet takes 1200 (6400).
            Assert.Equal(6400, b.Money);
            b.Press(BCR_BETBUTTON.BETBUTTON_X2);
            Assert.Equal("2000/0/400/0/0", Amount(b.Curr1));
            Assert.Equal(5200, b.Money);
        }

        [Fact]
        public void DealRefundsTheStakesUnderTheMinimum()
        {
            var b = new Bets(10000);
            // A reconnect's snapshot brings the stakes already on the table.
            b.Curr1.amount.Player = 500;
            b.Curr1.amount.PlayerPair = 50;
            b.Curr1.amount.Tie = 300;
            // The third argument starts from the stakes already in Curr1 instead of an empty
            // table.
            b.Control.Start(7, BCR_BETROUND.BETROUND_FIRST, true);
            Assert.True(b.States.GetButton(BCR_BETBUTTON.BETBUTTON_DEAL));

            b.Press(BCR_BETBUTTON.BETBUTTON_DEAL);
            Assert.Equal("0/0/300/0/0", Amount(b.Curr1));
            // Player 500 is under 1000 and PlayerPair 50 is under 100, so both are refunded: 10000
            // + 550. Tie 300 stays staked.
            Assert.Equal(10550, b.Money);
            b.Bet(BCR_ZONE.ZONE_TIE, 100);
            // Once dealt, the round takes no more chips.
            Assert.Equal("BETERROR_BET_FROZEN 0", b.LastError);
        }

        static List<Transform> Feed(BCR_ScoreBoardBase board, params int[] winners)
        {
            foreach (int w in winners)
                board.Add(new OUTCOMEBACCARAT { winner = w, score = 8 });
            // Every symbol is a child of the board's symbolRoot, in the order the outcomes were
            // added.
            Transform root = EngineScope.Field<GameObject>(board, "symbolRoot").transform;
            return Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i)).ToList();
        }

        /// <summary>
        /// The boards place each symbol at its cell, so x is the column and y is the row.
        /// </summary>
        static string Cell(Transform symbol) { return symbol.localPosition.x + "," + symbol.localPosition.y; }

        [Fact]
        public void BigRoadColumnsPerStreakWithTieFirstAndDragonTails()
        {
            using (new EngineScope())
            {
                var board = new GameObject("bigRoad").AddComponent<BCR_ScoreBoardBigRoad>();
                // One tie, one banker, eight players, seven bankers.
                var symbols = Feed(board, T, B, P, P, P, P, P, P, P, P, B, B, B, B, B, B, B);

                // The first tie takes the first cell and the banker goes under it; the long
                // player streak turns right at the bottom, and the banker streak turns right
                // where the player's tail lies under it.
                Assert.Equal(new[] { "0,0", "0,1", "1,0", "1,1", "1,2", "1,3", "1,4", "1,5", "2,5", "3,5",
                    "2,0", "2,1", "2,2", "2,3", "2,4", "3,4", "4,4" }, symbols.Select(Cell));
                Assert.True(symbols[0].Find("tie").gameObject.activeSelf);
                Assert.True(symbols[1].Find("banker").gameObject.activeSelf);
                Assert.True(symbols[2].Find("player").gameObject.activeSelf);
            }
        }

        /// <summary>
        /// Ties are skipped when the columns are formed.
        /// </summary>
        static readonly int[] Shoe = { T, B, B, T, P, P, P, B, P, P };

        [Fact]
        public void BigEyeBoyMarksComparePreviousColumns()
        {
            using (new EngineScope())
            {
                var board = new GameObject("bigEyeBoy").AddComponent<BCR_ScoreBoardChina>();
                var symbols = Feed(board, Shoe);

                // Columns B B | P P P | B | P P: marks from the second cell of the second column.
                Assert.Equal(new[] { "0,0", "1,0", "1,1", "1,2", "1,3" }, symbols.Select(Cell));
                Assert.Equal(new[] { true, false, false, false, false }, symbols.Select(s => s.Find("match").gameObject.activeSelf));
                Assert.Equal(new[] { false, true, true, true, true }, symbols.Select(s => s.Find("noMatch").gameObject.activeSelf));
            }
        }

        [Fact]
        public void PredictShowsTheNextMarkOfEachRoad()
        {
            using (new EngineScope())
            {
                var predict = new GameObject("predict").AddComponent<BCR_ScoreBoardPredict>();
                var roads = new[] { "bigEyeBoy", "smallRoad", "cockroachPig" }.Select(f => EngineScope.Field<BCR_ScoreBoardChina>(predict, f)).ToArray();
                // The small road and cockroach pig compare two and three columns back.
                EngineScope.SetField(roads[1], "compareColumn", 2);
                EngineScope.SetField(roads[2], "compareColumn", 3);
                object player = EngineScope.Field<object>(predict, "player"), banker = EngineScope.Field<object>(predict, "banker");
                System.Func<object, string, float> alpha = (side, f) => EngineScope.Field<UISprite>(side, f).alpha;
                // The scene file fills each side's marks.
                foreach (object side in new[] { player, banker })
                    foreach (var f in side.GetType().GetFields())
                        f.SetValue(side, f.FieldType == typeof(GameObject) ? (object)new GameObject(f.Name) : new GameObject(f.Name).AddComponent<UISprite>());
                // Before any outcome is fed, the player's side shows inactive.
                EngineHost.Frame();
                Assert.True(EngineScope.Field<GameObject>(player, "inactive").activeSelf);

                foreach (var road in roads)
                    Feed(road, Shoe);

                Assert.False(EngineScope.Field<GameObject>(player, "inactive").activeSelf);
                Assert.Equal(new[] { 1f, 1f, 0f }, new[] { "bigEyeBoyMatch", "smallRoadMatch", "cockroachPigMatch" }.Select(f => alpha(player, f)));
                Assert.Equal(new[] { 0f, 0f, 1f }, new[] { "bigEyeBoyNoMatch", "smallRoadNoMatch", "cockroachPigNoMatch" }.Select(f => alpha(player, f)));
                Assert.Equal(new[] { 0f, 0f, 1f }, new[] { "bigEyeBoyMatch", "smallRoadMatch", "cockroachPigMatch" }.Select(f => alpha(banker, f)));
                Assert.Equal(new[] { 1f, 1f, 0f }, new[] { "bigEyeBoyNoMatch", "smallRoadNoMatch", "cockroachPigNoMatch" }.Select(f => alpha(banker, f)));
            }
        }
    }
}
