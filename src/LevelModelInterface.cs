/*
 * Connects the model-level game flow to the rest of the game by forwarding each call to game
 * singletons: BRAREDORInterface for scene changes and run totals, ItemManager for items, UIManager
 * and UI classes for panels, MusicManager for sound, and DataController and PlayerUtils for
 * settings and saved values. Most methods are single pass-throughs. The only state kept here is
 * payCallBack, which BuyPermanentPhysical sets and OnPayResult uses and then clears. OnGameOver
 * stores the run's score and coins before it hides the run panels and leaves for the menu scene.
 */
using UnityEngine;
using ValbeVo.FF;


/// <summary>
/// Level model interface.
/// </summary>
public class LevelModelInterface : ModelLevelInterface {
	/// <summary>
	/// Callback for the purchase in progress; BuyPermanentPhysical sets it, and OnPayResult calls
	/// it and then sets it back to null.
	/// </summary>
	private CallBack_Void_B payCallBack;


    /// <summary>
    /// Enters the model level.
    /// </summary>
    public void EnterModelLevel()
	{
        BRAREDORInterface.instance.GoToLevelModelScene();
	}

    /// <summary>
    /// Continues the game.
    /// </summary>
    public void ContinueGame()
    {
        //继续游戏的支付点统一，不需要调起弹窗
        LogSender.SaveIntentPayInfo(PayReason.PAY_RESURRECT, 800, RoleManager.instance.curRoleID, 8, PayPos.POS_100003, "");
        
        // The pay intent is logged before PayPlayerResurrection is called, so the record exists
        // before the resurrection payment starts.
        BRAREDORInterface.instance.PayPlayerResurrection(false);
    }

    private void ContinueResult(bool isPayOk, int cid, int num)
    {
        if (isPayOk)
        {
            ContinueGame();
         }
    }

    /// <summary>
    /// Games the over.
    /// </summary>
    public void GameOver()
    {
		OnGameOver(false);
    }

    /// <summary>
    /// Games the complete.
    /// </summary>
    public void OnGameOver(bool isWin)
    {
        // Score and coins are stored before any panel is hidden or the scene changes, so the
        // finished run's totals are saved first. Coins use the WithAdd amount, the same value
        // GetCoinAdd(true) returns.
        GameDataManager.setVal(G_DataType.TOTAL_SCORE, BRAREDORInterface.instance.GetPlayerRunScoreWithAdd());
        ItemManager.instance.AddItem(ItemID.ITEM_COIN, BRAREDORInterface.instance.GetPlayerSingleRoundCurrencyWithAdd(ItemID.ITEM_COIN));

        GameRunUI.instance.ShowTargetPanel(false);
        UIManager.instance.HidePanel("ResurrectPanel", false);
        PushUI.Hide(false);
		UIManager.instance.HidePanel("GameRunPanel", false);

        // isWin is passed on to the scene change; GameOver always passes false through OnGameOver.
        BRAREDORInterface.instance.GotoMenuScene(isWin);
    }

    public void EndEndless()
    {
        BRAREDORInterface.instance.GotoGameScene();
    }

    private void OnMenuLoaded()
    {
        Debug.Log("GameOverUI : OnMenuLoaded");
        UIManager.instance.HidePanel("GameOverPanel");
        UIMain.Show();
    }

    /// <summary>
    /// Bakcs to menu.
    /// </summary>
    public void BackToMenu()
    {
        UIMain.Show(); 
    }

    /// <summary>
    /// Purchases the diamond.
    /// </summary>
    public void PurchaseDiamond()
    {
        StoreUI.Show();
    }

    /// <summary>
    /// Purchases the coin.
    /// </summary>
    public void PurchaseCoin()
    {
        StoreUI.Show();
    }

    /// <summary>
    /// Challenges for zero star.
    /// </summary>
	public void ChallengeZeroStar()
	{

        // 给金币奖励
        ItemManager.instance.AddItem(ItemID.ITEM_COIN, BRAREDORInterface.instance.GetPlayerSingleRoundCurrencyWithAdd(ItemID.ITEM_COIN));
        // Credits the round's coins, including the bonus amount, before calling ShowTipUI(false).
        BRAREDORInterface.instance.ShowTipUI(false);
	}

    /// <summary>
    /// 购买永久体力，并且返回结果
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    /// <param name="buyPermanentPhysicalResult"></param>
	public void BuyPermanentPhysical(ItemID itemId, int num, CallBack_Void_B buyPermanentPhysicalResult)
	{
		// The handler is subscribed before StartBuyItem, so a result raised during that call still
		// reaches OnPayResult.
		PaymentManager.instance.onPayResult += OnPayResult;
		payCallBack = buyPermanentPhysicalResult;
		
		int requestCode = -1;
		// A coin purchase uses request code 230 and any other item uses 231. Both codes fall in
		// the 230 to 250 range that OnPayResult handles.
		if (itemId == ItemID.ITEM_COIN) {
			requestCode = 230;
		} else {
			requestCode = 231;
		}
		PaymentManager.instance.StartBuyItem(requestCode, itemId, num);
	}

