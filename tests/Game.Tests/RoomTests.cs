using System.Collections.Generic;
using System.IO;
using KLP;
using Lordedor.Protocol;
using Lordedor.Protocol.Room;
using Thrift.Protocol;
using Thrift.Transport;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A table with no seats: only the room controller's own handling is left.</summary>
    public class SeatlessGameMain : GameMain
    {
        /// <summary>
        /// No UI and no players, so nothing but GameMain's own state handling runs.
        /// </summary>
        protected override GameMainUI GetUI() { return null; }
        public override GamePlayer GetPlayer(int index) { return null; }
        public override GamePlayerUI GetPlayerUI(int index) { return null; }
    }

    public class RoomTests
    {
        /// <summary>Room contents as the room server sends them: group, tag, then ints or one struct.</summary>
        static ForwardFromRoomContents Contents(GameAdlGroupID group, int tag, TBase body, params int[] data)
        {
            // Group and tag come first, each as four bytes from GetNetworkBytes, then the ints in
            // the same form, then the struct in Thrift binary form.
            var stream = new MemoryStream();
            foreach (int v in new[] { (int)group, tag })
                stream.Write(BytesConversion.GetNetworkBytes(v), 0, 4);
            foreach (int v in data)
                stream.Write(BytesConversion.GetNetworkBytes(v), 0, 4);
            if (body != null)
                body.Write(new TBinaryProtocol(new TStreamTransport(null, stream)));
            return new ForwardFromRoomContents { ContentsMessage = stream.ToArray() };
        }

        static ForwardFromRoomContents StateChange(GameState state, int ms)
        {
            // A state change carries the new state and its length in milliseconds.
            return Contents(GameAdlGroupID.GAGID_Game, (int)Lordedor.Protocol.Game.TAGID._GameStateChange_Tag, null, (int)state, ms);
        }

        [Fact]
        public void GameModuleRoutesRoomMessagesToTheSceneGameMainThroughItsGate()
        {
            using (new EngineScope())
            {
                try
                {
                    var module = new GameObject("GameModule").AddComponent<GameModule>();
                    var main = new GameObject("GameMain").AddComponent<SeatlessGameMain>();
                    EngineHost.Frame();
                    Assert.Same(main, GameModule.GameMain);
                    // The gate is a static flag; it is closed here so the test does not depend on
                    // earlier ones.
                    GameNetwork.isGameMsgEnable = false;

                    // Closed: a Game message is dropped.
                    module.OnRcvGameMsg(StateChange(GameState.GS_START, 3000));
                    // GS_INVALID is the state before any message got through.
                    Assert.Equal(GameState.GS_INVALID, main.CurrentGameState);

                    // The join snapshot (Room tag 1) opens the gate and sets the room's state.
                    var snapshot = new Msg_RoomSnapshot_OnJoin
                    {
                        MyInfo = new GameUserInfo(), GameInfo = new GAMEINFO_base(), EmptySeat = -1,
                        GameState = (int)GameState.GS_WAIT_CANPLAY, GameStateTime = 5000,
                        PlayerInfos = new List<PlayerInfo>(), AWaiterInfos = new List<PlayerInfo>(), ObserverInfos = new List<ObserverInfo>(),
                    };
                    module.OnRcvGameMsg(Contents(GameAdlGroupID.GAGID_Room, (int)TAGID._RoomSnapshot_OnJoin_Tag, snapshot));
                    Assert.True(GameNetwork.isGameMsgEnable);
                    Assert.Equal(GameState.GS_WAIT_CANPLAY, main.CurrentGameState);
                    // 5000 ms arrives as 5 seconds.
                    Assert.Equal(5f, main.StateTime);

                    module.OnRcvGameMsg(StateChange(GameState.GS_START, 3000));
                    Assert.Equal(GameState.GS_START, main.CurrentGameState);

                    // Leaving the room closes it again.
                    module.UnLoadGame();
                    module.OnRcvGameMsg(StateChange(GameState.GS_RESULT, 3000));
                    // GS_RESULT was dropped, so the state is still GS_START.
                    Assert.Equal(GameState.GS_START, main.CurrentGameState);
                }
                finally
                {
                    // Closed on every path so later tests start with the gate shut.
                    GameNetwork.isGameMsgEnable = false;
                }
            }
        }
    
        [Fact]
        public void BuyInAmountStaysBetweenTheTableLimitsAndTheBalance()
        {
            using (new EngineScope())
            {
                try
                {
                    var entry = new EntryInfo { TableMin = 1000, TableMax = 5000 };
                    // The room's Category 1 selects the entry with Category 1, giving limits of
                    // 1,000 to 5,000 against a balance of 3,000.
                    GameDataMan.Instance.SetGameRoomInfo(new RoomInfo { RoomID = new RoomID { SSN = 213, Category = 1 } },
                        new List<CategoryInfo> { new CategoryInfo { Category = 1, Entry = entry } });
                    GameDefine.MyInfo = new GameUserInfo { Money = 3000 };
                    var go = new GameObject("buyIn");
                    var popup = go.AddComponent<GameBuyInPopup>();
                    var slider = EngineScope.Field<UISlider>(popup, "buyInMoneySlider");
                    var label = EngineScope.Field<UILabel>(popup, "buyInMoneyLabel");
                    // Slider events go to the popup's own GameObject.
                    slider.eventReceiver = go;
                    // The label is read only after a frame has run.
                    System.Func<string> shown = () => { EngineHost.Frame(); return label.text; };

                    // Opens at the table minimum; Max stops at the balance.
                    Assert.Equal("1,000", shown());
                    go.SendMessage("OnClickMax");
                    Assert.Equal("3,000", shown());

                    // Reopened with less money: cut to the balance.
                    GameDefine.MyMoney = 2000;
                    // Turning the popup off and on reopens it, which reads the balance again.
                    go.SetActive(false);
                    go.SetActive(true);
                    Assert.Equal("2,000", shown());

                    // With more money than the table takes, Max stops at the table maximum.
                    GameDefine.MyMoney = 10000;
                    go.SetActive(false);
                    go.SetActive(true);
                    // The slider spans 1,000 to 5,000, and the kept amount of 2,000 sits at (2000
                    // - 1000) / 4000 = 0.25.
                    Assert.Equal(0.25f, slider.sliderValue);
                    go.SendMessage("OnClickMax");
                    Assert.Equal("5,000", shown());

                    // A balance under the table minimum leaves nothing to choose.
                    GameDefine.MyMoney = 500;
                    go.SetActive(false);
                    go.SetActive(true);
                    // The label shows the whole balance of 500, below the 1,000 minimum.
                    Assert.Equal("500", shown());
                    Assert.False(slider.enabled);
                }
                finally
                {
                    // Both singletons are cleared for later tests.
                    GameDefine.Clear();
                    GameDataMan.Instance.ClearAll();
                }
            }
        }
    }
}
