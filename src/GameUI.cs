/*
 * Runs the in-run HUD: OnEnable and OnDisable pair up button and event listeners, Start's init
 * loads level data and bonus rates, and Update refreshes score, distance and several cooldown
 * timers every frame. Calls from game code update the countdown, boss, bullet, progress and effect
 * widgets, which are fields set in the Inspector. Remote-control keys are turned into swipes or a
 * skill-button press when DataController.is_IPTV is set. Offer buttons for a weapon, pet, rider
 * and flying equipment pause play, open a shop or preview screen, and resume in that screen's
 * callback. Awake sets the static instance, and init must run before any method that reads
 * levelMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ValbeVo.FF;
using DG.Tweening;
using VelreNixSDK;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ValbeVo;

/// <summary>
/// The OnPressed overrides return false whenever DataController.is_IPTV is off, and true only when
/// they handled the key themselves.
/// </summary>
public class GameUI : IptvPanel
{
	public Button PauseButton;
	
	public Button RiderSkillButton;

	public Button PetSkillButton;

	public Button RoleSkillButton;
	
	public Button FlyEquipmentSkillButton;
	
	public Button WeaponPushButton;
	public Button GameWin;

	public Text RunScoreText;
	public Text CoinText;
	
	public ShowPlayerLife PlayerLife;
	public ShowSkillCD SkillCd;
	public GameUI_TimeCountDown CountDownTime;
	public GameUI_Ganong Ganong;
	public GameUI_BossWar BossWar;
	public GameUI_BulletState BulletState;
    public GameUI_LevelTargetProgress LevelProgress;
	public GameUI_RiderEffect RiderEffect;
	public GameUI_Shoot ShootUI;
	public WeaponEffect weaponEffect;
	public Image SceneMaskImage;

	/// <summary>
	/// SwithToGanongUI switches this area off and back on as the fade effect alternates.
	/// </summary>
	public GameObject MainUIArea;	//gameUI中不需要改变状态的物体集合

	public AnimationCurve FadeSceneCurve;
    public GameObject targetDescriptionArea;
    public Text targetDescriptionText;


    public UIModelHelper uiModel;
    public Text distance;
    public RectTransform modelDestPos;
	/// <summary>
	/// Holds the last value passed to RefreshTargetPoint, cut down to a whole number.
	/// </summary>
	public static int TargetPoint;
	
	#region 变量
	
	private ModelLevelMessage levelMessage;
	private AdditionCount addition;
	/// <summary>
	/// The run distance at which the pet egg is given. Update shows desDistance minus
	/// DynamicData.RunDistance as the remaining distance.
	/// </summary>
	public float desDistance = 3900;
	private int leftDistance=0;
	private bool isStartAni = false;
	private bool isShowModelCode = false;
	private bool isShowModel = false;
	/// <summary>
	/// Set in Awake, so if several GameUI objects exist, the last one to wake is the one held here.
	/// </summary>
	public static GameUI instance;
	
	#endregion
	
	#region Event

	/// <summary>
	/// These static events are shared by all panels. The boss events are wired in OnEnable and
	/// removed in OnDisable. OnGamePauseEvent is wired in Awake, so it is still handled while the
	/// panel is disabled.
	/// </summary>
	public static GamePauseEvent OnGamePauseEvent = new GamePauseEvent();
	public static BossShowEvent mOnBossShowEvent = new BossShowEvent();
	public static UnityEvent mOnBossEndEvent = new UnityEvent();

	#endregion
	
	/// <summary>
	/// The order of this list matters. Index 0 is the role skill, 1 the pet, 2 the rider and 3 the
	/// flying equipment, matching the switch cases in RandomSkill.
	/// </summary>
	private List<Button> skillBtns=new List<Button>();

	private List<int> skillIndex = new List<int>();
	/// <summary>
	/// Keeps the bullet factory's canFire value from before a pause, so OnGamePause can put it back
	/// afterwards.
	/// </summary>
	private bool _lastCanShootStateBackup;
	/// <summary>
	/// Flips on each PlayFadeSeceneEffect call. The first call passes false, which hides
	/// MainUIArea; the second call shows it again.
	/// </summary>
	private bool isFadeReverse = false;	//黑屏淡入淡出

	/// <summary>
	/// Set to false while the dragon guide finger is showing, which blocks the pause button and
	/// OnClose until OnclikDragonGuideFinger sets it back to true.
	/// </summary>
	private bool isCanClick = true;

	private Vector3 fingerPrePos = new Vector3(-286f,233f,0f);

	public GameObject dragonGuidFinger;
	public GameObject mask;
	
	public override void OnEnable()
	{
		base.OnEnable();
		// The list is rebuilt on every enable so that repeated enables don't add the same buttons
		// twice. It must stay in the index order that RandomSkill expects.
		skillBtns=new List<Button>();
		skillBtns.Add(RoleSkillButton);
		skillBtns.Add(PetSkillButton);
		skillBtns.Add(RiderSkillButton);
		skillBtns.Add(FlyEquipmentSkillButton);
		PauseButton.onClick.AddListener(OnPauseButtonClicked);
		RiderSkillButton.onClick.AddListener(OnSkillButtonClicked);
		WeaponPushButton.onClick.AddListener(OnWeanponPushButtonClick);
		GameWin.onClick.AddListener(OnGameSuccess);

		mOnBossShowEvent.AddListener(OnBossShowEvent);
		mOnBossEndEvent.AddListener(OnBossEndEvent);
		GameEventDispatcher.addListener("G_CollectionCoinEvent", OnCoinCollectEvent);
		// When the role is upgraded, initLifeNum runs again and resets the life display from the
		// new blood value.
		RoleManager.instance.OnRoleUpgradeEvent.AddListener(initLifeNum);
		PlayerLife.PlayerHealthDescEvent.AddListener(OnPlayerHurt);
		
		// These checks run on every enable, so the button states follow whatever was bought while
		// the panel was hidden.
		CheckIsShowRoleSkillButton();
		CheckPetSkillButton();
		CheckPushRider();
		CheckIsShowPushFly();


		// On the first enable, showTargetTip in Start shows the area again. On later enables it
		// stays hidden when the working level id is 0.
		if (GameDataManager.getVali(G_DataType.WorkingLevelId) == 0)
		{
			targetDescriptionArea.SetActive(false);
		}
		// Unity stops coroutines when the object is deactivated, so StartFlyBtnAnim can stop
		// halfway with the flag still true. This block snaps the button to its final position and
		// scale and clears the flag, so OnClickPushFly works again.
		if (Is_PushFlyBtnAnim)
		{
			objPushFlyBtn.transform.localPosition = m_PushFlyBtnPos;
			objPushFlyBtn.transform.localScale = Vector3.one;
			objPushFlyBtn.SetActive(true);
			Is_PushFlyBtnAnim = false;
		}
	}

	/// <summary>
	/// Removes exactly what OnEnable added. Keep the two methods in step, or each re-enable will
	/// add another copy of a handler.
	/// </summary>
	public override void OnDisable()
	{
		base.OnDisable();
		
		PauseButton.onClick.RemoveListener(OnPauseButtonClicked);
		RiderSkillButton.onClick.RemoveListener(OnSkillButtonClicked);
		WeaponPushButton.onClick.RemoveListener(OnWeanponPushButtonClick);
		GameWin.onClick.RemoveListener(OnGameSuccess);

		mOnBossShowEvent.RemoveListener(OnBossShowEvent);
		mOnBossEndEvent.RemoveListener(OnBossEndEvent);
		GameEventDispatcher.removeListener("G_CollectionCoinEvent", OnCoinCollectEvent);
		
		RoleManager.instance.OnRoleUpgradeEvent.RemoveListener(initLifeNum);
		PlayerLife.PlayerHealthDescEvent.RemoveListener(OnPlayerHurt);
	}

	/// <summary>
	/// The back or cancel key goes through OnClose, so it opens the pause menu unless the dragon
	/// guide is blocking clicks.
	/// </summary>
	public override void Cancel()
	{
		base.Cancel();
        OnClose();
	}

	private void OnPlayerHurt()
	{
		ShootUI.PlayHitFlash();
	}

	/// <summary>
	/// Hides this panel, then picks a result panel by working level id. Id 0 shows LevelSuccessUI
	/// and id 1 shows SavePartner_SuccessUI; any other id shows no result panel.
	/// </summary>
	public static void OnGameSuccess()
	{
		UIManager.instance.HidePanel(UIPanelNames.GameUI);
		switch (GameDataManager.getVali(G_DataType.WorkingLevelId))
		{
			case 0:	UIManager.instance.ShowPanel(UIPanelNames.LevelSuccessUI);
				break;
			case 1: UIManager.instance.ShowPanel(UIPanelNames.SavePartner_SuccessUI);
				break;
		}
	}
	
	/// <summary>
	/// If ShowPreDieUI returns true, that screen handles the death. Otherwise the resurrection
	/// panel opens 500 above the current top panel's z value so that it draws in front.
	/// </summary>
	public static void OnGameFail()
	{
        if (New_ClickResurrectionUI.ShowPreDieUI())
			return;
		UIManager.instance.ShowPanel(UIPanelNames.ResurrectionUI,UIManager.instance.GetTopPanelZ()+500);
	}
	
	private void OnSkillButtonClicked()
	{
		Debug.Log ("sendSkill");
	}
	
	/// <summary>
	/// Does nothing during the dragon guide or when the game is not running. Otherwise it tells the
	/// SDK, opens the pause panel above the top panel and pauses the game.
	/// </summary>
	private void OnPauseButtonClicked()
	{
        if (!isCanClick) return;
		if (BRAREDORInterface.instance.IsGameRunState())
		{
			SDKManager.instance.sdkInstance.OnGamePause();
			UIManager.instance.ShowPanel(UIPanelNames.GamePauseUI,UIManager.instance.GetTopPanelZ()+500);
			BRAREDORInterface.instance.PauseGame(false);
		}
	}
	
	/// <summary>
	/// Works like the pause button but opens no pause panel, because the weapon unlock dialog is
	/// shown instead.
	/// </summary>
	private void PauseGameForWeaponPush()
	{
		if (BRAREDORInterface.instance.IsGameRunState())
		{
			SDKManager.instance.sdkInstance.OnGamePause();
			BRAREDORInterface.instance.PauseGame(false);
		}

	}
	
	private void ResumeGame()
	{
		BRAREDORInterface.instance.ResumeGame();
	}
	
	public void Awake()
	{
		instance = this;
		OnGamePauseEvent.AddListener(OnGamePause);
	}

	public void OnDestroy()
	{
		OnGamePauseEvent.RemoveListener(OnGamePause);
	}

	/// <summary>
	/// A false argument saves canFire and turns firing off; true puts the saved value back. Calls
	/// must alternate false then true, because a second false in a row would overwrite the backup
	/// with the value that was already turned off.
	/// </summary>
	private void OnGamePause(bool pause)
	{
		if (!pause)
		{
			_lastCanShootStateBackup = ShootUI.playerShootInputManager.ControledPlayerBulletFactory.canFire;
			ShootUI.playerShootInputManager.ControledPlayerBulletFactory.canFire = false;
		}
		else
		{
			ShootUI.playerShootInputManager.ControledPlayerBulletFactory.canFire = _lastCanShootStateBackup;
		}
	}

	/// <summary>
	/// On IPTV, each direction key stops the shoot guide, calls KillEnemy(20) and sends the
	/// matching swipe. The Down, Left and Right overrides below follow the same pattern.
	/// </summary>
	public override bool OnPressedUp()
	{
		if (!DataController.is_IPTV)
		{
			return false;
		}
		StopShootGuid();
		BRAREDORInterface.instance.mInf.KillEnemy(20);
		BRAREDORInterface.instance.mInf.HandleSwipe((int)Direction.UP);
		return true;
	}
	
	public override bool OnPressedDown()
	{
		if (!DataController.is_IPTV)
		{
			return false;
		}
		StopShootGuid();
		BRAREDORInterface.instance.mInf.KillEnemy(20);
		BRAREDORInterface.instance.mInf.HandleSwipe((int)Direction.DOWN);
		return true;
	}
	
	public override bool OnPressedLeft()
	{
		if (!DataController.is_IPTV)
		{
			return false;
		}
		StopShootGuid();
		BRAREDORInterface.instance.mInf.KillEnemy(20);
		BRAREDORInterface.instance.mInf.HandleSwipe((int)Direction.LEFT);
		return true;
	}
	
	public override bool OnPressedRight()
	{
		if (!DataController.is_IPTV)
		{
			return false;
		}
		StopShootGuid();
		BRAREDORInterface.instance.mInf.KillEnemy(20);
		BRAREDORInterface.instance.mInf.HandleSwipe((int)Direction.RIGHT);
		return true;
	}
	/// <summary>
	/// Checks in order of priority. First comes the rider guide step, while its button is
	/// interactable. Then the role-skill guide, when the role skill can be used. Otherwise it stops
	/// the shoot guide and tries RandomSkill, and still returns false even if a skill fired.
	/// </summary>
	public override bool OnPressedConfirm()
	{
		if(!DataController.is_IPTV)
		{
			return false;
		}

		if (Is_GuideRiderSkill && RiderSkillButton.interactable)
		{
			SkillCd.OnSkillButtonClicked();
			m_RiderBtnGuideManager.ShowNextStep();
			return true;
		}

		if (Is_Guide)
		{
			if (BRAREDORInterface.instance.mInf.CanUseRoleSkill(1))
			{
				OnClickRoleSkillButton();
				return true;
			}
		}
		StopShootGuid();
		RandomSkill();
		return false;
	}
	/// <summary>
	/// Collects the buttons that are both interactable and active, then tests them in list order
	/// and presses the first one whose skill can be used. For example, with candidates [0,2], if
	/// the role skill fails and the rider passes, button 2 is invoked. If none passes, it returns
	/// false.
	/// </summary>
	public bool RandomSkill()
	{
		Item firstItem = ItemManager.instance.GetItem(ItemID.Diamond);
		if (!BRAREDORInterface.instance.mInf.IsGameRunState())
			return false;
		if (skillBtns.Count <= 0)
			return false;
		skillIndex=new List<int>();
		int skillCount=skillBtns.Count;
		for (int i = 0; i < skillCount; i++)
		{
			if (skillBtns[i].interactable && skillBtns[i].gameObject.activeInHierarchy)
				skillIndex.Add(i);
		}

		if (skillIndex == null || skillIndex.Count == 0)
			return false;
		bool res = false;
		int tryCount = -1;
		do
		{
			// Once the last candidate has been tested, tryCount is set to -1 to mean that nothing
			// was found, and res is set only to leave the loop.
			if (tryCount >= skillIndex.Count - 1)
			{
				tryCount = -1;
				res = true;
				break;
			}

			tryCount++;

			switch (skillIndex[tryCount])
			{
				case 0:
					res= BRAREDORInterface.instance.mInf.CanUseRoleSkill(1);
					break;
				case 1:
					// With no pet, res stays false and the loop moves on to the next candidate.
					// Case 3 does the same when there is no flying equipment.
					if (PetManager.instance.curPetId < 0) break;
					res= BRAREDORInterface.instance.mInf.CanUsePetSkill();
					break;
				case 2:
					// Passes the current rider's offset from ItemIDCustom.Rider rather than its
					// full item id.
					res= BRAREDORInterface.instance.mInf.CanUseDriverSkill(RiderManager.instance.curRiderId-(int)ItemIDCustom.Rider);
					break;
				case 3:
					if (FlyEquipmentManager.instance.CurFlyEquipment < 0) break;
					res = BRAREDORInterface.instance.mInf.CanUseFlySkill();
					break;
			}
		} while (!res);

		if (tryCount == -1)
			return false;

		// Invoking onClick runs the same handler that a tap on the button would run, including its
		// cooldown setup.
		skillBtns[skillIndex[tryCount]].onClick.Invoke();
		Debug.LogError("TryCount : " + tryCount + "  SkillIndex: " + skillIndex[tryCount]);
		return true;
	}
	
	/// <summary>
	/// Does nothing unless a shoot guide is running. In that case it sets Time.timeScale back to 1
	/// before stopping the guide.
	/// </summary>
	public void StopShootGuid()
	{
		if (Gameui_ShootGuid.instance != null && Gameui_ShootGuid.instance.isGuiding == true)
		{
			Time.timeScale = 1f;
			Gameui_ShootGuid.instance.StopGuid();
		}
	}

	public void Start()
	{
		init();
	}
	
	/// <summary>
	/// addition and levelMessage are assigned first because showTargetTip and
	/// CheckIsShowFlySkillButton read levelMessage. Until addition is set, Update and the coin
	/// handler leave the score and coin text unchanged.
	/// </summary>
	private void init(){
		addition=AdditionManager.instance.CalcCount();
		levelMessage = ModelLevelManager.instance.getModelLevelMessage();
		StartCoroutine(showTargetTip());
		SceneMaskImage.gameObject.SetActive(false);
		initLifeNum();
		showPetEgg();
		// The weapon offer button is shown only while the weapon is not owned and DataController's
		// IsShowWeaponBtn flag is set.
		WeaponPushButton.transform.parent.gameObject.SetActive(IsShowWeanponPushBtn());

		CheckIsShowFlySkillButton();
	}

	/// <summary>
	/// Shows the egg model and its distance label when LevelStepManager asks for it. isShowModel
	/// then lets Update count the distance down.
	/// </summary>
	private void showPetEgg()
	{
		isCanClick = true;
		if (LevelStepManager.instance.IsShowPetModel)
		{
			isShowModel = true;
			uiModel.gameObject.SetActive(true);
			distance.gameObject.SetActive(true);
			uiModel.init(ItemManager.instance.GetItem((int) ItemID.PetEggHorse),false,EggState.Egg);
			distance.text = desDistance+"米后\n获得";

		}
		else
		{
			isShowModel = false;
		}
	}
	/// <summary>
	/// Reads the role's blood value, stores it as LifeNum and passes true, so the value is also
	/// used as the maximum life.
	/// </summary>
	public void initLifeNum()
	{
		int life = RoleManager.instance.getRoleAttr().getBlood();
		GameDataManager.setVal(G_DataType.LifeNum, life);
		setLeftLife(life, true);
	}

	public void setLeftLife(int health, bool isInitMaxBlood = false)
	{
		PlayerLife.setLifeNum(health, isInitMaxBlood);
	}

	/// <summary>
	/// The panel grows from scale 0 with an elastic ease, shows the target text for 3 seconds, then
	/// turns 90 degrees on the x axis over 0.5 seconds. Only for working level id 0 is the progress
	/// bar set up and the area hidden; for other ids it stays active in its turned position.
	/// </summary>
	IEnumerator showTargetTip()
	{
		targetDescriptionArea.transform.DOScale(0f, 0.5f).From().SetEase(Ease.OutElastic);
		targetDescriptionArea.SetActive(true);
		// The config text holds literal backslash-n pairs, and these are replaced with real line
		// breaks.
		targetDescriptionText.text = levelMessage.getTargetDescription(2).Replace("\\n", "\n");

		yield return new WaitForSeconds(3f);

		targetDescriptionArea.transform.DOLocalRotate(Vector3.right*90f, 0.5f);

		yield return new WaitForSeconds(0.5f);

		if (GameDataManager.getVali(G_DataType.WorkingLevelId) == 0)
		{
			LevelProgress.Init(levelMessage);
			targetDescriptionArea.SetActive(false);
		}
		
    }

	/// <summary>
	/// Ignored until init has set addition. After that, the stored coin total goes through calcCoin
	/// each time a coin is collected.
	/// </summary>
	public void OnCoinCollectEvent(object sender, GameEvent evt)
	{
		if (addition != null)
		{
			CoinText.text = calcCoin(GameDataManager.getVali(G_DataType.COIN)).ToString();
		}
	}
	
	public void Update()
	{
		if(addition!=null)
		{
			RunScoreText.text = calcScore(DynamicData.RunScore).ToString();
		}

		if (isShowModel)
		{
			// Example: with desDistance 3900 and a run distance of 1200.7, the label shows 2699.
			leftDistance = (int)(desDistance - DynamicData.RunDistance);
			if (leftDistance > 0)
			{
				distance.text = leftDistance+"米后\n获得";
			}
			else
			{
				// isStartAni makes sure the free egg is given and the animation starts only once.
				// Clearing isShowModel also stops this block from running again.
				if (!isStartAni)
				{
					isShowModel = false;
					isStartAni = true;
					
					if (LevelStepManager.instance.GiveFreePetById((int)ItemID.PetEggHorse))
					{
						if (!LevelStepManager.instance.IsGiveHorsePetEggFree)
						{
							LevelStepManager.instance.IsGiveHorsePetEggFree = true;
						}
						
					}
					
					StartModelAni();
				}
			}
		}
		// These updaters run every frame. The role and pet timers advance only while the game is
		// running.
		UpdateRoleSkill();
		UpdatePetSkillCD();
		UpdateShowAndHidePetModel();
		UpdateFlySkilCD();
		UpdateCheckCanClickPush();
	}
	#region 事件监听
	private void OnBossShowEvent(int bossid)
	{
		// Boss id 3 hides the whole skill button area until OnBossEndEvent restores it.
		if(bossid == 3)
		{
			SkillCd.ButtonArea.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// If the skill buttons should be active, the rider skill state and its cooldown are reset
	/// before the area is shown again. Otherwise the area stays hidden.
	/// </summary>
	private void OnBossEndEvent()
	{
		if(ShowSkillCD.SkillButtonActiveState)
		{
			SkillCd.OnRiderDie();
			SkillCd.ResetSkillCD();
		}
		SkillCd.ButtonArea.gameObject.SetActive(ShowSkillCD.SkillButtonActiveState);
	}
	#endregion
	/// <summary>
	/// Hides the distance label, plays the reward sound and moves the model to modelDestPos over
	/// 1.3 seconds. OnFinishedModelAni then hides it.
	/// </summary>
	private void StartModelAni()
	{
		Transform tra = uiModel.transform;
		distance.gameObject.SetActive(false);
		MusicManager.instance.PlayGetReward();
		tra.DOLocalMove(modelDestPos.localPosition, 1.3f).OnComplete((OnFinishedModelAni));
	}

	void OnFinishedModelAni()
	{
		uiModel.gameObject.SetActive(false);
	}

	/// <summary>
	/// The score is multiplied by the bonus rate plus one, the flat bonus is added, and the result
	/// is cut down to an integer. Example: 1000 with rate 0.2 and flat 50 gives 1250.
	/// </summary>
	private int calcScore(float score)
	{
		float scoreRate=score;
		scoreRate*=(1+addition.scoreAddRateValue);
		scoreRate+=addition.scoreAddNumicValue;
		return (int)scoreRate;
	}

	/// <summary>
	/// Works like calcScore but uses the coin bonus values. Example: 37 coins with rate 0.5 and
	/// flat 0 gives 55.5, which becomes 55.
	/// </summary>
	private int calcCoin(float coin)
	{
		float coinRate=coin;
		coinRate*=(1+addition.coinAddRateValue);
		coinRate+=addition.coinAddNumicValue;
		return (int)coinRate;
	}

	public void GameUI_TimeCountDown(int npcType, int iconType,
		float timeCurrVal, float debuffCurrVal, float debuffTotalVal)
	{
		CountDownTime.ActiveCountTime(npcType, iconType,
			timeCurrVal,  debuffCurrVal,  debuffTotalVal);
	}

	public void RefreshLeftTimeAndDebuff(float timeCurrVal, float debuffCurrVal, bool isRemove)
    {
		CountDownTime.RefreshLeftTimeAndDebuff(timeCurrVal, debuffCurrVal, isRemove);

    }

	public void OnDebuffEnd(bool isSuccess)
    {
		CountDownTime.onDebuffEnd(isSuccess);
	}

	public void GameUI_PickUpBuffItem(float AddTime, Vector3 pos)
	{
		CountDownTime.pickUpDecDebuffCount(AddTime,pos);
	}
	
	public void GameUI_InitGanong()
	{
		Ganong.StartGanong();
	}

	public bool isGanongFull()
	{
		return Ganong.isFull();
	}

	/// <summary>
	/// A bossId of -1 refreshes the boss already shown; any other id starts a new boss appearance
	/// with that blood and time.
	/// </summary>
	public void GameUI_RefreshBossState(float blood, float leftTime, int bossId = -1)
	{
		if (bossId != -1)
		{
			BossWar.OnBossAppear(bossId, blood, leftTime);
		}
		else
		{
			BossWar.RefreshBossState(blood, leftTime);
		}
	}

	/// <summary>
	/// The white mask starts fully transparent and goes toward white, with FadeSceneCurve as the
	/// ease shaping how it brightens and fades, and it is hidden when the tween ends. Halfway
	/// through, the UI is switched so the change happens under the mask.
	/// </summary>
	public void PlayFadeSeceneEffect(float duration)
	{
		if (SceneMaskImage != null)
        {
			SceneMaskImage.color = new Color(1f, 1f, 1f, 0f);
			SceneMaskImage.gameObject.SetActive(true);
			SceneMaskImage.DOColor(Color.white, duration).SetEase(FadeSceneCurve).OnComplete(() => { SceneMaskImage.gameObject.SetActive(false); });
        }

		// Passes the current flag and then flips it, so the calls alternate between entering and
		// leaving the mode. Example: the first call hides MainUIArea and shows the boss-war
		// background effect; the second call reverses both.
		StartCoroutine(SwithToGanongUI(duration*0.5f,isFadeReverse));
		isFadeReverse = !isFadeReverse;
    }

	IEnumerator SwithToGanongUI(float delay,bool reverse)
	{
		yield return new WaitForSeconds(delay);

		MainUIArea.SetActive(reverse);
		BossWar.SwithToGanongModeUI(reverse);
		if (reverse)
		{
			UIManager.instance.HidePanel(UIPanelNames.GameUI_BossWarBkgEffect, true);
		}
		else
		{
			UIManager.instance.ShowPanel(UIPanelNames.GameUI_BossWarBkgEffect);
		}
	}

	public void GameUI_BossWarEnd(bool isSuccess)
	{
		BossWar.BossWarEnd(isSuccess);
	}

	/// <summary>
	/// In working level 0, only levels of type 6 move the boss blood bar. For any other working
	/// level id it is always moved.
	/// </summary>
	public void GameUI_RefreshBossBloodUI(Vector3 RolePos)
	{
		int levelId = GameDataManager.getVali(G_DataType.WorkingLevelId);
		if (levelId == 0)
		{
			ModelLevelMessage levelMsg = ModelLevelManager.instance.getModelLevelMessage(ModelLevelManager.instance.CurLevelID);
			if (levelMsg.levelType != 6)
            {
				return;
			}
		}

		BossWar.RefreshBossBloodUIPos(RolePos);
    }

	public void GameUI_ShowDamageToBoss(int damage)
    {
		BossWar.ShowBossHurtDamage(damage);
	}

	public void GameUI_RefreshBulletState(int bulletType, float leftTime, bool isInit = false)
    {
		// A time of zero or less ends the bullet state even when isInit is true.
		if (leftTime <= 0)
		{
			BulletState.BulletTimeOver();
		}
		else if (isInit)
		{
			BulletState.InitBulletState(bulletType, leftTime);
		}
		else
        {
			BulletState.RefreshBulletState(bulletType, leftTime);
		}
	}

	/// <summary>
	/// Sends the same value to the static TargetPoint, the progress bar and the shoot UI.
	/// </summary>
	public void RefreshTargetPoint(float point)
    {
		TargetPoint =  (int)point;
        LevelProgress.RefreshPoint(point);
		ShootUI.TryRefreshTargetPoint(point);
	}


	/// <summary>
	/// This overload lets the progress bar animate with the level's icon. The private overload with
	/// a string argument below creates its own flying image instead.
	/// </summary>
	public void startGetCollectionAni(Vector3 pos)
	{
		LevelProgress.startGetCollectionAni(levelMessage.iconSpriteName,pos);
	}

	public void PlayRiderSkillEffect(int RiderId, float EffectDuration)
	{
		RiderEffect.PlayRiderSkillEffect(RiderId, EffectDuration);
	}

	/// <summary>
	/// Blocks the pause button, shows the mask and moves the finger in. Its click component stays
	/// off until the move finishes, so it can't be tapped early.
	/// </summary>
	public void ShowDragonSkillGuid()
	{
		isCanClick = false;
		dragonGuidFinger.GetComponent<ClickFigerObject>().enabled = false;
		dragonGuidFinger.SetActive(true);
		mask.SetActive(true);

		dragonGuidFinger.transform.localPosition = fingerPrePos;
		Vector3 des = new Vector3(39, -14, 0);

		dragonGuidFinger.transform.DOLocalMove(des, 1.5f).SetEase(Ease.OutCubic).OnComplete(FinishFingerMove);

	}

	/// <summary>
	/// Turns the finger's click component back on and resets the skill cooldown so the guided skill
	/// can be used right away.
	/// </summary>
	private void FinishFingerMove()
	{
		dragonGuidFinger.GetComponent<ClickFigerObject>().enabled = true;

		SkillCd.ResetSkillCD();
	}

	/// <summary>
	/// Looks up the child object named "ShootUI" by name. In levels of type 1, 2 and 14 the
	/// progress bar is shown only while the shoot UI is hidden, and hidden while it is shown. Needs
	/// levelMessage from init.
	/// </summary>
	public void isShowShootUI(bool isShow = true)
    {
		ShootUI.transform.Find("ShootUI").gameObject.SetActive(isShow);
		if (levelMessage.levelType == 1 || levelMessage.levelType == 2 || levelMessage.levelType == 14)
		{
			LevelProgress.gameObject.SetActive(!isShow);
			LevelProgress.IsShowInGame = !isShow;
		}
	}


	public void ShowWeaponEffect()
	{
		weaponEffect.Show();
	}

	/// <summary>
	/// Shows the weapon offer button and sets the flag that IsShowWeanponPushBtn reads, so the
	/// button still shows after init runs again.
	/// </summary>
	public void CompleteShowWeaponEffect()
	{
		WeaponPushButton.transform.parent.gameObject.SetActive(true);
		DataController.instance.IsShowWeaponBtn = true;
		BRAREDORInterface.instance.mInf.SetTutorialManagerInputGesture(Gesture.WeaponGetShow);
	}

	private IEnumerator ResetSpeed()
	{
		yield return new WaitForSeconds(2);

		BRAREDORInterface.instance.mInf.ReSetPlayerSpeed();
	}

	/// <summary>
	/// Ends the dragon guide: clicks are allowed again, the tutorial gets the gesture, and the
	/// finger and mask are hidden.
	/// </summary>
	public void OnclikDragonGuideFinger()
	{
		Debug.LogError("OnclikDragonGuideFinger");
		isCanClick = true;
		BRAREDORInterface.instance.mInf.SetTutorialManagerInputGesture(Gesture.DragonGuid);
		dragonGuidFinger.SetActive(false);
		mask.SetActive(false);
	}

    /// <summary>
    /// Called from Cancel and when the app comes back to the foreground. It opens the pause menu
    /// unless the guide is blocking clicks.
    /// </summary>
    private void OnClose()
    {
        if (!isCanClick) return;
        OnPauseButtonClicked();
    }
    

	#region UIAnimate
	/// <summary>
	/// These methods appear in the component's Inspector context menu for previewing effects in the
	/// editor.
	/// </summary>
	[ContextMenu("fade")]
	public void test()
    {
		PlayFadeSeceneEffect(3f);
    }

	[ContextMenu("riderEffect")]
	public void test2()
	{
		PlayRiderSkillEffect(0,3f);
	}
	[SpaceAttribute]
	public float MoveFadeDuration=1;
	public float InitScale = 1;
	public float MaxScale = 2;
	public float EndScale = 1;

	[HowinInspectorLabel("画布对象")]
	[HowinInspectorBoxStart(true)]
	public float MoveUpDuration;
	public Vector3 MoveUpVec;
	public Ease MoveUpCurve;

	[SpaceAttribute]
	public float StayDelay;

	public Ease ModeFadeEase_Move;
	public Ease ModeFadeEase_Scale;
	public Ease ModeFadeEase_Fade;
	[SpaceAttribute]
	public GameObject CollectionImagePrefab;

	[HowinInspectorBoxEnd]
	[HowinInspectorLabel("动画目标点")]
	public Transform AniTargetPoint;

	/// <summary>
	/// Creates one image under AniTargetPoint at the screen position of the world point. The move,
	/// scale and fade are all inserted at time 0 with StayDelay, so they start together. The image
	/// is destroyed when the fade completes.
	/// </summary>
	private void startGetCollectionAni(string item, Vector3 pos)
	{
		Transform AniTrans;
		AniTrans = GameObject.Instantiate(CollectionImagePrefab).transform;
		AniTrans.SetParent(AniTargetPoint, false);
		AniTrans.localScale = InitScale * Vector3.one;
		AniTrans.position = FFGameHelper.WorldToCameraWorldPos(UIHelpGetCanvas.GetCanvas().worldCamera, pos);

		Image image = AniTrans.GetComponent<Image>();
		ImageUtil.SetSprite(image, item);

		Sequence MoveFadeSequence = DOTween.Sequence();
		MoveFadeSequence.Append(AniTrans.DOMove(AniTargetPoint.position, MoveFadeDuration).SetEase(ModeFadeEase_Move).SetDelay(StayDelay));
		MoveFadeSequence.Insert(0, AniTrans.DOScale(EndScale, MoveFadeDuration).SetEase(ModeFadeEase_Scale).SetDelay(StayDelay));
		MoveFadeSequence.Insert(0, image.DOFade(0, MoveFadeDuration).SetEase(ModeFadeEase_Fade).OnComplete(() =>
		 {
			Destroy(AniTrans.gameObject);
		 }));
	}

	/// <summary>
	/// Only ids in the common collection range are animated. The sprite comes from the item at id
	/// plus the CollectionItemBase offset; ids outside the range are ignored.
	/// </summary>
	public void startPlayGetCollection(int id, Vector3 pos)
	{
		const int IdOffSet = (int)ItemID.CollectionItemBase;
		if (id >= (int)ItemID.CommonCollectionItem && id <= (int)ItemID.CommonCollectionItemEnd)
		{
			startGetCollectionAni(ItemManager.instance.GetItem(id + IdOffSet).spriteName, pos);
		}
	}
	#endregion

	//---------------------------------------武器购买相关
	private bool IsShowWeanponPushBtn()
	{
		// Both the offer button and its click handler work with this one fixed weapon id.
		int weaponEquipmentID1 = (int)ItemID.野蛮掌;

        Weapon w = WeaponManager.instance.getWeapon(weaponEquipmentID1);
        return !w.isGet() && DataController.instance.IsShowWeaponBtn;
    }

	/// <summary>
	/// Only works while the game is running, and an owned weapon just shows a tip. Otherwise the
	/// game is paused and, if the item count is zero or less, the unlock dialog opens with
	/// OnCallBack as its answer.
	/// </summary>
	public void OnWeanponPushButtonClick()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "游戏中界面", "武器解锁", "");
		if (!BRAREDORInterface.instance.mInf.IsGameRunState()) return;

		int weaponEquipmentID1 = (int)ItemID.野蛮掌;

        Weapon payData = WeaponManager.instance.getWeapon(weaponEquipmentID1);

		if (payData.isGet())
		{
			UIManager.instance.showAlertTip("已获得" + payData.Iitem.name);
			return;
		}
		PauseGameForWeaponPush();
		if (payData.Iitem.Count <= 0)
		{
			UnLockItemHintUI.isCloseUI = false;

			Item itm = ItemManager.instance.GetItem(weaponEquipmentID1);

			int configIDUnlock = payData.getPayConfigIDUnlock();
			UnLockItemHintUI.Show(itm,
								configIDUnlock,
			OnCallBack,
			PayPosCustom.游戏内推送解锁武器,
								null);
		}
																
		// On confirm, the payment runs, and its success callback resumes play, hides the dialog if
		// it is still shown, switches to WEAPON4 and hides the offer button. On decline, the game
		// simply resumes.
		void OnCallBack(bool isConfirm)
		{
			if (isConfirm)
			{
				AldeniaManager.instance.logSender.SendPageLog(false, "推送物品界面_游戏中界面", "购买按钮", payData.Iitem.name);
				IPayData wPayData = payData;
				DealReason failReason = DealReason.无;
				PayPosCustom location = PayPosCustom.游戏内推送解锁武器;
				GameHelper.dealPay(wPayData, failReason, location, ()=>
				{
					ResumeGame();
					if (UnLockItemHintUI.instance != null && UnLockItemHintUI.instance.gameObject.activeInHierarchy)
					{
						UIManager.instance.HidePanel(UIPanelNames.UnLockItemHintUI, true);
					}

					BRAREDORInterface.instance.mInf.ChangeWeaponAfterBuyWeapon((int)WeaponType.WEAPON4);
					WeaponPushButton.transform.parent.gameObject.SetActive(false);
				});
			}
			else
			{
				ResumeGame();
			}
		}
	}
	//---------------------------------------

	#region 机甲熊大相关
	public GameObject objRoleSkillButton;
	/// <summary>
	/// The highlight used for the role-skill guide; it is hidden when the guide click is used.
	/// </summary>
	public GameObject objEffectSkillButton;
	public Image imgSkillCD;
	/// <summary>
	/// The role skill's cooldown in seconds, counted by UpdateRoleSkill.
	/// </summary>
	public float m_CDTime = 10;
	
	//引导
	public GuidManager m_GuidManager;
	private bool Is_Guide = false;
	[HowinInspectorLabel("机甲引导关卡设置")]
	public int m_GuideRoleSkillLevel = 2;
	//-------------------------

	//CD相关---
	private bool Is_CD = false;
	private float i_CDTime = 0f;
	//-----------

	public void OnClickRoleSkillButton()
	{
		// The guide branch resumes play if needed and uses the skill without checking the owned
		// count. The normal branch ignores clicks during cooldown, uses the skill when the run
		// item is owned, and otherwise pauses and opens PushMechaBear. After a purchase, it calls
		// itself again.
		if (Is_Guide)
		{
			if (!BRAREDORInterface.instance.IsGameRunState())
			{
				BRAREDORInterface.instance.ResumeGame();
			}
			
			Is_Guide = false;
			objEffectSkillButton.SetActive(false);
            bool re = BRAREDORInterface.instance.UseRoleSkill(1);

			if (!re)
			{
				UIManager.instance.showAlertTip("技能暂时不能使用");
				return;
			}

            // The button stays disabled until UpdateRoleSkill finishes the cooldown and enables it
            // again.
            RoleSkillButton.interactable = false;
            SetCDData(true);
            return;
		}
		else
		{
			AldeniaManager.instance.logSender.SendPageLog(false, "游戏中界面", "召唤机甲熊大按钮", "");
			if (Is_CD)
			{
				return;
			}
			
			Item runRoleItem=ItemManager.instance.GetItem((int)ItemID.机甲熊大Run);

			if (runRoleItem.Count > 0)
			{
				var result = BRAREDORInterface.instance.UseRoleSkill(1);
				if (!result)
				{
					UIManager.instance.showAlertTip("技能暂时不能使用");
					return; 
				}
				RoleSkillButton.interactable = false;
				SetCDData(true);
				return;
			}
			else
			{
				if (BRAREDORInterface.instance.IsGameRunState())
				{
					BRAREDORInterface.instance.PauseGame(false);
					PushMechaBear.Show((bool result)=>
					{
						if (!BRAREDORInterface.instance.IsGameRunState())
						{
							BRAREDORInterface.instance.ResumeGame();
						}


						if (result)
						{
							OnClickRoleSkillButton();
						}
					});
				}
			}
		}
	}
	
	/// <summary>
	/// Always hides the role skill button; nothing else in this class shows it again.
	/// </summary>
	private void CheckIsShowRoleSkillButton()
	{
		objRoleSkillButton.SetActive(false);
	}

	public void CheckRoleSkillButtonGuide()
	{
	}

	/// <summary>
	/// Resets the timer whenever the cooldown is turned on or off, so each cooldown starts from
	/// zero.
	/// </summary>
	private void SetCDData(bool _isCD)
	{
		imgSkillCD.gameObject.SetActive(_isCD);
		Is_CD = _isCD;
		i_CDTime = 0f;
	}

	/// <summary>
	/// Counts only while the game is running, so pauses don't use up cooldown time. Example: with
	/// m_CDTime 10 and 2.5 seconds passed, the overlay fill is 0.75.
	/// </summary>
	private void UpdateRoleSkill()
	{
		if (Is_CD)
		{
			if (BRAREDORInterface.instance.IsGameRunState())
			{
				i_CDTime += Time.deltaTime;
				if (i_CDTime >= m_CDTime)
				{
					SetCDData(false);
					RoleSkillButton.interactable = true;
				}
				else
				{
					imgSkillCD.fillAmount = 1f - (i_CDTime / m_CDTime);
				}
			}
		}

	}
	#endregion


	//全屏射击物品
	public GameObject objSpecialShootPoint;
	/// <summary>
	/// Converts a screen pixel position to an 800 by 1400 layout. Example: (540, 960) on a 1080 by
	/// 1920 screen becomes (400, 700).
	/// </summary>
	public void SetSpecialShootPoint(bool _IsShow,Vector3 _screenPos = default(Vector3))
	{
		objSpecialShootPoint.SetActive(_IsShow);
		if (_IsShow)
		{
			Vector3 _inScreenPos = new Vector3(_screenPos.x / Screen.width * 800f, (_screenPos.y / Screen.height * 1400f), 0f);
			objSpecialShootPoint.transform.localPosition = _inScreenPos;
		}
	}
	//-----------------

	#region 坐骑召唤相关
	public GuidManager m_RiderBtnGuideManager;
	public bool Is_GuideRiderSkill  = false;

	/// <summary>
	/// Does nothing while the skill area is hidden. Otherwise it resets the cooldown, starts the
	/// guide on the current canvas and pauses. The flag it sets makes the confirm key move the
	/// guide forward.
	/// </summary>
	public void ShowRiderGuide()
	{
		if (SkillCd.ButtonArea.activeInHierarchy)
		{
			SkillCd.ResetSkillCD();
			m_RiderBtnGuideManager.rootCanvas = UIHelpGetCanvas.GetCanvas();
			m_RiderBtnGuideManager.TryGuid();
			BRAREDORInterface.instance.PauseGame(false);
			Is_GuideRiderSkill = true;
			MusicManager.PlayOneShotUI(MusicManager.instance.m_GuideRiderMusic);
		}
	}
	#endregion

	#region 宠物召唤相关

	public Image imgPetSkillCD;
	public Image imgPetSkill;
	public GameObject objPetSkillBtn;
	public UIModelHelper m_PetUIModel;
	public Transform transModelFather;
	/// <summary>
	/// The pet and rider offers need a GameLevel item count of at least this value minus one; with
	/// the default of 5, that is 4.
	/// </summary>
	public int m_PetSkillLevelLock = 5;
	
	
	private void InitSetPetSkillCD()
	{
		Is_PetSkillCD = false;
		i_PetSkillCDTime = 0f;
		imgPetSkillCD.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hidden below the level threshold or when HaveBattleSkipCount is 1. With a pet whose skill is
	/// loaded, it shows the skill icon, unless the skill type is 6 or 7, which hides the button.
	/// Otherwise it shows the offer model. m_PushPetId is chosen once and then kept.
	/// </summary>
	public void CheckPetSkillButton(int _setPushId = -1)
	{
		InitSetPetSkillCD();

		Item itm=ItemManager.instance.GetItem(ItemIDCustom.GameLevel);
		if (itm.Count < m_PetSkillLevelLock - 1 || GameDataManager.getVali(G_DataType.HaveBattleSkipCount) == 1)
		{
			objPetSkillBtn.SetActive(false);
			return;
		}
		else
			GetPetSkill();
		
		if (m_PetSkill != null && PetManager.instance.curPetId > 0)
        {
			if (m_PetSkill.skillType == 6 || m_PetSkill.skillType == 7)
            {
				objPetSkillBtn.SetActive(false);
				return;
			}

			objPetSkillBtn.SetActive(true);
			imgPetSkill.gameObject.SetActive(true);
			ImageUtil.SetSprite(imgPetSkill, m_PetSkill.Iitem.spriteName);
			transModelFather.gameObject.SetActive(false);

		}
		
		else
		{
			objPetSkillBtn.SetActive(true);
			imgPetSkill.gameObject.SetActive(false);
			transModelFather.gameObject.SetActive(true);

			if (m_PushPetId <= 0)
			{
				int count = PetManager.instance.PetCount;
				int index;
				int DontShowCount = ServerSpecialControlManager.instance.GetDontShowCount(ServerSpecialControlType.宠物);
				if (_setPushId == -1)
				{
					if (count > DontShowCount)
					{
						// Keeps drawing random pet ids from PetEggDragon onward until IsCanShow
						// accepts one. The loop is entered only when PetCount is greater than the
						// don't-show count.
						do
						{
							index = UnityEngine.Random.Range(0, count);
							m_PushPetId = (int)ItemID.PetEggDragon + index;
						} while (!ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.宠物, m_PushPetId));
					}
				}
				else
				{
					m_PushPetId = _setPushId;
				}
				m_PetUIModel.init(m_PushPetId, false, false, true, -100);
			}
		}
	}

	public void OnClickPetSkillButton()
	{
		// Offer clicks are ignored for the first m_CanClickTime seconds, counted by
		// UpdateCheckCanClickPush.
		if(!Is_CanClickPushBtn){return;}

		if (Is_PetSkillCD)
		{
			UIManager.instance.showAlertTip("技能冷却中");
			return;
		}

		// Without a pet, the game pauses, the main camera and this panel are hidden and the
		// preview scene is shown for PetUI. The callback undoes each of these steps and reloads
		// the pet after a purchase or a trial.
		if (PetManager.instance.curPetId <= 0)
		{
			if (BRAREDORInterface.instance.IsGameRunState())
			{
				BRAREDORInterface.instance.PauseGame(true);
			}

			// The camera is cached because Camera.main only finds enabled cameras, so it could not
			// find this one again once it is disabled.
			m_MainCamera = Camera.main;
			m_MainCamera.enabled = false;
			UIManager.instance.HidePanel(UIPanelNames.GameUI);
			DemoSceneManager.instance.IsShowDemoScene(true);
			
			int id = m_PushPetId;
			CallBack_Void_B action = delegate (bool result) {

				if (!BRAREDORInterface.instance.IsGameRunState())
				{
					BRAREDORInterface.instance.ResumeGame();
				}

				m_MainCamera.enabled = true;
				UIManager.instance.ShowPanel(UIPanelNames.GameUI);
				DemoSceneManager.instance.IsShowDemoScene(false);

				if (result ||PetManager.instance.is_OnTrial )
				{
					BRAREDORInterface.instance.ReloadPet();
				}
			};
			PetUI.Show(id, action);
		}
		else
		{
			if (BRAREDORInterface.instance.UsePetSkill())
			{
				// The pet cooldown starts as soon as the skill is used and covers both the skill's
				// duration and its cooldown time.
				Is_PetSkillCD = true;
				PetSkillButton.interactable = false;
				i_PetSkillCDTime = 0f;
				imgPetSkillCD.gameObject.SetActive(true);
				GetPetSkill();
			}
			else
			{
				UIManager.instance.showAlertTip("该技能暂不能使用");
				return;
			}
		}
	}

	//技能CD相关-----
	
	private bool Is_PetSkillCD = false;
	private float i_PetSkillCDTime = 0f;


	//-----------------

	#region 获取技能
	//宠物
	private SkillV2 m_PetSkill;
	private Camera m_MainCamera;
	/// <summary>
	/// The pet id whose skill is cached in m_PetSkill. A change of pet makes GetPetSkill load the
	/// skill again.
	/// </summary>
	private int cur_PetId = 0;

	/// <summary>
	/// Loads the skill only when none is cached or the pet has changed. It then replaces the config
	/// skill with the copy that has bonuses applied. If the attribute is missing, it logs an error
	/// and keeps the old skill.
	/// </summary>
	private void GetPetSkill()
	{
		int curPetId=PetManager.instance.curPetId;
		if (curPetId > 0)
		{
			if (m_PetSkill == null || cur_PetId != curPetId)
			{
				cur_PetId = curPetId;
				PetAttribute pa=PetManager.instance.GetPetAttribute(cur_PetId);
				if (pa == null)
				{
					Debug.LogError("wrong");
					return;
				}
				m_PetSkill = SkillConfigManager.getSkill(pa.m_Config.m_SkillId);
				m_PetSkill = AdditionManager.instance.CalcSKillAddition(m_PetSkill.skillID,OwnerType.Pet);
				HowinLog.Log("UsePetSkill__skill before duration:" + m_PetSkill.duration + " CD :" + m_PetSkill.cdTime + " type:" + m_PetSkill.skillType);
			}
		}
	}
	#endregion


	//宠物CD
	private void UpdatePetSkillCD()
	{
		// Example: with duration 5 and cdTime 15, after 5 seconds the fill is 1 minus 5/20, which
		// is 0.75. The timer counts only while the game is running.
		if (Is_PetSkillCD)
		{
			if (BRAREDORInterface.instance.IsGameRunState())
			{
				i_PetSkillCDTime += Time.deltaTime;
				if (i_PetSkillCDTime >= m_PetSkill.duration + m_PetSkill.cdTime)
				{
					InitSetPetSkillCD();
					PetSkillButton.interactable = true;
				}
				else
				{
					imgPetSkillCD.fillAmount = 1f-(i_PetSkillCDTime / (m_PetSkill.duration+m_PetSkill.cdTime));
				}
			}
		}
	}

	//宠物显示-------
	private int m_PushPetId = 0;

	//模型相关----------
	[HowinInspectorLabel("宠物模型展示时间")]
	public float m_PetModelShowTime = 3f;

	/// <summary>
	/// How long the offer model stays off screen before sliding back in.
	/// </summary>
	[HowinInspectorLabel("宠物模型隐藏时间")]
	public float m_PetModelHideTime = 3f;

	[HowinInspectorLabel("移入移除动画时间")]
	public float m_PetModelMoveTime = 1f;

	public float m_PetSkillAnimTime = 1f;
	/// <summary>
	/// The tween targets used for the off-screen and on-screen positions of the offer model.
	/// </summary>
	public Vector3 m_PetFatherOutPos = new Vector3(-300f, 0f, 0f);
	public Vector3 m_PetFatherInPos = new Vector3(0f, 62f, 300f);
	private bool Is_PetInScreen = false;
	
	/// <summary>
	/// True while a slide tween is running. It stops the show timer until the tween's OnComplete
	/// clears it.
	/// </summary>
	private bool Is_PetMove  = false;

	private float i_PetShowTime = 0f;

	//---

	//-------------------

	private void UpdateShowAndHidePetModel()
	{
		// Moves the offer model in and out on a loop. With the defaults, it stays hidden for 3
		// seconds, slides in for 1, stays for 3 and slides out for 1, an 8-second cycle. The loop
		// stops while the game is not running.
		if (m_PushPetId > 0 && BRAREDORInterface.instance.IsGameRunState() &&!Is_PetMove)
		{
			i_PetShowTime += Time.deltaTime;
			if (Is_PetInScreen)
			{
				if (i_PetShowTime >= m_PetModelShowTime)
				{
					transModelFather.DOLocalMove(m_PetFatherOutPos, m_PetModelMoveTime).OnComplete(() => {
						Is_PetInScreen = false;
						Is_PetMove = false;
					});
					i_PetShowTime = 0f;
					Is_PetMove = true;
				}
			}
			else
			{
				if (i_PetShowTime >= m_PetModelHideTime)
				{
					transModelFather.DOLocalMove(m_PetFatherInPos, m_PetModelMoveTime).OnComplete(() => {
						Is_PetInScreen = true;
						Is_PetMove = false;
					});
					i_PetShowTime = 0f;
					Is_PetMove = true;
				}
			}
		}
	}

	#endregion

	#region 坐骑推送相关
	public GameObject objPushRiderBtn;
	public Image imgRider;
	/// <summary>
	/// Stays at -1 until CheckPushRider picks a rider. After that, the chosen id is kept.
	/// </summary>
	public int m_PushRiderId = -1;

	/// <param name="_setPushId"> 若为 -1则随机展示  其他则展示相应的id的坐骑 </param>
	public void CheckPushRider(int _setPushId = -1)
	{
		// The offer is hidden below the level threshold, when a battle skip is present, on level
		// id 3, or when a rider is already owned.
		Item itm = ItemManager.instance.GetItem(ItemIDCustom.GameLevel);
		if (itm.Count < m_PetSkillLevelLock - 1 || GameDataManager.getVali(G_DataType.HaveBattleSkipCount) == 1 || ModelLevelManager.instance.CurLevelID == 3 || RiderManager.instance.curRiderId > 0)
		{
			objPushRiderBtn.SetActive(false);
			return;
		}
		else
		{
			if (m_PushRiderId <= 0)
			{
				int count = RiderManager.instance.getRiderCount();
				int index;
				int DontShowCount = ServerSpecialControlManager.instance.GetDontShowCount(ServerSpecialControlType.坐骑);
				if (_setPushId == -1)
				{
					if (count > DontShowCount)
					{
						do
						{
							index = UnityEngine.Random.Range(0, count);
							// Random rider ids are offsets from CrocodileFish, and IsCanShow
							// filters them as in the pet offer.
							m_PushRiderId = (int)ItemID.CrocodileFish + index;
						} while (!ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.坐骑, m_PushRiderId));
					}
				}
				else
				{
					m_PushRiderId = _setPushId;
				}
			}
		}

		if (m_PushRiderId > 0)
		{
			Item riderItem = ItemManager.instance.GetItem(m_PushRiderId);
			Debug.LogError("_riderItem.spriteName" + riderItem.spriteName);
			ImageUtil.SetSprite(imgRider, riderItem.spriteName);
			objPushRiderBtn.SetActive(true);
		}
		else
		{
			objPushRiderBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Follows the same pause, camera and preview flow as the pet offer, but with RiderUI. After a
	/// purchase or trial, the skill display is pointed at the new rider, its state is reset and the
	/// offer button is hidden.
	/// </summary>
	public void OnClickPushRider()
	{
		if (!Is_CanClickPushBtn) { return; }

		if (RiderManager.instance.curRiderId <= 0)
		{
			if (BRAREDORInterface.instance.IsGameRunState())
			{
				BRAREDORInterface.instance.PauseGame(true);
			}

			m_MainCamera = Camera.main;
			m_MainCamera.enabled = false;
			UIManager.instance.HidePanel(UIPanelNames.GameUI);
			DemoSceneManager.instance.IsShowDemoScene(true);

			int id = m_PushRiderId;
			CallBack_Void_B action = delegate (bool result) {

				if (!BRAREDORInterface.instance.IsGameRunState())
				{
					BRAREDORInterface.instance.ResumeGame();
				}

				m_MainCamera.enabled = true;
				UIManager.instance.ShowPanel(UIPanelNames.GameUI, 0);
				DemoSceneManager.instance.IsShowDemoScene(false);

				if (result || RiderManager.instance.is_OnTrial)
				{
					SkillCd.OwnerId = RiderManager.instance.curRiderId;
					SkillCd.OnRiderDie();
					objPushRiderBtn.SetActive(false);
				}
			};
			RiderUI.Show(id, action);
		}
	}

	#endregion

	#region 宠物被动技能  宠物现身
	public Image imgPetSkillIcon;
	public Vector3 m_PetSkillStartPos;
	public Vector3 m_PetSkillEndPos;

	private PetPassiveSkillAttribute m_PetPassiveSkillAttr;
	public Text textPetPassiveTips;
	public Vector3 m_PetSkillTipsStartPos;
	public Vector3 m_PetSkillTipsEndPos;

	/// <summary>
	/// Ids below PetEggDragon are treated as offsets and turned into full ids; for example, 2
	/// becomes PetEggDragon plus 2. The icon and tip each slide from their start to end position
	/// over m_PetSkillAnimTime and are then hidden.
	/// </summary>
	public void ShowPetPassiveSkillAnim(int _petId)
	{
		if (_petId < (int)ItemID.PetEggDragon)
		{
			_petId += (int)ItemID.PetEggDragon;
		}
		m_PetPassiveSkillAttr = PetManager.instance.GetPetPassiveSkillAttr(_petId);
		ImageUtil.SetSprite(imgPetSkillIcon, m_PetPassiveSkillAttr.iconName);
		imgPetSkillIcon.transform.localPosition = m_PetSkillStartPos;
		imgPetSkillIcon.gameObject.SetActive(true);
		imgPetSkillIcon.transform.DOLocalMove(m_PetSkillEndPos, m_PetSkillAnimTime).OnComplete(() =>
		{
			imgPetSkillIcon.gameObject.SetActive(false);
		});

		textPetPassiveTips.text = m_PetPassiveSkillAttr.TipsContent;
		textPetPassiveTips.transform.localPosition = m_PetSkillTipsStartPos;
		textPetPassiveTips.gameObject.SetActive(true);
		textPetPassiveTips.transform.DOLocalMove(m_PetSkillTipsEndPos, m_PetSkillAnimTime).OnComplete(() =>
		{
			textPetPassiveTips.gameObject.SetActive(false);
		});
	}


	#endregion

	#region 飞行装备技能相关
	public GameObject objFlySkillButton;
	public Image imgFly;
	public Image imgFlySkillCD;
	private FlyEquipmentData m_FlyEquipmentData;
	private Item m_FlyItem;
	private float m_CurFlyCDTime;

	private bool Is_FlyCD = false;
	private float i_FlyCDTime = 0f;

	/// <summary>
	/// Hidden when there is no flying equipment, in levels of type 14 or 6, or when a battle skip
	/// is present. Otherwise it caches the item, its data and the cooldown for its level, and
	/// clears any running cooldown. Needs levelMessage from init.
	/// </summary>
	public void CheckIsShowFlySkillButton()
	{
		if (FlyEquipmentManager.instance.CurFlyEquipment <= 0 || levelMessage.levelType == 14 || levelMessage.levelType == 6 || GameDataManager.getVali(G_DataType.HaveBattleSkipCount) == 1)
		{
			objFlySkillButton.SetActive(false);
		}
		else
		{
			m_FlyItem = ItemManager.instance.GetItem(FlyEquipmentManager.instance.CurFlyEquipment);
			m_FlyEquipmentData = FlyEquipmentManager.instance.GetFlyEquipmentData(m_FlyItem.itemId);
			m_CurFlyCDTime = m_FlyEquipmentData.GetFlyCDTimeByLevel(m_FlyItem.Level);
			ImageUtil.SetSprite(imgFly, m_FlyEquipmentData.smallLogo);
			imgFlySkillCD.gameObject.SetActive(false);
			Is_FlyCD = false;
			
			objFlySkillButton.SetActive(true);
		}
	}
	/// <summary>
	/// Only disables the button. The cooldown doesn't start until OnFlyEquipmentSkillEnd, so the
	/// button stays disabled for the whole time the skill is active.
	/// </summary>
	public void OnClickFlyEquipmentSkillButton()
	{
		if (Is_FlyCD)
			return;
		var result = BRAREDORInterface.instance.UseFlySkill();
		if (result)
		{
			FlyEquipmentSkillButton.interactable = false;
		}
		else
		{
            UIManager.instance.showAlertTip("该技能暂不能使用");
            return;
		}
	}
	//技能结束
	public void OnFlyEquipmentSkillEnd()
    {
		// Starts the cooldown with a full overlay; UpdateFlySkilCD counts it down from here.
		Is_FlyCD = true;
		imgFlySkillCD.fillAmount = 1f;
		imgFlySkillCD.gameObject.SetActive(true);
		i_FlyCDTime = 0f;
	}
	/// <summary>
	/// Unlike the role and pet timers, this one advances whether or not the game is running.
	/// Example: with a 20-second cooldown and 5 seconds passed, the fill is 0.75.
	/// </summary>
	private void UpdateFlySkilCD()
	{
		if (Is_FlyCD)
		{
			i_FlyCDTime += Time.deltaTime;
			if (i_FlyCDTime >= m_CurFlyCDTime)
			{
				Is_FlyCD = false;
				imgFlySkillCD.gameObject.SetActive(false);
				FlyEquipmentSkillButton.interactable = true;
			}
			else
			{
				imgFlySkillCD.fillAmount = (m_CurFlyCDTime - i_FlyCDTime) / m_CurFlyCDTime;
			}
		}
	}
	#endregion

	#region 推送飞行器
	public GameObject objPushFlyBtn;
	public Image imgPushFly;
	public Vector3 m_PushFlyBtnPos;
	public float m_PushFlyBtnScaleTime = 0.5f;
	public float m_PushFlyBtnMoveTime = 0.5f;

	private int m_PushFlyID;
	private bool Is_PushFlyBtnAnim = false;

	public void CheckIsShowPushFly(int _setPushId = -1)
	{
		// Reads the level message through CurLevelID instead of levelMessage, so it works in
		// OnEnable before Start has run.
		ModelLevelMessage m = ModelLevelManager.instance.getModelLevelMessage(ModelLevelManager.instance.CurLevelID);
		//新手关卡不弹出
		if (m.levelID == (int)LevelData.WorkingLevelId.Novice)
		{
			objPushFlyBtn.SetActive(false);
			return;
		}
			
        if (FlyEquipmentManager.instance.CurFlyEquipment <= 0)
		{
			// A random id is used when no id is given; otherwise the given id is shown.
			if (_setPushId == -1)
			{
				m_PushFlyID = GetPushFlyId();

			}
			else
			{
				m_PushFlyID = _setPushId;
			}
			ImageUtil.SetSprite(imgPushFly, FlyEquipmentManager.instance.GetFlyEquipmentData(m_PushFlyID).smallLogo);

			objPushFlyBtn.SetActive(true);
		}
		else
		{
			objPushFlyBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Returns ItemID.践行者 plus a random index from 0 up to but not including FlyEquipmentCount.
	/// </summary>
	private int GetPushFlyId()
	{
		int count = FlyEquipmentManager.instance.FlyEquipmentCount;
		int index = UnityEngine.Random.Range(0, count);
		return (int)ItemID.践行者 + index;
	}

	public void OnClickPushFly()
	{
		if (!BRAREDORInterface.instance.IsGameRunState()) { return; }
		if (!Is_CanClickPushBtn) { return; }

		// Clicks are ignored while the pop-in animation runs. After a purchase or trial, the
		// callback shows the flying skill button for the new equipment.
		if (FlyEquipmentManager.instance.CurFlyEquipment <= 0 && !Is_PushFlyBtnAnim)
		{
			if (BRAREDORInterface.instance.IsGameRunState())
			{
				BRAREDORInterface.instance.PauseGame(true);
			}

			m_MainCamera = Camera.main;
			m_MainCamera.enabled = false;
			UIManager.instance.HidePanel(UIPanelNames.GameUI);
			DemoSceneManager.instance.IsShowDemoScene(true);

			int id = m_PushFlyID;
			CallBack_Void_B action = delegate (bool result) {

				if (!BRAREDORInterface.instance.IsGameRunState())
				{
					BRAREDORInterface.instance.ResumeGame();
				}

				m_MainCamera.enabled = true;
				UIManager.instance.ShowPanel(UIPanelNames.GameUI, 0);
				DemoSceneManager.instance.IsShowDemoScene(false);

				if (result || FlyEquipmentManager.instance.is_OnTrial)
				{
					CheckIsShowFlySkillButton();
				}
			};
			FlyEquipmentUI.Show(id, action);
		}
	}

	/// <summary>
	/// Does nothing if flying equipment is already owned. Ids below ItemID.践行者 are treated as
	/// offsets, as in ShowPetPassiveSkillAnim.
	/// </summary>
	public void ShowPushFlyBtnAnim(int _pushId)
	{
		if (FlyEquipmentManager.instance.CurFlyEquipment > 0)
			return;
		if (_pushId < (int)ItemID.践行者)
		{
			_pushId += (int)ItemID.践行者;
		}
		m_PushFlyID = _pushId;
		ImageUtil.SetSprite(imgPushFly, FlyEquipmentManager.instance.GetFlyEquipmentData(m_PushFlyID).smallLogo);
		StartCoroutine(StartFlyBtnAnim());

	}

	/// <summary>
	/// The button grows from scale 0 at the centre, then moves to m_PushFlyBtnPos. The flag is set
	/// for the whole animation and blocks clicks until it ends.
	/// </summary>
	private IEnumerator StartFlyBtnAnim()
	{
		Is_PushFlyBtnAnim = true;
		objPushFlyBtn.transform.localPosition = Vector3.zero;
		objPushFlyBtn.transform.localScale = Vector3.zero;
		objPushFlyBtn.SetActive(true);
		objPushFlyBtn.transform.DOScale(Vector3.one, m_PushFlyBtnScaleTime);
		yield return new WaitForSeconds(m_PushFlyBtnScaleTime);
		objPushFlyBtn.transform.DOLocalMove(m_PushFlyBtnPos, m_PushFlyBtnMoveTime);
		yield return new WaitForSeconds(m_PushFlyBtnMoveTime);
		Is_PushFlyBtnAnim = false;
	}
	#endregion

	#region 推送按钮延时可点
	/// <summary>
	/// False for the first m_CanClickTime seconds of the panel's life, which blocks the pet, rider
	/// and flying offer clicks. It is never reset, so the delay happens once per panel.
	/// </summary>
	private bool Is_CanClickPushBtn = false;
	private float m_CanClickTime = 3f;
	private float i_CanClickTime = 0f;
	#endregion
	/// <summary>
	/// Uses the scaled Time.deltaTime, so this wait runs slower, or stops, when Time.timeScale is
	/// lowered.
	/// </summary>
	private void UpdateCheckCanClickPush()
	{
		if (!Is_CanClickPushBtn)
		{
			i_CanClickTime += Time.deltaTime;
			if (i_CanClickTime >= m_CanClickTime)
			{
				Is_CanClickPushBtn = true;
			}
		}
	}

    private void OnApplicationPause(bool _isPause)			//home键
    {
		// Only when the app comes back to the foreground does it try to open the pause menu
		// through OnClose.
		if (_isPause == false)
        {
			OnClose();
		}
    }

}
