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
    }
}
