using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏场景 RowingLevelModel 里 UIInterface 的实现：菜单和 GameUI 通过 BRAREDORInterface.mInf 调到这里，
/// 答案取自这一局的状态（DynamicData、GameDataManager、PlayerControl/Character、ItemManager 和各管理器）。
/// Awake 时向 BRAREDORInterface 登记；离开场景后不注销，菜单里的 UIModelHelper 仍通过 mInf 问模型动画
/// </summary>
public class GameUIInterface : MonoBehaviour, UIInterface
{
    [HowinInspectorLabel("道具默认持续时间")]
    public float propDuration = 10f;
    [HowinInspectorLabel("拾取坐骑界面特效时长")]
    public float pickUpRiderUIEffectDuration = 1.5f;

    private string startTime;
    private string obstacleName = "";
    private bool doubleCoin = false;
    private float doubleCoinTime = 0f;
    private int xiaobaiDistance = 0;
    private bool isRelay = false;
    private int riderUseCount = 0;
    private SkillLauncher lastLauncher = SkillLauncher.NONE;
    private List<int> shownBossIds = new List<int>();
    private bool hasSavedState = false;
    private GameState savedState = GameState.None;

    private int mAcquiredToyCardDistance = -1;
    private Item mAcquiredToyCard;
    private int mDisCheck = 1;
    private bool mIsPre1000 = true;

    void Awake()
    {
        startTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        GameEventDispatcher.addListener(CharacterGetObstacleEvent.Name, OnGetObstacle);
        GameEventDispatcher.addListener("G_ConsumeEvent", OnConsumeProp);
        GameUI.mOnBossShowEvent.AddListener(OnBossShow);
        GameUI.mOnBossEndEvent.AddListener(OnBossEnd);
        if (BRAREDORInterface.instance != null)
            BRAREDORInterface.instance.SetUIInterface(this);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(CharacterGetObstacleEvent.Name, OnGetObstacle);
        GameEventDispatcher.removeListener("G_ConsumeEvent", OnConsumeProp);
        GameUI.mOnBossShowEvent.RemoveListener(OnBossShow);
        GameUI.mOnBossEndEvent.RemoveListener(OnBossEnd);
    }

    void Update()
    {
        if (doubleCoinTime > 0 && Master.GameState == GameState.Running)
        {
            doubleCoinTime -= Time.deltaTime;
            if (doubleCoinTime <= 0)
                doubleCoin = false;
        }
        // 飞行装备技能结束时通知 GameUI 开始冷却
        SkillControl skill = SkillCtrl();
        SkillLauncher launcher = skill != null ? skill.skillLauncher : SkillLauncher.NONE;
        if (lastLauncher == SkillLauncher.FlyEquipment && launcher != SkillLauncher.FlyEquipment && BRAREDORInterface.instance != null)
            BRAREDORInterface.instance.OnFlySkillEnd();
        lastLauncher = launcher;
    }

    private PlayerControl Player()
    {
        return PlayerControl.Instance;
    }

    private SkillControl SkillCtrl()
    {
        return Player() != null ? Player().skillControl : null;
    }

    void OnGetObstacle(object sender, GameEvent evt)
    {
        CharacterGetObstacleEvent obsEvt = evt as CharacterGetObstacleEvent;
        if (obsEvt.enemy != null)
            obstacleName = obsEvt.enemy.name;
        else
            obstacleName = "obstacle_" + obsEvt.obstacleType;
    }

    /// <summary>
    /// 使用道具关（levelType 2）的目标点数是这一局用道具的次数
    /// </summary>
    void OnConsumeProp(object sender, GameEvent evt)
    {
        ModelLevelMessage level = ModelLevelManager.instance.getModelLevelMessage();
        if (GameUI.instance != null && level != null && level.levelType == 2)
            GameUI.instance.RefreshTargetPoint(GameUI.TargetPoint + 1);
    }

    void OnBossShow(int bossId)
    {
        if (!shownBossIds.Contains(bossId))
            shownBossIds.Add(bossId);
    }

    void OnBossEnd()
    {
        shownBossIds.Clear();
    }

    #region 分数、距离、金币

    /// <summary>
    /// 宝箱掉落加成，百分数：加成把 100 算成 125 时为 25
    /// </summary>
    public int getPlayerItemDropAdd()
    {
        return Mathf.FloorToInt(AdditionManager.instance.CalcDropAddResult(100f) - 100f);
    }

    public bool getIsRowing()
    {
        return Player() != null && Player().isRowing;
    }

