using System;
using Xunit;

namespace Game.Tests
{
    public class LevelTests
    {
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
