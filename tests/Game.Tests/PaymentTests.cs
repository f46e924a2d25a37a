using Xunit;

namespace Game.Tests
{
    public class PaymentTests
    {
        const int CoinUnlock = 22; // PayConfig: 3000 coins; short of coins, 10000 more are bought

        static bool Buy()
        {
            bool granted = false;
            GameHelper.dealPay(CoinUnlock, 2500, -1, -1, PayReason.unlock, PayPosCustom.UnDefine, () => granted = true);
            return granted;
        }

        [Fact]
        public void APurchaseInCoinsSpendsThem()
        {
            Fresh.Boot();
            ItemManager.instance.AddItem(2, 5000);
            Assert.True(Buy());
            Assert.Equal(2000, ItemManager.instance.GetItem(2).Count);
        }

        [Fact]
        public void TooFewCoinsGoToBillingWhichAnswersUnpaidAndGrantsNothing()
        {
            Fresh.Boot();
            ItemManager.instance.AddItem(2, 100);
            Assert.False(Buy());
            Assert.Equal(100, ItemManager.instance.GetItem(2).Count);
            Assert.False(GameHelper.s_isInPay);
        }

        [Fact]
        public void WhenBillingPaysTheCoinsAreBoughtAndThePurchaseGoesThrough()
        {
            Fresh.Boot();
            AldeniaSDK.PaysForTests = true;
            try
            {
                Assert.True(Buy());
                Assert.Equal(10000 - 3000, ItemManager.instance.GetItem(2).Count);
                Assert.Equal(1, PaymentManager.instance.getChargeCount());
            }
            finally { AldeniaSDK.PaysForTests = false; }
        }
        [Fact]
        public void ServerOrdersSentByTheSdkAreDeliveredAndAMalformedOneGrantsNothing()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            int coins = ItemManager.instance.GetItem(2).Count, diamonds = ItemManager.instance.GetItem(1).Count;
            UnityEngine.GameObject.Find("DataController").SendMessage("MissionOrders", "{\"1\":2,\"3\":1}");
            Assert.Equal(coins + 10000, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(diamonds + 20, ItemManager.instance.GetItem(1).Count);

            UnityEngine.GameObject.Find("DataController").SendMessage("MissionOrders", "{\"1\":2,");
            Assert.Equal(coins + 10000, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(diamonds + 20, ItemManager.instance.GetItem(1).Count);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void ARoleBoughtShortOfDiamondsOffersItsChargeWhichUnpaidGrantsNothing()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            const string root = "UIManager/UIRoot/", role = root + "RoleUI(Clone)/";
            Assert.True(Host.Player.Tap(root + "UserPrivacyUI(Clone)/AgreeButton"));
            Assert.True(Host.Player.Tap(root + "MainUI(Clone)/StartButton"));
            Assert.True(Host.Player.Tap(root + "ComicUI(Clone)/SkipButton"));
            Host.Player.Wait(1f);
            Assert.True(Host.Player.Tap(role + "ButtonRight"));
            Assert.True(Host.Player.Tap(role + "ButtonRight"));
            Assert.True(Host.Player.Tap(role + "BuyRoleArea/BuyButton"));
            Assert.Contains("角色解锁话费\n6元", Host.Player.Show());
            Assert.True(Host.Player.Tap(root + "DialogUI(Clone)/buttonConfirm2"));
            Assert.Equal(0, ItemManager.instance.GetItem(102).Count);
            Assert.False(GameHelper.s_isInPay);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void AfterAFreeReviveByTapsTheGiftBeforeDeathCanBeOfferedAgain()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            const string gift = "UIManager/UIRoot/New_Resurrection(Clone)";
            ModelLevelManager.instance.CurLevelID = 1;
            LoadingUI.StartLoadScene(LoadingType.LevelMode);
            Host.Player.Wait(1f);
            GameSceneTests.TapThroughTheShootingGuide();
            ItemManager.instance.UpgradeItemTo(100, 2);
            for (int death = 0; death < 2; death++)
            {
                for (float t = 0; t < 30f && Master.GameState != GameState.Die; t += 0.1f) Host.Player.Wait(0.1f);
                Assert.DoesNotContain("DialogUI(Clone)  ", Host.Player.Show());
                Assert.Contains(gift + "  [New_ClickResurrectionUI]", Host.Player.Show());
                for (int i = 0; i < (death == 0 ? 50 : 9); i++) Assert.True(Host.Player.Tap(gift + "/FillButton"));
            }
            Assert.Contains("DialogUI(Clone)/DialogText  [Text(text=限时礼包话费", Host.Player.Show());
            Assert.True(Host.Player.Tap("UIManager/UIRoot/DialogUI(Clone)/buttonConfirm2"));
            Assert.True(PaymentManager.instance.CheckCanPay());
        }
    }
}