    /// <summary>
    /// 小白（接力伙伴）的距离：只有已去掉的接力模式用，这里只记下
    /// </summary>
    public void setXiaobaiDistance(int distance)
    {
        xiaobaiDistance = distance;
    }

    public string getStartTime()
    {
        return startTime;
    }

    /// <summary>
    /// 正在提示新手引导的手势时为真
    /// </summary>
    public bool isTutorial()
    {
        return TutorialManager.instance != null && TutorialManager.instance.curTutorial != Gesture.None;
    }

    public int getDistance()
    {
        return (int)DynamicData.RunDistance;
    }

    public string getObstacleName()
    {
        return obstacleName;
    }

    public string getPlayerRunTime()
    {
        int runTime = Mathf.FloorToInt(DynamicData.RunTime);
        return string.Format("{0:d2}:{1:d2}:{2:d2}", runTime / 3600, (runTime % 3600) / 60, runTime % 60);
    }

    public int getPlayerScore()
    {
        return (int)DynamicData.RunScore;
    }

    public Dictionary<int, Item> costItem()
    {
        return GameDataManager.getCostItems();
    }

    public int getSingleRoundCoin()
    {
        return GameDataManager.getVali(G_DataType.singleRouldCoin);
    }

    public int getPlayerSingleRoundCurrencyWithoutEncode()
    {
        return GameDataManager.getVali(G_DataType.singleRouldCoin);
    }

    /// <summary>
    /// 本局金币记在 singleRouldCoin（结算读它），GameRunUI 显示的是 COIN，两处一起加
    /// </summary>
    public void addCoin(int num)
    {
        GameDataManager.addVal(G_DataType.singleRouldCoin, num);
        GameDataManager.addVal(G_DataType.COIN, num);
        if (GameRunUI.instance != null)
            GameRunUI.instance.RefreshCollectCoin();
        // 收集金币关（levelType 14）的目标点数是这一局的金币
        ModelLevelMessage level = ModelLevelManager.instance.getModelLevelMessage();
        if (GameUI.instance != null && level != null && level.levelType == 14)
            GameUI.instance.RefreshTargetPoint(GameDataManager.getVali(G_DataType.singleRouldCoin));
    }

    public bool isDoubleCoin()
    {
        return doubleCoin;
    }

    public void setDoubleCoin(bool bl)
    {
        doubleCoin = bl;
        if (!bl)
            doubleCoinTime = 0;
    }

    public int acquiredToyCardDistance
    {
        get { return mAcquiredToyCardDistance; }
        set { mAcquiredToyCardDistance = value; }
    }

    public Item acquiredToyCard
    {
        get { return mAcquiredToyCard; }
        set { mAcquiredToyCard = value; }
    }

    public int disCheck
    {
        get { return mDisCheck; }
        set { mDisCheck = value; }
    }

    public bool isPre1000
    {
        get { return mIsPre1000; }
        set { mIsPre1000 = value; }
    }

    /// <summary>
    /// 红包：count 是剩下的呼叫次数，money 是当前红包钱数（GameRunUI 显示）
    /// </summary>
    public void setCallsAndDistance(int count, int money)
    {
        CallsManager.instance.setCallReserveCount(count);
        GameDataManager.setVal(G_DataType.DistanceRedPaperCurrent, money);
        if (GameRunUI.instance != null)
            GameRunUI.instance.refreshRedPaper();
    }

    /// <summary>
    /// 本机排行：每行 { 名次, 得分 }，最后一行是这一局的 { 名次, 得分 }
    /// </summary>
    public int[][] getRankInfo()
    {
        List<RankManager.RankRecord> records = RankManager.instance.records;
        int[][] info = new int[records.Count + 1][];
        for (int i = 0; i < records.Count; i++)
        {
            info[i] = new int[] { i + 1, records[i].score };
        }
        int score = getPlayerScore();
        info[records.Count] = new int[] { RankManager.instance.getRank(score), score };
        return info;
    }

    /// <summary>
    /// 接力：只有已去掉的接力模式用，记下开关，返回原来的值
    /// </summary>
    public bool setRelay(bool bl)
    {
        bool old = isRelay;
        isRelay = bl;
        return old;
    }

    public int getPlayerHealth()
    {
        return Player() != null ? Player().character.healthy.Life : GameDataManager.getVali(G_DataType.Health);
    }

    #endregion

    #region 道具

    public bool isPowerUpShark()
    {
        return PowerupManager.instance != null && PowerupManager.instance.curRide == PowerupManager.RideType.Shark;
    }