    /// <summary>
    /// Ons the pay result.
    /// </summary>
    /// <param name="requestCode">Request code.</param>
    /// <param name="resultCode">Result code.</param>
	public void OnPayResult(int requestCode, int resultCode, int chargeId,bool alreadyAddToUserData)
	{
		// Only request codes 230 to 250 call the callback and hide BuyDiamondUI. A resultCode of 1
		// reports true and any other value reports false; for example, requestCode 231 with
		// resultCode 0 calls payCallBack(false).
		if (requestCode >= 230 && requestCode <= 250) {
			//只有永久体力和永久命星支付点（230,231）才需要购买回掉函数，如果量多123个用枚举对应
			if(resultCode == 1)
			{
				if (payCallBack != null) payCallBack(true);
			}
			else
			{
				if (payCallBack != null) payCallBack(false);
			}
			BuyDiamondUI.Hide();
		}
		//由于支付点滑动操作type会发生变化，需要时及时更新回调h函数，只存贮当前值
		payCallBack = null;
		// After every result, including codes outside the range, the callback is cleared and the
		// handler is removed. Each purchase therefore needs a new BuyPermanentPhysical call to
		// receive a result.
		PaymentManager.instance.onPayResult -= OnPayResult;
	}

	public bool shouldShowHelp()
	{
		return false;
	}

	public void UpdatePlayer()
	{
		UpgradeInGame.Show(RoleManager.instance.curRoleID, false);
	}

	public void UpdatePlayer(bool isFirstTime){
		UpgradeInGame.Show(RoleManager.instance.curRoleID, isFirstTime);
	}

	public void GamePanelOnClose()
	{
		// The pause panel opens only when PauseGame(false) returns true.
		if (BRAREDORInterface.instance.PauseGame(false))
		{
			UIManager.instance.ShowPanel("GamePausePanel");
		} 
	}

	public Vector3 CalculateConstrainOffset(GameObject panel, Vector2 min, Vector2 max)
	{
		return Vector3.zero;
	}

	public void SendGameOverLog(bool result)
	{
		// Saves state and pauses, records the total score, then sends the play log between
		// switchLevel and restoreLevel. These two calls must stay paired around the send.
		BRAREDORInterface.instance.SaveGameStateAndPause();
		GameDataManager.setVal(G_DataType.TOTAL_SCORE, BRAREDORInterface.instance.GetPlayerRunScoreWithAdd());

		LogHelper.intance.switchLevel();
		AldeniaManager.instance.logSender.sendPlayLog(result);
		LogHelper.intance.restoreLevel();
	}

	public void StopBGMWhenModelLevelGameOver()
	{
        BRAREDORInterface.instance.SaveGameStateAndPause();
		MusicManager.instance.StopBGM();
	}

	public void BackModelLevelListAndShow(){
		UIMain.Show();
	}

	public void PlayGameResultVoice(){
		MusicManager.instance.PlayGameOver();
	}

	public void OnReachStar(int star){

		// Star combos appear only for star values below 3. Each uses the coin reward type with a
		// value of 100, so reaching star 3 or higher shows nothing.
		if(star < 3){
			GameRunUI.instance.ShowCombo(ComboType.Star, RewardType.Coin, star, 100);
		}
	}

	public void PlayMusic(PlayMusicID type){
		// Any PlayMusicID value not listed below plays no sound.
		switch (type) {
		case PlayMusicID.PLAY_BUTTON_CLICK:{
			MusicManager.instance.PlayButtonClick();
			break;
		}
		case PlayMusicID.PLAY_BACK_BUTTON_CLICK:{
			MusicManager.instance.PlayBackButtonClick();
			break;
		}
		case PlayMusicID.PLAY_GAT_REWARD:{
			MusicManager.instance.PlayGetReward();
			break;
		}
		case PlayMusicID.PLAY_CHANGE_PAGE:{
			MusicManager.instance.PlayChangePage();
			break;
		}
		}
	}

	public void ShowPropUI(){
	}

	public int GetCoinAdd(bool withAdd){
		// withAdd picks the per-round coin total that includes the bonus; otherwise it returns the
		// amount from GetPlayerSingleRoundCurrencyAdd.
		if(withAdd) {
			return BRAREDORInterface.instance.GetPlayerSingleRoundCurrencyWithAdd(ItemID.ITEM_COIN);
		} else {
			return BRAREDORInterface.instance.GetPlayerSingleRoundCurrencyAdd(ItemID.ITEM_COIN);
		}
	}

