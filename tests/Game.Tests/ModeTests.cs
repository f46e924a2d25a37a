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
    }
}
