using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameSceneTests
    {
        const string UIRoot = "UIManager/UIRoot/";

        /// <summary>Boots, sets up the save with before, then enters the level as LevelChooseUI does, and lets the loading end.</summary>
        static PlayerControl EnterLevel(int level = 1, System.Action before = null)
        {
            Fresh.Boot();
            Host.Player.Wait(3f);
            before?.Invoke();
            ModelLevelManager.instance.CurLevelID = level;
            LoadingUI.StartLoadScene(LoadingType.LevelMode);
            Host.Player.Wait(1f);
            Assert.Equal("RowingLevelModel", Application.loadedLevelName);
            return PlayerControl.Instance;
        }

        /// <summary>Runs for seconds, steering out of any lane with an obstacle a few metres ahead.</summary>
        internal static void RunDodging(PlayerControl player, float seconds)
        {
            for (float t = 0; t < seconds && Master.GameState == GameState.Running; t += 0.1f)
            {
                if (ObstacleAhead(player, player.character.trackId))
                    player.HandleControl(new[] { 0, -1, 1 }.Any(l => l < player.character.trackId && !ObstacleAhead(player, l)) && !ObstacleAhead(player, player.character.trackId - 1) && player.character.trackId > -1 ? SwipeDir.Left : SwipeDir.Right);
                if (Time.timeScale == 0f) Host.Player.Tap(UIRoot + "GameUI(Clone)/ShootGuid/GuidArea");
                Host.Player.Wait(0.1f);
            }
        }

        /// <summary>The shooting guide stops the game a few seconds into a level until the screen is touched: a tap on its hint.</summary>
        internal static void TapThroughTheShootingGuide()
        {
            for (float t = 0; t < 10f && Time.timeScale > 0f; t += 0.1f) Host.Player.Wait(0.1f);
            Assert.Contains(UIRoot + "GameUI(Clone)/ShootGuid/GuidArea", Host.Player.Show());
            Host.Player.Tap(UIRoot + "GameUI(Clone)/ShootGuid/GuidArea");
            Assert.Equal(1f, Time.timeScale);
        }

        static bool ObstacleAhead(PlayerControl player, int lane)
        {
            Vector3 p = player.transform.position;
            return Object.FindObjectsOfType<ObstacleGroup>().SelectMany(g => g.placements.Select(pl => new { g, pl }))
                .Any(x => x.pl.obstacleInfo != null && !x.pl.done && Mathf.Abs(x.g.transform.TransformPoint(x.pl.localPosition).x - lane * 2f) < 1f
                    && x.g.transform.TransformPoint(x.pl.localPosition).z - p.z is > 0f and < 12f);
        }

        [Fact]
        public void ALevelRunToItsTargetDistanceEndsInLevelSuccessWithItsReward()
        {
            PlayerControl player = EnterLevel();
            Assert.Contains(UIRoot + "GameUI(Clone)/RunScoreText", Host.Player.Show());
            Assert.DoesNotContain(UIRoot + "GameUI(Clone)/GameWin", Host.Player.Show());
            int coins = ItemManager.instance.GetItem(2).Count;
            RunDodging(player, 120f);
            Assert.Equal(GameState.LevelComplete, Master.GameState);
            Assert.True(DynamicData.RunDistance >= 2000);
            Assert.Contains(UIRoot + "LevelSuccessUI(Clone)", Host.Player.Show());
            Assert.Equal(3, ModelLevelManager.instance.getModelLevelMessage(1).star);
            Assert.Equal(3, Enumerable.Range(0, 3).Count(i => Host.Player.Show().Contains(UIRoot + "LevelSuccessUI(Clone)/Stars/" + i + "\n")));
            Assert.True(ItemManager.instance.GetItem(2).Count > coins);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void ACoinLevelCountsTheRunsCoinsToItsThirdStarAndTheNextRunStartsWithNone()
        {
            PlayerControl player = EnterLevel(5);
            TapThroughTheShootingGuide();
            RunDodging(player, 300f);
            Assert.Equal(GameState.LevelComplete, Master.GameState);
            Assert.Equal(200, GameUI.TargetPoint);
            Assert.Equal(3, ModelLevelManager.instance.getModelLevelMessage(5).star);
            Assert.Contains(UIRoot + "LevelSuccessUI(Clone)", Host.Player.Show());
            LoadingUI.StartLoadScene(LoadingType.LevelMode);
            Host.Player.Wait(1f);
            Assert.Equal(0, BRAREDORInterface.instance.GetPlayerSingleRoundCurrency());
            Assert.Equal(0, GameUI.TargetPoint);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void TheBossLevelsBossFightsInTheBossWarAndTapsThatKillItAndTheNextBossWinTheLevel()
        {
            PlayerControl player = EnterLevel(3);
            RunDodging(player, 4f);
            BossControl boss = BossControl.instance;
            Assert.Equal(160f, boss.bossLifeCurr);
            Host.Player.Tap(boss.name);
            Assert.Equal(150f, boss.bossLifeCurr);
            // a type 6 level keeps its boss-war panel hidden (G_DataType._IS_ACHSSS is 0)
            Assert.DoesNotContain(UIRoot + "GameUI(Clone)/BossWar", Host.Player.Show());
            for (int i = 0; i < 20 && boss.bossLifeCurr > 0; i++) Host.Player.Tap(boss.name);
            Host.Player.Wait(1f);
            Assert.Equal(1, GameUI.TargetPoint);
            // the next ground brings the next boss: its death reaches the third star's two bosses
            for (float t = 0; t < 30f && Master.GameState == GameState.Running; t += 0.1f)
            {
                RunDodging(player, 0.1f);
                if (BossControl.instance != null) Host.Player.Tap(BossControl.instance.name);
            }
            Assert.Equal(GameState.LevelComplete, Master.GameState);
            Assert.Equal(3, ModelLevelManager.instance.getModelLevelMessage(3).star);
            Assert.Equal(3, ModelLevelCompleteManager.instance.NextChallengeLevel()); // the highest level passed: level 4 opens
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void ABossThatLeavesAliveCountsNothing()
        {
            PlayerControl player = EnterLevel(3);
            for (float t = 0; t < 10f && BossControl.instance == null; t += 0.1f) RunDodging(player, 0.1f);
            BossControl boss = BossControl.instance;
            Assert.NotNull(boss);
            for (float t = 0; t < 120f && boss; t += 0.5f) RunDodging(player, 0.5f);
            Assert.False(boss);
            Assert.Equal(0, GameUI.TargetPoint);
            Assert.Equal(0, GameDataManager.getVali(G_DataType.Game_Boss));
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void ACollectLevelCountsTheItemsMetToItsThirdStarAndOpensTheNext()
        {
            // a first run that dies before the first item meets none: it earns nothing
            PlayerControl player = EnterLevel(2, () => ItemManager.instance.AddItem(1150, 1));
            player.hurtInvincibleTime = 0f;
            for (int i = player.character.healthy.Life; i > 0; i--) GameEventDispatcher.dispatcherEvent(null, new CharacterGetObstacleEvent(null, player, 1, 0));
            Host.Player.Wait(1f);
            Assert.Equal(0, GameUI.TargetPoint);
            Assert.True(Host.Player.Tap(UIRoot + "ResurrectionUI(Clone)/CloseButton"));
            Assert.Contains(UIRoot + "LevelFailedUI(Clone)", Host.Player.Show());
            Assert.Equal(0, ModelLevelManager.instance.getModelLevelMessage(2).star);
            Assert.True(Host.Player.Tap(UIRoot + "LevelFailedUI(Clone)/RestartButton"));
            Host.Player.Wait(3f);
            Assert.True(Host.Player.Tap(UIRoot + "LevelChooseUI(Clone)/Chapters/Chapter0/Level2"));
            Assert.True(Host.Player.Tap(UIRoot + "PushShowUI(Clone)/StartGameButton"));
            Host.Player.Wait(3f);
            TapThroughTheShootingGuide();
            RunDodging(PlayerControl.Instance, 120f);
            Assert.Equal(GameState.LevelComplete, Master.GameState);
            Assert.Equal(20, GameUI.TargetPoint);
            Assert.Equal("20个", GameUI.instance.LevelProgress.StarLevelCountTexts[0].text);
            Assert.Equal(3, ModelLevelManager.instance.getModelLevelMessage(2).star);
            Assert.Equal(2, ModelLevelCompleteManager.instance.NextChallengeLevel());
            Assert.Contains(UIRoot + "LevelSuccessUI(Clone)", Host.Player.Show());
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void ATapOnAnEnemyOnTheTrackShootsItDead()
        {
            PlayerControl player = EnterLevel();
            // within the shot's 50 m from the camera
            for (float t = 0; t < 10f && !EnemyManager.instance.EnemyList.Any(e => e.transform.position.z - player.transform.position.z < 30f); t += 0.1f) RunDodging(player, 0.1f);
            EnemyBase enemy = EnemyManager.instance.EnemyList.First(e => e.transform.position.z - player.transform.position.z < 30f);
            Host.Player.Tap(enemy.name);
            Assert.True(enemy.CheckDead());
            Assert.Equal(1, GameDataManager.getVali(G_DataType.Kill_NPC));
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void ABulletTakenBackFromThePoolHitsWithTheDamageOfItsOwnShot()
        {
            PlayerControl player = EnterLevel();
            var damage = new System.Collections.Generic.List<float>();
            ZalviViaManager.instance.EnemyHurtEvent.AddListener((receiver, info) => damage.Add(info.damage));
            for (int shot = 0; shot < 2; shot++)
            {
                for (float t = 0; t < 20f && !EnemyManager.instance.EnemyList.Any(e => !e.CheckDead() && e.transform.position.z - player.transform.position.z < 20f); t += 0.1f) RunDodging(player, 0.1f);
                EnemyBase enemy = EnemyManager.instance.EnemyList.First(e => !e.CheckDead() && e.transform.position.z - player.transform.position.z < 20f);
                enemy.name = "Target" + shot; // a tap finds it by name, and the killed one keeps the same clone name
                Host.Player.Tap(enemy.name);
                Host.Player.Wait(1f);
                // as the shooting mode's crazy time does
                player.GetComponentInChildren<BulletFactory>().damageMult = 2f;
            }
            Assert.Single(ZalviViaPool.Instance.objectDicPool.Values.SelectMany(l => l));
            Assert.Equal(new[] { 10f, 20f }, damage);
        }

        [Fact]
        public void AUsePropLevelCountsEachPropMetAndUsedToItsThirdStarAndOpensTheNext()
        {
            PlayerControl player = EnterLevel(4, () => ItemManager.instance.AddItem(1150, 3));
            TapThroughTheShootingGuide();
            RunDodging(player, 120f);
            Assert.Equal(GameState.LevelComplete, Master.GameState);
            Assert.Equal(10, GameUI.TargetPoint);
            Assert.Equal("10次", GameUI.instance.LevelProgress.StarLevelCountTexts[0].text);
            Assert.Equal(10, GameDataManager.getCostItems()[20].Count);
            Assert.Equal(3, ModelLevelManager.instance.getModelLevelMessage(4).star);
            Assert.Equal(4, ModelLevelCompleteManager.instance.NextChallengeLevel());
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void PauseStopsTheRunAndContinueResumesIt()
        {
            PlayerControl player = EnterLevel();
            Assert.True(Host.Player.Tap(UIRoot + "GameUI(Clone)/PauseButton"));
            Assert.Equal(GameState.Pause, Master.GameState);
            Vector3 at = player.transform.position;
            Host.Player.Wait(1f);
            Assert.Equal(at, player.transform.position);
            Assert.True(Host.Player.Tap(UIRoot + "GamePauseUI(Clone)/ContinueButton"));
            Host.Player.Wait(0.5f);
            Assert.Equal(GameState.Running, Master.GameState);
            Assert.True(player.transform.position.z > at.z);
        }

        [Fact]
        public void SwipesChangeLaneJumpAndRollPastTheObstaclesThatHitTheRunnerWhoDoesNotSwipe()
        {
            PlayerControl player = EnterLevel();
            int life = player.character.healthy.Life;
            Assert.True(Host.Player.Tap(UIRoot + "GameUI(Clone)/PauseButton"));
            Assert.True(Host.Player.Swipe("left"));
            Assert.Equal(0, player.character.trackId);
            Assert.True(Host.Player.Tap(UIRoot + "GamePauseUI(Clone)/ContinueButton"));
            // Level 1's first plan: an obstacle to jump over at x = -2, z = 20, one to roll under at x = 2, z = 45, one to jump over at x = 0, z = 70.
            Host.Player.Swipe("left");
            RunTo(player, 15f);
            Assert.Equal(-2f, player.transform.position.x, 0.01f);
            Host.Player.Swipe("right");
            Host.Player.Swipe("right");
            RunTo(player, 40f);
            Assert.Equal(2f, player.transform.position.x, 0.01f);
            Host.Player.Swipe("down");
            Host.Player.Swipe("left");
            RunTo(player, 64f);
            Assert.Equal(0f, player.transform.position.x, 0.01f);
            Host.Player.Swipe("up");
            RunTo(player, 80f);
            Assert.Equal(life, player.character.healthy.Life);
            TapThroughTheShootingGuide();
            // The second plan's obstacle at x = 0, z = 208, met without a swipe.
            RunTo(player, 210f);
            Assert.Equal(life - 1, player.character.healthy.Life);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void ALevelsFirstFrameShowsTheRunnersLivesAndNoPanelBeforeItsMomentAndAHitTakesOneLife()
        {
            PlayerControl player = EnterLevel();
            string screen = Host.Player.Show();
            foreach (string panel in new[] { "BossWar", "CountDownTime", "Ganong", "BulletState", "weaponEffect", "RiderEffect/RiderEffectArea", "dragonGuidFinger", "mask", "distance" })
                Assert.DoesNotContain(UIRoot + "GameUI(Clone)/" + panel, screen);
            int Pips(string shown) => Enumerable.Range(0, 7).Count(i => shown.Contains(UIRoot + "GameUI(Clone)/PlayerLife/" + i + "\n"));
            int life = player.character.healthy.Life;
            Assert.Equal(life, Pips(screen));
            // Level 1's first plan: an obstacle to jump over at x = 0, z = 70, met without a swipe.
            RunTo(player, 72f);
            Assert.Equal(life - 1, player.character.healthy.Life);
            Assert.Equal(life - 1, Pips(Host.Player.Show()));
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        static void RunTo(PlayerControl player, float z)
        {
            while (player.transform.position.z < z && Master.GameState == GameState.Running) Host.Player.Wait(0.05f);
        }

        [Fact]
        public void DeathOffersResurrectionAndResurrectingRestoresLife()
        {
            PlayerControl player = EnterLevel();
            TapThroughTheShootingGuide();
            Host.Player.Wait(25f);
            Assert.Equal(GameState.Die, Master.GameState);
            Assert.Contains(UIRoot + "ResurrectionUI(Clone)/ResurrectionButton", Host.Player.Show());
            BRAREDORInterface.instance.mInf.Resurrection();
            Assert.Equal(GameState.Running, Master.GameState);
            Assert.Equal(player.character.healthy.MaxLife, player.character.healthy.Life);
        }

        [Fact]
        public void OnTheDeathScreenTheOneStepUpgradeOfAnUnboughtRoleOffersOnlyItsPurchase()
        {
            EnterLevel(1, () => RoleManager.instance.curRoleID = 101);
            TapThroughTheShootingGuide();
            Host.Player.Wait(25f);
            Assert.True(Host.Player.Tap(UIRoot + "ResurrectionUI(Clone)/OnekeyUpgradeButton"));
            Host.Player.Wait(1f);
            string screen = Host.Player.Show();
            Assert.Contains(UIRoot + "NeedBuyRoleDialogUI(Clone)", screen);
            Assert.DoesNotContain(UIRoot + "DialogUI(Clone)", screen);
        }

        [Fact]
        public void TheVideoReviveButtonResurrectsAfterTheVideo()
        {
            PlayerControl player = EnterLevel();
            TapThroughTheShootingGuide();
            Host.Player.Wait(25f);
            Assert.True(Host.Player.Tap(UIRoot + "ResurrectionUI(Clone)/AndroidVideoBtn"));
            Assert.Equal(GameState.Running, Master.GameState);
            Assert.Equal(player.character.healthy.MaxLife, player.character.healthy.Life);
            Assert.DoesNotContain("ResurrectionUI(Clone)  ", Host.Player.Show());
            Assert.Equal(1, PlayerUtils.GetInt("ANDROID_VIDEO_RESURRECT"));
        }

        [Fact]
        public void Level2ShowsItsStarTargetsAndItsFlyGearOfferBuysGearWhoseSkillFlies()
        {
            PlayerControl player = EnterLevel(2, () => ItemManager.instance.AddItem(1, 100));
            Host.Player.Wait(4f);
            Assert.Contains(UIRoot + "GameUI(Clone)/LevelProgress/Count1  [Text(text=10个)]", Host.Player.Show());
            Assert.True(Host.Player.Tap(UIRoot + "GameUI(Clone)/objPushFlyBtn"));
            Assert.Equal(GameState.Pause, Master.GameState);
            Assert.True(Host.Player.Tap(UIRoot + "FlyEquipmentUI(Clone)/BuyButton"));
            Assert.True(Host.Player.Tap(UIRoot + "FlyEquipmentUI(Clone)/CloseButton"));
            Assert.Equal(GameState.Running, Master.GameState);
            Assert.True(FlyEquipmentManager.instance.CurFlyEquipment > 0);
            Assert.True(Host.Player.Tap(UIRoot + "GameUI(Clone)/objFlySkillButton"));
            Host.Player.Wait(0.5f);
            Assert.True(player.transform.position.y > 1f);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void AfterFourLevelsThePetAndRiderOffersOpenMidRunAndABoughtPetsSkillIsUsed()
        {
            // the offered pet is drawn at random: seeded to one that 100 diamonds buy
            EnterLevel(2, () => { ItemManager.instance.AddItem(1150, 4); ItemManager.instance.AddItem(1, 100); Random.InitState(1); });
            Host.Player.Wait(4f);
            Assert.True(Host.Player.Tap(UIRoot + "GameUI(Clone)/objPetSkillBtn"));
            Assert.Equal(GameState.Pause, Master.GameState);
            Assert.True(Host.Player.Tap(UIRoot + "PetUI(Clone)/BuyButton"));
            Assert.True(Host.Player.Tap(UIRoot + "PetUI(Clone)/CloseButton"));
            Assert.True(PetManager.instance.curPetId > 0);
            Assert.True(Host.Player.Tap(UIRoot + "GameUI(Clone)/objPetSkillBtn"));
            Assert.Contains(UIRoot + "GameUI(Clone)/objPetSkillBtn  [Button(interactable=False)]", Host.Player.Show());
            Assert.True(Host.Player.Tap(UIRoot + "GameUI(Clone)/objPushRiderBtn"));
            Assert.Equal(GameState.Pause, Master.GameState);
            Assert.Contains(UIRoot + "RiderUI(Clone)", Host.Player.Show());
            Assert.True(Host.Player.Tap(UIRoot + "RiderUI(Clone)/CloseButton"));
            Assert.Equal(GameState.Running, Master.GameState);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void AFailedLevelRecordsItsBestScore()
        {
            EnterLevel();
            TapThroughTheShootingGuide();
            Host.Player.Wait(25f);
            int distance = (int)DynamicData.RunDistance;
            Assert.True(Host.Player.Tap(UIRoot + "ResurrectionUI(Clone)/CloseButton"));
            Assert.Contains(UIRoot + "LevelFailedUI(Clone)", Host.Player.Show());
            Assert.Equal(distance, PlayerUtils.GetInt("level_best_point_1", 0));
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void EachHitCostsALifeAndTheLastRaisesTheDieEvent()
        {
            PlayerControl player = EnterLevel();
            player.hurtInvincibleTime = 0f;
            int dies = 0;
            GameEventDispatcher.addListener(CharacterDieEvent.Name, (s, e) => dies++);
            int life = player.character.healthy.Life;
            Assert.True(life >= 1);
            for (int left = life; left > 0; left--)
            {
                Assert.Equal(0, dies);
                GameEventDispatcher.dispatcherEvent(null, new CharacterGetObstacleEvent(null, player, 1, 0));
                Assert.Equal(left - 1, player.character.healthy.Life);
            }
            Assert.Equal(1, dies);
            Assert.Equal(GameState.Die, Master.GameState);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void ASegmentsObstaclesArePlacedAtTheirOffsetsOnItsGround()
        {
            EnterLevel();
            Ground second = GroundManager.instance.grounds[1];
            Assert.Equal(new Vector3(0, 0, 138), second.trackNode[0].position);
            ObstacleGroup group = second.GetComponentInChildren<ObstacleGroup>();
            ObstacleGroup.Placement first = group.placements[0];
            Assert.Equal(new Vector3(-2, 0, 20), first.localPosition);
            Assert.Equal(new Vector3(-2, 0, 158), group.Spawn(first).transform.position);
        }

        [Fact]
        public void AKillRaisesItsEventAndAddsItsReward()
        {
            PlayerControl player = EnterLevel();
            EnemyControl spawn = new GameObject("EnemyControl").AddComponent<EnemyControl>();
            spawn.enemyPrefab = Resources.Load<GameObject>("Spawn/NPC小人/1");
            spawn.hp = 3;
            spawn.transform.position = player.trans.position + new Vector3(0, 0, 10);
            EnemyBase near = spawn.CreateEnemy(null);
            spawn.transform.position += new Vector3(0, 0, 100);
            EnemyBase far = spawn.CreateEnemy(null);
            int kills = 0, coins = GameDataManager.getVali(G_DataType.COIN);
            float score = DynamicData.RunScore;
            GameEventDispatcher.addListener("G_KillNpcEvent", (s, e) => kills++);
            BRAREDORInterface.instance.mInf.KillEnemy(20);
            Assert.Equal(1, kills);
            Assert.Equal(1, GameDataManager.getVali(G_DataType.Kill_NPC));
            Assert.Equal(score + near.enemyLogic.killScore, DynamicData.RunScore);
            Assert.Equal(coins + near.enemyLogic.killCoin, GameDataManager.getVali(G_DataType.COIN));
            Assert.True(near.CheckDead());
            Assert.Equal(3, far.enemyLogic.hp);
            Assert.Equal(new[] { far }, EnemyManager.instance.EnemyList);
            Assert.Equal(2, Object.FindObjectsOfType<PickupSpawn>().Count(p => p.isDrop));
        }

        [Fact]
        public void ASplinesPositionAtATimeFollowsItsPointsByDistance()
        {
            EnterLevel();
            HowinSpline spline = new GameObject("0").AddComponent<HowinSpline>();
            spline.duration = 2f;
            spline.transList = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10) }
                .Select(p => { Transform t = new GameObject("P").transform; t.position = p; return t; }).ToArray();
            FishSplineManager fish = new GameObject("FishSplineManager").AddComponent<FishSplineManager>();
            fish.spline = new[] { spline };
            fish.timeControl = new FishSplineTimeControl[1];
            Host.Player.Wait(0.1f);
            HowinSpline used = FishSplineManager.instance.GetSplinePointList(0);
            Assert.Equal(Vector3.zero, used.GetPos(0f));
            Assert.Equal(new Vector3(0, 0, 10), used.GetPos(1f));
            Assert.Equal(new Vector3(10, 0, 10), used.GetPos(2f));
            Assert.Equal(new Vector3(10, 0, 10), used.GetPos(5f));
            Vector3 mid = used.GetPos(0.5f);
            Assert.True(mid.z > 0f && mid.z < 10f && mid.x < 0f, mid.ToString());
            spline.isLoop = true;
            spline.Init();
            Assert.Equal(used.GetPos(0.5f), used.GetPos(2.5f));
        }

        /// <summary>Enters a level with the role past its first level and runs until death opens the gift before death.</summary>
        static PlayerControl DieToTheGift()
        {
            PlayerControl player = EnterLevel();
            ItemManager.instance.UpgradeItemTo(100, 2);
            TapThroughTheShootingGuide();
            for (float t = 0; t < 30f && Master.GameState != GameState.Die; t += 0.1f) Host.Player.Wait(0.1f);
            Assert.Contains(UIRoot + "New_Resurrection(Clone)  [New_ClickResurrectionUI]", Host.Player.Show());
            return player;
        }

        static void TapTheGiftUntilItsOffer()
        {
            for (int i = 0; i <= 8; i++) Assert.True(Host.Player.Tap(UIRoot + "New_Resurrection(Clone)/FillButton"));
            for (int i = 0; i < 3 && Host.Player.Show().Contains(UIRoot + "DialogUI(Clone)  "); i++)
                Assert.True(Host.Player.Tap(UIRoot + "DialogUI(Clone)/buttonConfirm2"));
        }

        [Fact]
        public void TheGiftBeforeDeathUnpaidGrantsNothingAndTheDeathFlowGoesOn()
        {
            DieToTheGift();
            TapTheGiftUntilItsOffer();
            Assert.Equal(0, ItemManager.instance.GetItem(132).Count);
            Host.Player.Wait(5f);
            string screen = Host.Player.Show();
            Assert.DoesNotContain("New_Resurrection(Clone)  ", screen);
            Assert.Contains(UIRoot + "ResurrectionUI(Clone)/ResurrectionButton", screen);
            Assert.Equal(GameState.Die, Master.GameState);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void TheGiftBeforeDeathPaidGivesItsItemsAndResurrects()
        {
            PlayerControl player = DieToTheGift();
            int bombs = ItemManager.instance.GetItem(2202).Count;
            AldeniaSDK.PaysForTests = true;
            try { TapTheGiftUntilItsOffer(); }
            finally { AldeniaSDK.PaysForTests = false; }
            Assert.Equal(bombs + 3, ItemManager.instance.GetItem(2202).Count);
            Assert.Equal(GameState.Running, Master.GameState);
            Assert.Equal(player.character.healthy.MaxLife, player.character.healthy.Life);
            Assert.DoesNotContain("New_Resurrection(Clone)  ", Host.Player.Show());
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }
    }
}
