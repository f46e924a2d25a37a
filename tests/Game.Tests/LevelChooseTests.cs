using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class LevelChooseTests
    {
        const string Root = "UIManager/UIRoot/";
        const string Levels = Root + "LevelChooseUI(Clone)/";
        const string Chapter0 = Levels + "Chapters/Chapter0/";

        static void Menu()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Host.Player.Tap(Root + "UserPrivacyUI(Clone)/AgreeButton");
        }

        /// <summary>From the start through the roles and the fight preparation to the levels, as a new player goes.</summary>
        static void ToLevels()
        {
            Menu();
            Assert.True(Host.Player.Tap(Root + "MainUI(Clone)/StartButton"));
            Assert.True(Host.Player.Tap(Root + "ComicUI(Clone)/SkipButton"));
            Assert.True(Host.Player.Tap(Root + "RoleUI(Clone)/StartButton"));
            Assert.True(Host.Player.Tap(Root + "FightPrepareUI(Clone)/StartButton"));
            Assert.True(Host.Player.Tap(Root + "NeedBuyRoleDialogUI(Clone)/ButtonCancel"));
        }

        [Fact]
        public void StartOnThePreparationAsksToBuyTheUnownedItemThenOpensTheLevels()
        {
            Menu();
            FightPrepareUI.Show(RoleManager.instance.curRoleID, true);
            Assert.True(Host.Player.Tap(Root + "FightPrepareUI(Clone)/StartButton"));
            Assert.Contains("尚未购买飞行器", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "NeedBuyRoleDialogUI(Clone)/ButtonCancel"));
            string screen = Host.Player.Show();
            Assert.Contains(Root + "LevelChooseUI(Clone)", screen);
            Assert.DoesNotContain(Root + "FightPrepareUI(Clone)", screen);
            Assert.Equal(10, ItemManager.instance.GetItem(1).Count);
        }

        [Fact]
        public void ALockedLevelRefusesAndAnOpenOneLoadsTheGameScene()
        {
            Menu();
            UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI);
            Host.Player.Tap(Chapter0 + "Level2");
            Assert.DoesNotContain(Root + "PushShowUI(Clone)", Host.Player.Show());
            UnityEngine.Random.InitState(2);
            Host.Player.Tap(Chapter0 + "Level1");
            Assert.Equal(1, ModelLevelManager.instance.CurLevelID);
            Assert.True(Host.Player.Tap(Root + "PushShowUI(Clone)/StartGameButton"));
            Host.Player.Wait(3f);
            Assert.Equal("RowingLevelModel", Application.loadedLevelName);
        }

        [Fact]
        public void AChapterStarRewardIsGrantedOnce()
        {
            Menu();
            ModelLevelManager levels = ModelLevelManager.instance;
            for (int level = 1; level <= 4; level++)
            {
                levels.CurLevelID = level;
                levels.gameOverAndGetReward(100000, true, true);
            }
            UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI);
            Assert.Equal(12, ModelLevelChapter.instance.getChapterStarCount(0));
            Host.Player.Tap(Root + "LevelChooseUI(Clone)/StarRewardButton");
            int coins = ItemManager.instance.GetItem(2).Count;
            string button = Root + "LevelStarRewardUI(Clone)/Rewards/Reward0/GetButton";
            Assert.True(Host.Player.Tap(button));
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(2).Count);
            Host.Player.Tap(button);
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(2).Count);
            Assert.True(ModelLevelChapter.instance.isStarRewardGet(0, 0));
            Assert.Contains("Reward1/LeftNeedCountText  [Text(text=12/20)]", Host.Player.Show());
        }

        [Fact]
        public void TheHitMonsterButtonOpensTheGameWhoseHitsDropCoinsCountCombosAndWhoseChestPaysTheReward()
        {
            ToLevels();
            const string ui = Root + "HitMonsterUI(Clone)/";
            Assert.True(Host.Player.Tap(Levels + "HitMonsterButton"));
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

        [Fact]
        public void TheLotteryButtonOpensTheBigWheelWhosePaidTenBetGivesItsExtraReward()
        {
            ToLevels();
            Assert.True(Host.Player.Tap(Levels + "LotteryButton"));
            Assert.True(Host.Player.Tap(Root + "BigWheelUI(Clone)/m_buttonTen"));
            Host.Player.Wait(10f);
            Assert.Equal(10, Host.Player.Show().Split('\n').Count(l => l.Contains("RewardArea_Ten/Item") && l.Contains("labNum")));
            ItemManager.instance.AddItem(1, 180 - ItemManager.instance.GetItem(1).Count);
            int coins = ItemManager.instance.GetItem(2).Count;
            Assert.True(Host.Player.Tap(Root + "LotteryRewardUI(Clone)/PayButton"));
            Host.Player.Wait(10f);
            Assert.Equal(0, BigWheelManager.instance.PayTenBetTimes);
            Assert.Contains("description  [Text(text=恭喜你获得额外奖励\n金币)]", Host.Player.Show());
            List<Item> items = BigWheelManager.instance.curTenItems;
            Assert.Equal(items.Where(i => i.itemId == 1).Sum(i => i.Count), ItemManager.instance.GetItem(1).Count);
            Assert.Equal(coins + 1000 + items.Where(i => i.itemId == 2).Sum(i => i.Count), ItemManager.instance.GetItem(2).Count);
            Assert.True(Host.Player.Tap(Root + "BetAddRewardUI(Clone)/CloseButton"));
            Assert.Contains(Root + "LotteryRewardUI(Clone)", Host.Player.Show());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheActivityButtonGivesFiveHundredCoinsOnceThenPushesAGift()
        {
            ToLevels();
            int coins = ItemManager.instance.GetItem(2).Count;
            Assert.True(Host.Player.Tap(Levels + "ActivityButton"));
            Assert.Contains("恭喜获得500金币！", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "DialogUI(Clone)/buttonConfirm2"));
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(2).Count);
            Assert.True(Host.Player.Tap(Levels + "ActivityButton"));
            Assert.Contains(Root + "PackagePushUI(Clone)", Host.Player.Show());
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(2).Count);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheLevelsOpenTheRoleUpgradePushThePetPushTheStrengtheningAndTheShopMode()
        {
            ToLevels();
            Assert.True(Host.Player.Tap(Levels + "PushRoleButton"));
            Assert.True(Host.Player.Tap(Root + "PushRoleUpgradeUI(Clone)/objUpgradeBtn"));
            Assert.Equal(2, ItemManager.instance.GetItem(RoleManager.instance.curRoleID).Level);
            Assert.True(Host.Player.Tap(Levels + "PushPetButton"));
            Assert.True(Host.Player.Tap(Levels + "RoleStrengthenButton"));
            Assert.True(Host.Player.Tap(Levels + "ShopModeButton"));
            string screen = Host.Player.Show();
            Assert.Contains(Root + "SkillMessageShowUI(Clone)/titleName  [Text(text=宠物", screen);
            Assert.Contains(Root + "RoleStrengthUI(Clone)", screen);
            Assert.Contains(Root + "ShopModeUI(Clone)", screen);
            Assert.DoesNotContain(Root + "LevelChooseUI(Clone)", screen);
            Assert.Empty(Engine.Errors);
        }
    }
}
