using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class RewardTests
    {
        const string Root = "UIManager/UIRoot/";

        static void Menu()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
        }

        [Fact]
        public void SevenDayRewardIsClaimedOncePerDay()
        {
            Menu();
            int coins = ItemManager.instance.GetItem(2).Count;
            SevenDayRewardUI.Show(null);
            Assert.True(Host.Player.Tap(Root + "SevenDayRewardUI(Clone)/m_GetButton"));
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(2).Count);
            Assert.DoesNotContain("SevenDayRewardUI(Clone)/m_GetButton", Host.Player.Show());
            Assert.Equal(ShowSevenDayType.ShowButton, SevenDayRewardManager.CheckIsShow());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheNextDayGivesTheNextDaysReward()
        {
            Menu();
            System.DateTime y = System.DateTime.Now.AddDays(-1);
            PlayerPrefs.SetString("LOGIN_DAY", y.Year + "_" + y.Month + "_" + y.Day + "_1");
            int coins = ItemManager.instance.GetItem(2).Count, diamonds = ItemManager.instance.GetItem(1).Count;
            SevenDayRewardUI.Show(null);
            Assert.True(Host.Player.Tap(Root + "SevenDayRewardUI(Clone)/m_GetButton"));
            Assert.Equal(coins + 1000, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(diamonds + 10, ItemManager.instance.GetItem(1).Count);
            Assert.StartsWith(System.DateTime.Now.Year + "_", PlayerPrefs.GetString("LOGIN_DAY"));
            Assert.EndsWith("_2", PlayerPrefs.GetString("LOGIN_DAY"));
        }
    }
}