    public bool isPowerUpDophin()
    {
        return PowerupManager.instance != null && PowerupManager.instance.curRide == PowerupManager.RideType.Dolphin;
    }

    /// <summary>
    /// 带进游戏的道具（吸铁石、护盾、双倍金币、骑鲨鱼）的总数
    /// </summary>
    public int getPowerUpItemNum()
    {
        return ItemManager.instance.GetItem((int)PropType.Magnet).Count
            + ItemManager.instance.GetItem((int)PropType.Shield).Count
            + ItemManager.instance.GetItem((int)PropType.DoubleCoin).Count
            + getRideSharkPropNum();
    }

    public int getRideSharkPropNum()
    {
        return ItemManager.instance.GetItem((int)PropType.StartRideShark).Count;
    }

    /// <summary>
    /// 海豚只能在跑道上拾取（PowerupManager），没有可存的海豚道具
    /// </summary>
    public int getRideDolphinPropNum()
    {
        return 0;
    }

    /// <summary>
    /// 用掉一个 type 道具并生效；duration 不大于 0 时用 propDuration，算上加成后写回
    /// </summary>
    public bool UseProp(PropType type, ref float duration)
    {
        if (!IsGameRunState() || Player() == null)
            return false;
        if (!ItemManager.instance.UseItem((int)type, 1))
            return false;
        GameDataManager.addCostItem((ItemID)(int)type, 1);
        GameDataManager.setVal(G_DataType.Last_Consume_Prop, (int)type);
        if (duration <= 0)
            duration = propDuration;
        duration = AdditionManager.instance.CalcPropTimeResult(duration);
        switch (type)
        {
            case PropType.Magnet:
                SkillCtrl().startSkill(SkillType.MAGNET, SkillLauncher.PLAYER, duration);
                break;
            case PropType.Shield:
                SkillCtrl().startSkill(SkillType.SHIELD, SkillLauncher.PLAYER, duration);
                break;
            case PropType.DoubleCoin:
                doubleCoin = true;
                doubleCoinTime = duration;
                break;
            case PropType.StartRideShark:
                if (PowerupManager.instance != null)
                {
                    PowerupManager.instance.rideDuration = duration;
                    PowerupManager.instance.GetRideSharkProp();
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// 缓冲道具即护盾
    /// </summary>
    public void UseBufferProp()
    {
        float duration = 0;
        UseProp(PropType.Shield, ref duration);
    }

    /// <summary>
    /// 用掉一次预留的红包呼叫
    /// </summary>
    public void UseRedPaperProp()
    {
        int count = CallsManager.instance.getCallsReserveCount();
        if (count <= 0)
            return;
        CallsManager.instance.setCallReserveCount(count - 1);
        if (GameRunUI.instance != null)
            GameRunUI.instance.refreshRedPaper();
    }

    #endregion

    #region 技能

    private bool CanStartSkill()
    {
        return IsGameRunState() && Player() != null && !Player().character.healthy.IsDead && !SkillCtrl().IsSkillRunning;
    }

    private bool StartSkill(SkillV2 skill, SkillLauncher launcher, float duration)
    {
        if (skill == null || !CanStartSkill())
            return false;
        SkillCtrl().startSkill((SkillType)skill.skillType, launcher, duration);
        return true;
    }

    /// <summary>
    /// release 为真时放出角色技能，为假时收回正在进行的角色技能
    /// </summary>
    public bool UseRoleSkill(int skillID, bool release)
    {
        if (!release)
        {
            if (SkillCtrl() == null || SkillCtrl().skillLauncher != SkillLauncher.PLAYER)
                return false;
            SkillCtrl().endSkill(SkillCtrl().curSkill);
            return true;
        }
        SkillV2 skill = AdditionManager.instance.CalcSKillAddition(skillID, OwnerType.None);
        return StartSkill(skill, SkillLauncher.PLAYER, skill.duration);
    }

    public bool CanUseRoleSkill(int skillID)
    {
        return CanStartSkill();
    }

    public bool UseSkill(int skillId, int skillLevel, ref float duration)
    {
        SkillV2 skill = AdditionManager.instance.CalcSKillAddition(skillId, OwnerType.None);
        float time = skill.getDurationByLevel(skillLevel);
        duration = time > 0 ? time : skill.duration;
        return StartSkill(skill, SkillLauncher.PLAYER, duration);
    }

    public int getSkillItemId(int skillId)
    {
        return SkillConfigManager.getSkill(skillId).itemID;
    }

    /// <summary>
    /// 宠物技能在进化等级 evoLevel 时的冷却（算上宠物加成）
    /// </summary>
    public float GetSkillCDTime(int petid, int evoLevel)
    {
        PetAttribute pa = PetManager.instance.GetPetAttribute(petid);
        if (pa == null)
            return 0;
        return AdditionManager.instance.CalcSKillAddition(pa.m_Config.m_SkillId, OwnerType.Pet).getCDTimeByLevel(evoLevel);
    }

    public bool UsePetSkill()
    {
        if (!CanUsePetSkill())
            return false;
        PetAttribute pa = PetManager.instance.GetPetAttribute(PetManager.instance.curPetId);
        SkillV2 skill = AdditionManager.instance.CalcSKillAddition(pa.m_Config.m_SkillId, OwnerType.Pet);
        if (!StartSkill(skill, SkillLauncher.PET, skill.duration))
            return false;
        GameEventDispatcher.dispatcherEvent(this, new UsePetSkillEvent((SkillType)skill.skillType, skill.duration));
        return true;
    }

    public bool CanUsePetSkill()
    {
        return PetManager.instance.curPetId > 0 && PetManager.instance.GetPetAttribute(PetManager.instance.curPetId) != null && CanStartSkill();
    }

    public bool UseFlySkill()
    {
        if (!CanUseFlySkill())
            return false;
        if (!Player().canUseFlyEquipment)
            return false;
        float time = FlyEquipmentManager.instance.GetFlyTimeValueByID(FlyEquipmentManager.instance.CurFlyEquipment);
        SkillCtrl().startSkill(SkillType.FLY_BY_ITEM, SkillLauncher.FlyEquipment, time);
        return true;
    }

    public bool CanUseFlySkill()
    {
        return FlyEquipmentManager.instance.CurFlyEquipment >= 0 && CanStartSkill() && !Player().character.isFly;
    }

    /// <summary>
    /// 骑上当前坐骑（driverId 为坐骑序号，curRiderId - 930）；坐骑死后再骑，次数按坐骑的复活次数
    /// </summary>
    public bool UseDriver(int driverId = -1)
    {
        int riderId = RiderManager.instance.curRiderId;
        if (riderId < (int)ItemID.Rider || !IsGameRunState() || Player() == null)
            return false;
        if (riderUseCount > 0 && riderUseCount > RiderManager.instance.getRider(riderId).getDieResurrectionTime())
            return false;
        riderUseCount++;
        Mount(true);
        return true;
    }

    /// <summary>
    /// GameUI 传坐骑序号、ShowSkillCD 传技能 id，能否放只看有没有坐骑和有没有正在进行的技能
    /// </summary>
    public bool CanUseDriverSkill(int skillID)
    {
        return RiderManager.instance.curRiderId >= (int)ItemID.Rider && CanStartSkill();
    }

    public bool UseDriverSkill(int skillID)
    {
        if (!CanUseDriverSkill(skillID))
            return false;
        Rider rider = RiderManager.instance.getRider(RiderManager.instance.curRiderId);
        SkillV2 skill = AdditionManager.instance.CalcSKillAddition(skillID, OwnerType.Rider);
        float time = skill.getDurationByLevel(rider.riderFeedLevel);
        return StartSkill(skill, SkillLauncher.Driver, time > 0 ? time : skill.duration);
    }

    public void OnRide()
    {
        int riderId = RiderManager.instance.curRiderId;
        if (riderId < (int)ItemID.Rider || Player() == null)
            return;
        Mount(true);
        BRAREDORInterface.instance.OnPickupRider(riderId);
    }

    private void Mount(bool val)
    {
        Player().character.isRide = val;
        if (Player().characterModelCtrl != null)
            Player().characterModelCtrl.Ride(val);
    }

    public float getPickUpRiderUIEffectDuration()
    {
        return pickUpRiderUIEffectDuration;
    }

    public void IsShowRiderBtn(bool _isShow)
    {
        BRAREDORInterface.instance.IsShowRiderBtn(_isShow);
    }

    public void GuideRoleSkillButton()
    {
        BRAREDORInterface.instance.GuideRoleSkillButton();
    }

    public void SetSpecialShootPoint(bool _IsShow, Vector3 _screenPos = new Vector3())
    {
        BRAREDORInterface.instance.SetSpecialShootPoint(_IsShow, _screenPos);
    }

    #endregion

    #region 宠物、坐骑、武器

    /// <summary>
    /// 把当前宠物带进这一局
    /// </summary>
    public void addPet()
    {
        GameDataManager.setVal(G_DataType.PetID, PetManager.instance.curPetId);
    }

    /// <summary>
    /// 局中买了（或试用）宠物后换上
    /// </summary>
    public void ReloadPet()
    {
        addPet();
        if (GameUI.instance != null)
            GameUI.instance.objPetSkillBtn.SetActive(PetManager.instance.curPetId > 0);
    }

    public void ReloadRide()
    {
        GameDataManager.setVal(G_DataType.RideID, RiderManager.instance.curRiderId);
        riderUseCount = 0;
    }

    public void ChangeWeaponAfterBuyWeapon(int weaponId)
    {
        WeaponManager.instance.curWeaponId = weaponId;
        GameDataManager.setVal(G_DataType.CurWeaponId, weaponId);
        if (Player() != null && Player().weaponControl != null)
            Player().weaponControl.SetHasBullet(true);
    }

    public bool IsBossShowById(int bossId)
    {
        return shownBossIds.Contains(bossId);
    }

    /// <summary>
    /// 打死主角周围 radius 米内的敌人（有奖励）
    /// </summary>
    public void KillEnemy(int radius)
    {
        if (EnemyManager.instance == null || Player() == null)
            return;
        Vector3 pos = Player().trans.position;
        List<EnemyBase> enemies = new List<EnemyBase>(EnemyManager.instance.EnemyList);
        for (int i = 0; i < enemies.Count; i++)
        {
            if (enemies[i] != null && (enemies[i].transform.position - pos).magnitude <= radius)
                enemies[i].EnemyHurt(enemies[i].enemyLogic.hp, true);
        }
    }

    #endregion

    #region 主角

    /// <summary>
    /// 角色升级后按新等级重设这一局的角色；bl 为真且还没开跑时连跑道一起重建
    /// </summary>
    public void createRoadAndRole(bool bl)
    {
        if (bl && Master.GameState == GameState.None && GroundManager.instance != null && GroundManager.instance.grounds.Count == 0)
            GroundManager.instance.InitGrounds();
        ResetPlayerHealty(RoleManager.instance.getRoleAttr(RoleManager.instance.curRoleID).getBlood());
    }

    public void Resurrection()
    {
        if (Player() != null)
            Player().Resurrection();
    }

    /// <summary>
    /// 撤退（付费或特权）：退回跑道接着跑
    /// </summary>
    public void OnClickRetreat()
    {
        Resurrection();
    }

    /// <summary>
    /// 局中升级角色后，最大生命和当前生命都设成 toValue
    /// </summary>
    public void ResetPlayerHealty(int toValue)
    {
        GameDataManager.setVal(G_DataType.Health_Max, toValue);
        GameDataManager.setVal(G_DataType.Health, toValue);
        GameDataManager.setVal(G_DataType.CurrentRoleHP, toValue);
        if (Player() == null)
            return;
        Player().character.healthy.Init(toValue);
        if (GameUI.instance != null)
            GameUI.instance.setLeftLife(toValue);
    }

    /// <summary>
    /// 引导展示结束后恢复主角的速度
    /// </summary>
    public void ReSetPlayerSpeed()
    {
        if (Player() != null)
            Player().ResetPlayerStop();
    }

    /// <summary>
    /// GameUI 传 VelreNixSDK.Direction（UP、DOWN、LEFT、RIGHT），交给主角的滑动处理
    /// </summary>
    public void HandleSwipe(int _dir)
    {
        if (Player() == null || !IsGameRunState())
            return;
        switch ((VelreNixSDK.Direction)_dir)
        {
            case VelreNixSDK.Direction.UP:
                Player().HandleControl(SwipeDir.Up);
                break;
            case VelreNixSDK.Direction.DOWN:
                Player().HandleControl(SwipeDir.Down);
                break;
            case VelreNixSDK.Direction.LEFT:
                Player().HandleControl(SwipeDir.Left);
                break;
            case VelreNixSDK.Direction.RIGHT:
                Player().HandleControl(SwipeDir.Right);
                break;
        }
    }

    public void SetTutorialManagerInputGesture(Gesture gesture)
    {
        if (TutorialManager.instance != null)
            TutorialManager.instance.inputGesture = gesture;
    }

    public bool GetTutorialManagerIsDragonGuid()
    {
        return TutorialManager.instance != null && TutorialManager.instance.isDragonGuid;
    }

    /// <summary>
    /// 跳过开场 CG：关掉跳过面板，还没开局就开局
    /// </summary>
    public void overCg()
    {
        UIManager.instance.HidePanel(PanelNames.SkipCGPanel);
        if (Master.GameState == GameState.None && GameControl.instance != null)
            GameControl.instance.StartGame();
    }

    #endregion

    #region 暂停

    /// <summary>
    /// 只有在跑时才暂停，返回是否暂停了；DontStopBGM 为假时背景音乐一起暂停
    /// </summary>
    public bool PauseGame(bool DontStopBGM = false)
    {
        if (!IsGameRunState())
            return false;
        Master.SetPause(PauseState.玩家暂停);
        if (!DontStopBGM)
            MusicManager.instance.PauseBGM();
        return true;
    }

    public void ResumeGame()
    {
        if (Master.GameState != GameState.Pause)
            return;
        Master.RestPause();
        if (!string.IsNullOrEmpty(MusicManager.instance.CurrentBGM))
            MusicManager.instance.PlayBGM(MusicManager.instance.CurrentBGM);
    }

    /// <summary>
    /// 记下当前状态并暂停（支付、结算弹窗用），ReverseGameState 还原
    /// </summary>
    public void SaveGameStateAndPause()
    {
        savedState = Master.GameState;
        hasSavedState = true;
        if (savedState == GameState.Running)
            PauseGame(false);
    }

    public void ReverseGameState()
    {
        if (!hasSavedState)
            return;
        hasSavedState = false;
        if (savedState == GameState.Running)
            ResumeGame();
    }

    public bool IsGameRunState()
    {
        return Master.GameState == GameState.Running;
    }

    #endregion

    #region 载入

    /// <summary>
    /// 这个场景没有异步载入的资源，场景建好即载完
    /// </summary>
    public float getLoadAssetPercent()
    {
        return 1f;
    }

    public bool isAssetLoading()
    {
        return false;
    }

    #endregion

    #region 模型动画

    private AnimatorControl AniControl(GameObject obj)
    {
        return obj != null ? obj.GetComponentInChildren<AnimatorControl>() : null;
    }

    /// <summary>
    /// 菜单展示台上的模型（DemoSceneManager），没有时用主角的模型
    /// </summary>
    private GameObject ShowModel()
    {
        if (DemoSceneManager.instance != null && DemoSceneManager.instance.m_UIModelHelper != null && DemoSceneManager.instance.m_UIModelHelper.m_model != null)
            return DemoSceneManager.instance.m_UIModelHelper.m_model;
        if (Player() != null && Player().characterModelCtrl != null)
            return Player().characterModelCtrl.gameObject;
        return null;
    }

    public void PlayHumanAnima(GameObject player)
    {
        AnimatorControl ac = AniControl(player);
        if (ac != null)
            ac.playTouch();
    }

    public void playHumanHello(GameObject player)
    {
        playIdleAni(player, 1);
    }

    public void PlayChoiceAnima(int petId)
    {
        AnimatorControl ac = AniControl(ShowModel());
        if (ac != null)
            ac.playSelectRoleAni(0, petId);
    }

    public void PlayRoleChoiceAnima(int aniId)
    {
        AnimatorControl ac = AniControl(ShowModel());
        if (ac != null)
            ac.playSelectRoleAni(aniId, 0);
    }

    public void PlayNeedPetAni()
    {
        AnimatorControl ac = AniControl(ShowModel());
        if (ac != null)
            ac.playTouch();
    }

    public void PlayRoleFailAnim()
    {
        if (Player() == null || Player().characterModelCtrl == null || Player().characterModelCtrl.aniControl == null)
            return;
        Player().characterModelCtrl.aniControl.animator.Play("Fail");
    }

    /// <summary>
    /// 模型正在放 Idle1..Idle3 且没放完一遍
    /// </summary>
    public bool IsIdlePlaying(GameObject pet)
    {
        AnimatorControl ac = AniControl(pet);
        if (ac == null || ac.animator == null)
            return false;
        AnimatorStateInfo info = ac.animator.GetCurrentAnimatorStateInfo(0);
        return (info.IsName("Idle1") || info.IsName("Idle2") || info.IsName("Idle3")) && info.normalizedTime < 1f;
    }

    public void playIdleAni(GameObject obj, int idle)
    {
        AnimatorControl ac = AniControl(obj);
        if (ac == null)
            return;
        ac.playIdle(idle);
        ac.animator.Play("Idle" + idle);
    }

    #endregion
}