	public bool ShowFingerInButton(){
		return DataController.instance.GetShowFingerInButton();
	}

	public void ShowUpgradeAll(){
        UpgradeAllUI.Show(2000);
	}

	public bool ShowUpgradeBtnInLevelDesc(int level){
		return DataController.instance.GetIsTryShowButtonInLevelDescPanel(level);
	}

    public bool DropBox()
    {
        return DataController.instance.ShowDropBox();
    }

    public string GetDropBoxRate()
    {
        return DataController.instance.GetDropBoxRate();
    }

    public float getRewardNumic()
    {
        return AdditionManager.instance.CalcRewardNumicResult();
    }

    public float getRewardRate()
    {
        return AdditionManager.instance.CalcRewardRateResulet();
    }

    public float getLettryFreeNumic()
    {
        return AdditionManager.instance.CalcLettryFreeResult();
    }

    public ItemID getRoleItemID()
    {
        // The current role id is cast directly to ItemID, and setRoleItemID casts it back. Role
        // ids and item ids therefore share the same numbers.
        return (ItemID)RoleManager.instance.curRoleID;
    }

    public void setRoleItemID(ItemID v)
    {
        RoleManager.instance.curRoleID = (int)v;
    }

    public bool startSpeak(int speakId, CallBack_Void_B c)
    {
        return UISpeak.Show(speakId, c);
    }

    public string getSpriteName(int st)
    {
        return MethodHelper.getItemSpriteName(st);
    }

    public void clearAllStar()
    {
        UIBigWheelManager.instance.clearAllStars();
    }

    public Item GetCardVipReward()
    {
        return DataController.instance.GetCardVipReward();
    }

    public string GetPayItemAnnotate(PayConfigItem payItem)
    {
        return DataController.instance.GetAnnotateText(payItem);
    }

    public CardType GetRewardShowType(CardType defaultVal)
    {
        return DataController.instance.GetRewardShowType(defaultVal);
    }

    public void ShowNotice(string message, string payAnnotate, CallBack_Void_B onPageResult)
    {
        NoticeUI.Show(message, onPageResult);
    }

    public void showSecondGame()
    {
        // The balloon package opens here only when progress slot 0 reports false.
        if (!CallsManager.instance.getBollonProgress(0))
        {
            BallonPackageUI.Show();
        }
    }

    public int getCurRoleID()
    {
        return RoleManager.instance.curRoleID;
    }

    public void ShowGameBuy(int id, int type)
    {
        UIGameBuy.Show(id, type);
    }

    public void setGameBuyShow(bool bl)
    {
        // The flag is saved as 1 or 0 under "game_buy_show". isGameBuyShow reads it with a default
        // of 0, so an unset flag counts as false.
        PlayerUtils.Save("game_buy_show", bl ? 1 : 0);
    }

    public bool isGameBuyShow()
    {
        return PlayerUtils.GetInt("game_buy_show", 0) == 1;
    }

    public int getGameBuyID()
    {
        // Reads the same "game_buy_id" key that setGameBuyID writes.
        return PlayerUtils.GetInt("game_buy_id");
    }

    public void setGameBuyID(int id)
    {
        PlayerUtils.Save("game_buy_id", id);
    }

    public void ShowGameBuyRole(int role, int type)
    {
        UIGameBuyRole.Show(role, type);
    }

    public bool ShowBallonPackage(CallBack_Void_B c)
    {
        // Opens the package when either progress slot 0 or slot 1 is false, and returns whether it
        // was shown; the callback c is handed to BallonPackageUI.
        if((!CallsManager.instance.getBollonProgress(0)) || (!CallsManager.instance.getBollonProgress(1)) ){
            BallonPackageUI.Show(c);
            return true;
        }
        return false;
    }

    public void ShowUIMain()
    {
        UIMain.Show();
    }

    public void ShowVIP(int level = -1, int depth = -1)
    {
        // A level or depth of -1 means the caller gave no value; both are passed to UIVIP.Show
        // unchanged.
        UIVIP.Show(level, depth);
    }

    public void ShowCompanion(bool isGame, CallBack_Void callback)
    {
        UICompanion.Show(isGame, callback);
    }

    public void getTimeLimitedItem(Item item)
    {
        // The time-limited item goes through FFGameHelper together with ItemManager.instance
        // instead of ItemManager.AddItem.
        FFGameHelper.AddItemWithTimeLimitedRole(ItemManager.instance, item);
    }
}
