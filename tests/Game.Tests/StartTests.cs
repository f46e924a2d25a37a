using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        const string MainUI = "UIManager/UIRoot/MainUI(Clone)";

        [Fact]
        public void TheStartLoadsTheMenuAndShowsMainUIWithTheFirstRunGift()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Assert.Equal("Menu", Application.loadedLevelName);
            string screen = Host.Player.Show();
            Assert.Contains(MainUI + "/StartButton", screen);
            Assert.Contains("UserPrivacyUI(Clone)", screen);
            Assert.Equal(1000, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(10, ItemManager.instance.GetItem(1).Count);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void StartWaitsForThePrivacyAgreementThenGoesOnToTheRoles()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Assert.True(Host.Player.Tap("UIManager/UIRoot/UserPrivacyUI(Clone)/AgreeButton"));
            Assert.Equal(1, PlayerUtils.GetInt("isAgreePrivacy"));
            Assert.True(Host.Player.Tap(MainUI + "/StartButton"));
            Assert.True(Host.Player.Tap("UIManager/UIRoot/ComicUI(Clone)/SkipButton"));
            Assert.Contains("UIManager/UIRoot/RoleUI(Clone)", Host.Player.Show());
        }

        [Fact]
        public void TheAgreementTipShowsOnlyWhenStartIsTappedUncheckedAndGoesAfterThreeSeconds()
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Assert.True(Host.Player.Tap("UIManager/UIRoot/UserPrivacyUI(Clone)/AgreeButton"));
            Assert.DoesNotContain(MainUI + "/Tip", Host.Player.Show());
            Assert.True(Host.Player.Tap(MainUI + "/_toggle"));
            Assert.True(Host.Player.Tap(MainUI + "/StartButton"));
            Assert.Contains(MainUI + "/Tip", Host.Player.Show());
            Host.Player.Wait(3f);
            Assert.DoesNotContain(MainUI + "/Tip", Host.Player.Show());
        }

        [Fact]
        public void ThePanelPoolTakesPanelsBeforeItsFirstFrameForgetsDestroyedOnesAndKeepsPreparedOnesOffTheStack()
        {
            Fresh.Boot();
            UIManager ui = UIManager.instance;
            // before the first frame, so before UIManager's Start, as a boot object's Awake or Start may
            ui.ShowPanel(UIPanelNames.AboutUI);
            Host.Player.Wait(3f);
            Assert.Contains("UIManager/UIRoot/AboutUI(Clone)", Host.Player.Show());
            // A panel that lies under the root without the pool, hidden and destroyed, loads anew when shown again.
            new GameObject("NoNetworkAlertView").transform.SetParent(ui.UIRoot);
            ui.HidePanel("NoNetworkAlertView", true);
            Host.Player.Wait(0.1f);
            ui.ShowPanel("NoNetworkAlertView");
            Assert.Contains("UIManager/UIRoot/NoNetworkAlertView(Clone)/ConfirmButton", Host.Player.Show());
            GameObject top = ui.GetTopPanel();
            ui.PrefarePanel(UIPanelNames.BetAddRewardUI);
            Assert.Same(top, ui.GetTopPanel());
        }
    }
}
