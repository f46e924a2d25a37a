using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The new player's guides (job 34): a finger (and mask) on the guided button, moved on by its tap, saved as done.</summary>
    public class GuideTests
    {
        const string Root = "UIManager/UIRoot/";
        const string Main = Root + "MainUI(Clone)/";
        const string Role = Root + "RoleUI(Clone)/";
        const string Revive = Root + "ResurrectionUI(Clone)/";

        [Fact]
        public void TheFirstRunsGuidesMoveOnByTheGuidedTapsTheGuidedResurrectionIsFreeAndNoneComesBack()
        {
            string save = Fresh.Engine();
            Host.Player.Start(save);
            Host.Player.Wait(3f);
            Assert.True(Host.Player.Tap(Root + "UserPrivacyUI(Clone)/AgreeButton"));
            Assert.Contains(Main + "Finger(Clone)", Host.Player.Show());
            Assert.True(Host.Player.Tap(Main + "StartButton"));
            Assert.DoesNotContain(Main + "Finger(Clone)", Host.Player.Show());
            Assert.True(Host.Player.Tap(Root + "ComicUI(Clone)/SkipButton"));
            Host.Player.Wait(1f);
            Assert.Contains(Role + "Finger(Clone)", Host.Player.Show());
            Assert.True(Host.Player.Tap(Role + "StartButton"));
            Assert.Equal(1, PlayerUtils.GetInt("isGuideRoleUI", 0));

            // Level 1: the shooting guide stops the game until a touch, then the first death is guided.
            ModelLevelManager.instance.CurLevelID = 1;
            LoadingUI.StartLoadScene(LoadingType.LevelMode);
            for (float t = 0; t < 12f && Time.timeScale > 0f; t += 0.1f) Host.Player.Wait(0.1f);
            Assert.Contains(Root + "GameUI(Clone)/ShootGuid/GuidArea", Host.Player.Show());
            Host.Player.Tap(Root + "GameUI(Clone)/ShootGuid/GuidArea");
            Assert.Equal(1f, Time.timeScale);
            for (float t = 0; t < 30f && Master.GameState != GameState.Die; t += 0.1f) Host.Player.Wait(0.1f);
            string screen = Host.Player.Show();
            Assert.Contains(Revive + "Mask(Clone)\n" + Revive + "UpgradeButton  [", screen.Replace("\r", ""));
            Assert.Contains(Revive + "Finger(Clone)", screen);
            Assert.Contains("payInMoneyText  [Text(text=免费)]", screen);
            Assert.True(Host.Player.Tap(Revive + "UpgradeButton"));
            Assert.Equal(2, ItemManager.instance.GetItem(100).Level);
            Assert.Contains(Revive + "Mask(Clone)\n" + Revive + "ResurrectionButton  [", Host.Player.Show().Replace("\r", ""));
            Assert.True(Host.Player.Tap(Revive + "ResurrectionButton"));
            Assert.Equal(GameState.Running, Master.GameState);
            Assert.DoesNotContain(Revive, Host.Player.Show());
            Assert.Equal(1, PlayerUtils.GetInt("isGuideResurrectionUI", 0));
            Assert.Empty(Engine.Errors);

            // The next run on the same save: no guide again.
            Fresh.Engine(save);
            Host.Player.Start(save);
            Host.Player.Wait(3f);
            Assert.DoesNotContain(Main + "Finger(Clone)", Host.Player.Show());
            Assert.True(Host.Player.Tap(Main + "StartButton"));
            screen = Host.Player.Show();
            Assert.Contains(Role + "StartButton", screen);
            Assert.DoesNotContain(Role + "Finger(Clone)", screen);
        }
    }
}
