/*
 * Drives the rider (mount) panel, where the player pages through riders, sees each one's skill and
 * feed cost, and can buy, trial, feed, fully upgrade or equip it, or buy the rider gift pack. A
 * caller opens the panel through Show, which stores a close callback and an optional rider id.
 * Start then runs Init, which picks the rider and calls ShowAttribute. ShowAttribute is the single
 * redraw routine, and nearly every button handler and manager event calls it again after changing
 * state. OnEnable and OnDisable add and remove the same set of listeners. Update replays the model
 * animation on a timer and counts down an active trial.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using tutorial_enum;
using ValbeVo.FF;
using ValbeVo;

public class RiderUI : IptvPanel
{
	public GraphicRaycaster canvasRaycaster;
	//轮播
	public UISliderListener slide;
	public Button CloseButton;
	public Button StartButton;
	public Button BuyButton;
    public Button buyGiftButton;
	public Button UpgradeButton;
	public Button ButtonLeft;
	public Button ButtonRight;
	//界面
	public Button FeedButton;
	public Button EquipRiderButton;
	public GameObject m_AlreadyEquipButton;
	public Button RiderSkillPreviewButton;

	public Button HandbookButton;//小图鉴
	public Button FullUpgradeButton;
	public Button NewUpgradeButton;
	//技能
	public Button RiderSkillMsgShowButton;
	//活动
	public Button LotteryButton;
	//other
	public Text RiderNameText;
	public Text RiderLevelText;
	public Text RiderSkillName;
	public Text RiderName;
	public ShowItemCount[] FeedItemComponents;
	public Image RiderSkillImage;
	public Image RiderSkillImage2;
	public Text RiderSkillDescription;
	public Transform ShowRiderPrefab;
	private GameObject _RiderPrefabInstance;
	public Image ShowRiderImage;
	/// <summary>
	/// Applied as the model's local position only when ShowAttribute loads rider id 933 with a
	/// model.
	/// </summary>
	[HowinInspectorLabel("三轮车的位置处理")]
	public Vector3 m_Rider4Pos;
    public UIModelHelper uiModel;
	public ShowIndexWithCount showIndexWithCount;
	public Image riderQualitySprite;
	public Text TryOutLeftTimeText;
	public Text CanUpgradeCountText;

	public AnimationCurve curve;
	/// <summary>
	/// These areas are switched on and off by SwitchToGiftPack and then by ShowAttribute, so their
	/// final state depends on that call order.
	/// </summary>
	public GameObject BuyRiderArea, UpgradeRiderArea, FeedRiderAera, FeedRiderExpMaxArea, SkillArea, GiftPackArea, PreAndFullInfoArea, RiderSkillImageSec, VipBtnArea;

    public Text PackageDescription;
    public PackageItem GiftItem;
    public GameObject OnekeyUpgradeGO;
	public GameObject BuyPetGiftArea;
	public Text preFeedLevel;
	public Text nextFeedLevel;
	public Text preCdTime;
	public Text nextCdTime;
	public Text preDuration;
	public Text nextDuration;
	/// <summary>
	/// This is a 1-based carousel position: index i shows RiderManager.getRiderId(i - 1). Index 0
	/// is treated as the gift pack slot by OnBuyButtonClicked and OnSliderRiderPage.
	/// </summary>
	public int currentShowIndex = 0;
	private int RiderCount;
	/// <summary>
	/// This is the lowest index paging wraps to. refreshMinIndex always sets it to 1, so paging
	/// cycles over 1..RiderCount and never lands on 0.
	/// </summary>
	private int MinIndex;
    /// <summary>
    /// Holds the rider last loaded by ShowAttribute with a real id. Update, the dialogs and feeding
    /// read it, and it keeps the previous rider while the gift pack layout is shown.
    /// </summary>
    private Rider ra;

	public static RiderUI instance;

    //购买相关
    private CallBack_Void_B m_CallBack;
    private Tweener fullBtnTwn;
    /// <summary>
    /// Because this is static, it survives closing and reopening the panel, so Init reopens on the
    /// last viewed rider unless an assigned id overrides it.
    /// </summary>
    public static int currentShowRiderId = -1;
    public GameObject LotteryHint;
    /// <summary>
    /// Both flags are recomputed by every ShowAttribute call. Update clears isInTry itself once the
    /// trial time reaches zero.
    /// </summary>
    private bool isInTry = false, isEquiped = false;
    private bool Is_BuyRiderSuccess = false;
    /// <summary>
    /// Set by Show and read only by Init, which uses it only when it is greater than 0.
    /// </summary>
    private int m_AssignRiderID = -1;
    /// <summary>
    /// Static, so the package dialog on paging away from index 0 appears at most once while this
    /// value stays set.
    /// </summary>
    private static bool hasPoped;

	public void Awake()
	{
		// Show reaches the panel through this reference right after ShowPanel returns.
		instance = this;

		// The rider count is cached once here and used as the upper wrap bound in
		// OnSliderRiderPage.
		RiderCount = RiderManager.instance.RiderCount;
		refreshMinIndex();
	}
    /// <summary>
    /// 坐骑强化购买提示界面协议
    /// </summary>
    /// <param name="_petId"></param>
    /// <param name="_callBack"></param>
    public static void Show(int _petId = -1, CallBack_Void_B _callBack = null)
    {
        // The fields are written after ShowPanel returns. m_AssignRiderID only takes effect when
        // Init later runs from Start.
        UIManager.instance.ShowPanel(UIPanelNames.RiderUI);
        instance.m_CallBack = _callBack;
        instance.Is_BuyRiderSuccess = false;
        instance.m_AssignRiderID = _petId;
    }
	private void refreshMinIndex()
	{
		MinIndex = 1;
	}

	/// <summary>
	/// Redraws the whole panel for riderId. With -1 it switches to the gift pack layout. Otherwise
	/// it loads the rider, fills in the texts, icons, feed cost and pay costs, and optionally
	/// reloads the 3D model. It then sets the visible areas from three states: not owned outside a
	/// trial, not owned in a trial, and owned, where owned splits by max experience.
	/// </summary>
	public void ShowAttribute(int riderId, bool withModel = true)
	{
		// A value of -1 makes Update skip the periodic animation replay.
		int_riderId = riderId;

        // Passes the 1-based index. The third argument is false because MinIndex is 1.
        showIndexWithCount.refresh(RiderCount, currentShowIndex, MinIndex == 0, ServerSpecialControlManager.instance.GetDontShowIndex(ServerSpecialControlType.坐骑));
        
        CheckTrialBtn();

		// In the gift pack slot, only the gift pack price and layout are refreshed. ra and the
		// rider texts keep their previous values.
		if (riderId == -1)
		{
            buyGiftButton.GetComponent<PayCostTip>().setPayCost(PackageManager.instance.getPackageConfig((int)ItemID.坐骑收集续费).getPayConfigIDUnlock(), false);
			SwitchToGiftPack(false);
		}
		else
		{
			SwitchToGiftPack(true);
			ra = RiderManager.instance.getRider(riderId);
			// Compares against currentShowRiderId rather than riderId, so this is correct only
			// when callers pass the currently shown id, as every caller here does.
			isEquiped = RiderManager.instance.curRiderId == currentShowRiderId;

			isInTry = ra.isInTryTime();
			// Outside a trial, an isTryEnd of 0 prompts the expiry dialog. Declining sets isTryEnd
			// to 1, so the prompt does not repeat on later redraws.
			if (!isInTry)
            {
                if (ra.isTryEnd == 0)
                {
                    showTryEndDialog();
                }
			}
			RiderNameText.text = ra.Iitem.name;
			// riderFeedLevel is 0-based, so level 0 is displayed as "Lv.1".
			RiderLevelText.text = "Lv." + (ra.riderFeedLevel + 1);
			SkillV2 curSkill = ra.getSkill();
			ImageUtil.SetSprite(RiderSkillImage2, curSkill.Iitem.spriteName);
			ImageUtil.SetSprite(RiderSkillImage, curSkill.Iitem.spriteName);
			ImageUtil.SetSprite(riderQualitySprite, ra.gradeSpriteName);
			float skillDuration = curSkill.getDurationByLevel(ra.riderFeedLevel);

			string CdText = curSkill.Iitem.name + " CD:" + curSkill.getCDTimeByLevel(ra.riderFeedLevel) + "s";
			if (skillDuration > 0)
			{
				CdText = CdText + " 持续:" + skillDuration + "s";
			}
            RiderSkillDescription.text = curSkill.Iitem.description;
			RiderSkillName.text = "专属技能: " + curSkill.Iitem.name;
            RiderName.text = ra.Iitem.name;

            RefreshSkillInfo(ra);

			EquipRiderButton.gameObject.SetActive(!isEquiped);
			m_AlreadyEquipButton.SetActive(isEquiped);

			showFeedItems(FeedManager.getFeedCost(ra.feedItemsConfigId, ra.riderFeedLevel));
            BuyButton.GetComponent<PayCostTip>().setPayCost(ra.getPayConfigIDUnlock(), false);
			FullUpgradeButton.GetComponent<PayCostTip>().setPayCost(ra.getPayConfigIDQuickUpgrade(), false);
			RefreshLeftUpgradeCount();
			// The upgrade and feed callbacks pass false so the existing model stays and only the
			// texts refresh.
			if (withModel)
			{
                uiModel.init(riderId, false, false, true, -100);
                if (riderId == 933)
                {
                    uiModel.m_model.transform.localPosition = m_Rider4Pos;
                }
			}

			// For a rider that is not owned, a trial shows the upgrade and equip controls;
			// otherwise only the buy area is shown.
			if (!ra.isGet())
			{
				BuyRiderArea.SetActive(!isInTry);
				PreAndFullInfoArea.SetActive(isInTry);
				RiderSkillImageSec.SetActive(isInTry);
				SkillArea.SetActive(!isInTry);
				NewUpgradeButton.gameObject.SetActive(isInTry);
				FeedRiderExpMaxArea.SetActive(false);
				EquipRiderButton.gameObject.SetActive(isInTry);
				m_AlreadyEquipButton.gameObject.SetActive(isInTry);
				TryOutLeftTimeText.gameObject.SetActive(isInTry);
                FullUpgradeButton.gameObject.SetActive(isInTry);
                OnekeyUpgradeGO.SetActive(isInTry);
			}
			else
			{
				BuyRiderArea.SetActive(false);
				TryOutLeftTimeText.gameObject.SetActive(false);
				RiderSkillImageSec.SetActive(true);
				// For an owned rider at max experience, the max area is shown and every upgrade
				// button is hidden.
				if (ra.isMaxExp)
				{
					FeedRiderExpMaxArea.SetActive(true);
					NewUpgradeButton.gameObject.SetActive(false);
				    FullUpgradeButton.gameObject.SetActive(false);
                    OnekeyUpgradeGO.SetActive(false);
					PreAndFullInfoArea.SetActive(true);
					print("Already Max Exp");
				}
				else
				{
					OnekeyUpgradeGO.SetActive(true);
					PreAndFullInfoArea.SetActive(true);
					FullUpgradeButton.gameObject.SetActive(true);
					NewUpgradeButton.gameObject.SetActive(true);
					FeedRiderExpMaxArea.SetActive(false);
				}
				SkillArea.SetActive(false);
			}
			bool isShowOnCamera = true;
			// Plays the rider's selection sound each time a real rider is drawn.
			MusicManager.instance.PlaySelectRider(currentShowRiderId, isShowOnCamera);
		}
	}

	/// <summary>
	/// Shows how many item levels remain, for example maxLevel 10 and Level 7 displays "3". The
	/// counter's parent is hidden once Level reaches maxLevel.
	/// </summary>
	private void RefreshLeftUpgradeCount()
	{
		Rider r = RiderManager.instance.getRider(currentShowRiderId);
		if (r.Iitem.Level >= r.maxLevel)
		{
			CanUpgradeCountText.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			CanUpgradeCountText.transform.parent.gameObject.SetActive(true);
			CanUpgradeCountText.text = (r.maxLevel - r.Iitem.Level).ToString();
		}
	}


    /// <summary>
    /// Here reverse == true means the rider layout and false means the gift pack layout. The gift
    /// pack layout raises the buy area from y -5 to y 58 and shows the pack widgets.
    /// </summary>
    private void SwitchToGiftPack(bool reverse = false)
    {
        if (reverse)
        {
            BuyRiderArea.transform.localPosition = new Vector3(0, -5, 0);
        }
        else
        {
            BuyRiderArea.transform.localPosition = new Vector3(0, 58, 0);
        }

        BuyPetGiftArea.SetActive(!reverse);
        SkillArea.SetActive(reverse);


        GiftPackArea.SetActive(!reverse);
        GiftItem.TryShow(!reverse);

        RiderSkillImageSec.SetActive(reverse);

        PreAndFullInfoArea.SetActive(reverse);
        LotteryButton.gameObject.SetActive(false);

        VipBtnArea.SetActive(reverse);
		RiderNameText.gameObject.SetActive(reverse);

        // Sets NewUpgradeButton only provisionally; ShowAttribute overrides it afterwards for real
        // riders.
        HideFeedArea(reverse);

        BuyRiderArea.SetActive(reverse);
        TryOutLeftTimeText.gameObject.SetActive(reverse);

		// Only the gift pack layout goes on to load model 130 and the pack description.
		if (reverse) return;

        FeedRiderExpMaxArea.SetActive(false);
        uiModel.init(130, false, false, true, -100);
        PackageDescription.text = PushManager.getPushNotice((int)ItemID.坐骑收集续费);
    }

    private void HideFeedArea(bool isReverse)
    {
        NewUpgradeButton.gameObject.SetActive(isReverse);
    }

    private int int_riderId;
    public float f_aniWrapTime = 10;
    private float f_startTime = 0;

    List<GameObject> ItemForAni = new List<GameObject>();
	/// <summary>
	/// f_startTime accumulates frame time. With the default f_aniWrapTime of 10, every 10 seconds
	/// it resets, replays the select sound if this panel is on top, and restarts the model
	/// animation.
	/// </summary>
	public void Update()
	{
        if (int_riderId != -1)
        {
            f_startTime += Time.deltaTime;


            if (f_startTime >= f_aniWrapTime)
            {
                f_startTime = 0;
                if (UIManager.instance.GetTopPanel() == gameObject)
                {
                    MusicManager.instance.PlaySelectRider(int_riderId, true);
                }
                uiModel.RefreshAnim();
            }
        }
        // Polled every frame so the lottery hint follows the free-chance state without an event.
        LotteryHint.SetActive(Activity_LotteryManager.isHaveFreeLotteryChance());
        // Counts down a trial on an unowned rider. When time runs out, the expiry dialog opens
        // once, because clearing isInTry stops this branch.
        if (!ra.isGet() && isInTry)
        {
            TryOutLeftTimeText.text = "剩余时间:" + FFGameHelper.secIntToDayStr(ra.leftTryTime);
            if (ra.leftTryTime <= 0)
            {
                showTryEndDialog();
                TryOutLeftTimeText.gameObject.SetActive(false);
                isInTry = false;
            }

        }
	}

    /// <summary>
    /// Builds the expiry prompt from the rider's unlock price text, with one phrase in it replaced
    /// by another. Confirming starts the purchase. Declining marks the trial as ended, unequips the
    /// rider if it is equipped, and redraws.
    /// </summary>
    private void showTryEndDialog()
    {
        string annotateDesc = DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock()), true);
        string descAddPrice = annotateDesc.Replace("只需", "花费");

        GameHelper.ShowDialogPanel(UIManager.instance,
            string.Format("{0:%s}试用已过期，{1:%s}即可获得,是否立即购买？", ra.Iitem.name, descAddPrice),
            delegate(bool isConfirm)
            {
                if (isConfirm)
                    OnBuyButtonClicked();
                else
                {
                    ra.isTryEnd = 1;     
                    if (RiderManager.instance.curRiderId == currentShowRiderId)
                    {
                        RiderManager.instance.curRiderId = -1;
                    }
                    ShowAttribute(currentShowRiderId);
                }
            }
        );
    }
    private Tweener tween;
	/// <summary>
	/// Fills the cost slots from fi.items and fi.counts, which are read at the same index. Every
	/// slot is first shown or hidden by max experience; then slots past the item count are hidden.
	/// For example, with 3 slots and 2 cost items, slot 2 is hidden.
	/// </summary>
	private void showFeedItems(FeedCost fi)
	{
		bool haveAll = true;
        Rider ra = RiderManager.instance.getRider(currentShowRiderId);

        for (int i = 0; i < FeedItemComponents.Length; i++)
        {
            FeedItemComponents[i].transform.parent.gameObject.SetActive(!ra.isMaxExp);
        }

		for (int i = 0; i < FeedItemComponents.Length; i++)
		{
			// Hides every unused slot.
			if (fi.items.Length <= i)
			{
                FeedItemComponents[i].transform.parent.gameObject.SetActive(false);
				continue;
			}
			// A false result from ShowItem clears haveAll.
			if(!FeedItemComponents[i].ShowItem(fi.items[i], fi.counts[i], -9999, ""))
			{
				haveAll = false;
			}
		}
        if (!haveAll)
		{
            if (tween != null)
            {
                tween.Complete(false);
            }
		}
	}

    /// <summary>
    /// Registered for "ItemCountChangeEvent" so the cost slots update whenever inventory counts
    /// change while the panel is enabled.
    /// </summary>
    private void refreshFeedItems(object sender, GameEvent evt)
    {
        showFeedItems(FeedManager.getFeedCost(ra.feedItemsConfigId, ra.riderFeedLevel));
    }

	#region [MonoBehaviour callback]
	/// <summary>
	/// Resets the animation timer and subscribes every button and manager event. Each subscription
	/// is removed in OnDisable, so re-enabling does not stack handlers.
	/// </summary>
	public override void OnEnable()
	{
		base.OnEnable();
		f_startTime = 0;
		FFUtil.AddListener(slide.OnSlideEvent, OnSliderRiderPage);
		FFUtil.AddListener(CloseButton.onClick, OnCloseButtonClicked);
		FFUtil.AddListener(StartButton.onClick, OnStartButtonClicked);
		FFUtil.AddListener(BuyButton.onClick, OnBuyButtonClicked);
        FFUtil.AddListener(buyGiftButton.onClick, OnBuyButtonClicked);
		FFUtil.AddListener(UpgradeButton.onClick, OnUpgradeButtonClicked);
		FFUtil.AddListener(EquipRiderButton.onClick, OnEquipRiderButtonClicked);

		FFUtil.AddListener(ButtonLeft.onClick, OnButtonLeftClicked);
		FFUtil.AddListener(ButtonRight.onClick, OnButtonRightClicked);
		FFUtil.AddListener(RiderSkillPreviewButton.onClick, OnRiderSkillPreviewButtonClicked);
		FFUtil.AddListener(HandbookButton.onClick, OnHandbookButtonClicked);
		
		FFUtil.AddListener(FullUpgradeButton.onClick, OnOneKeyUpgradeButtonClick);
		FFUtil.AddListener(NewUpgradeButton.onClick, OnFeedRiderButtonClicked);
		FFUtil.AddListener(RiderSkillMsgShowButton.onClick, OnRiderSkillMsgShowButtonClick);

		FFUtil.AddListener(LotteryButton.onClick, OnLotteryButtonClick);

        RiderManager.instance.OnRiderUnlockEvent.AddListener(OnRiderUnlock);
        RiderManager.instance.OnRiderUpgradeEvent.AddListener(OnRiderUpgrade);
        PackageManager.instance.OnGetPackage.AddListener(OnBuyGiftPackage);

        FeedManager.instance.OnPetFeedFullEvent.AddListener(OnFeedButtonCallback);
        GameEventDispatcher.addListener("ItemCountChangeEvent", refreshFeedItems);
        GMGSDKAssist.AndroidPlayVideo(5, 0, 0, null);
	}
    /// <summary>
    /// 按下返回键的事件
    /// </summary>
	public override void Cancel()
	{
		base.Cancel();
		OnClose();
	}

	/// <summary>
	/// The inspector's model helper is replaced by the demo scene's helper when one exists, and
	/// this must happen before Init loads the model. If the advanced package option is active and
	/// the pack is not owned, the gift item is clicked automatically.
	/// </summary>
	public void Start()
	{
        if (DemoSceneManager.instance != null)
        {
            uiModel = DemoSceneManager.instance.m_UIModelHelper;
            DemoSceneManager.instance.MoveCameraToRoleUI();
            DemoSceneManager.instance.StopPlayWeaponAnim();
        }
        else
        {
            Debug.LogError("wrong !!!  DemoSceneManager.instance is null");
            
        }
		Init();
        if (DataController.instance.isAdvancedShowPackageOnUIActive())
        {
            if (!PackageManager.instance.getPackageConfig((int)ItemID.坐骑收集续费).isGet())
            {
                GiftItem.OnButtonClicked();
            }
        }
	}

	/// <summary>
	/// Picks the first rider: the static id from a previous visit, else the equipped rider, else
	/// 930. A positive assigned id wins over all of these. The list index is made 1-based; for
	/// example, a getRiderIndex result of 4 gives currentShowIndex 5.
	/// </summary>
	private void Init()
	{
		int currentRiderId = RiderManager.instance.curRiderId;
		if (currentShowRiderId == -1)
			currentShowRiderId = currentRiderId == -1 ? 930 : currentRiderId;

        if (m_AssignRiderID > 0)
        {
            currentShowRiderId = m_AssignRiderID;
        }

        currentShowIndex = RiderManager.instance.getRiderIndex(currentShowRiderId) + 1;
		ShowAttribute(currentShowRiderId);

        SmallChargeManager.instance.IsShowSmallPushUIByPos(7);

        LotteryButton.gameObject.SetActive(LevelStepManager.instance.IsShowLotteryBtn);
	}

    /// <summary>
    /// Returns true only when the player holds no gift pack item and RiderManager reports that not
    /// every rider is already covered by the package.
    /// </summary>
    private bool IsOpenRiderGiftPushUI()
    {
        if (ItemManager.instance.GetItem((int)ItemID.坐骑收集续费).Count <= 0 && !RiderManager.instance.IsAllRiderGogInRiderPackage())
            return true;
        return false;
    }
	/// <summary>
	/// 显示坐骑礼包购买推送界面
	/// </summary>
	/// <returns></returns>
	private IEnumerator ShowPushUI()
	{
		// Waits one frame before showing the push UI, anchored at the gift item's viewport
		// position.
		yield return 1;
		PackagePushUI.showPackagePushUI((int)ItemID.坐骑收集续费, UIHelpGetCanvas.GetCanvas().worldCamera.WorldToViewportPoint(GiftItem.transform.position), PayPosCustom.Rider, false);
	}

	/// <summary>
	/// Mirrors every subscription made in OnEnable.
	/// </summary>
	public override void OnDisable()
	{
		base.OnDisable();
		FFUtil.RemoveListener(slide.OnSlideEvent, OnSliderRiderPage);
		FFUtil.RemoveListener(CloseButton.onClick, OnCloseButtonClicked);
		FFUtil.RemoveListener(StartButton.onClick, OnStartButtonClicked);
		FFUtil.RemoveListener(BuyButton.onClick, OnBuyButtonClicked);
        FFUtil.RemoveListener(buyGiftButton.onClick, OnBuyButtonClicked);
		FFUtil.RemoveListener(UpgradeButton.onClick, OnUpgradeButtonClicked);
		FFUtil.RemoveListener(EquipRiderButton.onClick, OnEquipRiderButtonClicked);

		FFUtil.RemoveListener(ButtonLeft.onClick, OnButtonLeftClicked);
		FFUtil.RemoveListener(ButtonRight.onClick, OnButtonRightClicked);
		FFUtil.RemoveListener(RiderSkillPreviewButton.onClick, OnRiderSkillPreviewButtonClicked);
		FFUtil.RemoveListener(HandbookButton.onClick, OnHandbookButtonClicked);
		FFUtil.RemoveListener(FullUpgradeButton.onClick, OnOneKeyUpgradeButtonClick);
		FFUtil.RemoveListener(NewUpgradeButton.onClick, OnFeedRiderButtonClicked);
		FFUtil.RemoveListener(RiderSkillMsgShowButton.onClick, OnRiderSkillMsgShowButtonClick);
		FFUtil.RemoveListener(LotteryButton.onClick, OnLotteryButtonClick);

        RiderManager.instance.OnRiderUnlockEvent.RemoveListener(OnRiderUnlock);
        RiderManager.instance.OnRiderUpgradeEvent.RemoveListener(OnRiderUpgrade);
        PackageManager.instance.OnGetPackage.RemoveListener(OnBuyGiftPackage);

        FeedManager.instance.OnPetFeedFullEvent.RemoveListener(OnFeedButtonCallback);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", refreshFeedItems);
	}
	#endregion

	#region [btns event]
	private void OnHandbookButtonClicked()
	{
		UIManager.instance.ShowPanel(UIPanelNames.HandBookUI);
	}
	private void OnRiderSkillPreviewButtonClicked()
	{
		OnRiderSkillMsgShowButtonClick();

	}

	/// <summary>
	/// Ignores clicks while the shown rider is already equipped.
	/// </summary>
	private void OnEquipRiderButtonClicked()
	{
		if (isEquiped)
			return;
		equipRider(false);
	}
    /// <summary>
    /// Refuses to equip while the model's download button is visible and shows an alert instead;
    /// isUnlock changes only the alert's third argument. Otherwise it saves the id to both the
    /// persisted data and RiderManager, then redraws so the equip buttons swap.
    /// </summary>
    private void equipRider(bool isUnlock)
    {
        if (uiModel.downloadButton != null)
        {
            if (uiModel.downloadButton.activeInHierarchy)
            {
                StartCoroutine(GameHelper.showAlertTip(UIManager.instance, "请先联网下载模型!", (isUnlock ? 3 : 0)));
                return;
            }
        }

        GameDataManager.setVal(G_DataType.骑士ID, currentShowRiderId);
        RiderManager.instance.curRiderId = currentShowRiderId;
        ShowAttribute(currentShowRiderId);
    }

	/// <summary>
	/// A callback from Show is invoked once with the purchase result and then cleared. Without one,
	/// the panel returns to FightPrepareUI when that flag is set, or otherwise to RoleUI.
	/// </summary>
	public void OnCloseButtonClicked()
	{
		if (m_CallBack != null)
		{
			m_CallBack(Is_BuyRiderSuccess);
			m_CallBack = null;
			UIManager.instance.HidePanel(UIPanelNames.RiderUI);
		}
		else
		{
			if (FightPrepareUI.Is_BackThere)
			{
				UIManager.instance.HidePanel(UIPanelNames.RiderUI);
				FightPrepareUI.Show(RoleManager.instance.curRoleID, false);
			}
			else
			{
				UIManager.instance.ShowPanel(UIPanelNames.RoleUI);
				UIManager.instance.HidePanel(UIPanelNames.RiderUI);
			}
		}
	}

	public void OnStartButtonClicked()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "坐骑界面", "开始按钮", "");
		UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI);
		UIManager.instance.HidePanel(UIPanelNames.RiderUI, false);
	}

	/// <summary>
	/// Index 0 buys the gift pack; any other index buys the shown rider. The rider is fetched first
	/// only for the log text.
	/// </summary>
	public void OnBuyButtonClicked()
	{
		Rider cr = RiderManager.instance.getRider(currentShowRiderId);
		AldeniaManager.instance.logSender.SendPageLog(false, "坐骑界面", "购买按钮", currentShowIndex == 0 ? "坐骑礼包" : cr.Iitem.name);
		if (currentShowIndex == 0) {
			startBuyGiftPack();
		}
		else
			GameHelper.dealPay(cr, DealReason.购买骑士, PayPosCustom.Rider);
		
	}
	private void startBuyGiftPack()
	{
        GameHelper.dealPay(PackageManager.instance.getPackageConfig((int)ItemID.坐骑收集续费), DealReason.购买普通礼包, PayPosCustom.Rider);
	}

	/// <summary>
	/// A purchase that is not time-limited jumps the carousel to index 1 with the
	/// ItemIDCustom.Rider id. A time-limited purchase only redraws.
	/// </summary>
	private void OnBuyGiftPackage(int packageItemId, bool isTimeLimited)
	{
        if (!isTimeLimited)
        {
            refreshMinIndex();
            currentShowIndex = 1;
            currentShowRiderId = (int)ItemIDCustom.Rider;
            ShowAttribute(currentShowRiderId);
            return;
        }
		ShowAttribute(currentShowRiderId);
	}

	public void OnUpgradeButtonClicked()
	{
		Rider ra = RiderManager.instance.getRider(currentShowRiderId);
		AldeniaManager.instance.logSender.SendPageLog(false, "坐骑界面", "升级按钮", ra.Iitem.name);
		if (!ra.isGet())
		{
            showDiscountUnlockDialog();
            return;
		}
        UIManager.instance.ShowPanel(UIPanelNames.RiderUpgradeUI);
	}

    /// <summary>
    /// Uses the field ra, so the price shown is for the rider last drawn by ShowAttribute.
    /// Confirming runs the normal buy path.
    /// </summary>
    private void showDiscountUnlockDialog()
    {
        int payid = ra.getPayConfigIDUnlock(); 

        GameHelper.ShowDialogPanel(UIManager.instance, string.Format("{0:%s}即可永久获得{1:%s},是否立即购买？",
            DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock()), true), 
                                             ra.Iitem.name),
            delegate (bool isConfirm)
            {
                if (isConfirm)
                    OnBuyButtonClicked();
            }, true, payid);
    }

	/// <summary>
	/// Feeds the shown rider once with the cost for its current level. If UseItems reports no
	/// lacking ids, FeedManager applies the feed. Otherwise the first two cost entries are checked
	/// for a diamond or gold shortfall and a purchase is started; any other shortage opens the lack
	/// dialog. A level change is detected by comparing curLevel with ra.riderFeedLevel after
	/// feeding.
	/// </summary>
	public void OnFeedRiderButtonClicked()
	{
		Rider ra = RiderManager.instance.getRider(currentShowRiderId);
		AldeniaManager.instance.logSender.SendPageLog(false, "坐骑界面", "升级按钮", ra.Iitem.name);
		// The ownership check uses the field this.ra, while the rest of the method uses the local
		// ra.
		if (!this.ra.isGet())
		{
            showDiscountUnlockDialog();
            return;
		}
        SkillV2 skill = ra.getSkill();
        int curLevel = ra.riderFeedLevel;
		FeedCost fi = FeedManager.getFeedCost(ra.feedItemsConfigId, curLevel);
        // Records level curLevel + 2, which is the next level in the 1-based display; for example,
        // feed level 2 (shown as Lv.3) records 4.
        LogSender.SaveIntentPayInfo(PayReason.UpgradeActive, skill.Iitem.itemId, curLevel + 2, -1, PayPos.Rider);
        List<int> lackedItemIds = FFGameHelper.UseItems(ItemManager.instance, fi.items, fi.counts);
        if (lackedItemIds.Count == 0)
        {
            FeedManager.FeedItem(currentShowRiderId, fi);
		}
		else
		{
			for (int i = 0; i < 2 && i < fi.items.Length; i++)
			{
				if (fi.items[i] == (int)ItemID.钻石)
				{
					if (fi.counts[i] > ItemManager.instance.GetItem(ItemID.钻石).Count)
					{
						LogSender.SaveIntentPayInfo(PayReason.UpgradeActive, (int)ItemID.钻石, 0, -1, PayPos.Rider);
                        // A diamond shortfall of at most 1000 buys a fixed 5000, and a larger one
                        // buys exactly the shortfall. For example, need 1500 with 800 held gives
                        // 700, so 5000 are bought; need 3000 with 500 held gives 2500, so 2500 are
                        // bought.
                        if (fi.counts[i] - ItemManager.instance.GetItem(ItemID.钻石).Count <= 1000)
                        {
                            OnStartPayListenerImp.SetShowSpecialUserBuyItem(currentShowRiderId, DealReason.购买道具);
                            PaymentManager.instance.StartBuyItem(-1, ItemID.钻石, 5000);
                        }
                        else
                        {
                            OnStartPayListenerImp.SetShowSpecialUserBuyItem(currentShowRiderId, DealReason.购买道具);
                            PaymentManager.instance.StartBuyItem(-1, ItemID.钻石, fi.counts[i] - ItemManager.instance.GetItem(ItemID.钻石).Count);
                        }
                        return;
					}
				}
				if (fi.items[i] == (int)ItemID.金币)
				{
					if (fi.counts[i] > ItemManager.instance.GetItem(ItemID.金币).Count)
					{
						LogSender.SaveIntentPayInfo(PayReason.UpgradeActive, (int)ItemID.金币, 0, -1, PayPos.Rider);
                        OnStartPayListenerImp.SetShowSpecialUserBuyItem(currentShowRiderId, DealReason.购买道具);
                        // Gold is bought for the shortfall plus
                        // DataController.AddCountOnNeedDiamond.
                        PaymentManager.instance.StartBuyItem(-1, ItemID.金币, fi.counts[i] - ItemManager.instance.GetItem(ItemID.金币).Count + DataController.instance.AddCountOnNeedDiamond);
                        return;
					}
				}
			}
           
			ItemLackTipDialog.ShowLackItemTipDialog(lackedItemIds, true, this.FeedItemComponents[0].CurPanelNames);
            return;
		}
        // Runs only if the feed raised the level. It syncs the skill item to the new level,
        // refreshes the costs, then redraws and plays the upgrade effect.
        if (curLevel != ra.riderFeedLevel)
        {
            curLevel = ra.riderFeedLevel;
            ItemManager.instance.UpgradeItemTo(skill.itemID, curLevel);
            if (ra.isMaxExp)
            {
                FeedRiderExpMaxArea.SetActive(true);
                NewUpgradeButton.gameObject.SetActive(false);
            }
            else
            {
                showFeedItems(FeedManager.getFeedCost(ra.feedItemsConfigId, ra.riderFeedLevel));
            }
            showFeedItems(FeedManager.getFeedCost(ra.feedItemsConfigId, ra.riderFeedLevel));
            OnFeedButtonCallback();
        }
	}

	/// <summary>
	/// index must be a valid position in the current level's cost items.
	/// </summary>
	public void OnFeedItemClicked(int index)
	{

		ItemLackTipDialog.ShowLackItemTipDialog(FeedManager.getFeedCost(ra.feedItemsConfigId, ra.riderFeedLevel).items[index]);
	}
	/// <summary>
	/// Spawns one copy per FeedItemImages entry and moves each to FeedAniTargetPoint over
	/// AniDuration, destroying it on arrival. Copies are kept in ItemForAni so paging can remove
	/// them early, and the level text is refreshed after the same delay.
	/// </summary>
	private void StartFeedAni()
	{
		for (int i = 0; i < this.FeedItemImages.Length; i++)
		{
			GameObject obj = GameObject.Instantiate(this.FeedAniPrefab, this.FeedItemImages[i].transform.position, this.FeedItemImages[i].transform.rotation);

			ItemForAni.Add(obj);

			// Reparented under the target's parent; the scale is reset to one afterwards.
			obj.transform.parent = this.FeedAniTargetPoint.transform.parent;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<Image>().sprite = this.FeedItemImages[i].sprite;
			obj.transform.DOMove(FeedAniTargetPoint.transform.position, AniDuration).OnComplete(delegate() {
				Destroy(obj);
			});

		}
		this.StartCoroutine(this.RefreshFeedMessage(ra.riderFeedLevel, AniDuration));
	}
	public float AniDuration;
	public GameObject FeedAniPrefab;
	public GameObject FeedAniTargetPoint;
	public Image[] FeedItemImages;
	/// <summary>
	/// The level passed in is captured when the animation starts. Here the cooldown and duration
	/// line is written into RiderSkillDescription.
	/// </summary>
	private IEnumerator RefreshFeedMessage(int level, float delay)
	{
		yield return new WaitForSeconds(delay);
		this.RiderLevelText.text = " Lv." + (level + 1);
		SkillV2 skill = ra.getSkill();
		ImageUtil.SetSprite(this.RiderSkillImage, skill.Iitem.spriteName);
		ImageUtil.SetSprite(this.RiderSkillImage2, skill.Iitem.spriteName);

		float skillDuration = skill.getDurationByLevel(level);
		string CdText = skill.Iitem.name + " CD:" + skill.getCDTimeByLevel(level) + "s";
		if (skillDuration > 0)
		{
			CdText = CdText + " 持续:" + skillDuration + "s";
		}
		this.RiderSkillDescription.text = CdText;


	}

	public void OnButtonLeftClicked()
	{
		OnSliderRiderPage(true);
	}

	public void OnButtonRightClicked()
	{
		OnSliderRiderPage(false);
	}

    /// <summary>
    /// Resets the animation timer and removes any in-flight feed copies. StopAllCoroutines also
    /// cancels a pending RefreshFeedMessage. It then steps left or right with wraparound, skipping
    /// riders the server control hides.
    /// </summary>
    public void OnSliderRiderPage(bool isLeft)
    {
		f_startTime = 0;
		if (ItemForAni.Count != 0)
		{
			foreach (GameObject obj in ItemForAni)
			{
				if (obj != null)
				{
					Destroy(obj);
				}
			}
			ItemForAni.Clear();
			StopAllCoroutines();

		}

		// From the gift pack slot, the first paging attempt may open the package dialog instead of
		// moving.
		if (currentShowIndex == 0)
		{
			if (!hasPoped && DataController.instance.isAdvancedPackagePush_ClickPop())
			{
				hasPoped = true;
				Item i = ItemManager.instance.GetItem((int)ItemID.坐骑收集续费);
				string desc = i.name + "\n购买后获得所有坐骑";
				CallBack_Void_B c = delegate(bool b) {
					if (b)
					{
						this.startBuyGiftPack();
					}
				};
                NeedToBuyRoleDialog.ShowPackageDialog(desc, c, (int)ItemID.坐骑收集续费, PackageManager.instance.getPackageConfig((int)ItemID.坐骑收集续费).getPayConfigIDUnlock());
				return;
			}
		}
		bool LastOne = false;
        // Wraps between MinIndex and RiderCount; with 8 riders, right from 8 goes to 1 and left
        // from 1 goes to 8. The loop repeats until IsCanShow accepts a rider.
        do {
            if (isLeft)
            {
                currentShowIndex--;
            }
            else
            {
                currentShowIndex++;
            }
            if (currentShowIndex < MinIndex)
            {
                currentShowIndex = RiderCount;
            }
            if (currentShowIndex > RiderCount)
            {
                currentShowIndex = MinIndex;
            }

            // getRiderId takes a 0-based position, hence currentShowIndex - 1.
            currentShowRiderId = RiderManager.instance.getRiderId(currentShowIndex - 1);
            LastOne = ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.坐骑, currentShowRiderId);
        }
        while (!LastOne);

		ShowAttribute(currentShowRiderId);
	}

	/// <summary>
	/// Runs after a purchase unlocks a rider. It equips the rider, redraws, marks success so the
	/// close callback reports true, and clears the trial flag.
	/// </summary>
	private void OnRiderUnlock()
	{
		refreshMinIndex();
		equipRider(true);
		ShowAttribute(currentShowRiderId);
		Is_BuyRiderSuccess = true;
		RiderManager.instance.is_OnTrial = false;
	}

	private void OnRiderUpgrade()
	{
		ShowAttribute(currentShowRiderId, false);
	}
	#endregion

	#region [custom method]
	private void OnClose()
	{
		OnCloseButtonClicked();
	}
    /// <summary>
    /// 播放升级的特效
    /// </summary>
    public void PlayUpgradeEffect()
    {
        MusicManager.instance.PlayUpgradeRider(currentShowRiderId);
        uiModel.playUpgradeAnimation();
        uiModel.PlayRiderUpgradeEffect();
    }
	/// <summary>
	/// Redraws without reloading the model, then plays the sound, animation and effect.
	/// </summary>
	public void OnFeedButtonCallback()
    {
        ShowAttribute(currentShowRiderId, false);
        PlayUpgradeEffect();
	}


    /// <summary>
    /// Fills the current-level column and the max-feed-level column. Levels display as 1-based, so
    /// feed level 2 shows as 3, and a duration of 0 is shown as permanent.
    /// </summary>
    private void RefreshSkillInfo(Rider config)
    {
        SkillV2 skill = config.getSkill();
        float skillDuration = skill.getDurationByLevel(config.riderFeedLevel);
        preFeedLevel.text = "当前等级: " + (config.riderFeedLevel + 1) + "级";
        preCdTime.text = "冷却时间: " + skill.getCDTimeByLevel(config.riderFeedLevel) + "秒";
        preDuration.text = "持续时间: " + (skillDuration == 0 ? "永久" : skillDuration + "秒");

        int maxLevel = FeedManager.getFeedConfig(config.feedItemsConfigId).maxFeedLevel;
        nextFeedLevel.text = "当前等级: " + (maxLevel + 1) + "级";
        nextCdTime.text = "冷却时间: " + skill.getCDTimeByLevel(maxLevel) + "秒";
        skillDuration =skill.getDurationByLevel(maxLevel);
        nextDuration.text = "持续时间: " + (skillDuration == 0 ? "永久" : skillDuration + "秒");
    }

	/// <summary>
	/// Unowned riders get the unlock dialog; owned riders start the quick full-upgrade payment.
	/// </summary>
	public void OnOneKeyUpgradeButtonClick()
	{
		Rider ra = RiderManager.instance.getRider(currentShowRiderId);
		AldeniaManager.instance.logSender.SendPageLog(false, "坐骑界面", "一键满级按钮", ra.Iitem.name);
		if (!ra.isGet())
		{
			showDiscountUnlockDialog();
            return;
		}
		GameHelper.dealPay(RiderManager.instance.getRider(currentShowRiderId), DealReason.坐骑升级, PayPosCustom.Rider);
	}
	public void OnRiderSkillMsgShowButtonClick()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "坐骑界面", "技能展示按钮", "");
		SkillMessageShowUI.Show(currentShowRiderId, SkillShowType.RIDER);
	}
	public void OnLotteryButtonClick()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "坐骑界面", "幸运大冒险按钮", "");
		UIManager.instance.ShowPanel(UIPanelNames.Activity_LotteryUI);
	}
	#endregion

    /// <summary>
    /// Buy button positions: shifted left while the trial button is visible, centred otherwise.
    /// </summary>
    public Vector3 m_IOSBuyBtnPos = new Vector3(-194, -285, 0);
    public Vector3 m_AndBuyBtbPos = new Vector3(0, -285, 0);

    /// <summary>
    /// 根据当前坐骑能否在iOS上试用，刷新试用按钮和购买按钮的位置
    /// </summary>
    private void CheckTrialBtn()
    {
        //获得id对应坐骑的物品信息
        Item temIte = ItemManager.instance.GetItem(currentShowRiderId);
        //判断该物品是否可以进行当前IOS平台的进行试用 如果用户没有该坐骑同时 IOS平台可以试用
        if (temIte.Count <= 0 && DataController.Is_IOS && OnTrialManager.instance.CheckOnTrial(OnTrialType.坐骑, currentShowRiderId))
        {
            //检查该坐骑是否被使用中
            if (RiderManager.instance.curRiderId != currentShowRiderId)
            {
                objTrialBtn.SetActive(true);
                objBuyBtn.transform.localPosition = m_IOSBuyBtnPos;
            }
        }
        else// 否则隐藏试用按钮
        {
            objTrialBtn.SetActive(false);
            objBuyBtn.transform.localPosition = m_AndBuyBtbPos;
        }

    }
    /// <summary>
    /// 点击试用按钮
    /// </summary>
    public void OnClickTrialBtn()
    {
        //已视频的方式进行试用
        if (Application.isEditor)
        {
            OnTrialRider();
        }
        else
        {
            IosFreeVideoManager.PlayVideo(-9, 0, 0, OnTrialRider);
        }
    }

    /// <summary>
    /// 点击试用坐骑后回调
    /// </summary>
    private void OnTrialRider()
    {
        objTrialBtn.SetActive(false);
        objBuyBtn.transform.localPosition = m_AndBuyBtbPos;
        OnTrialManager.instance.SetOnTrial(OnTrialType.坐骑, currentShowRiderId);
    }
    public GameObject objTrialBtn;
    public GameObject objBuyBtn;
}
