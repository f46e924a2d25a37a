using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main menu, the role hub and the role's upgrades, tapped from the start as a player would.</summary>
    public class RoleTests
    {
        const string Root = "UIManager/UIRoot/";
        const string Main = Root + "MainUI(Clone)/";
        const string Role = Root + "RoleUI(Clone)/";

        static void ToMainMenu()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Assert.True(Host.Player.Tap(Root + "UserPrivacyUI(Clone)/AgreeButton"));
        }

        static void ToRoles()
        {
            ToMainMenu();
            Assert.True(Host.Player.Tap(Main + "StartButton"));
            Assert.True(Host.Player.Tap(Root + "ComicUI(Clone)/SkipButton"));
            Host.Player.Wait(1f);
        }

        static int Coins { get { return ItemManager.instance.GetItem(2).Count; } }

        [Fact]
        public void TheMusicButtonTurnsTheMusicOffAndTheChoiceIsSaved()
        {
            ToMainMenu();
            Assert.True(Host.Player.Tap(Main + "MusicButton"));
            Assert.False(MusicManager.instance.IsMusicOn);
            Assert.Equal(0, PlayerPrefs.GetInt("music_manager_music_on", 1));
            Assert.Contains("MusicSprite  [Image(sprite=music_off", Host.Player.Show());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void StartIsRefusedWhileTheAgreementIsUnticked()
        {
            ToMainMenu();
            MainUI.instance._toggle.isOn = false;
            Assert.True(Host.Player.Tap(Main + "StartButton"));
            string screen = Host.Player.Show();
            Assert.Contains(Main + "Tip", screen);
            Assert.DoesNotContain("ComicUI(Clone)", screen);
        }

        [Fact]
        public void BuyingRole101WithCoinsFromTheRoleScreenGrantsIt()
        {
            ToRoles();
            ItemManager.instance.AddItem(2, 3000);
            Assert.True(Host.Player.Tap(Role + "ButtonRight"));
            Assert.Equal(101, RoleUI.instance.currentShowRoleId);
            Assert.True(Host.Player.Tap(Role + "BuyRoleArea/BuyButton"));
            Assert.Equal(1, ItemManager.instance.GetItem(101).Count);
            Assert.Equal(1000, Coins);
            Assert.Equal(101, RoleManager.instance.curRoleID);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void BrowsingLeftFromTheFirstRoleWrapsToTheLast()
        {
            ToRoles();
            Assert.Equal(100, RoleUI.instance.currentShowRoleId);
            Assert.True(Host.Player.Tap(Role + "ButtonLeft"));
            Assert.Equal(105, RoleUI.instance.currentShowRoleId);
            Assert.True(Host.Player.Tap(Role + "ButtonRight"));
            Assert.Equal(100, RoleUI.instance.currentShowRoleId);
        }

        [Fact]
        public void StartOnAnUnownedRoleAsksToBuyIt()
        {
            ToRoles();
            Assert.True(Host.Player.Tap(Role + "ButtonRight"));
            Assert.True(Host.Player.Tap(Role + "StartButton"));
            Assert.Contains("尚未购买角色2", Host.Player.Show());
        }

        [Fact]
        public void AnUpgradeFromTheUpgradeScreenRaisesTheRoleLevelForCoins()
        {
            ToRoles();
            Assert.True(Host.Player.Tap(Role + "UpgradeRoleArea/UpgradeButton"));
            Host.Player.Wait(0.5f);
            Assert.True(Host.Player.Tap(Root + "RoleUpgradeUI(Clone)/UpgradeButtonsArea/UpgradeButton"));
            Assert.Equal(2, ItemManager.instance.GetItem(100).Level);
            Assert.Equal(500, Coins);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheUpgradeScreenOpenedAgainUpgradesTheRoleNowShown()
        {
            ToRoles();
            ItemManager.instance.AddItem(102, 1);
            ItemManager.instance.AddItem(2, 3000);
            Assert.True(Host.Player.Tap(Role + "UpgradeRoleArea/UpgradeButton"));
            Host.Player.Wait(0.5f);
            Assert.True(Host.Player.Tap(Root + "RoleUpgradeUI(Clone)/UpgradeButtonsArea/UpgradeButton"));
            Host.Player.Wait(1f);
            Host.Player.Escape();
            Host.Player.Wait(0.5f);
            Assert.True(Host.Player.Tap(Role + "ButtonRight"));
            Assert.True(Host.Player.Tap(Role + "ButtonRight"));
            Assert.Equal(102, RoleUI.instance.currentShowRoleId);
            Assert.True(Host.Player.Tap(Role + "UpgradeRoleArea/UpgradeButton"));
            Host.Player.Wait(0.5f);
            Assert.True(Host.Player.Tap(Root + "RoleUpgradeUI(Clone)/UpgradeButtonsArea/UpgradeButton"));
            Assert.Equal(2, ItemManager.instance.GetItem(100).Level);
            Assert.Equal(2, ItemManager.instance.GetItem(102).Level);
            Assert.Empty(Engine.Errors);
        }

        /// <summary>Confirms each payment dialog in turn (the cost, then the charge), as a player would.</summary>
        static void ConfirmPayment()
        {
            for (int i = 0; i < 3 && Host.Player.Show().Contains(Root + "DialogUI(Clone)  "); i++)
                Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/buttonConfirm2"));
            Assert.False(GameHelper.s_isInPay);
        }

        [Fact]
        public void OneKeyMaxIsPaidThroughBillingAndRaisesTheRoleToItsTopLevel()
        {
            ToRoles();
            Assert.True(Host.Player.Tap(Role + "OnekeyUpgradeRoleArea/RoleOneKeyUpgradeButton"));
            ConfirmPayment();
            Assert.Equal(1, ItemManager.instance.GetItem(100).Level);

            AldeniaSDK.PaysForTests = true;
            try
            {
                Assert.True(Host.Player.Tap(Role + "OnekeyUpgradeRoleArea/RoleOneKeyUpgradeButton"));
                ConfirmPayment();
            }
            finally { AldeniaSDK.PaysForTests = false; }
            Assert.Equal(5, ItemManager.instance.GetItem(100).Level);
        }

        [Fact]
        public void StrengthRaisesOneTrackForItsCoinPrice()
        {
            ToRoles();
            Assert.True(Host.Player.Tap(Role + "StrengthButton"));
            Host.Player.Wait(0.5f);
            Assert.True(Host.Player.Tap(Root + "RoleStrengthUI(Clone)/Items/Coin/StrengthButton"));
            Assert.Equal(new[] { 2, 1, 1 }, RoleManager.instance.getStrengthLevels(100));
            Assert.Equal(900, Coins);
            Assert.Contains("当前等级: 2", Host.Player.Show());
        }
        [Fact]
        public void EveryFunctionButtonOfTheRoleHubOpensItsPanelAndItCloses()
        {
            ToRoles();
            string[,] buttons = {
                { "FunctionMenuArea/WeaponButton", "WeaponUI", null }, { "FunctionMenuArea/FlyEquipmentButton", "FlyEquipmentUI", null },
                { "FunctionMenuArea/LotteryButton", "Activity_LotteryUI", null }, { "FunctionMenuArea/ShopModeButton", "ShopModeUI", null },
                { "FunctionMenuArea/OnlineGiftButton", "OnlineGiftUI", null }, { "SkillPreviewButton", "SkillPreviewUI", null },
                { "HandBookButton", "HandBookUI", null }, { "VIPButton", "VIPUI", null },
                { "LightBearOne", "LightenBearInterface", "returnButton" }, { "GiftItem", "PackagePushUI", "CloseButton" } };
            for (int i = 0; i < buttons.GetLength(0); i++)
            {
                string panel = Root + buttons[i, 1] + "(Clone)";
                Assert.True(Host.Player.Tap(Role + buttons[i, 0]), buttons[i, 0]);
                Host.Player.Wait(0.5f);
                Assert.Contains(panel + "  ", Host.Player.Show());
                if (buttons[i, 2] == null) Host.Player.Escape();
                else Assert.True(Host.Player.Tap(panel + "/" + buttons[i, 2]));
                Host.Player.Wait(1.5f);
                Assert.DoesNotContain(panel + "  ", Host.Player.Show());
                Assert.Contains(Role.TrimEnd('/') + "  ", Host.Player.Show());
            }
            Assert.Empty(Engine.Errors);
        }
    }
}
