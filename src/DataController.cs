/*
 * Boots the game's subsystems as a persistent Unity singleton and answers feature, pricing and
 * push questions for the UI. Awake publishes the static instance, destroys the IPTV manager when
 * IPTV is off, subscribes to item-count events, survives scene loads and initialises skill and
 * game-data managers. Start, which Unity runs after every Awake, then initialises the remaining
 * managers in a fixed order, loads the two skill configs and starts the init loading scene. Many
 * query methods read a key from ServerData and fall back to an Inspector field or argument; some
 * of them skip the server entirely while isForceSetServerValue is true. Player flags and the
 * upgrade-item list persist through PlayerUtils keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ValbeVo.FF;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Serves as the UIInf implementation registered with AldeniaManager in Start; every UIInf member
/// forwards to UIManager.instance.
/// </summary>
public class DataController : MonoBehaviour, UIInf
{
    /// <summary>
    /// Backing field for GameTimes; it is never saved, so it starts at 0 on every launch.
    /// </summary>
    private int gameTimes = 0;
    /// <summary>
    /// When true, Start passes PayLogLevel to Log.SetPrintLogTypes; when false the log types are
    /// left untouched.
    /// </summary>
    public bool isPayLog;
    public PrintLogLevel PayLogLevel;
    public Color grayTextColor;
    public Material grayMaterial;
    
    public DataController()
    {
    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so a Time.timeScale of 0 holds off InitOperator until the
    /// game is unpaused.
    /// </summary>
    private IEnumerator InitPaySDK()
    {
	    yield return new WaitForSeconds(3f);
	    PaymentManager.instance.paymentSdk.InitOperator();
    }
    /// <summary>
    /// The coroutine runs on this component, so it is cancelled if this GameObject is destroyed or
    /// deactivated before the 3-second wait ends.
    /// </summary>
    public void InitPaySDKDelay()
    {
	    StartCoroutine(InitPaySDK());
    }
    /// <summary>
    /// Awake writes this value to the "current_version" key whenever the stored value differs; no
    /// other migration happens there.
    /// </summary>
    public const int CurVerCode = 2;
    //player skill cfg name
    private const string PlayerSkillCfgName = "player_skill_cfg";
    //player skill level cfg name
    private const string PlayerSkillLevelCfgName = "player_skill_level_cfg";

    /// <summary>
    /// Inspector group of switches, where an int of 1 means on; the matching is... accessors return
    /// these values directly while isForceSetServerValue is true and otherwise use them as the
    /// server default.
    /// </summary>
    [HowinInspectorBoxStart(true)]
    [HowinInspectorLabel("忽略服务器参数")]
    public bool isForceSetServerValue = false;
    [HowinInspectorLabel("货币不足购买确认")] public int m_isShowCostCurrencyConfirm = 1;
    [HowinInspectorLabel("购买改为领取")] public int m_isChangeBuyToReceiveOnRoleUI = 0;
    [HowinInspectorLabel("游戏结束自动推送")] public int m_isFullScreenPushOnLevelEnd = 0;
    [HowinInspectorLabel("复活推送0.1元礼包")] public int m_isShowLimitedPackageOnResurrection = 0;
    [HowinInspectorLabel("第一关结束推送限时礼包")] public int m_isShowLimitedPackageOnLevelOne = 0;
    [HowinInspectorLabel("开始弹VIP或人物礼包")] public int m_isShowVIPOrPackageOnEnter = 0;
    [HowinInspectorLabel("关卡结束[继续按钮]功能修改")] public int m_ChangeContinueOnLevelEnd = 0;
    [HowinInspectorLabel("关卡结束[返回按钮]功能修改")] public int m_ChangeBackOnLevelEnd = 0;
    [HowinInspectorLabel("显示人物界面小红点")] public int m_ShowRedPointOnRoleUI = 0;
    [HowinInspectorLabel("关卡前随机")] public int m_isRandomOnLevelDetailUI = 0;
    [HowinInspectorLabel("结束返回地图推送")] public int m_isRandomPackageOnReturnMap = 0;
    /// <summary>
    /// Underscore-separated parameter strings returned unparsed by GetSmallChargeDate,
    /// GetDoublePushDate and GetDeadGiftBoxDate.
    /// </summary>
    [HowinInspectorLabel("小额礼包推送参数")] public string m_GetSmallChargeDate = "1_1_3_0";
    [HowinInspectorLabel("连弹礼包推送参数")] public string m_DoubleGiftBox = "1_1_3_0";
    [HowinInspectorLabel("死亡复活推送参数")] public string m_DeadGiftBox = "100_8_8";
    [HowinInspectorLabel("是否显示十连抽")] public int m_ShowCjGifts = 0;
    /// <summary>
    /// Parsed by AdvancedPackagePushData into ints; positions 0, 1 and 2 are read, so the string
    /// needs at least three parts.
    /// </summary>
    [HowinInspectorLabel("点击弹礼包相关_不服务器控制了...")] public string m_FullScreenButton_ClickPop_ScaleBuy_close = "0_0_0_0";
    /// <summary>
    /// Read only locally by isAdvancedSwitchClose; the server is never consulted for this value or
    /// for the other locally read fields below.
    /// </summary>
    [HowinInspectorLabel("关闭按钮相关_不服务器控制了...")] public int m_isSwitchClose = 0;
    [HowinInspectorLabel("50%调换进关卡前推送按钮位置_不服务器控制了...")] public string m_isAdvancedSwitchButton_Push = "0";
    /// <summary>
    /// Underscore list of flags indexed by getGeneralControlData; only an exact "1" counts as on.
    /// </summary>
    [HowinInspectorLabel("GeneralControl_结算界面关闭按钮")] public string GeneralControl = "0_0";
    /// <summary>
    /// Compared with "1" by isShowLottery, either directly or as the server default.
    /// </summary>
    [HowinInspectorLabel("RandomControl_是否显示十连抽")] public string RandomControl = "0";
    [HowinInspectorLabel("坐骑宠物武器 自动弹礼包..")] public int m_isShowPackageOnUIActive = 0;
    [HowinInspectorLabel("隐藏价格信息")] public int m_isHideCharge = 0;
    [HowinInspectorLabel("购买按钮全部加动画_不要服务器控制了")] public PayButtonAnimType m_isPlayDTOnBuyButton = PayButtonAnimType.None;
    [HowinInspectorLabel("按钮变成灰色_不要服务器控制了")] public int m_isChangeButtonGray = 0;
    [HowinInspectorLabel("推送界面添加礼包")] public int m_isAddPacakgeOnPush = 0;
    [HowinInspectorLabel("开启界面时弹礼包(礼包类型_弹出位置_显示概率_显示次数)")] public string m_packagePushControls = "";

    [HowinInspectorLabel("是否在运营商时屏蔽推送")]
    [HowinInspectorBoxEnd]
    public int m_BlockOnOperator = 0;
    public int AddCountOnNeedDiamond = 30;
    
    [HowinInspectorLabel("计费点价格缩小比例")]
    public float m_MoneyScaleSmall = 0.7f;
    
    [HowinInspectorLabel("计费点价格放大比例")]
    public float m_MoneyScaleLarge = 1f;

    [HowinInspectorLabel("是否是无计费点版本")]
    public bool Is_NoCharge = false;

    public bool IsShowWeaponBtn
    {
        set
        {
            if (value)
                PlayerUtils.Save("IsShowWeaponBtn_inGameUI", 1);
        }
        get
        {
            return PlayerUtils.GetInt("IsShowWeaponBtn_inGameUI") == 1;
        }
    }

    public bool IsFirstGetDiamond
    {
        get
        {
           bool temp = PlayerUtils.GetInt("IsFirstGetDiamond",1) == 1;
           PlayerUtils.Save("IsFirstGetDiamond", 0);
            return temp;
        }
        set
        {
            if (value)
                PlayerUtils.Save("IsFirstGetDiamond", 1);
            else
                PlayerUtils.Save("IsFirstGetDiamond", 0);
        }
    }
    
    public bool IsRoleUpgradeGuid
    {
        get
        {
            Debug.Log("TEst--------------:" + PlayerUtils.GetInt("IsFinishedUpgradeGuid", 1));
            return PlayerUtils.GetInt("IsFinishedUpgradeGuid", 1) == 1;
        }
        set
        {
            if (value)
            {
                PlayerUtils.Save("IsFinishedUpgradeGuid", 1);
            }
            else
            {
                PlayerUtils.Save("IsFinishedUpgradeGuid", 0);
            }
        }
    }

    public Dictionary<int, PlayerSkill> playerSkills = new Dictionary<int, PlayerSkill>();
    public Dictionary<int, PlayerSKillLevelCfg> playerSkillLevels = new Dictionary<int, PlayerSKillLevelCfg>();

    public int GameTimes
    {
        get { return gameTimes; }
        set { gameTimes = value; }
    }

    /// <summary>
    /// Default for GetRandomSkinRateInMain when the server key is missing or not an integer.
    /// </summary>
    public int defaultRandomSkinRate = 30;
    public int defaultRandomPackageRateInMain = 50;

    /// <summary>
    /// Assigned in Awake; is_IPTV dereferences it, so reading is_IPTV before any Awake has run
    /// throws a NullReferenceException.
    /// </summary>
    public static DataController instance;
    public Sprite ReceiveButton;
    /// <summary>
    /// Together with LevelCount, makes Awake raise the LevelCount item up to LevelCount.
    /// </summary>
    public bool isUnlockAllLevel = false;
    public int LevelCount = 0;
	
	public bool isDebug = false;
	
	/// <summary>
	/// When false, Awake destroys the IptvManager's GameObject if one exists.
	/// </summary>
	public bool IsIPTV = true;             //是否同时支持IPTV
	
	public static bool is_IPTV
	{
		get
		{
			return instance.IsIPTV;
		}
	}
	
	public bool isblockTimeLimitedPackageInUUC = true;

    /// <summary>
    /// Sends step 1 first, then the instance is set before is_IPTV is read, since that property
    /// goes through instance.
    /// </summary>
    private void Awake()
    {
        StepLoggerManager.Instance.SendStep(1);
        instance = this;

	PaymentManager.keepSpecialFunc = true;
	
	if(!is_IPTV)
	{
		if(IptvManager.Instance != null)
		{
			Destroy(IptvManager.Instance.gameObject);
		}
	}
		
        // OnDestroy removes this listener with the same delegate; the object is never destroyed on
        // scene load, so the subscription lasts for the app's lifetime.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItmeAdded);
        
        DontDestroyOnLoad(gameObject);
	
        SkillConfigManager.Initialize();
        GameDataManager.Initialize();

        // The version key is only rewritten; the stored data itself is not converted.
        int version = PlayerUtils.GetInt("current_version");
        if (version != CurVerCode)
        {
            PlayerUtils.Save("current_version", CurVerCode);
        }

        //test
        if (isUnlockAllLevel)
        {
            // Tops up only and never reduces: e.g. an item Count of 3 with LevelCount 10 adds 7,
            // while a Count of 12 is left alone.
            Item tempItem = ItemManager.instance.GetItem((int) ItemID.LevelCount);
            if (tempItem.Count < LevelCount)
            {
                ItemManager.instance.AddItem(tempItem.itemId, LevelCount - tempItem.Count);
            }
        }

        // Any progress in the LevelCount item turns promotions on; a count of 0 leaves
        // Is_ShowPromotion as it was.
        if (ItemManager.instance.GetItem(ItemID.LevelCount).Count > 0)
        {
            PromotionManager.instance.Is_ShowPromotion = true;
        }
    }
	
	void OnDestroy()
	{
		GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItmeAdded);
	}

    /// <summary>
    /// Runs after Awake, so the managers initialised there are ready; the payment listener is
    /// installed before any other manager, and the skill configs load after the level managers.
    /// </summary>
    void Start()
    {
        PaymentManager.instance.SetPaymentListener(new OnStartPayListenerImp());

        PetManager.SharedPetManager().Inditialize();
        RiderManager.Initialize();
        PropPageManager.Init();
        WeaponManager.Initialize();
        RoleManager.instance.Initialize();

        PayConfigManager.Initialize();
        ModelLevelManager.instance.Initialize();
        ModelLevelUIController.ModelLevelImpl = new LevelModelInterface();

        LoadPlayerSkillCfg();
        LoadPlayerSkillLevelCfg();

        //VIP manage
        VIPManager.Init(new VIPInfImp());

        //for game helper interface
        GameHelperManager.instance.SetUIInterface(new BearUIGameHelperInf());

        AldeniaManager.instance.RegisterUIInf(this);

        PushManager.Initialize();

        LevelGiftManager.Initialize();

        EquipmentManage.instance.Initialize();
        PrivilegeManage.instance.Initialize();

        TaskCardsManager.intance.Initialize();

        CallsManager.instance.Initialize();
        
        SpeakSystem.instance.Initialize();
        
        FlyEquipmentManager.instance.Initialize();
	
       if (isPayLog)
        {
            Log.SetPrintLogTypes(PayLogLevel);
        }

        // initUI starts the init loading scene before RefreshDailyData and the push counters run,
        // so they execute in the same frame after loading has begun.
        initItemCount();
        initUI();

        //清空每日数据
        RefreshDailyData();

        RefresPushUICount();

        GetPackageDate();

        // Marks startup as the last page-open time for the limited-time gift timer.
        LimitTimeGiftTimeControl.LastOpenPageTime = DateTime.Now;
	    
        SevenDayRewardManager.instance.Initialize();

        SmallChargeManager.instance.InitGiftsPool();
        OnTrialManager.instance.Initialize();
    }

    /// <summary>
    /// Public so that the small-charge and double-push counters can be refreshed again after
    /// startup.
    /// </summary>
    public void RefresPushUICount()
    {
        SmallChargeManager.instance.RefreshSmallPushCount();
        DoublePushManager.instance.RefreshPushCount();
    }

    /// <summary>
    /// Round-trips through DateTime.ToString and DateTime.Parse, both in the current culture; when
    /// nothing is stored, the default string is now, so a first read returns the current time.
    /// </summary>
    public DateTime HLoginLastDate
    {
        get
        {
            return DateTime.Parse(PlayerUtils.GetString("HLoginLastDate", DateTime.Now.ToString()));
        }
        set
        {
            PlayerUtils.Save("HLoginLastDate", value.ToString());
        }
    }
    /// <summary>
    /// Compares only DayOfYear: e.g. a stored day 40 with today 41 re-arms IsFirstGetDiamond, while
    /// a second launch on day 41 does not; in both cases the current time is saved afterwards.
    /// </summary>
    private void RefreshDailyData()
    {
        int lastLoginData=HLoginLastDate.DayOfYear;
        int curLoginData=DateTime.Now.DayOfYear;
        if (lastLoginData != curLoginData)
        {
            IsFirstGetDiamond = true;
        }
        HLoginLastDate = DateTime.Now;
    }

    /// <summary>
    /// Step 2 follows step 1, which Awake sends.
    /// </summary>
    private void initUI()
    {
        StepLoggerManager.Instance.SendStep(2);

        LoadingUI.StartLoadScene(LoadingType.Init);
    }

    private void initItemCount()
    {
    }

    private void LoadLotteryCfg()
    {

    }

    /// <summary>
    /// loadConfig fills cfg through the ref parameter and receives OnCfgUpgradeResult as its
    /// callback. A null or empty result keeps the previous dictionary. Each entry is Init'd before
    /// insertion, and Dictionary.Add throws on a repeated itemId, which leaves the dictionary
    /// partly filled.
    /// </summary>
    private void LoadPlayerSkillCfg()
    {
        var cfg = new List<PlayerSkill>();
        FileUtil.loadConfig(PlayerSkillCfgName, ref cfg, OnCfgUpgradeResult);
        if (cfg != null && cfg.Count > 0)
        {
            playerSkills.Clear();
            int count = cfg.Count;

            PlayerSkill item;
            for (int i = 0; i < count; ++i)
            {
                item = cfg[i];
                item.Init();
                playerSkills.Add(item.itemId, item);
            }
        }
    }

    /// <summary>
    /// Same flow as LoadPlayerSkillCfg but keyed by levelId and with no per-item Init; a repeated
    /// levelId throws from Add.
    /// </summary>
    private void LoadPlayerSkillLevelCfg()
    {
        var cfg = new List<PlayerSKillLevelCfg>();
        FileUtil.loadConfig(PlayerSkillLevelCfgName, ref cfg, OnCfgUpgradeResult);
        if (cfg != null && cfg.Count > 0)
        {
            playerSkillLevels.Clear();
            int count = cfg.Count;

            PlayerSKillLevelCfg item;
            for (int i = 0; i < count; ++i)
            {
                item = cfg[i];
                playerSkillLevels.Add(item.levelId, item);
            }
        }
    }

    /// <summary>
    /// Reloads the config whose name is passed in; names that match no branch are ignored.
    /// </summary>
    public void OnCfgUpgradeResult(string cfgName)
    {
        if (cfgName == "lottery")
        {
            LoadLotteryCfg();
        }
        else if (cfgName == PlayerSkillCfgName)
        {
            LoadPlayerSkillCfg();
        }
        else if (cfgName == PlayerSkillLevelCfgName)
        {
            LoadPlayerSkillLevelCfg();
        }
    }

    /// <summary>
    /// Returns a new unparented clone of obj through Object.Instantiate.
    /// </summary>
    public GameObject InitializeObj(GameObject obj)
    {
        return Instantiate(obj);
    }
    
    /// <summary>
    /// Runs the boss bullet flow with a count of 0 and the dialog shown.
    /// </summary>
    public void TestPropGift()
    {
        OnPayByBossBuyBullet(0, true);
    }
    
    //boss buy bullet
    public void OnPayByBossBuyBullet(int _count, bool showDialog)
    {
        // The game is paused before the dialog opens; if showDialog is false the game stays paused
        // and no UI is shown.
        BRAREDORInterface.instance.PauseGame(false);
        if (showDialog)
        {
            NoticeBuyBulletUI.Show(-1);
        }
    }

    private void OnConfirmBuyBulletResult(bool result)
    {
        if (result)
        {
            PaymentManager.instance.StartPayByTag(-1, "propgift", 1);
        }
        else
        {
            BRAREDORInterface.instance.ResumeGame();
        }
    }

    private void OnBuyPropResult(bool result, int param1, int param2)
    {
        BRAREDORInterface.instance.ResumeGame();
    }

    /// <summary>
    /// Returns true for every levelId.
    /// </summary>
    public bool IsPushSDK(int levelId)
    {
        return true;
    }

    /// <summary>
    /// Copies the current loadout into GameDataManager before play: role, max blood for the role's
    /// level, backpack prop, three companions, ship and, when valid, the pet. It finishes by
    /// selecting the role on BRAREDORInterface.
    /// </summary>
    public void SaveGameData(int id)
    {
        Item tempItem = ItemManager.instance.GetItem(id);

        RoleAttr attr = RoleManager.instance.getRoleAttr(tempItem.itemId);
        BRAREDORInterface.instance.IsTestPet = false;

        BRAREDORInterface.instance.DisCheck = 1;
        BRAREDORInterface.instance.IsPre1000 = true;

		// A pet id of -1 means no pet. A selected pet whose model is not available is cleared with
		// a tip, and in that branch no pet id is written to GameDataManager.
		int petID = PetManager.SharedPetManager().curPetId;
		if (petID != -1 && !GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Pet).HasModel(petID))
		{
			PetManager.SharedPetManager().curPetId = -1;
			UIManager.instance.showAlertTip("宠物未下载，请重新召唤");
		}
		else
			GameDataManager.setVal (G_DataType.c_ItemID_PetID, petID);
        int riderID = RiderManager.instance.curRiderId;
        // Rider ids are only checked here: a selected rider without a model is reset to -1, and no
        // rider value is written to GameDataManager.
        if (riderID > 0 && !GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Rider).HasModel(riderID))
        {
            RiderManager.instance.curRiderId = -1;
            UIManager.instance.showAlertTip("坐骑未下载，请重新召唤");
        }


        GameDataManager.setVal(G_DataType.c_Role_ID, attr.itemID);
        // Blood is indexed by level minus one, so level 1 reads index 0.
        GameDataManager.setVal(G_DataType.c_Role_MaxBlood, attr.getBlood(tempItem.Level - 1));
        // Stores the backpack prop as an offset from BackpackStartID, floored at -1: e.g.
        // BackpackStartID+2 stores 2, and any id below the start stores -1.
        GameDataManager.setVal(G_DataType.c_UsePropID, Mathf.Max(-1, BackpackManager.instance.getCurBackpackItemID() - (int)ItemID.BackpackStartID));
        // Index 0 of the companion slots is set to 3, matching the three slots filled at indices 1
        // to 3 by the loop below.
        GameDataManager.setVal(G_DataType.c_UseCompanionID, 0, 3);

        List<int> companions = CompanionManager.instance.getCurrentItemIDs();
        // Expects the companion list to hold at least three entries; -1 marks an empty slot and is
        // stored as is, while any other id is stored as its offset from CompanionStartID.
        for (int i = 0; i < 3; ++i)
        {
            if (companions[i] == -1)
                GameDataManager.setVal(G_DataType.c_UseCompanionID, i+1, companions[i]);
            else
                GameDataManager.setVal(G_DataType.c_UseCompanionID, i + 1, companions[i]-(int)ItemID.CompanionStartID);
        }
		
		// -1 means no ship and is stored unchanged; any other ship is stored as its offset from
		// ShipStartID.
		int curShip=ShipManager.instance.getCurrentShip();
		if(curShip==-1)
		{
			GameDataManager.setVal(G_DataType.c_UseShipID,curShip);
		}
		else
		{
			GameDataManager.setVal(G_DataType.c_UseShipID,curShip-(int)ItemID.ShipStartID);
		}

        BRAREDORInterface.instance.SelectRole(attr.itemID);
    }

    /// <summary>
    /// Auto-equips a newly counted rider, pet or fly equipment only when nothing of that kind is
    /// equipped and its model is available; a pet is also required to be hatched. Items with other
    /// tags are ignored.
    /// </summary>
    public void OnItmeAdded(object sender, GameEvent evt)
    {
        ItemCountChangeEvent countEvt = (ItemCountChangeEvent) evt;
        Item tempItem = ItemManager.instance.GetItem(countEvt.itemId);

        if (tempItem.tag == "rider")
        {
            if (RiderManager.instance.curRiderId < 0 && GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Rider).HasModel(tempItem.itemId))
            {
                RiderManager.instance.curRiderId = tempItem.itemId;
            }
        }
        else if(tempItem.tag=="pet")
        {
            if(PetManager.SharedPetManager().curPetId<0 && GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Pet).HasModel(tempItem.itemId))
            {
                if (PetManager.instance.getPetAttributeByItemID(tempItem.itemId).m_Config.getPetEggState() == EggState.Hatched)
                {
                    PetManager.SharedPetManager().curPetId = tempItem.itemId;
                }
            }
        }
        else if (tempItem.tag == "flyequipment")
        {
            if (FlyEquipmentManager.instance.CurFlyEquipment < 0 && GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.FlyEquipment).HasModel(tempItem.itemId))
            {
                FlyEquipmentManager.instance.CurFlyEquipment = tempItem.itemId;
            }
        }
        // Superman item changes are written to the error log along with the change amount.
        if (tempItem.itemId == (int)ItemID.Superman)
        {
            Debug.LogError("添加2007__" + countEvt.nums);
        }
    }

    #region UIInf

    public void ShowAlertTip(string message)
    {
        UIManager.instance.showAlertTip(message);
    }

    public void ShowPanel(string panelName, int depth = 0)
    {
        
        UIManager.instance.ShowPanel(panelName,depth);
    }

    public GameObject getPanel(string panelName)
    {
        return UIManager.instance.GetPanel(panelName);
    }

    /// <summary>
    /// Ignores from, reason and data, and opens the "NoNetworkAlertView" panel in every case.
    /// </summary>
    void UIInf.showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data = "")
    {
        UIManager.instance.ShowPanel("NoNetworkAlertView");
    }

    #endregion

    /// <summary>
    /// Builds a price hint. A coin price takes precedence over a diamond price, and a money price
    /// is appended after a separator. The prefix is added only when some price is positive, and the
    /// suffix depends on IsCX unless simple is set. E.g. coin 0, diamond 50, money 6 yields the
    /// diamond part, the separator and the money part. A null item or all prices at zero gives "".
    /// </summary>
    public string GetAnnotateText(PayConfigItem payItem, bool simple = false)
    {
        if (payItem == null)
            return "";
        string text = "";
        if (payItem.priceInCoin > 0)
        {
            text = text + payItem.priceInCoin + "金币";
        }
        else if (payItem.priceInDiamond > 0)
        {
            text = text + payItem.priceInDiamond + "钻石";
        }
        if (payItem.priceInMoney > 0)
        {
            if (!string.IsNullOrEmpty(text))
            {
                text = text + "或";
            }
            text = text + payItem.priceInMoney + "元";
        }
        if (!string.IsNullOrEmpty(text))
        {
            text = "只需" + text;
            if (!simple)
            {
                if (AldeniaManager.instance.aldeniaSDK.IsCX())
                {
                    text = text + "即可立即购买";
                }
                else
                    text = text + "即可立即获取";
            }
        }
        return text;
    }

    /// <summary>
    /// A missing key leaves value as "", so TryParse fails and defaultRate is returned; a
    /// non-integer server value is handled the same way.
    /// </summary>
    public int getMainPageJumpRate(int defaultRate)
    {
        string value = "";
        if (ServerData.Dynamicparams.ContainsKey("pageJumpRateInMain"))
        {
            value = ServerData.Dynamicparams["pageJumpRateInMain"];
        }
        int newVal = -1;
        if (int.TryParse(value, out newVal))
        {
            defaultRate = newVal;
        }
        return defaultRate;
    }

    /// <summary>
    /// Any positive integer gives true, while 0 or a negative integer gives false; a missing or
    /// non-numeric value keeps defaultVal.
    /// </summary>
    public bool GetIsShowCloseInJumpPage(bool defaultVal = true)
    {
        string value = "";
        if (ServerData.Dynamicparams.ContainsKey("ShowCloseInJumpPage"))
        {
            value = ServerData.Dynamicparams["ShowCloseInJumpPage"];
        }
        int newVal = -1;
        if (int.TryParse(value, out newVal))
        {
            defaultVal = newVal > 0;
        }
        return defaultVal;
    }

    /// <summary>
    /// Returns the server integer as is, with no range check, or deaultTime when the key is missing
    /// or unparsable.
    /// </summary>
    public int GetShowCloseButtonTime(int deaultTime = 3)
    {
        string value = "";
        if (ServerData.Dynamicparams.ContainsKey("showCloseButtonTime"))
        {
            value = ServerData.Dynamicparams["showCloseButtonTime"];
        }
        int newVal = -1;
        if (int.TryParse(value, out newVal))
        {
            deaultTime = newVal;
        }
        return deaultTime;
    }

    /// <summary>
    /// Same lookup pattern, with 6 as the fallback.
    /// </summary>
    public int GetJumpPageShowTimes(int defaultTimes = 6)
    {
        string value = "";
        if (ServerData.Dynamicparams.ContainsKey ("jumpPageShowTimes"))
        {
            value = ServerData.Dynamicparams ["jumpPageShowTimes"];
        }
        int newVal = -1;
        if (int.TryParse (value, out newVal)) {
            defaultTimes = newVal;
        }
        return defaultTimes;
    }

    /// <summary>
    /// Positive means true; missing or non-numeric keeps defaultVal.
    /// </summary>
    public bool GetShowFingerInButton(bool defaultVal = false)
    {
        string value = "";
        if (ServerData.Dynamicparams.ContainsKey("showFinger"))
        {
            value = ServerData.Dynamicparams["showFinger"];
        }
        int newVal = -1;
        if (int.TryParse(value, out newVal))
        {
            defaultVal = newVal > 0;
        }
        return defaultVal;
    }

    /// <summary>
    /// Same integer lookup pattern, with 50 as the fallback.
    /// </summary>
    public int GetResurrectMax(int deaultVal = 50)
    {
        string value = "";
        if (ServerData.Dynamicparams.ContainsKey("resurrectMax"))
        {
            value = ServerData.Dynamicparams["resurrectMax"];
        }
        int newVal = -1;
        if (int.TryParse(value, out newVal))
        {
            deaultVal = newVal;
        }
        return deaultVal;
    }

    /// <summary>
    /// Positive means true; missing or non-numeric keeps defaultVal.
    /// </summary>
    public bool GetCloseAllColliderInVIPUI(bool defaultVal = false)
    {
        string value = "";
        if (ServerData.Dynamicparams.ContainsKey("closeAllColliderInVIPUI"))
        {
            value = ServerData.Dynamicparams["closeAllColliderInVIPUI"];
        }
        int newVal = -1;
        if (int.TryParse(value, out newVal))
        {
            defaultVal = newVal > 0;
        }
        return defaultVal;
    }

    /// <summary>
    /// Levels 1 to 4 never show the button. An explicit server match shows it, and otherwise even
    /// levels do. E.g. with "7_9", level 7 is true, 8 is true because it is even, 9 is true, and 11
    /// is false. Unparsable parts are skipped.
    /// </summary>
    public bool GetIsTryShowButtonInLevelDescPanel(int level)
    {
        if (level <= 4)
            return false;
        if (ServerData.Dynamicparams.ContainsKey("showButtonInLevelDesc"))
        {
            string value = ServerData.Dynamicparams["showButtonInLevelDesc"];
            string[] temps = value.Split('_');
            int count = temps.Length;
            int v;
            for (int i = 0; i < count; ++i)
            {
                if (int.TryParse(temps[i], out v) )
                {
                    if (v == level)
                    {
                        return true;
                    }
                }
            }
        }
        return level%2==0;
    }

    /// <summary>
    /// Casts the server integer straight to the enum with no check against defined values; the
    /// default is 0.
    /// </summary>
    public BackBtnType GetBackBtnType()
    {
        return (BackBtnType)GetIntParam("backBtnType", 0);
    }

    /// <summary>
    /// Paying players never get the position change, whatever the server says.
    /// </summary>
    public bool ChangeButtonPosition(bool defaultVal = true)
    {
        if (PaymentManager.instance.getChargeCount() > 0)
            return false;
        return GetBoolParam("isChangeBtnPosition", defaultVal);
    }

    public int ChangeButtonAfterTimes(int defaultVal = 5)
    {
        return GetIntParam("changeBtnPositionAfterTime", defaultVal);
    }

    public bool ShowPlayerLevelUp(bool defaultVal = true)
    {
        return GetBoolParam("ShowLevelUp", defaultVal);
    }

    public bool ShowDropBox(bool defaultVal = false)
    {
        return GetBoolParam("showDropBox", defaultVal);
    }

    /// <summary>
    /// The server value is offset by 2000 to form an item id: e.g. 3 gives 2003. That id is used
    /// only if its item tag is "invitation", and otherwise Invitation_SanJiao is returned.
    /// </summary>
    public int GetCountryInvitation()
    {
        int itemId = GetIntParam("country_invitation",1) + 2000;
        Item item = ItemManager.instance.GetItem(itemId);
        if (item.tag != null && item.tag == "invitation")
        {
            return itemId;
        }
        return (int)ItemID.Invitation_SanJiao;
    }
	
	
	/// <summary>
	/// i is an item id; its offset from Invitation_SanJiao picks both the server key suffix and the
	/// default from the seven-entry table. E.g. Invitation_SanJiao+1 reads
	/// "country_invitation_count_1" with a default of 20, so offsets from 0 to 6 are the ones
	/// covered.
	/// </summary>
	public int GetCountryInvitationCount(int i)
	{
		int [] names =  {7,20,5,6,4,2,6};
		return GetIntParam("country_invitation_count_" + (i-(int)ItemID.Invitation_SanJiao), names[i-(int)ItemID.Invitation_SanJiao]);
	}

    /// <summary>
    /// Defaults to 1000 coins. A server string "id_count" with both parts positive integers, e.g.
    /// "2005_3", replaces the reward, and extra parts are ignored.
    /// </summary>
    public Item GetCardVipReward()
    {
        string value = GetStringParam("cardVipReward", "");
        Item item=ItemManager.instance.CloneItem((int)ItemID.Coin, 1000);
        if (!string.IsNullOrEmpty(value))
        {
            string[] temps = value.Split('_');
            if (temps.Length >= 2)
            {
                int id = -1;
                int cout = 0;
                if (int.TryParse(temps[0],out id) && int.TryParse(temps[1],out cout))
                {
                    if (id > 0 && cout>0)
                    {
                        item=ItemManager.instance.CloneItem(id, cout);
                    }
                }
            }
        }
        return item;
    }

    public CardType GetRewardShowType(CardType defaultVal)
    {
        return (CardType)GetIntParam("levelRewardShowType", (int)defaultVal);
    }

    /// <summary>
    /// Returns 0 while the LevelCount item is 3 or less, or on an IsCX SDK, before any server
    /// lookup.
    /// </summary>
    public int GetRandomRoleRate(int defaultVal = 70)
    {
        if (ItemManager.instance.GetItem(ItemID.LevelCount).Count <= 3)
        {
            return 0;
        }
        else if (AldeniaManager.instance.aldeniaSDK.IsCX())
        {
            return 0;
        }
        return GetIntParam("randomRoleRate", defaultVal);
    }

    /// <summary>
    /// Returns the raw server string, or "" when the key is absent.
    /// </summary>
    public string GetDropBoxRate()
    {
        string temp = "";
        if (ServerData.Dynamicparams.ContainsKey("dropBoxRate"))
        {
            temp = ServerData.Dynamicparams["dropBoxRate"];
        }
        return temp;
    }

    /// <summary>
    /// The default "1_15" yields item 1 with a count of 15. A server string with fewer than two
    /// parts or non-integer parts throws inside the try, and then null is returned; exceptions from
    /// CloneItem are caught the same way.
    /// </summary>
    public Item GetRetreatPrice()
    {
        try
        {
            string itemStr = GetStringParam("retreatPrice", (1).ToString() + "_" + 15);
            string[] temp = itemStr.Split('_');
            int id = int.Parse(temp[0]);
            int nums = int.Parse(temp[1]);
            Item item = ItemManager.instance.CloneItem(id, nums);
            return item;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public int GetRandomSkinRateInMain()
    {
        return GetIntParam("randomSkinInMain", defaultRandomSkinRate);
    }

    public int GetRandomRatePackageInMain()
    {
        return GetIntParam("randomPackageInMain", defaultRandomPackageRateInMain);
    }

    /// <summary>
    /// Re-parses the Inspector string on every call; the three accessors below each trigger their
    /// own parse.
    /// </summary>
    public int[] AdvancedPackagePushData()
    {
        var data = "";
        data = m_FullScreenButton_ClickPop_ScaleBuy_close;
        return data.StringToInts('_');
    }

    public bool isAdvancedPackagePush_fullScreenButton()
    {
        return AdvancedPackagePushData()[0] == 1;
    }

    public bool isAdvancedPackagePush_ClickPop()
    {
        return AdvancedPackagePushData()[1] == 1;
    }

    public bool isAdvancedPackagePush_ScaleBuy()
    {
        return AdvancedPackagePushData()[2] == 1;
    }

    public bool isAdvancedSwitchClose()
    {
        var data = m_isSwitchClose;
        return data == 1;
    }

    /// <summary>
    /// With isForceSetServerValue the Inspector string is used; otherwise the server value is used,
    /// with the Inspector string as the fallback. E.g. "0_1": index 0 is false, 1 is true, and 2 is
    /// false because it is out of range.
    /// </summary>
    public bool getGeneralControlData(int index)
    {
        var value = "";
        if (isForceSetServerValue)
        {
            value = GeneralControl;
        }
        else
        {
            value = ServerData.GetStringParam("GeneralControl", GeneralControl);
        }
        var datas = value.Split('_');
        if (index < datas.Length)
        {
            return datas[index] == "1";
        }
        return false;
    }

    public bool isAdvancedSwitchClose_LevelResult()
    {
        return getGeneralControlData(0);
    }

    /// <summary>
    /// Only the exact string "1" enables the lottery.
    /// </summary>
    public bool isShowLottery()
    {
        var value = RandomControl;
        if (!isForceSetServerValue)
        {
            value = ServerData.GetStringParam("RandomControl", RandomControl);
        }
        return value == "1";
    }

    public bool isAdvancedSwitchButton_Push()
    {
        var value = m_isAdvancedSwitchButton_Push;
        return value == "1";
    }

    public bool isAdvancedHideCharge()
    {
        var value = m_isHideCharge;
        return value == 1;
    }

    public bool isAdvancedAddPacakgeOnPush()
    {
        var value = m_isAddPacakgeOnPush;
        return value == 1;
    }

    public bool isAdvancedShowPackageOnUIActive()
    {
        var value = m_isShowPackageOnUIActive;
        return value == 1;
    }

    public PayButtonAnimType isPlayDTOnBuyButton()
    {
        return m_isPlayDTOnBuyButton;
    }

    public bool isChangeButtonGray()
    {
        var value = m_isChangeButtonGray;
        return value == 1;
    }

    public string PackagePushControls()
    {
        return "";
    }

    /// <summary>
    /// Shared helper with the same rule as the dedicated getters above: a positive integer means
    /// true, and a missing or non-numeric value keeps defaultVal.
    /// </summary>
    private bool GetBoolParam(string key, bool defaultVal)
    {
        string value = "";
        if (ServerData.Dynamicparams.ContainsKey(key))
        {
            value = ServerData.Dynamicparams[key];
        }
        int newVal = -1;
        if (int.TryParse(value, out newVal))
        {
            defaultVal = newVal > 0;
        }
        return defaultVal;
    }

    /// <summary>
    /// Reads Dynamicparams directly; it is separate from ServerData.GetIntParam, which the is...
    /// accessors below use.
    /// </summary>
    public int GetIntParam(string key, int deaultVal)
    {
        string value = "";
        if (ServerData.Dynamicparams.ContainsKey(key))
        {
            value = ServerData.Dynamicparams[key];
        }
        int newVal = -1;
        if (int.TryParse(value, out newVal))
        {
            deaultVal = newVal;
        }
        return deaultVal;
    }

    /// <summary>
    /// Any present value is returned as is, including an empty string.
    /// </summary>
    public string GetStringParam(string key, string defaultVal)
    {
        if (ServerData.Dynamicparams.ContainsKey(key))
        {
            defaultVal = ServerData.Dynamicparams[key];
        }
        return defaultVal;
    }


    /// <summary>
    /// Pattern shared by the accessors below: a forced setting returns the Inspector int, and
    /// otherwise the server int with the Inspector int as its default; the result is compared with
    /// 1.
    /// </summary>
    public bool isShowCostCurrencyConfirm()
    {
        if (isForceSetServerValue)
        {
            return m_isShowCostCurrencyConfirm == 1;
        }
        return ServerData.GetIntParam("isShowCostConfirm", m_isShowCostCurrencyConfirm) == 1;
    }

    public bool isChangeBuyToReceiveOnRoleUI()
    {
        if (isForceSetServerValue)
        {
            return m_isChangeBuyToReceiveOnRoleUI == 1;
        }
        return ServerData.GetIntParam("isChangeBuyToReceive", m_isChangeBuyToReceiveOnRoleUI) == 1;
    }

    public bool isShowVIPOrRolePackageOnEnterGame()
    {
        if (isForceSetServerValue)
        {
            return m_isShowVIPOrPackageOnEnter == 1;
        }
        return ServerData.GetIntParam("isShowVIPOrPackageOnEnter", m_isShowVIPOrPackageOnEnter) == 1;
    }

    public bool isForcePushOnLevelEnd()
    {
        if (isForceSetServerValue)
        {
            return m_isFullScreenPushOnLevelEnd == 1;
        }
        return ServerData.GetIntParam("isForcePushOnLevelEnd", m_isFullScreenPushOnLevelEnd) == 1;

    }

    public bool isShowTimeLimitedPackageOnLevelOne()
    {
        if (isForceSetServerValue)
        {
            return m_isShowLimitedPackageOnLevelOne == 1;
        }
        return ServerData.GetIntParam("isShowLimitedPackageOnLevelOne", m_isShowLimitedPackageOnLevelOne) == 1;
    }

    public bool isRandomPackageOnReturnMap()
    {
        if (isForceSetServerValue)
        {
            return m_isRandomPackageOnReturnMap == 1;
        }
        return ServerData.GetIntParam("isRandomPackageOnReturnMap", m_isRandomPackageOnReturnMap) == 1;
    }

    public bool isShowLimitedPackageOnResurrection()
    {
        if (isForceSetServerValue)
        {
            return m_isShowLimitedPackageOnResurrection == 1;
        }
        return ServerData.GetIntParam("isShowLimitedPackageOnResurrection", m_isShowLimitedPackageOnResurrection) == 1;
    }

    public bool isChangeContinueOnLevelEnd()
    {
        if (isForceSetServerValue)
        {
            return m_ChangeContinueOnLevelEnd == 1;
        }
        return ServerData.GetIntParam("isChangeContinueOnLevelEnd", m_ChangeContinueOnLevelEnd) == 1;

    }

    /// <summary>
    /// Returns the raw integer rather than a bool, so callers can tell apart values other than 0
    /// and 1.
    /// </summary>
    public int isChangeBackOnLevelEnd()
    {
        if (isForceSetServerValue)
        {
            return m_ChangeBackOnLevelEnd;
        }
        return ServerData.GetIntParam("isChangeBackOnLevelEnd", m_ChangeBackOnLevelEnd);
    }

    public bool isShowRedPointOnRoleUI()
    {
        if (isForceSetServerValue)
        {
            return m_ShowRedPointOnRoleUI == 1;
        }
        return ServerData.GetIntParam("isShowRedPointOnRoleUI", m_ShowRedPointOnRoleUI) == 1;

    }

    /// <summary>
    /// Non-operator SDKs return false before the force setting or the server value is looked at.
    /// </summary>
    public bool isBlockPushOnOperator()
    {
        //是否移动运营商
        if (!AldeniaManager.instance.aldeniaSDK.isOperators())
            return false;
        //是否屏蔽运营商推送
        if (isForceSetServerValue)
        {
            return m_BlockOnOperator == 1;
        }
        return ServerData.GetIntParam("isBlockOnOperator", m_BlockOnOperator) == 1;
    }

    public bool isRandomOnLevelDetailUI()
    {
        if (isForceSetServerValue)
        {
            return m_isRandomOnLevelDetailUI == 1;
        }
        return ServerData.GetIntParam("isRandomOnLevelDetailUI", m_isRandomOnLevelDetailUI) == 1;

    }

    //小额礼包推送参数
    public string GetSmallChargeDate()
    {
        // The Inspector string when forced, otherwise the "ShowGiftsbox" server string with the
        // Inspector string as its default.
        if (isForceSetServerValue)
        {
            return m_GetSmallChargeDate;
        }
        return ServerData.GetStringParam("ShowGiftsbox", m_GetSmallChargeDate);
    }

    public string GetDoublePushDate()
    {
        if (isForceSetServerValue)
            return m_DoubleGiftBox;
        return ServerData.GetStringParam("DoubleGiftBox", m_DoubleGiftBox);
    }

    public string GetDeadGiftBoxDate()
    {
        if (isForceSetServerValue)
            return m_DeadGiftBox;
        return ServerData.GetStringParam("DeadGiftBox", m_DeadGiftBox);
    }

    /// <summary>
    /// The server value is logged even when the forced Inspector value decides the result. Start's
    /// GetPackageDate overwrites m_ShowCjGifts, so the Inspector setting does not survive startup.
    /// </summary>
    public bool IsShowLotteryUI()
    {
        Debug.Log("ShowCjGifts--------------:" + ServerData.GetIntParam("ShowCjGifts", m_ShowCjGifts));
        if (isForceSetServerValue)
            return m_ShowCjGifts == 1;
        return ServerData.GetIntParam("ShowCjGifts", m_ShowCjGifts) == 1;
    }

    public Sprite getReceiveButtonSprite()
    {
        return ReceiveButton;
    }
	
	/// <summary>
	/// Invoked by name from the Inspector button declared on AddStar; renaming this method breaks
	/// that button. It sets the current level to LevelID before sending the completion update.
	/// </summary>
	private void _DebugSetStar()
	{
		ModelLevelManager.instance.CurLevelID = LevelID;
		ModelLevelCompleteManager.instance.UpdateMessage(100, 2, false, true);
	}
	
	[HowinInspectorBoxStart(true)]
	[HowinInspectorLabel("获得星级的关卡")]
	public int LevelID;
	/// <summary>
	/// The string argument names the method the button calls.
	/// </summary>
	[HowinInspectorButton("获得星级", "_DebugSetStar")]
	[HowinInspectorBoxEnd]
	public bool AddStar;
	[HowinInspectorButton("添加关卡详情收集物品", "_DebugDetailItem")]
	public bool DetailItem;
	/// <summary>
	/// Saves a fixed underscore-separated list of ids under "toaddshopitems".
	/// </summary>
	private void _DebugDetailItem()
	{
		PlayerUtils.Save("toaddshopitems", "2101_2102_2103_2104_2105_2106_2107_2108_2109");
	}
	
	public bool IsChargedPlayer()
	{
		return PaymentManager.instance.getChargeCount() > 0;
	}

	/// <summary>
	/// Reassigned by GetPackageDate and IsExaminationDate on every call.
	/// </summary>
	private string packageDateStr = "";

	/// <summary>
	/// Parses a fixed reference time, passing it through ToString and Parse in the current culture.
	/// It sets m_ShowCjGifts to 1 once now is at least seven days past that time, and to 0 before
	/// then.
	/// </summary>
	public void GetPackageDate()
	{
	    packageDateStr = DateTime.Parse("5/10/2016 13:56:10").ToString();
	    Debug.Log("packageDateStr" + packageDateStr);
	    DateTime createDate = DateTime.Parse(packageDateStr);
	    if (DateTime.Now >= createDate.AddDays(7))
        {
	        m_ShowCjGifts = 1; //是否显示十连抽
        }
        else
        {
                m_ShowCjGifts = 0; //是否显示十连抽
        }
    }

    /// <summary>
    /// Uses the same reference time and seven-day window as GetPackageDate but returns the
    /// opposite: true inside the window.
    /// </summary>
    public bool IsExaminationDate()
    {
	    packageDateStr = DateTime.Parse("5/10/2016 13:56:10").ToString();
	    Debug.Log("packageDateStr" + packageDateStr);
	    DateTime createDate = DateTime.Parse(packageDateStr);
	    if (DateTime.Now >= createDate.AddDays(7))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Without internet it returns true without asking the SDK.
    /// </summary>
    public bool UseValidateUI(bool _isGift = false)
    {
        if (PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            return AldeniaManager.instance.aldeniaSDK.UseValidateUI(_isGift);
        }
        else
        {
            return true;
        }
    }

    public bool IsRandomRole()
    {
	    return ServerData.GetIntParam("Is_RandomRole", 0) == 1;
    }

    //转换价格为中文
    //测试价格
    public float testPrice = 0;
    
    /// <summary>
    /// Runs from the component's context menu in the Editor and logs GetChinesePrice(testPrice).
    /// </summary>
    [ContextMenu("测试价格转换")]
    public void testChinese()
    {
        Debug.LogError("testPrice = " + GetChinesePrice(testPrice));
    }

    /// <summary>
    /// Zero or negative gives "0". For values of 1 or more, the fraction is dropped and the digits
    /// are collected least significant first. Only exactly 0.01f and 0.1f have fixed fractional
    /// texts; any other value below 1 leaves the digit list empty, so only the currency suffix is
    /// returned.
    /// </summary>
    public string GetChinesePrice(float _price)
    {
        string result = "";
        int tempInt = 0;
        // Place suffixes for units, tens and hundreds, indexed by digit position, so whole values
        // from 1 to 999 are covered.
        string[] tempString = { "", "十", "百" };
        List<int> myPrice = new List<int>();
        if (_price <= 0)
        {
            return "0";
        }
        else if (_price >= 1)
        {
            tempInt =(int)_price;
            while (tempInt > 0)
	        {
                myPrice.Add(tempInt % 10);
                tempInt /= 10;
	        }
        }
        else if (_price == 0.01f)
        {
            return "1分钱";
        }
        else if (_price == 0.1f)
        {
            return "1毛钱";
        }

        int count = myPrice.Count;

        // Walks from the highest digit down and skips zero digits with their place suffix: e.g.
        // 105 gives the text for 1 plus the hundreds suffix, then the text for 5.
        for (int i = count - 1; i >= 0; i--)
        {
            if (myPrice[i] != 0)
            {
                result = result + GetChineseByNumber(myPrice[i]) + tempString[i];
            }
        }
        // When the first two characters equal the two code points compared here, the first
        // character is dropped.
        if (result.Length > 1 && result[0] == (char)19968 && result[1] == (char)21313)
        {
            result = result.Remove(0, 1);
        }
        return result + "元";
    }

    /// <summary>
    /// Maps 1 to 9 to a single character; 0 and any other value give "".
    /// </summary>
    private string GetChineseByNumber(int _num)
    {
        switch (_num)
	        {
		        case 0:
			        return "";
                case 1:
                    return "一";
                case 2:
                    return "二";
                case 3:
                    return "三";
                case 4:
                    return "四";
                case 5:
                    return "五";
                case 6:
                    return "六";
                case 7:
                    return "七";
                case 8:
                    return "八";
                case 9:
                    return "九";
                default:
                    return "";
	        }
    }

    /// <summary>
    /// In the Editor, the platform is taken from SDKManager's script define symbol being "ios"; on
    /// a device, it is true only on RuntimePlatform.IPhonePlayer.
    /// </summary>
    public static bool Is_IOS
    {
        get
        {
            if (Application.isEditor)
            {
                return SDKManager.instance.scriptDefineSymbol == "ios";
            }
            else
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    public bool IsShowCodeBtn()
    {
        return ServerData.GetIntParam("iscode", 0) == 1;
    }

    /// <summary>
    /// True when GameDataManager reports the CHANNEL_LENOVO channel.
    /// </summary>
    public static bool Is_Lenvov
    {
        get
        {
            return GameDataManager.getCurrentChannel() == GameChannel.CHANNEL_LENOVO;
        }
    }

    /// <summary>
    /// Always false on iOS; elsewhere it is true only when chanelId equals one of the two listed
    /// ids.
    /// </summary>
    public static bool is_UUChannel
    {
        get
        {
            if (Is_IOS)
            {
                return false;
            }
            if (AldeniaManager.instance.aldeniaSDK.chanelId.CompareTo("0002907") == 0 ||
                AldeniaManager.instance.aldeniaSDK.chanelId.CompareTo("0002490") == 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Only non-iOS builds record the id, always under the "QUICKUPGRADE" key.
    /// </summary>
    public void SaveUpgradeItemId(DealReason _reason, int _itemId, int _toLevel = 0)
    {
        Item tempItem = ItemManager.instance.GetItem(_itemId);
        if (!DataController.Is_IOS)
        {
            DealUpgradeItemIdData("QUICKUPGRADE", _itemId);
        }
    }

    /// <summary>
    /// Walks the stored comma list from its end, so the most recently recorded ids come first. It
    /// collects up to _count ids whose items are still below the max level for their tag, and
    /// returns null when nothing is stored. E.g. "3001,4002,5003" with _count 2 checks 5003, then
    /// 4002, and only reaches 3001 if one of them was rejected.
    /// </summary>
    public List<int> GetUpgradeItemId(string _key,int _count, int _toLevel = 0)
    {
        string tempStr =PlayerUtils.GetString(_key, "");
        string[] tempStrArry;
        int count, index;
        if (string.IsNullOrEmpty(tempStr))
        {
            Debug.LogError("为空则表示出错，无存储的数据");
            return null;
        }
        else
        {
            tempStrArry = tempStr.Split(',');
            count = tempStrArry.Length;
            List<int> tempItemList=new List<int>();
            index = -1;
            Item tempItem;
            for (int i = count - 1; i >= 0; i--)
            {

                if (int.TryParse(tempStrArry[i], out index))
                {
                    // The limit is checked before the item lookup, so no item is looked up once
                    // the list is full.
                    if (tempItemList.Count >= _count)
                    {
                        break;
                    }
                    tempItem = ItemManager.instance.GetItem(index);
                    // Each tag has its own max-level source; unknown tags are logged and skipped.
                    switch (tempItem.tag)
                    {
                        case "role":
                            
                            Debug.LogError(" 补单人物");
                            RoleAttr attr = RoleManager.instance.getRoleAttrsByItemID(index);
                           tempItem = ItemManager.instance.GetItem(index);
                            if (tempItem.Level < attr.maxLevel)
                            {
                                tempItemList.Add(index);
                            }
                            break;
                        case "pet":
                            
                            Debug.LogError(" 补单宠物");
                            PetAttribute data = PetManager.instance.GetPetAttribute(index);
                            data = PetManager.instance.GetPetAttribute(index);
                            tempItem = ItemManager.instance.GetItem(index);
                            if (tempItem.Level < data.m_Config.getMaxLevel())
                            {
                                tempItemList.Add(index);
                            }
                            break;
                        case "rider":
                            Debug.LogError(" 补单坐骑");
                            Rider rider = RiderManager.instance.getRider(index);
                            tempItem = ItemManager.instance.GetItem(index);
                            if (tempItem.Level < rider.maxLevel)
                            {
                                tempItemList.Add(index);
                            }
                            break;

                        case "weapon":
                            Debug.LogError(" 补单武器");
							Weapon weapon = WeaponManager.instance.getWeapon(index);
                            tempItem = ItemManager.instance.GetItem(index);
                            if (tempItem.Level < weapon.maxLevel)
                            {
                                tempItemList.Add(index);
                            }
                            break;
                        case "flyequipment":
                            Debug.LogError(" 补单飞行器");
                            FlyEquipmentData fly =FlyEquipmentManager.instance.GetFlyEquipmentData(index);
                            tempItem = ItemManager.instance.GetItem(index);
                            if (tempItem.Level < fly.maxLevel)
                            {
                                tempItemList.Add(index);
                            }
                            break;
                        default:
                            Debug.LogError("tag不属于武器 飞行器 人物 宠物 坐骑");
                            break;
                    }

                }
            }
            return tempItemList;
        }
    }

	/// <summary>
	/// Keeps each id once, with the newest last: existing entries equal to _value are dropped and
	/// _value is appended. E.g. "4,7,9" with 7 becomes "4,9,7"; an empty store simply becomes the
	/// id.
	/// </summary>
	private void DealUpgradeItemIdData(string _key, int _value)
    {
        string tempStr = PlayerUtils.GetString(_key, "");
        string[] tempStrArry;
        if (string.IsNullOrEmpty(tempStr))
        {
            PlayerUtils.Save(_key, _value.ToString());
        }
        else
        {
            tempStrArry = tempStr.Split(',');
            int count = tempStrArry.Length;
            int index = -1;
            string tempSendStr="";
            for (int i = 0; i < count; i++)
            {
                if (int.TryParse(tempStrArry[i], out index)&&index==_value)
                {

                }
                else
                {
                    if (i != 0)
                    {
                        tempSendStr=tempSendStr+","+tempStrArry[i];
                    }
                    else
                    {
                        tempSendStr = tempSendStr + tempStrArry[i];
                    }
                }
            }

            tempSendStr = tempSendStr +","+ _value;

            PlayerUtils.Save(_key, tempSendStr);

        }
    }



}
