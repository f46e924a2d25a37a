using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class PetRiderTests : System.IDisposable
    {
        const string Pets = "UIManager/UIRoot/PetUI(Clone)";
        const string PetUpgrade = "UIManager/UIRoot/PetUpgradeUI(Clone)";
        const string Riders = "UIManager/UIRoot/RiderUI(Clone)";
        const string RiderUpgrade = "UIManager/UIRoot/RiderUpgradeUI(Clone)";
        const string Dialog = "UIManager/UIRoot/DialogUI(Clone)";
        const string Lack = "ItemLackTipDialog(Clone)/TipText  [Text(text=缺少物品<color=#39A4FDFF> ";

        /// <summary>From the start through the role hub to its pet or rider button, as the player goes.</summary>
        static void Open(string hubButton)
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            Tap("UIManager/UIRoot/UserPrivacyUI(Clone)/AgreeButton");
            Tap("UIManager/UIRoot/MainUI(Clone)/StartButton");
            Tap("UIManager/UIRoot/ComicUI(Clone)/SkipButton");
            Tap("UIManager/UIRoot/RoleUI(Clone)/FunctionMenuArea/" + hubButton);
            Assert.Empty(Engine.Errors);
        }

        /// <summary>The panels' OnDisable takes their listeners off the game's static event lists, which outlive a test.</summary>
        public void Dispose() { if (UIManager.instance != null) UIManager.instance.UIRoot.gameObject.SetActive(false); }

        static void Tap(string path) { Assert.True(Host.Player.Tap(path), path); Host.Player.Wait(0.5f); }

        [Fact]
        public void APetBoughtWithEnoughCoinsIsOwnedFedAndEquipped()
        {
            Open("PetButton");
            ItemManager.instance.AddItem(2, 2000);
            Tap(Pets + "/BuyButton");
            Assert.Equal(1, ItemManager.instance.GetItem(31).Count);
            Assert.Equal(0, ItemManager.instance.GetItem(2).Count);
            Assert.Equal(31, PetManager.instance.curPetId);
            ItemManager.instance.AddItem(2101, 1);
            ItemManager.instance.AddItem(2102, 1);
            Tap(Pets + "/NewUpgradeButton");
            Assert.Equal(1, FeedManager.getFeedLevel(31));
            ItemManager.instance.AddItem(1, 100);
            Tap(Pets + "/ButtonRight");
            Tap(Pets + "/BuyButton");
            Assert.Equal(32, PetManager.instance.curPetId);
            Tap(Pets + "/ButtonLeft");
            Tap(Pets + "/EquipPetButton");
            Assert.Equal(31, PetManager.instance.curPetId);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AnEggPetHatchesWhenSpedUpAndFed()
        {
            Open("PetButton");
            ItemManager.instance.AddItem(1, 110);
            ItemManager.instance.AddItem(2101, 10);
            ItemManager.instance.AddItem(2102, 10);
            Tap(Pets + "/ButtonLeft");
            Tap(Pets + "/BuyButton");
            PetConfig egg = PetManager.instance.getPetAttributeByItemID(35).m_Config;
            Assert.Equal(EggState.Egg, egg.getPetEggState());
            Tap(Pets + "/StartHatchButton");
            Assert.Equal(EggState.Hatching, egg.getPetEggState());
            Tap(Pets + "/EggSpeedupButton");
            Assert.Equal(18, ItemManager.instance.GetItem(1).Count);
            System.Threading.Thread.Sleep(1100); // the hatch time is the device's clock
            Host.Player.Wait(0.5f);
            Tap(Pets + "/NewUpgradeButton");
            Host.Player.Wait(8f);
            Assert.Equal(EggState.Hatched, egg.getPetEggState());
            Tap(Pets + "/EquipPetButton");
            Assert.Equal(35, PetManager.instance.curPetId);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ARiderBoughtUpgradedAndChosen()
        {
            Open("RiderButton");
            ItemManager.instance.AddItem(1, 390);
            Tap(Riders + "/BuyButton");
            Assert.Equal(1, ItemManager.instance.GetItem(930).Count);
            Tap(Riders + "/UpgradeButton");
            Tap(RiderUpgrade + "/RiderUpgradeButton");
            Host.Player.Wait(1f);
            Assert.Equal(2, ItemManager.instance.GetItem(930).Level);
            Tap(RiderUpgrade + "/ExitButton");
            Tap(Riders + "/ButtonRight");
            Tap(Riders + "/BuyButton");
            Assert.Equal(931, RiderManager.instance.curRiderId);
            Tap(Riders + "/ButtonLeft");
            Tap(Riders + "/EquipRiderButton");
            Assert.Equal(930, RiderManager.instance.curRiderId);
            Assert.Equal(100, ItemManager.instance.GetItem(1).Count);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheFeedSlotsTellWhereToCollectAndThePetScreensSkillLotteryAndStartButtonsOpenTheirScreens()
        {
            Open("RiderButton");
            Tap(Riders + "/FeedItems/Slot0");
            Assert.Contains(Lack + "饲料1", Host.Player.Show());
            Tap("UIManager/UIRoot/ItemLackTipDialog(Clone)/CancleButton");
            Tap(Riders + "/CloseButton");
            Tap("UIManager/UIRoot/RoleUI(Clone)/FunctionMenuArea/PetButton");
            Tap(Pets + "/FeedItems/Slot1");
            Assert.Contains(Lack + "饲料2", Host.Player.Show());
            Tap(Pets + "/PetSkillMsgShowButton");
            Assert.Contains("UIManager/UIRoot/SkillMessageShowUI(Clone)", Host.Player.Show());
            Tap(Pets + "/LotteryButton");
            Assert.Contains("UIManager/UIRoot/Activity_LotteryUI(Clone)", Host.Player.Show());
            Tap(Pets + "/StartButton");
            string screen = Host.Player.Show();
            Assert.Contains("UIManager/UIRoot/LevelChooseUI(Clone)", screen);
            Assert.DoesNotContain(Pets + "  ", screen);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void OneKeyUpgradeIsPaidInMoneyAndReachesTheMaxLevel()
        {
            Open("PetButton");
            ItemManager.instance.AddItem(2, 2000);
            Tap(Pets + "/BuyButton");
            Tap(Pets + "/UpgradeButton");
            Tap(PetUpgrade + "/PetOnekeyUpgradeButton");
            Assert.Contains("10元购买", Host.Player.Show());
            Tap(Dialog + "/buttonConfirm2");
            Assert.Equal(1, ItemManager.instance.GetItem(31).Level);
            AldeniaSDK.PaysForTests = true;
            try
            {
                Tap(PetUpgrade + "/PetOnekeyUpgradeButton");
                Tap(Dialog + "/buttonConfirm2");
            }
            finally { AldeniaSDK.PaysForTests = false; }
            Assert.Equal(PetManager.instance.getPetAttributeByItemID(31).m_Config.maxLevel, ItemManager.instance.GetItem(31).Level);
        }

        [Fact]
        public void ATrialPetAndRiderRevertWhenTheTrialIsCleared()
        {
            Open("PetButton");
            ItemManager.instance.AddItem(2, 2000);
            Tap(Pets + "/BuyButton");
            Tap(Pets + "/ButtonRight");
            PetUI.instance.OnClickTrialBtn(); // the trial buttons show on iOS only; the video stand-in reports it watched
            Assert.Equal(32, PetManager.instance.curPetId);
            Assert.Equal(0, ItemManager.instance.GetItem(32).Count);
            Tap(Pets + "/CloseButton");
            Tap("UIManager/UIRoot/RoleUI(Clone)/FunctionMenuArea/RiderButton");
            Tap(Riders + "/ButtonRight");
            RiderUI.instance.OnClickTrialBtn();
            Assert.Equal(931, RiderManager.instance.curRiderId);
            LoadingUI.StartLoadScene(LoadingType.ChooseCharacterUI);
            Host.Player.Wait(3f);
            Assert.Equal(31, PetManager.instance.curPetId);
            Assert.Equal(-1, RiderManager.instance.curRiderId);
            Assert.False(PetManager.instance.is_OnTrial);
        }
    }
}
