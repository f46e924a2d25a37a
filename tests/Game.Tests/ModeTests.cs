using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class ModeTests
    {
        const string Root = "UIManager/UIRoot/";

        static void Menu()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
        }

        [Fact]
        public void AShopMissionTakesItsCollectedItemsAndGivesItsReward()
        {
            Menu();
            ItemManager.instance.AddItem(2203, 4);
            ItemManager.instance.AddItem(2204, 5);
            UIManager.instance.ShowPanel(UIPanelNames.ShopModeUI);
            Host.Player.Wait(1f);
            int coins = ItemManager.instance.GetItem(2).Count;
            Assert.True(Host.Player.Tap(Root + "ShopModeUI(Clone)/Mission0/SubmitButton"));
            Host.Player.Wait(1f);
            Assert.Equal(coins + 600, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(0, ItemManager.instance.GetItem(2203).Count);
            Assert.Equal(2, ItemManager.instance.GetItem(2204).Count);
            int next = ShopModeManger.instance.getShopMission(0);
            Assert.Contains(next, new[] { 0, 4 });
            Assert.Contains("CustomRewardItemUI(Clone)/rewardItem/labNum  [Text(text=x600)]", Host.Player.Show());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AShopMissionShortOfItemsGivesNothingAndSaysWhatIsLacking()
        {
            Menu();
            ItemManager.instance.AddItem(2203, 3);
            ItemManager.instance.AddItem(2204, 3);
            UIManager.instance.ShowPanel(UIPanelNames.ShopModeUI);
            int coins = ItemManager.instance.GetItem(2).Count;
            Assert.True(Host.Player.Tap(Root + "ShopModeUI(Clone)/Mission0/SubmitButton"));
            Assert.Equal(coins, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(3, ItemManager.instance.GetItem(2203).Count);
            Assert.Equal(1, ShopModeManger.instance.getShopMission(0));
            Assert.Contains("ItemLackTipDialog(Clone)", Host.Player.Show());
        }

        [Fact]
        public void HittingTheMonsterDropsCoinsCountsCombosAndItsChestGivesTheReward()
        {
            Menu();
            HitMonsterUI.Show();
            const string ui = Root + "HitMonsterUI(Clone)/";
            int coins = ItemManager.instance.GetItem(2).Count, diamonds = ItemManager.instance.GetItem(1).Count;
            for (int i = 0; i < 4; i++) Assert.True(Host.Player.Tap(ui + "HitButton"));
            string screen = Host.Player.Show();
            Assert.Contains("textComboNum  [Text(text=4)]", screen);
            Assert.Contains("textProgress  [Text(text=1/5)]", screen);
            Host.Player.Wait(5f);
            int dropped = ItemManager.instance.GetItem(2).Count - coins;
            Assert.InRange(dropped, 4, 20);
            Assert.True(Host.Player.Tap(ui + "HitButton"));
            Assert.True(Host.Player.Tap(ui + "imgReward"));
            Host.Player.Wait(1.5f);
            Assert.True(Host.Player.Tap(Root + "HitMonsterRewardUI(Clone)/objGetRewardBtn"));
            Host.Player.Wait(5f);
            Assert.InRange(ItemManager.instance.GetItem(2).Count - coins - dropped, 501, 505);
            Assert.Equal(diamonds + 5, ItemManager.instance.GetItem(1).Count);
            Assert.Equal(1, PlayerUtils.GetInt("HITMONSTER_INDEX"));
            Assert.Contains("textProgress  [Text(text=0/0)]", Host.Player.Show());
            Assert.Empty(Engine.Errors);
        }
    }
}
