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

        [Fact]
        public void AnOnlineGiftIsClaimableOnlyAfterItsTime()
        {
            Menu();
            UIManager.instance.ShowPanel(UIPanelNames.OnlineGiftUI);
            int coins = ItemManager.instance.GetItem(2).Count;
            Assert.True(Host.Player.Tap(Root + "OnlineGiftUI(Clone)/GetRewardButton"));
            Assert.Equal(coins, ItemManager.instance.GetItem(2).Count);
            Assert.Contains("后可再次领取", Host.Player.Show());
            PlayerUtils.Save("EndTime", System.DateTime.Now.AddSeconds(-1).ToString("MM/dd/yyyy HH:mm:ss.fff"));
            Assert.True(Host.Player.Tap(Root + "OnlineGiftUI(Clone)/GetRewardButton"));
            Assert.Equal(coins + 200, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(1, OnlineGiftManager.instance.Index);
            Assert.Equal(OnlineGiftState.OnGoing, OnlineGiftManager.instance.GetState());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AnOnlineGiftTimeSavedOnADayFirstDeviceIsReadBackInTheSameOrder()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            try
            {
                Menu();
                UIManager.instance.ShowPanel(UIPanelNames.OnlineGiftUI);
                int coins = ItemManager.instance.GetItem(2).Count;
                OnlineGiftManager.instance.EndTime = new System.DateTime(2020, 1, 20);
                Assert.True(Host.Player.Tap(Root + "OnlineGiftUI(Clone)/GetRewardButton"));
                Assert.Equal(coins + 200, ItemManager.instance.GetItem(2).Count);
            }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void DailyTasksDoneOnAnEarlierDayAreOpenAgainOnANewDay()
        {
            Menu();
            TaskManager tasks = TaskManager.instance;
            foreach (MainTaskModel t in tasks.curDailyTaskList)
                PlayerPrefs.SetString("task_isComplete_" + (int)TaskGroupType.每日任务 + "_" + t.taskId, MD5Code.Encode("1"));
            PlayerPrefs.SetString("lastLoginData", MD5Code.Encode("0-0-0"));
            tasks.init();
            Assert.DoesNotContain(tasks.curDailyTaskList, t => t.isComplete);
        }

        [Fact]
        public void TheOnlineGiftsBundleIsBoughtWithItsPriceOnlyWhenAffordable()
        {
            Menu();
            UIManager.instance.ShowPanel(UIPanelNames.OnlineGiftUI);
            RecommandItem offer = OnlineGiftManager.instance.mCurRecItems;
            OnlineItem first = OnlineGiftManager.instance.m_Recommand_Items[0];
            Item cost = ItemManager.instance.GetItem(offer.costId), got = ItemManager.instance.GetItem(first.item_id);
            ItemManager.instance.UseItem(offer.costId, cost.Count);
            ItemManager.instance.AddItem(offer.costId, offer.price - 1);
            Host.Player.Tap(Root + "OnlineGiftUI(Clone)/BuyButton");
            Assert.Equal(offer.price - 1, cost.Count);
            Assert.Equal(0, got.Count);
            Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/ButtonCancel"));
            ItemManager.instance.AddItem(offer.costId, 1);
            Host.Player.Tap(Root + "OnlineGiftUI(Clone)/BuyButton");
            Assert.Equal(0, cost.Count);
            Assert.Equal(first.item_count, got.Count);
        }

        [Fact]
        public void EachWatchedVideoLightsOneMoreStarOfTheBear()
        {
            Menu();
            LightBearUI.Show();
            const string ui = Root + "LightenBearInterface(Clone)/";
            int owned = ItemManager.instance.GetItem((int)ItemID.LightBear_100).Count;
            for (int i = 0; i < 3; i++) Assert.True(Host.Player.Tap(ui + "freeofchargeButton"));
            Assert.Equal(owned + 3, ItemManager.instance.GetItem((int)ItemID.LightBear_100).Count);
            Assert.Equal(owned + 3, PlayerUtils.GetInt(PlayerUtilsKeyControl.gongfuBearTime, 0));
            string screen = Host.Player.Show();
            Assert.Contains("residueDegree  [Text(text=" + (9 - owned - 3) + ")]", screen);
            Assert.Contains(ui + "WarBear/Stars/Star" + (owned + 2), screen);
            Assert.DoesNotContain(ui + "WarBear/Stars/Star" + (owned + 3), screen);
            Assert.Empty(Engine.Errors);
        }
        [Fact]
        public void TheFreeVideoOfTheFightScreenIsWatchedAndGivesTenDiamonds()
        {
            Menu();
            Assert.True(Host.Player.Tap(Root + "UserPrivacyUI(Clone)/AgreeButton"));
            Assert.True(Host.Player.Tap(Root + "MainUI(Clone)/StartButton"));
            Assert.True(Host.Player.Tap(Root + "ComicUI(Clone)/SkipButton"));
            Host.Player.Wait(1f);
            Assert.True(Host.Player.Tap(Root + "RoleUI(Clone)/StartButton"));
            Host.Player.Wait(1f);
            Assert.True(Host.Player.Tap(Root + "FightPrepareUI(Clone)/ActivityButton"));
            int diamonds = ItemManager.instance.GetItem(1).Count, videos = GMGSDK.videosPlayed;
            Assert.True(Host.Player.Tap(Root + "IosVedioGiftUI(Clone)/PlayVideoButton"));
            Assert.Equal(videos + 1, GMGSDK.videosPlayed);
            Assert.Equal(diamonds + 10, ItemManager.instance.GetItem(1).Count);
            string screen = Host.Player.Show();
            Assert.DoesNotContain("IosVedioGiftUI(Clone)  ", screen);
            Assert.Contains("恭喜获得10钻石", screen);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheOfflineCoinGiftIsGivenOncePerDay()
        {
            string save = Fresh.Engine();
            Host.Player.Start(save);
            Host.Player.Wait(3f);
            int coins = ItemManager.instance.GetItem(2).Count;
            Assert.True(Host.Player.Tap(Root + "OnLinePackage(Clone)/getButton"));
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(2).Count);

            // The game started again the same day, on the same save.
            Fresh.Engine(save);
            Host.Player.Start(save);
            Host.Player.Wait(3f);
            Assert.True(Host.Player.Tap(Root + "OnLinePackage(Clone)/getButton"));
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(2).Count);
            Assert.Contains("今日已领取该礼包!", Host.Player.Show());
            Assert.DoesNotContain("OnLinePackage(Clone)  ", Host.Player.Show());
        }

        static void ToRoles(string save)
        {
            Host.Player.Start(save);
            Host.Player.Wait(3f);
            Host.Player.Tap(Root + "UserPrivacyUI(Clone)/AgreeButton");
            Assert.True(Host.Player.Tap(Root + "MainUI(Clone)/StartButton"));
            Host.Player.Tap(Root + "ComicUI(Clone)/SkipButton");
            Host.Player.Wait(1f);
        }

        [Fact]
        public void TheRoleScreensFreeDiamondVideoGivesItsDiamondsOnceADay()
        {
            string save = Fresh.Engine();
            ToRoles(save);
            int diamonds = ItemManager.instance.GetItem(1).Count;
            Assert.True(Host.Player.Tap(Root + "RoleUI(Clone)/SendDiamond"));
            Assert.Equal(diamonds + 30, ItemManager.instance.GetItem(1).Count);
            Assert.DoesNotContain("RoleUI(Clone)/SendDiamond  ", Host.Player.Show());

            // The game started again the same day, on the same save.
            Fresh.Engine(save);
            ToRoles(save);
            string screen = Host.Player.Show();
            Assert.DoesNotContain("RoleUI(Clone)/SendDiamond  ", screen);
            Assert.Contains(Root + "RoleUI(Clone)/LightBearOne  ", screen);
            Assert.Equal(diamonds + 30, ItemManager.instance.GetItem(1).Count);
        }

        [Fact]
        public void NineVideosLightABearWhoseClaimGrantsItsRoleOnceAndBothClaimedHideTheButton()
        {
            ToRoles(Fresh.Engine());
            const string ui = Root + "LightenBearInterface(Clone)/";
            int diamonds = ItemManager.instance.GetItem(1).Count;
            foreach (int role in new[] { 105, 102 })
            {
                Assert.True(Host.Player.Tap(Root + "RoleUI(Clone)/LightBearOne"));
                for (int i = 0; i < 9; i++) Assert.True(Host.Player.Tap(ui + "freeofchargeButton"));
                Assert.Contains("residueDegree  [Text(text=0)]", Host.Player.Show());
                Assert.Equal(0, ItemManager.instance.GetItem(role).Count);
                Assert.True(Host.Player.Tap(ui + "freeofchargeButton"));
                Assert.Equal(1, ItemManager.instance.GetItem(role).Count);
                Assert.DoesNotContain("LightenBearInterface(Clone)  ", Host.Player.Show());
            }
            Assert.Equal(diamonds, ItemManager.instance.GetItem(1).Count);
            Assert.DoesNotContain("RoleUI(Clone)/LightBearOne  ", Host.Player.Show());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheDoublePushAtDeathGivesItsFreeItemsOnceAndItsPaidPackGoesToBillingUnpaid()
        {
            Menu();
            ModelLevelManager.instance.CurLevelID = 1;
            LoadingUI.StartLoadScene(LoadingType.LevelMode);
            Host.Player.Wait(1f);
            GameSceneTests.TapThroughTheShootingGuide();
            for (float t = 0; t < 30f && Master.GameState != GameState.Die; t += 0.1f) Host.Player.Wait(0.1f);
            Host.Player.Wait(1f);
            const string push = Root + "DoublePushGiftUI(Clone)/";
            Assert.Contains(push + "Titel  [Text(text=免费礼包)]", Host.Player.Show());
            int coins = ItemManager.instance.GetItem(2).Count;
            Assert.True(Host.Player.Tap(push + "FreeArea/GetFreeButton"));
            Assert.False(Host.Player.Tap(push + "FreeArea/GetFreeButton"));
            Assert.Equal(coins + 100, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(1, ItemManager.instance.GetItem(2202).Count);
            Assert.Equal(1, ItemManager.instance.GetItem(2208).Count);
            Assert.True(Host.Player.Tap(push + "PayArea/PayButton"));
            Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/buttonConfirm2"));
            Assert.Equal(0, ItemManager.instance.GetItem(132).Count);
            Assert.Equal(1, ItemManager.instance.GetItem(2202).Count);
            Assert.Contains(push + "PayArea/PayButton", Host.Player.Show());
            Assert.Empty(Engine.Errors);
        }
    }
}
