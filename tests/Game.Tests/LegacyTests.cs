using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The legacy "model level" panels (UIMain's family). Nothing in the running menus opens them, so each test opens a
    /// panel as its own caller does (UIMain.Show puts UIModelShow behind, then OnClickBackpack/OnClickEquipment/
    /// OnClickCommpanion), and hides it at the end so that its item listeners go with it.
    /// </summary>
    public class LegacyTests
    {
        const string Root = "UIManager/UIRoot/";

        static ItemManager Items { get { return ItemManager.instance; } }

        static void Start()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Items.AddItem(1, 90); // 100 diamonds with the first-run gift: one unlock
        }

        [Fact]
        public void ABackpackIsBoughtWithDiamondsThenUpgradedWithCoinsAndCarried()
        {
            Start();
            UIModelShow.Show(-1);
            UIBackpack.Show();
            Assert.True(Host.Player.Tap(Root + "UIBackpack(Clone)/m_buttonUnlock"));
            Assert.Equal(1, Items.GetItem(500).Count);
            Assert.Equal(0, Items.GetItem(1).Count);
            Assert.Equal(500, BackpackManager.instance.getCurBackpackItemID());
            Assert.True(Host.Player.Tap(Root + "UIBackpack(Clone)/m_buttonUpgrade"));
            Assert.Equal(2, Items.GetItem(500).Level);
            Assert.Equal(1000 - 500, Items.GetItem(2).Count);
            Assert.Contains("m_buttonUpgrade/m_labelPay  [Text(text=X1000)]", Host.Player.Show());
            UIManager.instance.HidePanel("UIBackpack");
        }

        [Fact]
        public void ACompanionIsBoughtUpgradedAndFieldedInASlot()
        {
            Start();
            UICompanion.Show(false, null);
            Assert.True(Host.Player.Tap(Root + "UICompanion(Clone)/Cards/Card/Button"));
            Assert.True(Host.Player.Tap(Root + "UICompanionUpgrade(Clone)/UpgradeButton"));
            Assert.True(Host.Player.Tap(Root + "UICompanionUpgrade(Clone)/UpgradeButton"));
            Assert.Equal(2, Items.GetItem(1400).Level);
            Assert.Equal(500, Items.GetItem(2).Count);
            Host.Player.Tap(Root + "UICompanionUpgrade(Clone)/CloseButton");
            Host.Player.Tap(Root + "UICompanion(Clone)/Slot0");
            Host.Player.Tap(Root + "UICompanion(Clone)/Cards/Card/ChooseButton");
            Assert.Equal(1400, CompanionManager.instance.getCurrentItemIDs()[0]);
            Assert.Equal(110, CompanionManager.instance.getCurrentFighting());
            UIManager.instance.HidePanel("UICompanion");
        }

        [Fact]
        public void AnEquipmentUpgradeTooDearInCoinsGoesToBillingWhichAnswersUnpaid()
        {
            Start();
            UIModelShow.Show(-1);
            EquipmentUI.Show();
            Host.Player.Tap(Root + "EquipmentUI(Clone)/m_buttonUnlockHat");
            Assert.Equal(850, EquipmentManage.instance.getCurEquipmentItemID());
            Items.UseItem(2, 800);
            Host.Player.Tap(Root + "EquipmentUI(Clone)/m_buttonUpgrade");
            Assert.Contains("DialogUI(Clone)/DialogText  [Text(text=10000金币", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/buttonConfirm2"));
            Assert.Equal(1, Items.GetItem(850).Level);
            Assert.Equal(200, Items.GetItem(2).Count);
            Assert.False(GameHelper.s_isInPay);
            UIManager.instance.HidePanel(EquipmentUI.Name);
        }
    

        [Fact]
        public void AShipIsBoughtWithCoinsUpgradedAndItsFishWeighedOnTheFishScreen()
        {
            Start();
            Items.AddItem(2, 5000);
            UIModelShow.Show(-1);
            UIShip.Show();
            Assert.Contains("UIShip(Clone)/m_model/m_labelName  [Text(text=船1)]", Host.Player.Show());
            Host.Player.Tap(Root + "UIShip(Clone)/NextButton");
            Assert.True(Host.Player.Tap(Root + "UIShip(Clone)/m_buttonUnlock"));
            Assert.Equal(1, Items.GetItem(1301).Count);
            Assert.Equal(6000 - 3000, Items.GetItem(2).Count);
            Host.Player.Tap(Root + "UIShip(Clone)/m_buttonUnlock");
            Assert.True(Host.Player.Tap(Root + "UIShipUpgrade(Clone)/UpgradeButton"));
            Assert.Equal(2, Items.GetItem(1301).Level);
            Assert.Equal(2000, Items.GetItem(2).Count);
            Assert.Contains("UIShip(Clone)/Property/Weight  [Text(text=金币+10%#积分+10%)]", Host.Player.Show());
            Host.Player.Tap(Root + "UIShipUpgrade(Clone)/CloseButton");
            Host.Player.Tap(Root + "UIShip(Clone)/FishButton");
            FishManager.instance.clearFishData();
            FishManager.instance.addFishData(2);
            FishManager.instance.addFishWeight();
            Assert.DoesNotContain("Row2/Weight  [Text(text=0.0)]", Host.Player.Show());
            Assert.Contains("Row3/Weight  [Text(text=0.0)]", Host.Player.Show());
            UIManager.instance.HidePanel("UIFish");
            UIManager.instance.HidePanel("UIShip");
        }
    

        [Fact]
        public void AStoreItemIsGrantedOnlyWhenBillingPays()
        {
            Start();
            StoreUI.Show();
            Assert.Contains("StorePanel(Clone)/Goods/good2/Name  [Text(text=180钻石)]", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "StorePanel(Clone)/Goods/good2"));
            Assert.Equal(100, Items.GetItem(1).Count);
            AldeniaSDK.PaysForTests = true;
            try { Host.Player.Tap(Root + "StorePanel(Clone)/Goods/good2"); }
            finally { AldeniaSDK.PaysForTests = false; }
            Assert.Equal(280, Items.GetItem(1).Count);
            Host.Player.Tap(Root + "StorePanel(Clone)/CloseButton");
        }
    

        [Fact]
        public void UIMainShowsTheRoleItsSkillsAndUpgradesItWithCoins()
        {
            Start();
            UIMain.Show();
            string screen = Host.Player.Show();
            Assert.Contains("UIMain(Clone)/m_labelName  [Text(text=角色1)]", screen);
            Assert.Contains("UIMain(Clone)/Skills/Name1  [Text(text=金币+5%:)]", screen);
            Assert.Contains("m_buttonRoleUpgrade/m_labelPay  [Text(text=X500)]", screen);
            Assert.True(Host.Player.Tap(Root + "UIMain(Clone)/m_buttonRoleUpgrade"));
            Assert.Equal(2, Items.GetItem(100).Level);
            Assert.Equal(1000 - 500, Items.GetItem(2).Count);
            Assert.Contains("UIMain(Clone)/Skills/Info1  [Text(text=积分+10%)]", Host.Player.Show());
            Host.Player.Tap(Root + "UIMain(Clone)/NextButton");
            Assert.Contains("UIMain(Clone)/m_buttonRoleUnlockQuickUpgrade/m_labelButton  [Text(text=解 锁)]", Host.Player.Show());
            UIManager.instance.HidePanel(UIMain.c_name);
        }

        [Fact]
        public void TheLegacyMenuLeadsThroughTheRoleScreenToTheMapAndLevelOnesStart()
        {
            Start();
            SelectModelUI.Show();
            Assert.True(Host.Player.Tap(Root + "SelectModelUI(Clone)/StartButton"));
            Assert.True(Host.Player.Tap(Root + "UIMain(Clone)/StartButton"));
            string screen = Host.Player.Show();
            Assert.Contains("LevelMapUI(Clone)/Physical/physicalPoint  [Text(text=x", screen);
            Assert.Contains("LevelMapUI(Clone)/Scroll/Content/Level2/m_textLevel  [Text(text=第2关)]", screen);
            Assert.True(Host.Player.Tap(Root + "LevelMapUI(Clone)/Scroll/Content/Level1"));
            Assert.Contains("ModelLevelShowPanel(Clone)/targetLabel  [Text(text=奔跑1000米)]", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "ModelLevelShowPanel(Clone)/StartButton"));
            Assert.Contains("UIRoot/UICompanion(Clone)", Host.Player.Show());
            UIManager.instance.HidePanel("UICompanion");
        }

        [Fact]
        public void LevelOneDoesNotStartWithoutStaminaAndTheSpeechShowsItsLines()
        {
            Start();
            ModelLevelManager.instance.addPhysicalNumber(-ModelLevelManager.instance.getPhysicalNumber());
            UIMapManager.instance.ShowMap();
            Host.Player.Tap(Root + "LevelMapUI(Clone)/Scroll/Content/Level1");
            Host.Player.Tap(Root + "ModelLevelShowPanel(Clone)/StartButton");
            string screen = Host.Player.Show();
            Assert.Contains("体力不足，无法进入关卡！", screen);
            Assert.DoesNotContain("UICompanion(Clone)", screen);
            Assert.True(UISpeak.Show(1));
            Assert.Contains("UISpeak(Clone)/m_labelMessage  [Text(text=快跑，别让光头强追上！)]", Host.Player.Show());
        }

        [Fact]
        public void AHatFromHatAttrsIsUnlockedWithDiamondsAndWorn()
        {
            Start();
            UIModelShow.Show(-1);
            UIHat.Show();
            Assert.Contains("UIHat(Clone)/m_labelName  [Text(text=帽子1)]", Host.Player.Show());
            UIHat s = UnityEngine.Object.FindObjectOfType<UIHat>();
            s.OnClickUnlockHat();
            Assert.Equal(1, Items.GetItem(400).Count);
            Assert.Equal(0, Items.GetItem(1).Count);
            s.OnClickWearHat();
            Assert.Equal(400, HatManager.instance.getCurHatItemID());
            UIManager.instance.HidePanel("UIHat");
        }

        [Fact]
        public void UpgradeAllRaisesASkillWithCoinsAndSendsTheRolesQuickUpgradeToBilling()
        {
            Start();
            UpgradeAllUI.Show(0);
            Assert.Contains("UpgradeAll(Clone)/Skill/Price  [Text(text=(500金币))]", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "UpgradeAll(Clone)/Skill/Button"));
            Assert.Equal(500, Items.GetItem(2).Count);
            Assert.Contains("UpgradeAll(Clone)/Skill/Level  [Text(text=1/5)]", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "UpgradeAll(Clone)/Role/Button"));
            Assert.Contains("DialogUI(Clone)/DialogText  [Text(text=角色一键满级话费", Host.Player.Show());
            Host.Player.Tap(Root + "DialogUI(Clone)/buttonConfirm2");
            Assert.Equal(1, Items.GetItem(100).Level);
            Host.Player.Tap(Root + "UpgradeAll(Clone)/CloseButton");
        }

        [Fact]
        public void UpgradeGamingRaisesTheRoleOneLevelForCoins()
        {
            Start();
            UpgradeInGame.Show(RoleManager.instance.curRoleID);
            Assert.Contains("UpgradeGaming(Clone)/Pay/Pay1/Price  [Text(text=x500)]", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "UpgradeGaming(Clone)/Pay/UpgradeButton"));
            Assert.Equal(2, Items.GetItem(100).Level);
            Assert.Equal(500, Items.GetItem(2).Count);
            Assert.Contains("UpgradeGaming(Clone)/Before/Property0  [Text(text=金币+10%#积分+10%)]", Host.Player.Show());
            Host.Player.Tap(Root + "UpgradeGaming(Clone)/CloseButton");
        }

        [Fact]
        public void UpgradeGamingInItsGuideClosesOnlyAfterTheUpgrade()
        {
            Start();
            UpgradeInGame.Show(RoleManager.instance.curRoleID, true);
            Host.Player.Tap(Root + "UpgradeGaming(Clone)/CloseButton");
            Assert.Contains("UpgradeGaming(Clone)/Guid", Host.Player.Show());
            Host.Player.Tap(Root + "UpgradeGaming(Clone)/Pay/UpgradeButton");
            Host.Player.Tap(Root + "UpgradeGaming(Clone)/CloseButton");
            Assert.DoesNotContain("UpgradeGaming(Clone)", Host.Player.Show());
        }

        [Fact]
        public void TheInGameBuyUnlocksALockedRole()
        {
            Start();
            UIGameBuy.Show(102, 2);
            Assert.True(Host.Player.Tap(Root + "UIGameBuy(Clone)/BuyButton"));
            Assert.Equal(1, Items.GetItem(102).Count);
            Assert.Equal(0, Items.GetItem(1).Count);
            Host.Player.Tap(Root + "UIGameBuy(Clone)/CloseButton");
            Assert.DoesNotContain("UIGameBuy(Clone)", Host.Player.Show());
        }

        static GameOverMessage WinLevelOne()
        {
            ModelLevelManager.instance.CurLevelID = 1;
            LoadingUI.StartLoadScene(LoadingType.LevelMode);
            Host.Player.Wait(1f);
            return ModelLevelManager.instance.gameOverAndGetReward(1000, true, true);
        }

        [Fact]
        public void AWonLevelsResultPanelShowsItsTargetAndThenTheCards()
        {
            Start();
            GameOverMessage m = WinLevelOne();
            Assert.Equal(1, m.starNumber);
            UI_ModelLevelResultPanel.Show(m);
            Host.Player.Wait(5f);
            string screen = Host.Player.Show();
            Assert.Contains("ModelLevelResultPanel(Clone)/WinOrLose  [Text(text=胜利)]", screen);
            Assert.Contains("ModelLevelResultPanel(Clone)/Target  [Text(text=目标1000米：1星1000", screen);
            Assert.Contains("CardUI(Clone)/labDiamond  [Text(text=x50)]", screen);
            Assert.Equal(1, ModelLevelManager.instance.getModelLevelMessage(1).star);
        }

        [Fact]
        public void WithTheInGameBuyOnTheResultWaitsUntilItCloses()
        {
            Start();
            GameOverMessage m = WinLevelOne();
            ModelLevelUIController.ModelLevelImpl.setGameBuyShow(true);
            UI_ModelLevelResultPanel.Show(m);
            Assert.DoesNotContain("ModelLevelResultPanel(Clone)", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "UIGameBuy(Clone)/CloseButton"));
            Assert.Contains("ModelLevelResultPanel(Clone)/WinOrLose  [Text(text=胜利)]", Host.Player.Show());
        }
    }
}
