using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        const string Root = "UIManager/UIRoot/";

        static void Start()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Host.Player.Tap(Root + "UserPrivacyUI(Clone)/AgreeButton");
        }

        static int Count(int id) { return ItemManager.instance.GetItem(id).Count; }

        static void ConfirmPaid()
        {
            AldeniaSDK.PaysForTests = true;
            try { Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/buttonConfirm2")); }
            finally { AldeniaSDK.PaysForTests = false; }
        }

        /// <summary>A first run's way to the rider screen, which opens its first offer, gift pack 132.</summary>
        static void ToTheRiderScreensFirstOffer()
        {
            Start();
            Host.Player.Tap(Root + "MainUI(Clone)/StartButton");
            Host.Player.Tap(Root + "ComicUI(Clone)/SkipButton");
            Host.Player.Tap(Root + "RoleUI(Clone)/FunctionMenuArea/RiderButton");
            Host.Player.Wait(1f);
        }

        [Fact]
        public void TheRiderScreensOffersEndWithTheMechaBearWhichTooFewDiamondsLeaveUnboughtAndEnoughBuy()
        {
            ToTheRiderScreensFirstOffer();
            Assert.True(Host.Player.Tap(Root + "PackagePushUI(Clone)/CloseButton"));
            Host.Player.Wait(1f);
            const string bear = Root + "PushMechaBear(Clone)/";
            Assert.Contains(bear + "BuyButton/payInCurrency/ItemText  [Text(text=x120)]", Host.Player.Show());
            Assert.True(Host.Player.Tap(bear + "BuyButton"));
            Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/buttonConfirm2"));
            Assert.False(RoleManager.instance.IsBuyMechaBear());
            ItemManager.instance.AddItem(1, 120 - Count(1));
            Assert.True(Host.Player.Tap(bear + "BuyButton"));
            Assert.True(RoleManager.instance.IsBuyMechaBear());
            Assert.Equal(0, Count(1));
            Assert.DoesNotContain("PushMechaBear(Clone)  ", Host.Player.Show());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AGiftPackReopenedForAnotherPackShowsThatPacksPrice()
        {
            ToTheRiderScreensFirstOffer();
            Assert.Contains("PackagePushUI(Clone)/payInMoneyText  [Text(text=花费6元立即购买限时礼包)]", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "PackagePushUI(Clone)/CloseButton"));
            Host.Player.Wait(1f);
            Assert.True(Host.Player.Tap(Root + "PushMechaBear(Clone)/CloseButton"));
            Host.Player.Escape();
            Assert.True(Host.Player.Tap(Root + "RoleUI(Clone)/GiftItem"));
            Host.Player.Wait(1f);
            Assert.Contains("PackagePushUI(Clone)/payInMoneyText  [Text(text=花费30元立即购买角色超实力礼包)]", Host.Player.Show());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void VipBoughtGrantsItsLevelAndTheDailyRewardOnce()
        {
            Start();
            UIManager.instance.ShowPanel(UIPanelNames.VIPUI);
            Host.Player.Tap(Root + "VIPUI(Clone)/VipButton");
            ConfirmPaid();
            Assert.Equal(1, VIPManager.getVipLevel());
            Assert.Equal("已购买", Engine.FindPath(Root + "VIPUI(Clone)/VipButton/BtnText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Host.Player.Tap(Root + "VIPRewardUI(Clone)/GetRewardButton"));
            Assert.Equal(10 + 20, Count(1));
            Assert.Equal(1000 + 2000, Count(2));
            UIManager.instance.HidePanel(UIPanelNames.VIPRewardUI);
            Assert.DoesNotContain("VIPRewardUI(Clone) ", Host.Player.Show());
            VIPManager.TryShowVipRewardUI();
            Host.Player.Wait(1f);
            Assert.DoesNotContain("VIPRewardUI(Clone) ", Host.Player.Show());
        }

        [Fact]
        public void ADiamondShopItemWithUnpaidBillingGrantsNothing()
        {
            Start();
            UIManager.instance.ShowPanel(UIPanelNames.DiamondShopUI);
            Host.Player.Wait(1f);
            Assert.Contains("Items/Item1/priceText  [Text(text=十二元)]", Host.Player.Show());
            Host.Player.Tap(Root + "DiamondShopUI(Clone)/Items/Item1/buyButton");
            Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/buttonConfirm2"));
            Assert.Equal(10, Count(1));
            Assert.Equal(0, PaymentManager.instance.getChargeCount());
            Assert.True(PaymentManager.instance.CheckCanPay());
        }

        [Fact]
        public void TheDiamondShopVideoGivesTenDiamonds()
        {
            Start();
            UIManager.instance.ShowPanel(UIPanelNames.DiamondShopUI);
            Host.Player.Wait(1f);
            Assert.True(Host.Player.Tap(Root + "DiamondShopUI(Clone)/objIosVedioBtn"));
            Host.Player.Wait(1f);
            Assert.Equal(10 + 10, Count(1));
        }
        [Fact]
        public void AGiftPackBoughtGrantsItsContents()
        {
            Start();
            PackagePushUI.showPackagePushUI(122, Vector3.one * 0.5f, PayPosCustom.VIP_PDMB, false, null, true);
            Host.Player.Tap(Root + "PackagePushUI(Clone)/BuyButton");
            ConfirmPaid();
            foreach (int role in new[] { 100, 101, 102, 103, 104 }) Assert.Equal(1, Count(role));
            Assert.True(Count(122) > 0);
            Assert.DoesNotContain("PackagePushUI(Clone)", Host.Player.Show());
        }

        [Fact]
        public void AGiftPacksCloseTappedTwiceDuringItsAnimationClosesItOnce()
        {
            Start();
            int calls = 0, closed = 0;
            PushManager.PackagePushClosedEvent.AddListener((id, bought) => closed++);
            PackagePushUI.showPackagePushUI(122, Vector3.one * 0.5f, PayPosCustom.VIP_PDMB, false, bought => calls++, true);
            Host.Player.Wait(1f);
            Assert.True(Host.Player.Tap(Root + "PackagePushUI(Clone)/CloseButton"));
            Assert.True(Host.Player.Tap(Root + "PackagePushUI(Clone)/CloseButton"));
            Host.Player.Wait(2f);
            Assert.Equal(1, calls);
            Assert.Equal(1, closed);
        }

        [Fact]
        public void TheSmallChargeOfferAsksTheSpecialDialogAndWhenPaidGivesDiamondsAndCoins()
        {
            Start();
            SmallChargeUI.Show(1);
            Host.Player.Tap(Root + "SmallChargeUI(Clone)/OnBuyButton");
            Assert.Contains("消耗1毛钱购买超值礼包", Host.Player.Show());
            AldeniaSDK.PaysForTests = true;
            try { Assert.True(Host.Player.Tap(Root + "DialogUISpecial(Clone)/BuyButton")); }
            finally { AldeniaSDK.PaysForTests = false; }
            Assert.Equal(10 + 20, Count(1));
            Assert.Equal(1000 + 5000, Count(2));
        }

        [Fact]
        public void TheDoublePushGivesItsFreeItemsThenOffersThePaidPackWhichUnpaidGrantsNothing()
        {
            Start();
            DoublePushGiftUI.Show(2);
            Host.Player.Tap(Root + "DoublePushGiftUI(Clone)/FreeArea/GetFreeButton");
            Assert.Equal(1000 + 100, Count(2));
            Assert.Equal(1, Count(2202));
            Assert.Equal(1, Count(2208));
            Assert.True(Host.Player.Tap(Root + "DoublePushGiftUI(Clone)/PayArea/PayButton"));
            Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/buttonConfirm2"));
            Assert.Equal(1, Count(2202));
            Assert.Equal(0, Count(132));
            Assert.Contains("DoublePushGiftUI(Clone)/PayArea/PayButton", Host.Player.Show());
        }
        [Fact]
        public void ThePaymentConfirmationsCancelGrantsNothingAndAsksNoPayment()
        {
            Start();
            UIManager.instance.ShowPanel(UIPanelNames.VIPUI);
            Host.Player.Tap(Root + "VIPUI(Clone)/VipButton");
            int asked = AldeniaManager.instance.aldeniaSDK.payRequests.Count;
            AldeniaSDK.PaysForTests = true;
            try { Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/ButtonCancel")); }
            finally { AldeniaSDK.PaysForTests = false; }
            Assert.Equal(0, VIPManager.getVipLevel());
            Assert.Equal(asked, AldeniaManager.instance.aldeniaSDK.payRequests.Count);
            Assert.DoesNotContain("DialogUI(Clone)", Host.Player.Show());
            Assert.False(GameHelper.s_isInPay);
        }

        [Fact]
        public void ARedeemCodeIsRefusedOfflineAndAnEmptyOneIsAskedFor()
        {
            Start();
            UIManager.instance.ShowPanel(UIPanelNames.InputStringUI);
            Host.Player.Tap(Root + "InputStringUI(Clone)/ConfirmButton");
            Assert.Contains("请输入兑换码！", Host.Player.Show());
            Engine.FindPath(Root + "InputStringUI(Clone)/inputText").GetComponent<UnityEngine.UI.InputField>().text = "WRONG123";
            Host.Player.Tap(Root + "InputStringUI(Clone)/ConfirmButton");
            Assert.Equal("WRONG123", AldeniaManager.instance.aldeniaSDK.askedCDKeys[AldeniaManager.instance.aldeniaSDK.askedCDKeys.Count - 1]);
            string screen = Host.Player.Show();
            Assert.Contains("NoNetworkAlertView(Clone)", screen);
            Assert.DoesNotContain("InputStringUI(Clone)", screen);
            Assert.Equal(10, Count(1));
            Assert.Equal(1000, Count(2));
        }

        [Fact]
        public void AModelCannotBeDownloadedOffline()
        {
            Start();
            UIModelHelper helper = new GameObject("Model").AddComponent<UIModelHelper>();
            helper.init(1);
            helper.DownloadCurModel();
            string screen = Host.Player.Show();
            Assert.Contains("没有网络连接", screen);
            Assert.DoesNotContain("DownloadModelUI(Clone)", screen);
        }

        [Fact]
        public void QuitOnTheMainScreenQuitsThroughTheSdk()
        {
            Start();
            Assert.True(Host.Player.Tap(Root + "MainUI(Clone)/QuitButton"));
            Assert.True(Engine.QuitRequested);
        }
    }
}
