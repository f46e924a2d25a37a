using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class LuckTests
    {
        const string Root = "UIManager/UIRoot/";
        const string Lottery = Root + "Activity_LotteryUI(Clone)/";

        static void Menu()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
        }

        static Dictionary<int, int> Counts() { return ItemManager.instance.getItems().Values.ToDictionary(i => i.itemId, i => i.Count); }

        /// <summary>What changed since before, less the price paid in diamonds.</summary>
        static Dictionary<int, int> Gained(Dictionary<int, int> before, int diamondsPaid)
        {
            Dictionary<int, int> now = Counts();
            now[1] += diamondsPaid;
            return now.Where(p => p.Value != before[p.Key]).ToDictionary(p => p.Key, p => p.Value - before[p.Key]);
        }

        // The single draw's pool in LotteryConfig (item_count); a pet (32) is given as trial hours, not as a count.
        static readonly string[] OnePool = { "2_500", "2_1000", "1_10", "931_1" };

        static void AssertOneFromPool(Dictionary<int, int> gained)
        {
            if (gained.Count == 0) Assert.Contains("小时)", Host.Player.Show().Split('\n').First(l => l.Contains("RewardItem_One/labNum")));
            else Assert.Contains(gained.Single().Key + "_" + gained.Single().Value, OnePool);
        }

        [Fact]
        public void ADrawSpendsItsPriceAndGrantsAnItemFromThePool()
        {
            Menu();
            ItemManager.instance.AddItem(1, 100);
            UIManager.instance.ShowPanel(UIPanelNames.Activity_LotteryUI);
            Dictionary<int, int> before = Counts();
            Assert.True(Host.Player.Tap(Lottery + "m_buttonOne"));
            AssertOneFromPool(Gained(before, 0));
            Assert.Contains("后免费", Host.Player.Show());
            before = Counts();
            Assert.True(Host.Player.Tap(Lottery + "m_buttonOne"));
            AssertOneFromPool(Gained(before, 20));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheTenDrawIsFreeOnceADayThenTooDearForAPoorPlayer()
        {
            Menu();
            UIManager.instance.ShowPanel(UIPanelNames.Activity_LotteryUI);
            Assert.True(Host.Player.Tap(Lottery + "m_buttonTen"));
            Assert.Equal(10, Host.Player.Show().Split('\n').Count(l => l.Contains("RewardArea_Ten/Item") && l.Contains("labNum")));
            Host.Player.Tap(Root + "LotteryRewardUI(Clone)/CloseButton");
            Dictionary<int, int> before = Counts();
            Host.Player.Tap(Lottery + "m_buttonTen");
            Assert.Contains("DialogUI(Clone)", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/ButtonCancel"));
            Assert.Empty(Gained(before, 0));
            Assert.Empty(Engine.Errors);
        }

        static void AssertWheelGave(Dictionary<int, int> gained)
        {
            BigWheelUI wheel = BigWheelUI.instance;
            ValbeVo.BigWheelShowItem slot = wheel.items[wheel.RewardIndex];
            Assert.Equal(new[] { wheel.RewardIndex % 12 }, Enumerable.Range(0, 12).Where(i => wheel.lightGo[i].activeSelf));
            string tag = ItemManager.instance.GetItem(slot.itemId).tag;
            if (tag == "role" || tag == "pet" || tag == "rider") Assert.Empty(gained);
            else Assert.Equal(new Dictionary<int, int> { { slot.itemId, slot.count } }, gained);
        }

        [Fact]
        public void TheBigWheelStopsOnTheSlotItGivesFreeFirstThenForItsPrice()
        {
            Menu();
            ItemManager.instance.AddItem(1, 100);
            BigWheelUI.ShowUI();
            Dictionary<int, int> before = Counts();
            Assert.True(Host.Player.Tap(Root + "BigWheelUI(Clone)/m_buttonOne"));
            Host.Player.Tap(Root + "BigWheelUI(Clone)/CloseButton");
            Assert.Contains("BigWheelUI(Clone)", Host.Player.Show());
            Host.Player.Wait(10f);
            AssertWheelGave(Gained(before, 0));
            before = Counts();
            Assert.True(Host.Player.Tap(Root + "BigWheelUI(Clone)/m_buttonOne"));
            Host.Player.Wait(10f);
            AssertWheelGave(Gained(before, 20));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheRotaryTableSellsAStampForTwentyDiamondsAndADrawSpendsItForThePrizeItStopsOn()
        {
            Menu();
            const string ui = Root + "RotaryTableInterface(Clone)/";
            RotateTableUI.Show();
            ItemManager.instance.UseItem(1, ItemManager.instance.GetItem(1).Count);
            ItemManager.instance.AddItem(1, 5);
            Assert.True(Host.Player.Tap(ui + "clickDrawButton"));
            Assert.True(Host.Player.Tap(ui + "BuyStampInterface/buyYes"));
            Assert.Equal(5, ItemManager.instance.GetItem(1).Count);
            Assert.Equal(0, PlayerUtils.GetInt(PlayerUtilsKeyControl.stampCount, 0));
            Assert.Contains(ui + "buyZuan", Host.Player.Show());
            Assert.True(Host.Player.Tap(ui + "buyZuan/NoZButton"));
            Assert.Equal(15, ItemManager.instance.GetItem(1).Count);
            ItemManager.instance.AddItem(1, 5);
            Assert.True(Host.Player.Tap(ui + "BuyStampInterface/buyYes"));
            Assert.Equal(1, PlayerUtils.GetInt(PlayerUtilsKeyControl.stampCount, 0));
            Dictionary<int, int> before = Counts();
            Assert.True(Host.Player.Tap(ui + "clickDrawButton"));
            Assert.Equal(0, PlayerUtils.GetInt(PlayerUtilsKeyControl.stampCount, 0));
            Host.Player.Wait(30f);
            RotateTableItemhyj prize = RotateTableDate.instance.hyj_dictBackPack[(int)RotateTableUI.instance.zhizheng.transform.localEulerAngles.z / 36 + 1];
            Assert.Equal(new Dictionary<int, int> { { prize.ItemID, prize.Count } }, Gained(before, 0));
            Assert.Empty(Engine.Errors);
        }
    }
}
