using System;
using Xunit;

namespace Game.Tests
{
    public class LevelTests
    {
        const string Root = "UIManager/UIRoot/";
        const string Chapter0 = Root + "LevelChooseUI(Clone)/Chapters/Chapter0/";

        static void ToLevels()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Assert.True(Host.Player.Tap(Root + "UserPrivacyUI(Clone)/AgreeButton"));
            UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI);
        }

        /// <summary>From the levels, level 1 through its preview, started.</summary>
        static PlayerControl PlayLevel1()
        {
            ToLevels();
            Assert.True(Host.Player.Tap(Chapter0 + "Level1"));
            Assert.True(Host.Player.Tap(Root + "PushShowUI(Clone)/StartGameButton"));
            Host.Player.Wait(3f);
            return PlayerControl.Instance;
        }

        [Fact]
        public void AfterAWonLevelNextOpensTheLevelsWithTheNextOneOpen()
        {
            GameSceneTests.RunDodging(PlayLevel1(), 150f);
            Assert.Equal(GameState.LevelComplete, Master.GameState);
            Assert.True(Host.Player.Tap(Root + "LevelSuccessUI(Clone)/NextLevelButton"));
            Host.Player.Wait(3f);
            Assert.DoesNotContain(Chapter0 + "Level2/LockArea", Host.Player.Show());
            Assert.True(Host.Player.Tap(Chapter0 + "Level2"));
            Assert.Contains(Root + "PushShowUI(Clone)  ", Host.Player.Show());
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void ADistanceRunPastItsSecondStarThatEndsInDeathWinsTwoStars()
        {
            PlayerControl player = PlayLevel1();
            for (int i = 0; i < 150 && DynamicData.RunDistance < 1500; i++) GameSceneTests.RunDodging(player, 1f);
            Assert.Equal(GameState.Running, Master.GameState);
            for (float t = 0; t < 30f && Master.GameState != GameState.Die; t += 0.1f) Host.Player.Wait(0.1f);
            Assert.True(Host.Player.Tap(Root + "ResurrectionUI(Clone)/CloseButton"));
            Assert.Contains(Root + "LevelSuccessUI(Clone)/NextLevelButton", Host.Player.Show());
            Assert.Equal(2, ModelLevelManager.instance.getModelLevelMessage(1).star);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void ALevelsPreviewShowsItsTarget()
        {
            ToLevels();
            Assert.True(Host.Player.Tap(Chapter0 + "Level1"));
            Assert.Contains("PushShowUI(Clone)/LevelTarget  [Text(text=奔跑1000米)]", Host.Player.Show());
        }

        static ModelLevelManager Levels(int level)
        {
            Fresh.Engine();
            ModelLevelManager levels = ModelLevelManager.instance;
            levels.Initialize();
            levels.CurLevelID = level;
            return levels;
        }

        [Fact]
        public void AWonLevelGivesItsRewardAndTheNewStarsOnceAndOpensTheNext()
        {
            ModelLevelManager levels = Levels(3);
            Assert.Equal(EnterGameResult.Last_Level_Not_Complete, levels.CheckCanGame(false));
            levels.CurLevelID = 1;
            GameOverMessage first = levels.gameOverAndGetReward(1600, true, true);
            Assert.Equal(2, first.starNumber);
            Assert.Equal(110 + 210 + 310, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(1, ItemManager.instance.GetItem(1).Count);
            levels.gameOverAndGetReward(1600, true, true);
            Assert.Equal(110 + 210 + 310 + 110, ItemManager.instance.GetItem(2).Count);
            levels.CurLevelID = 2;
            Assert.Equal(EnterGameResult.Success, levels.CheckCanGame(false));
        }

        [Fact]
        public void ALostLevelGivesNothingAndKeepsTheBestScore()
        {
            ModelLevelManager levels = Levels(1);
            Assert.Equal(0, levels.gameOverAndGetReward(1600, true, false).starNumber);
            Assert.Equal(0, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(800, levels.challengeFailed(800).bestPoint);
            Assert.Equal(800, levels.challengeFailed(300).bestPoint);
        }

        [Fact]
        public void EnteringALevelSpendsStrengthThatComesBackOverTime()
        {
            ModelLevelManager levels = Levels(1);
            int cost = levels.getModelLevelMessage().physicalConsumption;
            Assert.Equal(EnterGameResult.Success, levels.CheckCanGame(true));
            Assert.Equal(ModelLevelManager.MAX_PHYSICAL - cost, levels.getPhysicalNumber());
            // The player comes back twenty minutes later: two points have come back.
            PlayerUtils.Save("physical_recover_time", DateTime.Now.AddSeconds(-2 * ModelLevelManager.RECOVER_SECONDS - 5).Ticks.ToString());
            Assert.Equal(ModelLevelManager.MAX_PHYSICAL - cost + 2, levels.getPhysicalNumber());
            levels.addPhysicalNumber(-levels.getPhysicalNumber());
            Assert.Equal(EnterGameResult.Lock_Physical, levels.CheckCanGame(true));
        }
    }
}
