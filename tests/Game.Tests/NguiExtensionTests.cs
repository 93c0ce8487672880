using System.Collections.Generic;
using System.IO;
using DataPool;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Takes what a UI script sends to its event receiver.</summary>
    public class Recorder : MonoBehaviour
    {
        public readonly List<object> Got = new List<object>();
        /// <summary>
        /// Reached by message name only, so the name has to match the one MoneyInput sends to its
        /// event receiver.
        /// </summary>
        void UpdateTotalMoney(long price) { Got.Add(price); }
    }

    public class NguiExtensionTests
    {
        /// <summary>
        /// Three per line in 100 by 50 cells: item 5 lands at (200, -50), and the seventh item sits
        /// alone on a third row.
        /// </summary>
        static void GridOfSeven(out Transform[] items)
        {
            var grid = new GameObject("grid").AddComponent<UICustomGrid>();
            grid.arrangement = UIGrid.Arrangement.Horizontal;
            grid.maxPerLine = 3;
            grid.cellWidth = 100;
            grid.cellHeight = 50;
            items = new Transform[7];
            for (int i = 0; i < 7; i++)
            {
                items[i] = new GameObject("item" + i).transform;
                items[i].parent = grid.transform;
            }
        }

        [Fact]
        public void CustomGridPlacesEveryChildByCellSizeAndLineLength()
        {
            using (new EngineScope())
            {
                Transform[] items;
                GridOfSeven(out items);
                // Item 4 is the middle of the second row.
                items[4].gameObject.SetActive(false);
                // The grid lays out its children only when a frame runs.
                EngineHost.Frame();

                // An inactive child keeps its slot, so the rows do not collapse.
                for (int i = 0; i < 7; i++)
                    Assert.Equal(new Vector3(100 * (i % 3), -50 * (i / 3), 0), items[i].localPosition);
            }
        }

        [Fact]
        public void MoneyInputKeepsOnlyDigitsAndCapsAtTheLimit()
        {
            // MyInfo.Instance outlives the scope, so its limit is saved here and put back at the
            // end.
            long limit = MyInfo.Instance.limitMoney;
            using (new EngineScope())
            {
                MyInfo.Instance.limitMoney = 1000000;
                var go = new GameObject("moneyInput");
                var input = go.AddComponent<UIInput>();
                var money = go.AddComponent<MoneyInput>();
                var receiver = EngineScope.Child(money, "eventReceiver").AddComponent<Recorder>();
                EngineHost.Frame();

                // Non-digits are dropped: the digits 1234 show as "$1,234", and 1234 goes to the
                // receiver.
                input.Type("$1,2a34");
                Assert.Equal("$1,234", input.text);

                // Over the limit the amount shown in the money label stands.
                money.Money = 500;
                // 99,999,999 is over the 1,000,000 limit, so the text falls back to $500 and 500
                // is sent.
                input.Type("99999999");
                Assert.Equal("$500", input.text);
                Assert.Equal(new object[] { 1234L, 500L }, receiver.Got);
            }
            MyInfo.Instance.limitMoney = limit;
        }

        [Fact]
        public void LanguageSelectionSwitchesTheCurrentLanguage()
        {
            string resources = EngineHost.ResourcesPath;
            string dir = Path.Combine(Path.GetTempPath(), "lordedor-lang-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Each line maps a name shown in the list to the file that holds that language.
            File.WriteAllText(Path.Combine(dir, "Languages.txt"), "한국어 = Korean\nEnglish = English\n");
            File.WriteAllText(Path.Combine(dir, "Korean.txt"), "Hello = 안녕\n");
            File.WriteAllText(Path.Combine(dir, "English.txt"), "Hello = Hi\n");
            try
            {
                using (new EngineScope())
                {
                    EngineHost.ResourcesPath = dir;
                    // With no choice made yet, the current language is English.
                    Assert.Equal("English", Localization.instance.currentLanguage);
                    var go = new GameObject("language");
                    var list = go.AddComponent<UIPopupList>();
                    go.AddComponent<LanguageSelectionSetting>();
                    EngineHost.Frame();
                    Assert.Equal(new[] { "한국어", "English" }, list.items);
                    Assert.Equal("English", list.selection);

                    // The display name picks the Korean file.
                    go.SendMessage("OnItemClick", "한국어");

                    Assert.Equal("Korean", Localization.instance.currentLanguage);
                    Assert.Equal("안녕", Localization.Localize("Hello"));
                }
            }
            finally
            {
                // Put back even on failure so later tests read the usual resources.
                EngineHost.ResourcesPath = resources;
                Directory.Delete(dir, true);
            }
        }
    }
}
