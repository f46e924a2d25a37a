using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelChooseTests
    {
        const string Root = "UIManager/UIRoot/";
        const string Chapter0 = Root + "LevelChooseUI(Clone)/Chapters/Chapter0/";

        static void Menu()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Host.Player.Tap(Root + "UserPrivacyUI(Clone)/AgreeButton");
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
    }
}
