/*
 * Acts as a single scene-spanning MonoBehaviour through which gameplay and UI code talk to each
 * other. Most methods forward to the UIInterface held in mInf, to the GameUI or GameRunUI
 * singletons, or to managers such as ItemManager, GameDataManager and PaymentManager. Awake must
 * run before anyone uses instance, and SetUIInterface must run before any method that dereferences
 * mInf. Scene changes go through coroutines that record the loading build index in loadScene and
 * keep the AsyncOperation in @async, which GetLevelLoadProgress reads. Resurrection spending tries
 * a persisted free counter, then VIP allowance, then a Henshin item, then diamonds, and
 * vipResurrectCount feeds back into the diamond cost.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;



public class BRAREDORInterface : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so it is null until then. The static handlers OnPayEvent and HandleSwipe
    /// reach the object only through it.
    /// </summary>
    public static BRAREDORInterface instance;
    /// <summary>
    /// Set through SetUIInterface. Most forwarding methods dereference it without a check;
    /// IsGameRunState is the only one here that tests it for null.
    /// </summary>
    public UIInterface mInf;

    public Item acquriedToyCard;

    /// <summary>
    /// Holds the operation from the most recent LoadLevelAsync call. GetLevelLoadProgress reads its
    /// progress only while loadScene is 1.
    /// </summary>
    private AsyncOperation @async;

    private int loadScene = 1;
    public void SetUIInterface(UIInterface inf)
    {
        mInf = inf;
        Debug.Log("SetUIInterface  " + inf.ToString());
    }

    /// <summary>
    /// Counts resurrections in the current run that cost no diamonds (free, VIP or Henshin).
    /// getResurrectCost subtracts it, and LoadMenuScene resets it to 0.
    /// </summary>
    int vipResurrectCount = 0;

    /// <summary>
    /// GameDataManager is initialised first so the data reads below find it ready. The static
    /// OnPayEvent subscription does not depend on instance being set yet, because the handler only
    /// reads instance when it fires.
    /// </summary>
    void Awake()
    {
        GameDataManager.Initialize();
        PaymentManager.OnPayEvent += OnPayEvent;

        instance = this;       
    }

    /// <summary>
    /// Subscribes in Start rather than Awake, so PaymentManager.instance must exist by then.
    /// OnDestroy removes the same handler.
    /// </summary>
    void Start()
    {
        PaymentManager.instance.onPayResult += OnPayResult;
    }

    void OnDestroy()
    {
        PaymentManager.instance.onPayResult -= OnPayResult;
    }

    #region ICurrencyInterface 
    /// <summary>
    /// The type argument is ignored; the value always comes from the singleRouldCoin entry of
    /// GameDataManager.
    /// </summary>
    public int GetPlayerSingleRoundCurrency(ItemID type = ItemID.Coin)
    {
        int num;
        num = GameDataManager.getVali(G_DataType.singleRouldCoin);

        return num;
    }

    /// <summary>
    /// Reads straight from mInf instead of GameDataManager, so it fails if SetUIInterface has not
    /// been called.
    /// </summary>
    public int GetPlayerSingleRoundCurrencyWithoutEncode(ItemID type = ItemID.Coin)
    {
        int num;
        num = mInf.getPlayerSingleRoundCurrencyWithoutEncode();

        return num;
    }

    /// <summary>
    /// Bonus only: the bonus-adjusted total minus the base. Example: base 100 adjusted to 120.7 is
    /// floored to 120, giving 20.
    /// </summary>
    public int GetPlayerSingleRoundCurrencyAdd(ItemID type = ItemID.Coin)
    {
        return GetPlayerSingleRoundCurrencyWithAdd (ItemID.Coin) - GetPlayerSingleRoundCurrency (ItemID.Coin);
    }

    public int GetPlayerSingleRoundCurrencyWithAdd(ItemID type = ItemID.Coin)
    {
        // The base is converted to float so AdditionManager can return a fractional result.
        // FloorToInt then rounds it down.
        float result = GetPlayerSingleRoundCurrency(ItemID.Coin);
        result = AdditionManager.instance.CalcCoinResult(result);

        return Mathf.FloorToInt(result);
    }

    /// <summary>
    /// type is ignored. When mInf reports double coin, the amount is doubled before it is passed
    /// on, so num 3 adds 6.
    /// </summary>
    public void AddPlayerSingleRoundCurrency(ItemID type = ItemID.Coin, int num = 1)
    {
        if (mInf.isDoubleCoin())
        {
            mInf.addCoin(2 * num);
        }
        else
        {
            mInf.addCoin(num);
        }
    }
    /// <summary>
    /// The hurt sound plays only while health stays above 0, but the life display is updated even
    /// when health reaches 0.
    /// </summary>
    public void OnPlayerHurt(int health)
    {
        if (health > 0)
        { 
            MusicManager.instance.PlayHurt();
        }

        if(GameUI.instance != null)
            GameUI.instance.setLeftLife(health);
    }
    /// <summary>
    /// Maximum health is whatever GetRoleLevel returns, which is the role's blood attribute from
    /// RoleManager.
    /// </summary>
    public int GetPlayerMaxHealth(int roleId)
    {
        return GetRoleLevel(roleId);
    }

    public int GetPlayerDebris()
    {
        return GameDataManager.getVali(PickUpType.Debris);
    }

    #endregion

    //RunTime
    public string GetPlayerRunTime()
    {
        // Example: RunTime 3725.9 floors to 3725, giving hour 1, min 125/60 = 2 and second 5,
        // formatted as "01:02:05". The d2 format pads to two digits but does not cut hours above
        // 99.
        int runTime = Mathf.FloorToInt(DynamicData.RunTime);

        int hour = runTime/3600;
        int min = (runTime%3600)/60;
        int second = runTime%60;
        return string.Format("{0:d2}:{1:d2}:{2:d2}",hour,min,second);
    }

    //RunScore
    public int GetPlayerRunScore()
    {
        // The cast truncates the score toward zero.
        return (int)DynamicData.RunScore;
    }

    public int GetPlayerRunScoreAdd()
    {
        // Same pattern as the coin bonus: the adjusted score minus the raw score.
        return GetPlayerRunScoreWithAdd() - GetPlayerRunScore();
    }

    public int GetPlayerRunScoreWithAdd()
    {
        float result = GetPlayerRunScore();
        result = AdditionManager.instance.CalcScoreResult(result);

        return Mathf.FloorToInt(result);
    }

    #region  ICollectInterface

    //Role
    public void UnlockRole(int roleId, bool sendLog = false)
    {
        // Accepts both a small role index and an absolute item id. Values below ItemIDCustom.Role
        // are shifted up, so index 2 becomes ItemIDCustom.Role + 2; values at or above it pass
        // unchanged.
        if (roleId < (int)ItemIDCustom.Role)
            roleId += (int)ItemIDCustom.Role;

        ItemManager.instance.AddItem(roleId, 1);

        // A role that exists with level 0 is raised to level 1 so it is playable. A role that
        // already has a level keeps it.
        if (ItemManager.instance.GetItem(roleId).Level <= 0)
        {
            ItemManager.instance.UpgradeItemTo(roleId,1);               
        }

        // SendMessage with DontRequireReceiver lets the panel refresh its data if it has a SetData
        // method, with no error if it does not.
        if (UIManager.instance.GetPanel("ExchangePanel") != null)
        {
            UIManager.instance.GetPanel("ExchangePanel").SendMessage("SetData", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Same id normalisation as UnlockRole. A role counts as unlocked when its item count is above
    /// zero.
    /// </summary>
    public bool IsRoleUnlock(int roleId)
    {
        if (roleId < (int)ItemIDCustom.Role)
            roleId += (int)ItemIDCustom.Role;
        return (ItemManager.instance.GetItem(roleId).Count) > 0;
    }

    /// <summary>
    /// Hard-coded cap. IsAllRoleUpgradeToMax repeats the literal 5 rather than calling this method.
    /// </summary>
    public int GetRoleMaxLevel()
    {
        return 5;
    }

    /// <summary>
    /// The id goes to RoleManager as given, without the ItemIDCustom.Role offset the other role
    /// methods apply.
    /// </summary>
    public int GetRoleLevel(int roleId)
    {
        return RoleManager.instance.getRoleAttr(roleId).getBlood();
    }

	public void UpgradeMax(int roleId)
	{
        if (roleId < (int)ItemIDCustom.Role)
            roleId += (int)ItemIDCustom.Role;
        
        // Jumps straight to the cap. Outside the Menu scene, the road and role are rebuilt so the
        // new level takes effect in the running scene.
        ItemManager.instance.UpgradeItemTo(roleId, GetRoleMaxLevel());
		if (IsRowing ())
			mInf.createRoadAndRole (true);
	}

    public void UpgradeRole(int roleId)
    {
        if (roleId < (int)ItemIDCustom.Role)
            roleId += (int)ItemIDCustom.Role;
        // Raises the level by one step with no check against GetRoleMaxLevel here, then rebuilds
        // the road and role in the same way as UpgradeMax.
        ItemManager.instance.UpgradeItem(roleId, 1);
		if (IsRowing ())
			mInf.createRoadAndRole (true);
    }

    #endregion

    #region ISelectRoleInterface_selectRoleServerInterface

    /// <summary>
    /// Hard-coded role count. The loops in IsAllRoleUnlock and IsAllRoleUpgradeToMax use the same
    /// literal.
    /// </summary>
    public int GetRolesNum()
    {
        return 5;
    }

    public GameObject GetMaxRoleModel()
    {
        return BRAREDORTest.instance.GetMaxRoleModel();
    }

    public GameObject GetBoatModelByLevel(int level)
    {
        return BRAREDORTest.instance.GetBoatModelByLevel(level);
    }

    /// <summary>
    /// Kept only in memory and starts at 0. Nothing in this class persists it.
    /// </summary>
    int SelectRoleId = 0;

    public void SelectRole(int roleId)
    {
        SelectRoleId = roleId;
    }

    public int GetSelectedRoleId()
    {
        return SelectRoleId;
    }
    #endregion

    #region IUIInterface 

    public bool PauseGame(bool DontStopBGM = false)
    {
        // The pause event receives false when pausing and true when resuming. It fires before mInf
        // pauses, and mInf's result is returned.
        GameUI.OnGamePauseEvent.Invoke(false);
        return mInf.PauseGame(DontStopBGM);
    }

    public void ResumeGame()
    {
        GameUI.OnGamePauseEvent.Invoke(true);
        mInf.ResumeGame();
    }
    #endregion

    #region  特殊收集物品对话框

    public void playPickCollection(int id, Vector3 pos)
    {
        if(GameUI.instance != null)
            GameUI.instance.startPlayGetCollection(id, pos);
    }

    #endregion

    #region 主界面接口函数

    public void PlayerResurrection()
    {
        // Swaps the resurrection panel for the game panel, raises the calls reserve count by one,
        // and only then lets mInf revive the player.
        UIManager.instance.HidePanel(UIPanelNames.ResurrectionUI);
        UIManager.instance.ShowPanel(UIPanelNames.GameUI);
        int count = CallsManager.instance.getCallsReserveCount();
        CallsManager.instance.setCallReserveCount(count + 1);

        mInf.Resurrection();
    }
    public void GotoGameScene()
    {
        // Turns the audio listener off before the game scene loads. GotoMenuScene turns it back
        // on.
        AudioListenerControl.instnace.DisableAudioListener();
        DataController.instance.SaveGameData(RoleManager.instance.curRoleID);
        // Writes -9999 into tempNeedCheckPoint before the load. LoadLevelModelScene logs the value
        // of this same key.
        GameDataManager.setVal(G_DataType.tempNeedCheckPoint, -9999);
        GameModel mode = (GameModel)GameDataManager.getVali(G_DataType.modelInGame);
        if (mode != GameModel.Train)
        {
            try
            {
            }
            catch (Exception e)
            {

            }
        }

        StartCoroutine(LoadGameScene());
    }
    IEnumerator LoadGameScene()
    {
        // loadScene is set before the load starts, so progress queries immediately switch to
        // mInf's asset percentage.
        loadScene = 2;
        UIManager.instance.ShowPanel("currentUI/LoadingUI");
        @async = Application.LoadLevelAsync(2);
        yield return @async;
    }

    public void GoToLevelModelScene()
    {
        AudioListenerControl.instnace.DisableAudioListener();
        StartCoroutine(LoadLevelModelScene());
    }

    IEnumerator LoadLevelModelScene()
    {
        // Saves data for the current role before the level-model scene loads, the same step
        // GotoGameScene performs.
        DataController.instance.SaveGameData(RoleManager.instance.curRoleID);
        GameModel mode = (GameModel)GameDataManager.getVali(G_DataType.modelInGame);
        if (mode != GameModel.Train)
        {
            try
            {
            }
            catch (Exception e)
            {

            }
        }
        loadScene = 3;
        UIManager.instance.ShowPanel("currentUI/LoadingUI");
        // Logs the button event with the stored checkpoint value converted to a string.
        DebugLog.SendButtonLog(ButtonID.开始游戏, GameDataManager.getVali(G_DataType.tempNeedCheckPoint)+"");
        // A level whose levelType is 10 loads build index 4; any other level loads index 3.
        @async = Application.LoadLevelAsync(ModelLevelManager.instance.getModelLevelMessage().levelType == 10 ? 4 : 3);
        yield return @async;
        // After the load completes, the coroutine waits one more real-time-scaled second before it
        // ends.
        yield return new WaitForSeconds(1f);
    }

    public void GotoMenuScene(bool isWin)
    {
		// GameTimes goes up once per return to the menu, whether or not the player won.
		DataController.instance.GameTimes++;
		//清除模式的没有收集的金币
		UIManager.instance.HidePanel("GameRunPanel", true);
		// Time scale is reset to 1 so the loading flow and menu run at normal speed; LoadMenuScene
		// sets it again.
		Time.timeScale = 1;
        // Empties the item by adding its negated count. A count of 7 adds -7 and leaves 0. The
        // next line does the same for ItemIDCustom.红包.
        ItemManager.instance.AddItem(ItemIDCustom.话费, -ItemManager.instance.GetItem(ItemIDCustom.话费).Count);
        ItemManager.instance.AddItem(ItemIDCustom.红包, -ItemManager.instance.GetItem(ItemIDCustom.红包).Count);
        // Re-enables the audio listener that GotoGameScene and GoToLevelModelScene disabled.
        AudioListenerControl.instnace.EnableAudioListener();
		StartCoroutine(LoadMenuScene(isWin));
	}
    IEnumerator LoadMenuScene(bool isWin)
    {
        int mode = GameDataManager.getVali(G_DataType.tempNeedCheckPoint);
        loadScene = 1;
        Time.timeScale = 1;
        UIManager.instance.ShowPanel("currentUI/LoadingUI");
        @async = Application.LoadLevelAsync(1);
        yield return @async;
        // Runs only after the menu scene has finished loading. GameRunUI.instance is used
        // unchecked on the next line.
        UIManager.instance.HidePanel("currentUI/LoadingUI");
        GameRunUI.instance.ShowTargetPanel(false);


        #region 关闭相关面板
        UIManager.instance.HidePanel("GameRunPanel", true);

        UIManager.instance.HidePanel("GameOverPanel");
		UIManager.instance.HidePanel("TutorialPanel");
		// Resets the non-diamond resurrection count so the next run's diamond costs start from the
		// stored count alone.
		vipResurrectCount = 0;

        #endregion

        UIMain.Show();
        
    }
    #endregion

    #region 进度条显示

    public float GetLevelLoadProgress()
    {
        if (loadScene == 1)
        {
            return @async.progress;
        }
        else
        {
            return instance.mInf.getLoadAssetPercent();
        }
    }
    #endregion

    #region CardUI

    public int GetItemTotalCount()
    {
        // Sums Count over every item tagged "card". An empty list gives 0.
        List<Item> itemList = ItemManager.instance.getItemsByTag("card");

        int count = itemList.Count;
        int itemCount = 0;
        for (int i = 0; i < count; i++)
        {
            itemCount += itemList[i].Count;
        }

        return itemCount;
    }

    #endregion

    /// <summary>
    /// Persisted through PlayerUtils under "IsMute" as 1 or 0. A missing key reads as 0, which
    /// means not muted.
    /// </summary>
    public bool IsMute
    {
        get
        {
            Debug.Log("get:"+( PlayerUtils.GetInt("IsMute", 0) == 1));
            return PlayerUtils.GetInt("IsMute", 0) == 1;
        }
        set
        {
            Debug.Log("set:"+value);
            PlayerUtils.Save("IsMute", value ? 1 : 0);
        }
    }

    #region HowinBilling

    public void PayUnlockRole(int roleId, bool force = false)
    {
    }

    #endregion

    #region 复活
    /// <summary>
    /// The persisted counter allows a free resurrection while it is 0 or 1, so two in total.
    /// Nothing in this class resets it.
    /// </summary>
    public bool CanFreeResurrect()
    {
        int count = PlayerUtils.GetInt("free_resurrect_count");
        if (count < 2)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Paths are tried in order: free, VIP, Henshin item, diamonds, and finally a diamond purchase.
    /// Any open BuyDiamondUI is hidden first.
    /// </summary>
    public void PayPlayerResurrection(bool force = false)
    {
        BuyDiamondUI.Hide();

        if (CanFreeResurrect())
        {
            // Non-diamond resurrections raise vipResurrectCount so that getResurrectCost does not
            // charge for them later in the run.
            vipResurrectCount ++;
            PlayerResurrection();
            int count = PlayerUtils.GetInt("free_resurrect_count");
            // The free counter is saved only after the resurrection has been triggered.
            PlayerUtils.Save("free_resurrect_count", count + 1);
        }
        else if (VIPManager.canResurrect())
        {
            vipResurrectCount ++;
            PlayerResurrection();
            VIPManager.AddResurrectd();
        }
        else if(ItemManager.instance.UseItem(ItemID.Henshin, 1))
        {
            vipResurrectCount ++;
            PlayerResurrection();
        }
        else
        {
            int cost = getResurrectCost();

            // UseItem returning true means the diamonds were taken. This path does not touch
            // vipResurrectCount.
            if (ItemManager.instance.UseItem(ItemID.Diamond, cost))
            {
                PlayerResurrection();
            }
            else
            {
                int resurrectDiamond = 0;
                // The purchase size is 70 diamonds for a cost up to 70 and 140 above it. Example:
                // cost 25 starts a 70-diamond purchase.
                if(cost <= 70)
                {
                    resurrectDiamond = 70;
                }
                else
                {
                    resurrectDiamond = 140;
                }
                PaymentManager.instance.StartBuyItem(34, ItemID.Diamond, resurrectDiamond);
            }
        }

    }

    public int getResurrectCost()
    {
        // Example: a stored resurrectNum of 3 with one non-diamond revive gives 3 + 1 - 1 = 3, so
        // 15 diamonds, unless GetResurrectMax returns less.
        int resurrectNum = GameDataManager.getVali(G_DataType.resurrectNum) + 1 - vipResurrectCount;
        int totalCost = resurrectNum *5;
        totalCost = Mathf.Min(totalCost, DataController.instance.GetResurrectMax((int)G_DataType.resurrectNum));
        return totalCost;
    }

    #endregion

    #region Props
    /// <summary>
    /// The price comes from the pay config: priceInCoin is used when positive, otherwise
    /// priceInDiamond, and either is deducted as diamonds. If both are 0 or below, the cost is 0.
    /// </summary>
    public void PayBuyProp(PropType type)
    {
        Item item = ItemManager.instance.GetItem(type);
        PayConfigItem config = PayConfigManager.getPayConfig(item.price);

        int diamondCost = 0;
        if(config.priceInCoin>0)
        {
            diamondCost = config.priceInCoin;
        }
        else if(config.priceInDiamond >0)
        {
            diamondCost = config.priceInDiamond;
        }
        int num = 0;

        // Shield and Magnet give 5 units per purchase; every other prop type gives 3.
        if(type == PropType.Shield)
        {
            num = 5;
        }
        else if(type == PropType.Magnet)
        {
            num = 5;
        }
        else
        {
            num=3;
        }

        // On success the props are added, and a visible GameRunPanel receives a UseProp message
        // with the type.
        if (ItemManager.instance.UseItem(ItemID.Diamond, diamondCost))
        {
            ItemManager.instance.AddItem((int)type, num);

            GameObject gameUI = UIManager.instance.GetPanel("GameRunPanel");
            if(gameUI != null&& gameUI.activeSelf)
            {
                gameUI.SendMessage("UseProp",type);
            }
        }
        else
        {
            // Magnet is the default, so an unexpected prop type still opens the magnet offer after
            // logging an error.
            BuyDiamondType buyFrom = BuyDiamondType.Type_d20_magnet4;

            if(type == PropType.Magnet)
            {
                buyFrom = BuyDiamondType.Type_d20_magnet4;
            }
            else if(type == PropType.Shield)
            {
                buyFrom = BuyDiamondType.Type_d20_shield4;
            }
            else if(type == PropType.DoubleCoin)
            {
                buyFrom = BuyDiamondType.Type_DoubleCoin;
            }
            else
            {
                Debug.LogError("try to buy what ????");
            }
            BuyDiamondUI.Show(-1, buyFrom);
        }
    }

    #endregion


    #region PayCallback

    /// <summary>
    /// Every result hides the diamond purchase UI. The codes and the flag are not inspected.
    /// </summary>
    public void OnPayResult(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData)
    {
        BuyDiamondUI.Hide();
    }

    #endregion

    #region IGameInterface
    public void ReverseGameState()
    {
        mInf.ReverseGameState();
    }

    public void SaveGameStateAndPause()
    {
        mInf.SaveGameStateAndPause();
    }

    /// <summary>
    /// Returns false when no UIInterface has been set.
    /// </summary>
    public bool IsGameRunState()
    {
        if(mInf != null)
            return mInf.IsGameRunState();
        return false;
    }
    #endregion

    #region ItemDrop
    public int GetNextCardDistance()
    {
        // The integer Range excludes its upper bound. Example: min 100 and max 200 yield 100 to
        // 199.
        return UnityEngine.Random.Range(ItemDropMgr.instance.CardMinDistance, ItemDropMgr.instance.CardMaxDistance);
    }

    /// <summary>
    /// Starts at -1.
    /// </summary>
    public int AcquriedToyCardDistance { get; set; } = -1;

    public int DisCheck { get; set; } = 1;
    public bool IsPre1000 { get; set; } = true;

    #endregion

    //判断是不是在划水场景
    public bool IsRowing ()
	{
        Debug.Log("now scene is " + Application.loadedLevelName);
        // Compares scene names: any loaded scene other than "Menu", loading scenes included,
        // counts as true.
        if (Application.loadedLevelName != "Menu")
            return true;
        else
            return false;
	}

    #region enemy

    public Vector3 GetEnemyPosition()
    {
        // Always returns the origin.
        return new Vector3(0,0,0);
    }
    public void SetEnemyPosition(Vector3 enemyPosition, int distance)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowTargetEnemy(enemyPosition, distance);
            // Also updates the target UI's distance readout; the single-argument overload below
            // does not.
            GameRunUI.instance.m_targetUI.RefreshLeftAsNPCDistance(distance);
        }
        else
        {
            Debug.Log("GameRunUI.instance == null");
        }
    }
    public void SetEnemyPosition(int distance)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowTargetEnemy(distance);
        }
        else
        {
            Debug.Log("GameRunUI.instance == null");
        }
    }
    public void SetIsShowEnemy(bool isShow)
    {
        // Guards on the GameRunPanel being active rather than on GameRunUI.instance, so GetPanel
        // must return a panel here.
        if (UIManager.instance.GetPanel("GameRunPanel").activeSelf)
        {
            Debug.Log("SetIsShowEnemy    " + isShow);
            GameRunUI.instance.SetEnemyShow (isShow);
        }
        else
        {
            Debug.Log("GameRunUI.instance == null");
        }
    }

    public void CreateClickItem(Vector3 createPosition, int id, float lifeTime)
    {
        if (UIManager.instance.GetPanel("GameRunPanel").activeSelf)
        {
            Debug.Log("CLICK " + id + "is create");
            Vector3 pos = Camera.main.WorldToScreenPoint(createPosition);
            // Maps screen pixels into a 720x1280 space centred on the origin. Example: the screen
            // centre maps to 0,0; the bottom-left corner maps to -360,-640. Depth is dropped.
            Vector3 newPos = new Vector3(((pos.x / Screen.width) * 720 - 360), ((pos.y / Screen.height) * 1280 - 640), 0);

            GameRunUI.instance.CreateClick(newPos, id, lifeTime);
        }
        else
        {
            Debug.Log("GameRunUI.instance == null");
        }
    }
    /// <summary>
    /// Same panel-active guard as CreateClickItem. The id defaults to 0.
    /// </summary>
    public void TapClickItem(int id = 0)
    {
        if (UIManager.instance.GetPanel("GameRunPanel").activeSelf)
        {
            GameRunUI.instance.ClickTheItem(id);
        }
        else
        {
            Debug.Log("GameRunUI.instance == null");
        }
    }
    #endregion

    #region GameRunUI process function

    public void ShowBlankView(float time)
    {
        // Each of these three effect calls is skipped silently when GameRunUI.instance is null.
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowBlankView(time);
        }
    }

    public void ShowBlackView(float time)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowBlackView(time);
        }
    }

    public void ShowWaterView(float time = 0.5f)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowWaterAnima(time);
        }
    }

    #endregion

    #region IChoiceRole

    /// <summary>
    /// Checks indices 0 to 4; IsRoleUnlock adds the ItemIDCustom.Role offset. Returns on the first
    /// locked role.
    /// </summary>
    public bool IsAllRoleUnlock()
    {
        for (int i = 0; i < 5; i++)
        {
            if (!IsRoleUnlock(i))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Passes raw indices 0 to 4 to GetRoleLevel and compares against 5. Stops at the first role
    /// below that.
    /// </summary>
    public bool IsAllRoleUpgradeToMax()
    {
        for (int i = 0; i < 5; i++)
        {
            if (GetRoleLevel(i) < 5)
            {
                return false;
            }
        }
        return true;
    }

    public void PlayPlayerAni()
    {
        // String-based stop and start restarts the coroutine, so repeated calls inside the delay
        // play only one animation. Only coroutines started by name can be stopped this way.
        StopCoroutine("PlayPlayerAnim");
        StartCoroutine("PlayPlayerAnim");
    }

    IEnumerator PlayPlayerAnim()
    {
        yield return new WaitForSeconds(0.01F);
        // The integer Random.Range(1, 3) yields 1 or 2.
        mInf.PlayRoleChoiceAnima(UnityEngine.Random.Range(1, 3));
    }

    public void PlayPetAnim(int petId)
    {
        StopCoroutine("doPlayIdleAni");       
        // Same restart pattern. The string overload passes petId as the coroutine's single
        // argument.
        StartCoroutine("doPlayIdleAni", petId);
    }

    IEnumerator doPlayIdleAni(int id)
    {
        Debug.Log("doPlayIdleAni start");
        yield return new WaitForSeconds(0.01F);
        BRAREDORInterface.instance.mInf.PlayChoiceAnima(id);
        Debug.Log("doPlayIdleAni end");

    }

    IEnumerator PlayNeedPetAnim()
    {
        yield return new WaitForSeconds(0.1F);
        BRAREDORInterface.instance.mInf.PlayNeedPetAni();
    }

    bool isTestPet = false;
    /// <summary>
    /// ContextMenu lets ShowTestPetPanl be run from the component's menu in the Unity editor. It
    /// only sets IsTestPet.
    /// </summary>
    [ContextMenu("坐骑引导")]
    public void ShowTestPetPanl() {
        Debug.Log("showTestPet");
        IsTestPet = true;
    }

    #endregion

    public void HidePropInGameRun(){
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.HideProp();
        }
    }
    public bool IsTestPet {
        get {
            return isTestPet;
        }
        set {
            isTestPet = value;
        }
    }

    public bool  ShowTipUI(bool IsWin){
        // Calls gameOverAndGetReward with -1, true, true, hides the target panel and shows the
        // result panel. The method always returns true.
        GameOverMessage gameOverMessage = ModelLevelManager.instance.gameOverAndGetReward(-1, true, true);
        GameRunUI.instance.ShowTargetPanel(false);
        UI_ModelLevelResultPanel.Show(gameOverMessage,-1);
        return true;
    }

	//获取最顶层面板深度
	public int GetTopDepth()
	{
		// Depth is the absolute local z of the top panel. Example: z -300 gives 300.
		return (int)Mathf.Abs (UIManager.instance.GetTopPanel ().transform.localPosition.z);
	}

    /// <summary>
    /// Subscribed in Awake. When a payment request starts (isReq true) during a running game, the
    /// game state is saved and paused. false is ignored.
    /// </summary>
    public static void OnPayEvent(bool isReq)
	{
        if (isReq) {
            if (instance.IsGameRunState ()) {
                instance.SaveGameStateAndPause ();
            }
        }
	}

    public void ShowTrail(Vector3 position,int trailId = 0){
        // GameRunUI.instance is used without the null check the neighbouring methods apply.
        GameRunUI.instance.SetTrail(position,trailId);
	}

    public void SetPropInfo(string spriteName)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.SetPropInfo(spriteName);
        }
    }

    public void UsePrivilege(){
        // Applies the privilege, then the ship's start coins, then refreshes the coin display so
        // it shows both.
        PrivilegeManage.instance.UsePrivilege ();
        ShipManager.instance.UseStartCoins();
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.RefreshCollectCoin();
        }
    }

    public void TryHideLoadingUI()
    {
        UIManager.instance.HidePanel(UIPanelNames.LoadingUI, true);

    }

    #region 添加出战宠物和坐骑
    public void OnRiderDie() {
        // The trial flag is cleared before listeners of the death event run.
        RiderManager.instance.is_OnTrial = false;
        ShowSkillCD.OnRiderDieEvent.Invoke();
    }
    #endregion
    #region 技能动画表现
    public void OnPickupRider(int riderId) {
        ShowSkillCD.OnPickupRiderEvent.Invoke(riderId);
    }

    public void PlayGetRiderUIEffect(int RiderId, float duration) {
        if(GameUI.instance != null)
            GameUI.instance.PlayRiderSkillEffect(RiderId,duration);
    }
    #endregion

    #region 砸破鸡蛋Debuff

    public void GameUI_DebuffCountDown(int npcType, int iconType, float timeCurrVal, float debuffCurrVal, float debuffTotalVal)
    {
        if (GameUI.instance != null)
        {
            GameUI.instance.GameUI_TimeCountDown(npcType, iconType, timeCurrVal, debuffCurrVal, debuffTotalVal);
        }
    }

    public void GameUI_RefreshDebuff(float timeCurrVal, float debuffCurrVal,bool isRemove)
    {
        if (GameUI.instance != null)
        {
            GameUI.instance.RefreshLeftTimeAndDebuff(timeCurrVal, debuffCurrVal, isRemove);
        }
    }

    public void GameUI_DebuffEnd(bool isSuccess)
    {
        if (GameUI.instance != null)
        {
            GameUI.instance.OnDebuffEnd(isSuccess);
        }
    }


    public void GameUI_PickUpDecDebuffItem(float RemoveValue, Vector3 PickUpPos)
    {
        if (GameUI.instance != null)
        {
            GameUI.instance.GameUI_PickUpBuffItem(RemoveValue, PickUpPos);
        }
    }


    #endregion
    #region 鸡生蛋甘宁能量
    public void GameUI_StartGanong()
    {
        if (GameUI.instance != null)
        {
            GameUI.instance.GameUI_InitGanong();
        }
    }

    public bool isGanongFull()
    {
        if (GameUI.instance != null)
        {
            return GameUI.instance.isGanongFull();
        }
        return false;
    }
    #endregion

    #region SpacePupil

    public void GameUI_RefreshBossState(float blood, float leftTime,int bossId)
    {
        if (GameUI.instance != null)
        {
            GameUI.instance.GameUI_RefreshBossState(blood, leftTime,bossId);
        }

    }

    public void GameUI_BossWarEnd(bool isSuccess)
    {
        if (GameUI.instance != null)
        {
            GameUI.instance.GameUI_BossWarEnd(isSuccess);
        }

    }


    public void GameUI_RefreshBossBloodUI(Vector3 RolePos)
    {
        if (GameUI.instance != null)
        {
            GameUI.instance.GameUI_RefreshBossBloodUI(RolePos);
        }

    }

    public void GameUI_ShowDamageToBoss(int Damage)
    {
        if (GameUI.instance != null)
        {
            GameUI.instance.GameUI_ShowDamageToBoss(Damage);
        }

    }


    #endregion

    #region bullet

    public void GameUI_RefreshBulletState(int bulletType, float leftTime, bool isInit = false)
    {
        if (GameUI.instance != null)
        {
            GameUI.instance.GameUI_RefreshBulletState(bulletType, leftTime, isInit);
        }
    }
    #endregion


    #region RiderItem

    public void PlayFadeSceneEffect(float duration) {
        if (GameUI.instance != null) {
            GameUI.instance.PlayFadeSeceneEffect(duration);
        }
    }


    #endregion

    #region SavePartner
    public float SavePartner_getMaxBossLife()
    {

        // The maximum comes from the config of the current mission, while the starting life below
        // comes from the mode manager's current value.
        return SavePartnerMissionManager.getMission(SavePartnerModeManager.CurMission).BossMaxBlood;
    }

    public float SavePartner_getInitBossLife()
    {
        return SavePartnerModeManager.CurBossLife;
    }

    public void OnBossShow(int bossId) {
        GameUI.mOnBossShowEvent.Invoke(bossId);
    }

    public void OnBossEnd() {
        GameUI.mOnBossEndEvent.Invoke();
    }


    #endregion

    #region RoleSkill
    public bool UseRoleSkill(int skillID,bool release = true) {
        // release defaults to true. The result from mInf is returned unchanged.
        return mInf.UseRoleSkill(skillID,release);
    }
    public void SetSpecialShootPoint(bool _IsShow, Vector3 _screenPos = default(Vector3)) {
        if (GameUI.instance != null)
            GameUI.instance.SetSpecialShootPoint(_IsShow, _screenPos);
    }
    public void GuideRoleSkillButton() {
        if (GameUI.instance != null)
            GameUI.instance.CheckRoleSkillButtonGuide();
    }
    #endregion
   public void IsShowRiderBtn(bool _isShow) {
        if (GameUI.instance != null)
            GameUI.instance.SkillCd.IsShowRiderBtn(_isShow);
    }
    #region PetSkill
    public bool UsePetSkill() {
        return mInf.UsePetSkill();
    }

    public void IsShowPetSkillButton(bool _isShow) {
        if (GameUI.instance != null)
            GameUI.instance.objPetSkillBtn.SetActive(_isShow);
    }

	public void ReloadPet() {
		mInf.ReloadPet ();
	}
	public void ReloadRide() {
		mInf.ReloadRide ();
	}

	public void ShowPetPassiveSkillAnim(int _petId) {
		if(GameUI.instance != null)
			GameUI.instance.ShowPetPassiveSkillAnim(_petId);
	}
    #endregion
    #region FlySkill
    public bool UseFlySkill() {
        return mInf.UseFlySkill();
    }

    public void OnFlySkillEnd() {
        if (GameUI.instance != null)
            GameUI.instance.OnFlyEquipmentSkillEnd();
    }

    public void ShowPushFlyBtnAnim(int _pushFlyId) {
        if (GameUI.instance != null)
            GameUI.instance.ShowPushFlyBtnAnim(_pushFlyId);
    }

    #endregion
    #region SwipeHandle
    public static void HandleSwipe(int _dir) {
        // Only directions 1 to 4 are forwarded; 0, negatives and values of 5 or more are ignored.
        // The method is static and goes through instance.
        if (_dir > 0 && _dir < 5)
        {
            instance.mInf.HandleSwipe(_dir);
        }
    }
    #endregion
}
