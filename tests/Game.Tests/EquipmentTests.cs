using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Weapons, fly equipment and skill previews.</summary>
    public class EquipmentTests
    {
        const string Root = "UIManager/UIRoot/";
        const int Coin = 2, Diamond = 1, FirstWeapon = 1100, Fly = 2501;

        static void Menu()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Host.Player.Tap(Root + "UserPrivacyUI(Clone)/AgreeButton");
        }

        static Weapon OpenWeaponUpgrade()
        {
            UIManager.instance.ShowPanel(UIPanelNames.WeaponUI);
            Assert.True(Host.Player.Tap(Root + "WeaponUI(Clone)/UpgradeButton"));
            return WeaponManager.instance.getWeapon(FirstWeapon);
        }

        static void TapUpgrade()
        {
            Assert.True(Host.Player.Tap(Root + "WeaponUpgradeUI(Clone)/WeaponUpgradeButton"));
            Host.Player.Wait(1.5f);
        }

        [Fact]
        public void AWeaponUpgradedWithEnoughCoinsGainsALevel()
        {
            Menu();
            Weapon weapon = OpenWeaponUpgrade();
            Assert.Equal(1, weapon.WeaponLevel);
            TapUpgrade();
            Assert.Equal(2, weapon.WeaponLevel);
            Assert.Equal(1000 - 500, ItemManager.instance.GetItem(Coin).Count);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AWeaponUpgradeTooDearIsRefused()
        {
            Menu();
            ItemManager.instance.UseItem(Coin, 800);
            Weapon weapon = OpenWeaponUpgrade();
            TapUpgrade();
            Assert.Equal(1, weapon.WeaponLevel);
            Assert.Equal(200, ItemManager.instance.GetItem(Coin).Count);
            // Short of coins the game offers to buy them; the player declines.
            Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/ButtonCancel"));
            Host.Player.Wait(0.5f);
            Assert.False(GameHelper.s_isInPay);
            Assert.Equal(1, weapon.WeaponLevel);
        }

        [Fact]
        public void AWeaponAtMaxLevelOffersNoFurtherUpgrade()
        {
            Menu();
            ItemManager.instance.AddItem(Coin, 20000);
            Weapon weapon = OpenWeaponUpgrade();
            for (int i = 1; i < weapon.maxLevel; i++) TapUpgrade();
            Assert.Equal(weapon.maxLevel, weapon.WeaponLevel);
            string screen = Host.Player.Show();
            Assert.DoesNotContain(Root + "WeaponUpgradeUI(Clone)/UpgradeButtonsArea", screen);
            Assert.Contains(Root + "WeaponUpgradeUI(Clone)/MaxLevelTipArea", screen);
            Assert.True(Host.Player.Tap(Root + "WeaponUpgradeUI(Clone)/ExitButton"));
            screen = Host.Player.Show();
            Assert.DoesNotContain(Root + "WeaponUI(Clone)/UpgradeButton", screen);
            Assert.Contains(Root + "WeaponUI(Clone)/MaxLevelArea", screen);
        }

        [Fact]
        public void FlyEquipmentBoughtIsWornAndAnOwnedOneCanBeEquippedAgain()
        {
            Menu();
            ItemManager.instance.AddItem(Diamond, 190);
            FlyEquipmentUI.Show(Fly, null);
            Assert.True(Host.Player.Tap(Root + "FlyEquipmentUI(Clone)/BuyButton"));
            Assert.Equal(1, ItemManager.instance.GetItem(Fly).Count);
            Assert.Equal(Fly, FlyEquipmentManager.instance.CurFlyEquipment);
            Assert.True(Host.Player.Tap(Root + "FlyEquipmentUI(Clone)/NextButton"));
            Assert.True(Host.Player.Tap(Root + "FlyEquipmentUI(Clone)/BuyButton"));
            Assert.Equal(Fly + 1, FlyEquipmentManager.instance.CurFlyEquipment);
            Assert.Equal(0, ItemManager.instance.GetItem(Diamond).Count);
            Assert.True(Host.Player.Tap(Root + "FlyEquipmentUI(Clone)/PreButton"));
            Assert.True(Host.Player.Tap(Root + "FlyEquipmentUI(Clone)/EquipButton"));
            Assert.Equal(Fly, FlyEquipmentManager.instance.CurFlyEquipment);
            Assert.Contains(Root + "FlyEquipmentUI(Clone)/objAlreadyEquipbtn", Host.Player.Show());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AFlyEquipmentOnTrialRevertsOnReturnToTheMenu()
        {
            Menu();
            int before = FlyEquipmentManager.instance.CurFlyEquipment;
            FlyEquipmentUI.Show(Fly, null);
            FlyEquipmentUI.instance.OnClickTrialBtn();
            Host.Player.Wait(1f);
            Assert.Equal(Fly, FlyEquipmentManager.instance.CurFlyEquipment);
            Assert.True(FlyEquipmentManager.instance.is_OnTrial);
            Assert.Equal(0, ItemManager.instance.GetItem(Fly).Count);
            LoadingUI.StartLoadScene(LoadingType.ChooseCharacterUI);
            Host.Player.Wait(3f);
            Assert.Equal(before, FlyEquipmentManager.instance.CurFlyEquipment);
            Assert.False(FlyEquipmentManager.instance.is_OnTrial);
        }

        [Fact]
        public void TheSkillPreviewForAnIdLoads()
        {
            Menu();
            SkillMessageShowUI.Show(FirstWeapon, SkillShowType.WEAPON);
            Host.Player.Wait(0.5f);
            string screen = Host.Player.Show();
            Assert.Contains("SkillPreviewManager/ModelFather/SkillPreview_" + FirstWeapon + "(Clone)", screen);
            Assert.Contains("SkillPreviewManager/SceneBG", screen);
            SkillPreviewUI.previewSkillId = 400;
            UIManager.instance.ShowPanel(UIPanelNames.SkillPreviewUI);
            Host.Player.Wait(0.5f);
            Assert.Contains(Root + "SkillPreviewUI(Clone)/SkillNameText  [Text(text=" + SkillConfigManager.getSkill(400).Iitem.name + ")]", Host.Player.Show());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AnUnownedWeaponBoughtFromItsSkillPanelStartsTheMatch()
        {
            Menu();
            bool started = false;
            ItemManager.instance.AddItem(Diamond, 100);
            SkillMessageShowUI.ShowWithStartGameButton(FirstWeapon + 1, SkillShowType.WEAPON, ok => started = ok);
            Assert.True(Host.Player.Tap(Root + "SkillMessageShowUI(Clone)/BuyButton"));
            Assert.True(WeaponManager.instance.getWeapon(FirstWeapon + 1).isGet());
            Assert.True(started);
        }
    }
}
