/*
 * Drives the role-selection panel. It pages through the roles held by RoleManager and shows the
 * current role's name, life, model and buy, trial or upgrade state. Its buttons send buy, upgrade,
 * equip and start actions to the payment helpers and other panels. OnEnable runs the daily
 * free-diamond and promotion bookkeeping stored through PlayerUtils, registers listeners that
 * OnDisable later removes, then calls Init, which picks the role to show. ShowAttribute is the
 * shared refresh: paging, purchase, unlock and upgrade callbacks all end in it, and it caches the
 * role's attributes in ra, which Update, TryEquipRole and the button handlers read afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using ValbeVo.FF;
using ValbeVo;

public class RoleUI : IptvPanel
{

    /// <summary>
    /// Read only by Init. When it is set, the game allows random roles and the player has a
    /// GameLevel item, Init shows RoleManager.getUnlockRoleID instead of the current role and
    /// clears the flag, so the swap happens once per visit from the main menu.
    /// </summary>
    public static bool isFromMainMenu = false;
    [HideInInspector]
    public int currentShowRoleId = -1;
    bool isEquiped = false;                    // 是否已装备当前角色
    /// <summary>
    /// ShowAttribute sets this from ra.isInTryTime, and Update clears it as soon as the remaining
    /// trial time reaches zero.
    /// </summary>
    bool isInTry = false;                    // 是否在试用时间内

    bool isAwake = false;
    /// <summary>
    /// Set while the buy dialog opened from the start button is pending. While it is set, a start
    /// click only schedules its release 0.5 s later. OnEnable resets it so a new visit never starts
    /// locked.
    /// </summary>
    public static bool forbidStartBtnDoubleClick = false;//禁止快速点击开始游戏

    public GuidManager guide;
    public UISliderListener slide;

    // 按钮列表
    public Button BuyButton;
    public Button UpgradeButton;
    public Button OnekeyUpgradeButton;
    public Button ButtonLeft;
    public Button ButtonRight;
    public Button CloseButton;
    public Button StartButton;
    public Button PetButton;
    public Button RiderButton;
    public Button WeaponButton;
    public Button VIPButton;
    public Button RoleOneKeyUpgradeButton;//装备界面的一键满级按钮
    public Button SendDiamond;//免费领取钻石
    public Text SendDiamondText;//免费领取钻石文字
    public Button LightBearOne;    //第一个点亮小熊
    /// <summary>
    /// Working copy of the counter saved under SendDiamondCondition. OnEnable increments the stored
    /// value and OnSendDiamondClick forces it to 2.
    /// </summary>
    int SendDianmondNum;
    public Button RotateTableButton;    //MA-8转盘
    /// <summary>
    /// Static, so the package dialog that OnSliderRolePage raises from index 0 is shown only until
    /// this is set; nothing in this class clears it.
    /// </summary>
    public static bool hasPoped = false;
    /// <summary>
    /// Hidden by DestroyPhySys before the light-bear or rotate-table panels open, and shown again
    /// by ShowPhySys.
    /// </summary>
    public GameObject[] phySys;

    public Text NameText;           // 角色名
    public Text CanUpgradeCountText;
    public ShowPlayerLife PlayerLife;
    private bool isGuid = false;        // 是否为引导状态

    UIModelHelper uiModel;

    public ShowIndexWithCount showIndexWithCount;
    public Text TryOutLeftTimeText;

    public Sprite[] EquipImage;

    public GameObject BuyRoleArea;
    public GameObject UpgradeRoleArea;
    public GameObject OnekeyUpgradeRoleArea;
    public GameObject MaxLevelTipArea;      // 已达到满级
    public GameObject FunctionMenuArea;      

    public PackageItem GiftItem;
    public PromotionBtn promotionBtn;


    /// <summary>
    /// playRandomAni picks only from indices 0 to 3, so the array must hold at least four images.
    /// </summary>
    public Image[] PicsForAni;
    /// <summary>
    /// Index 0 is the gift-pack slot. Paging keeps the index between MinIndex and RoleCount
    /// inclusive.
    /// </summary>
    public int currentShowIndex = 0;        // 当前显示的角色在列表中的索引
    /// <summary>
    /// Set in Init from RoleManager.getRoleCount. It is also the highest index paging reaches, so
    /// role indices are used as 1-based.
    /// </summary>
    private int RoleCount;                  // 拥有的总人数

    /// <summary>
    /// Lowest index paging stops on. refreshMinIndex always sets it to 1, so paging never lands on
    /// the gift slot at index 0.
    /// </summary>
    private int MinIndex;
    public float f_aniWrapTime = 10f;
    /// <summary>
    /// Seconds since the role animation and voice were last replayed. It is reset on enable and on
    /// every page change, so a newly shown role gets a full f_aniWrapTime before the first replay.
    /// </summary>
    private float f_startTime = 0f;

    private GameObject _PetPrefabInstance;

    /// <summary>
    /// Attributes of the shown role, cached by ShowAttribute. The gift-slot path returns before
    /// this is set, so ra keeps the previously shown role.
    /// </summary>
    RoleAttr ra;
    public static RoleUI instance;
    /// <summary>
    /// Init passes this as ShowAttribute's withModel and then sets it back to true, so other code
    /// can clear it to skip exactly one model reload.
    /// </summary>
    public static bool Is_ChangeRoleModel = true;

    /// <summary>
    /// Created by playRandomAni and shared with pauseAni; OnDisable completes and kills it.
    /// </summary>
    Tweener tween;

    /// <summary>
    /// These three fields hold the last day the diamond bookkeeping in OnEnable counted, loaded
    /// from PlayerUtils. The day defaults to today minus one, so the first open ever counts as a
    /// new day; on the 1st the default is 0, and 1 − 0 &gt; 0.
    /// </summary>
    public int _year;
    public int _month;
    public int _day;

    /// <summary>
    /// Rotates one random image to 15 degrees over 1 s, looping without end. After each completed
    /// loop pauseAni holds the tween for 2 s, so the image swings, rests and swings again.
    /// </summary>
    private void playRandomAni()
    {
        // Random.Range with int bounds excludes the upper bound, giving indices 0 to 3.
        Image image = PicsForAni[UnityEngine.Random.Range(0, 4)];
        tween = image.transform.DORotate(Vector3.forward * 15f, 1f).SetEase(TweenUIManager.instance.Button_LoopAni_Ani).ChangeStartValue(Vector3.zero)
            .SetDelay(1f).SetLoops(-1).OnStepComplete(() =>
            {
                StartCoroutine(
                    pauseAni()


                );
            });


    }
    /// <summary>
    /// Pauses the shared tween, waits 2 s of scaled time and resumes it. It relies on tween still
    /// being alive when the wait ends.
    /// </summary>
    private IEnumerator pauseAni()
    {
        tween.Pause();
        yield return new WaitForSeconds(2f);
        tween.Play();
    }

    void Awake()
    {
        isAwake = true;
        // && binds tighter than ||, so the button shows on iOS in every case, or on Android when
        // the video position list contains -14.
        if (MainUI.getVideoDisplayPosInfo.Contains(-14) && Application.platform == RuntimePlatform.Android || DataController.Is_IOS)
        {   //判断平台
            SendDiamond.gameObject.SetActive(true);
        }
        else
        {
            SendDiamond.gameObject.SetActive(false);
        }

        // Passing true lets the promotion dialog open by itself under the daily limit in
        // InitPushMoreGameBtn.
        InitPushMoreGameBtn(true);
        // Static handle used by other code and by OnOnkeyUpgradeButtonClick.
        instance = this;
        CheckIOSorAndroid();
    }

    private void refreshMinIndex()
    {
        MinIndex = 1;
    }
    /// <summary>
    /// 实时刷新当前显示角色的信息
    /// </summary>
    /// <param name="roleId">角色的ID号</param>
    /// <param name="withModel">是否刷新模型</param>
    public void ShowAttribute(int roleId, bool withModel = true, bool _isMusic = true)
    {
        
        // Stored so Update can skip the animation timer while the gift slot (id -1) is shown.
        int_roleId = roleId;
        // The page indicator is refreshed before the gift check, so it also updates when the gift
        // slot is shown.
        showIndexWithCount.refresh(RoleCount, currentShowIndex, MinIndex == 0, ServerSpecialControlManager.instance.GetDontShowIndex(ServerSpecialControlType.角色));

        // The gift slot shows the package's unlock price, switches to the gift view and returns
        // before any RoleAttr is looked up.
        if (roleId == INT_ROLE_GIFT_ID)
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(PackageManager.instance.getPackageConfig(122).getPayConfigIDUnlock(), false);
            SwitchToGiftPack(false);
            return;
        }
        SwitchToGiftPack(true);
        ra = RoleManager.instance.getRoleAttrsByItemID(roleId);

        isInTry = ra.isInTryTime();

        // A role that is not in trial and has isTryEnd still 0 raises the expiry dialog. Declining
        // it sets isTryEnd to 1, which stops this check from raising the dialog again for that
        // role.
        if (!isInTry)
        {
            if (ra.isTryEnd == 0)
            {
                showTryEndDialog();
            }
        }

        isEquiped = RoleManager.instance.curRoleID == currentShowRoleId;

        NameText.text = ra.Iitem.name;
        PlayerLife.setLifeNum(ra.getBlood(false), false);

        // Both price tips come from the role's pay config ids: the unlock id for buying and the
        // quick-upgrade id for the one-key button.
        BuyButton.GetComponent<PayCostTip>().setPayCost(ra.getPayConfigIDUnlock(), false);

        RoleOneKeyUpgradeButton.GetComponent<PayCostTip>().setPayCost(ra.getPayConfigIDQuickUpgrade(), false);
        RefreshLeftUpgradeCount();

        // Callers that only change stats or ownership pass false here to avoid reloading the
        // model.
        if (withModel)
        {
            uiModel.init(roleId, false, false, true, -100);
        }

        bool isMaxLevel = ra.Iitem.Level >= ra.maxLevel;

        // Unowned role: outside trial only the buy area shows; during trial the upgrade and
        // one-key areas show instead, along with the countdown text.
        if (!ra.isGet())
        {
            BuyRoleArea.SetActive(!isInTry);
            UpgradeRoleArea.SetActive(isInTry);
            OnekeyUpgradeRoleArea.SetActive(isInTry);
            MaxLevelTipArea.SetActive(false);

            TryOutLeftTimeText.gameObject.SetActive(isInTry);

            // At max level the upgrade area is centred at x 0; otherwise it sits at x -178,
            // leaving room beside it.
            if (isMaxLevel)
            {
                UpgradeRoleArea.transform.localPosition = new Vector3(0, -122, 0);
            }
            else
            {
                UpgradeRoleArea.transform.localPosition = new Vector3(-178, -122, 0);
            }
        }
        else
        {
            BuyRoleArea.SetActive(false);
            TryOutLeftTimeText.gameObject.SetActive(false);

            if (isMaxLevel)
            {
                UpgradeRoleArea.transform.localPosition = new Vector3(0, -122, 0);
            }
            else
            {
                UpgradeRoleArea.transform.localPosition = new Vector3(-178, -122, 0);
            }

            // Owned role: the upgrade and one-key areas show only below max level, and the
            // max-level tip shows only at it.
            UpgradeRoleArea.SetActive(!isMaxLevel);
            OnekeyUpgradeRoleArea.SetActive(!isMaxLevel);

            MaxLevelTipArea.SetActive(isMaxLevel);
        }

        if (_isMusic)
        {
            MusicManager.instance.PlayRoleEnter(currentShowRoleId, true);
        }

        // Runs last so the side gift button reflects the ownership state just shown.
        SetGiftPush();
    }

    private void RefreshLeftUpgradeCount()
    {
        // Reads by currentShowRoleId, not by the roleId ShowAttribute received. At max level it
        // hides the text's parent; otherwise it shows the levels left, e.g. maxLevel 10 and level
        // 3 give "7".
        RoleAttr roleAttr = RoleManager.instance.getRoleAttr(currentShowRoleId);
        if (roleAttr.isMaxLevel())
        {
            ((RectTransform)CanUpgradeCountText.transform.parent).gameObject.SetActive(false);
        }
        else
        {
            ((RectTransform)CanUpgradeCountText.transform.parent).gameObject.SetActive(true);
            CanUpgradeCountText.text = (roleAttr.maxLevel - roleAttr.Iitem.Level).ToString();
        }

    }


    /// <summary>
    /// Same value as currentShowRoleId's initial value.
    /// </summary>
    const int INT_ROLE_GIFT_ID = -1;
    /// <summary>
    /// reverse true restores the role view; false shows the gift pack. On iOS the promotion button
    /// replaces GiftItem. In the gift view the role name, life and trial text are hidden, model 122
    /// is loaded, and only the buy area stays visible.
    /// </summary>
    private void SwitchToGiftPack(bool reverse = false)
    {


        if (DataController.Is_IOS
        )
        {
            promotionBtn.gameObject.SetActive(true);
            GiftItem.gameObject.SetActive(false);
            promotionBtn.Init();
        }
        else
        {
            promotionBtn.gameObject.SetActive(false);
            GiftItem.gameObject.SetActive(true);
            GiftItem.TryShow(!reverse);
        }


        PlayerLife.gameObject.SetActive(reverse);
        NameText.gameObject.SetActive(reverse);
        TryOutLeftTimeText.gameObject.SetActive(reverse);

        if (!reverse)
        {
            uiModel.init(122, false, false, true, -100);

            BuyRoleArea.SetActive(true);
            UpgradeRoleArea.SetActive(false);
            OnekeyUpgradeRoleArea.SetActive(false);
            MaxLevelTipArea.SetActive(false);
        }
    }

    private bool EquipRole(bool isUnlock, bool refreshAttr = true)
    {

        // While the model's download button is visible the role is not equipped and false is
        // returned; TryEquipRole maps that to 0, the download prompt.
        if (uiModel.downloadButton != null)
        {
            if (uiModel.downloadButton.activeInHierarchy)
            {
                return false;
            }
        }
        RoleManager.instance.curRoleID = currentShowRoleId;
        // Either flag refreshes the attributes without reloading the model, since the shown model
        // already matches.
        if (refreshAttr || isUnlock) ShowAttribute(currentShowRoleId, false, true);

        return true;
    }
   
    public override void OnEnable()
    {
        // Called before base.OnEnable.
        GMGSDKAssist.AndroidPlayVideo((int)Video_id.加载资源动态模型切换, 0, 0, null);
        base.OnEnable();
        Debug.LogError("刷新界面");


        _year = PlayerUtils.GetInt(PlayerUtilsKeyControl.year, System.DateTime.Now.Year);
        _month = PlayerUtils.GetInt(PlayerUtilsKeyControl.mouth, System.DateTime.Now.Month);
        _day = PlayerUtils.GetInt(PlayerUtilsKeyControl.day, DateTime.Now.Day - 1);


        // Same platform test as Awake. With more than one counted open, a new day saves the date,
        // bumps the counter and ensures stampCount is at least 1, while a repeat on the same day
        // hides the diamond button.
        if (MainUI.getVideoDisplayPosInfo.Contains(-14) && Application.platform == RuntimePlatform.Android || DataController.Is_IOS) 
        {
            if (PlayerUtils.GetInt(PlayerUtilsKeyControl.SendDiamondCondition, 0) > 1)
            {
                // New day means a later year, the same year with a later month, or the same year
                // and month with a later day. A later month therefore counts even when its day
                // number is smaller.
                if (System.DateTime.Now.Year - _year > 0 || System.DateTime.Now.Year == _year && System.DateTime.Now.Month - _month > 0 || System.DateTime.Now.Year == _year && System.DateTime.Now.Month == _month && System.DateTime.Now.Day - _day > 0)
                {
                    PlayerUtils.Save(PlayerUtilsKeyControl.year, System.DateTime.Now.Year);
                    PlayerUtils.Save(PlayerUtilsKeyControl.mouth, System.DateTime.Now.Month);
                    PlayerUtils.Save(PlayerUtilsKeyControl.day, System.DateTime.Now.Day);
                    // The field is only the fallback here; the stored counter wins when present.
                    SendDianmondNum = PlayerUtils.GetInt(PlayerUtilsKeyControl.SendDiamondCondition, SendDianmondNum);
                    PlayerUtils.Save(PlayerUtilsKeyControl.SendDiamondCondition, SendDianmondNum + 1);
                    if (PlayerUtils.GetInt(PlayerUtilsKeyControl.stampCount, 0) < 1)
                    {
                        PlayerUtils.Save(PlayerUtilsKeyControl.stampCount, 1);
                    }
                }
                else
                {
                    SendDiamond.gameObject.SetActive(false);
                    LightButtonShowControl();
                }
            }
            else
            {
                // Counter at 0 or 1: opening increments it and shows the button. Traced: first
                // open 0→1, shown; second open the same day 1→2, shown; third open the same day
                // takes the branch above and hides it. On later days the first open finds a new
                // day and leaves the button as Awake set it.
                if (System.DateTime.Now.Year - _year > 0 || System.DateTime.Now.Year == _year && System.DateTime.Now.Month - _month > 0 || System.DateTime.Now.Year == _year && System.DateTime.Now.Month == _month && System.DateTime.Now.Day - _day > 0)
                {
                    PlayerUtils.Save(PlayerUtilsKeyControl.year, System.DateTime.Now.Year);
                    PlayerUtils.Save(PlayerUtilsKeyControl.mouth, System.DateTime.Now.Month);
                    PlayerUtils.Save(PlayerUtilsKeyControl.day, System.DateTime.Now.Day);
                    if (PlayerUtils.GetInt(PlayerUtilsKeyControl.stampCount, 0) < 1)
                    {
                        PlayerUtils.Save(PlayerUtilsKeyControl.stampCount, 1);
                    }
                }
                SendDianmondNum = PlayerUtils.GetInt(PlayerUtilsKeyControl.SendDiamondCondition, 0);
                PlayerUtils.Save(PlayerUtilsKeyControl.SendDiamondCondition, SendDianmondNum + 1);
                SendDiamond.gameObject.SetActive(true);
            }
        }
        else if(MainUI.getVideoDisplayPosInfo.Contains(-15)&& Application.platform == RuntimePlatform.Android)
        {
            LightButtonShowControl();
        }

        MusicManager.instance.ReductionSound();


        // Restarts the replay timer so the first role animation waits a full interval.
        f_startTime = 0f;

        DemoSceneManager.instance.IsShowDemoScene(true);
        DemoSceneManager.instance.MoveCameraToRoleUI();

        forbidStartBtnDoubleClick = false;

        // Each AddListener here is paired with a RemoveListener in OnDisable. Adding without
        // removing would make every event call these handlers once per past enable.
        slide.OnSlideEvent.AddListener(OnSliderRolePage);
        RoleManager.instance.OnRoleUpgradeEvent.AddListener(OnRoleUpgrade);
        RoleManager.instance.OnRoleUnlockEvent.AddListener(OnRoleUnlock);

      

        RoleManager.instance.OnRoleQuikUpgradeEvent.AddListener(OnOneKeyCallback);

        PackageManager.instance.OnGetPackage.AddListener(OnBuyGiftPackage);

        if (isAwake)
        {
            isAwake = false;
        }
        else
        {

        }
        RandomShowRedPoints();
        // Runs after the listeners are added, so events raised during Init's dialogs reach this
        // panel.
        Init();

        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
        CheckIsShowHasBuyBtn();
        // The half-second wait gives the ads state time to settle before the Android video button
        // is shown or hidden.
        StartCoroutine(WaitShow());
    }
    /// <summary>
    /// Same half-second check as WaitShow, applied to AndroidFreeBtn.
    /// </summary>
    private IEnumerator WaitforShow()
    {
        yield return new WaitForSeconds(0.5f);
        if (Application.platform == RuntimePlatform.Android && GMGSDKAssist.isAdsOpen())
        {
            AndroidFreeBtn.SetActive(true);
        }
        else
        {
            AndroidFreeBtn.SetActive(false);
        }
    }

    /// <summary>
    /// yield return 1 waits one frame. The flag is set before showing the egg so the check in Init
    /// does not start this coroutine again.
    /// </summary>
    private IEnumerator ShowPetEggPush()
    {
        yield return 1;
        LevelStepManager.instance.IsShowPetModelUI = true;
        ShowModelUI.Show(ItemManager.instance.GetItem(ItemID.宠物彩蛋), false, EggState.Egg, OnShowPetUICallBack);
    }

    private IEnumerator StartShowSmallPackage()
    {
        // Waits one frame, then opens the small-charge panel with position 1.
        yield return 1;
        SmallChargeUI.Show(1);
    }

    /// <summary>
    /// Sets PetUI's static selection to index 1 and its finger hint, then opens PetUI through
    /// OnPetButtonClicked, which returns early during a payment.
    /// </summary>
    public void OnShowPetUICallBack()
    {
        PetUI.isSettingShowPetIndex = true;
        PetUI.settedShowPetIndex = 1;
        LevelStepManager.instance.isShowFingerInPetUI = true;
        OnPetButtonClicked();
    }

    /// <summary>
    /// Hides every red point and then shows exactly one at random, so the array needs at least one
    /// entry.
    /// </summary>
    private void RandomShowRedPoints()
    {
        int imageCount = objRedPoints.Length;
        int randomIndex = 0;
        for (int i = 0; i < imageCount; i++)
        {
            objRedPoints[i].SetActive(false);
        }
        randomIndex = UnityEngine.Random.Range(0, imageCount);
        objRedPoints[randomIndex].SetActive(true);
    }

    /// <summary>
    /// Unity calls Start once after this object's first OnEnable.
    /// </summary>
    void Start()
    {
        //等所有界面都 OnEnable 之后调用
        VIPManager.TryShowVipRewardUI();
    }

    #region 自动推送内购
    public GameObject AndroidFreeBtn;

    public GameObject[] objRedPoints;

    public GameObject PushMoreGameBtn;
    [HowinInspectorLabel("奖励钻石")]
    public int moreGameRewardDiamond = 10;
    public GameObject PushConfirmPanel;
    /// <summary>
    /// Daily cap on automatic promotion pops past the first one, used in InitPushMoreGameBtn.
    /// </summary>
    [HowinInspectorLabel("内推自动展示次数")]
    public int autoSdkMoreGameCount = 3;


    /// <summary>
    /// These keys store the day of the last automatic promotion, as unpadded "year-month-day" text,
    /// and how many opened that day.
    /// </summary>
    string KEY_SDK_MORE_GAME_TIME = "SDKMoreGameT";
    string KEY_SDK_MORE_GAME_COUNT = "SDKMoreGameC";

    int int_roleId;


    /// <summary>
    /// Without internet or promotion data the button is hidden and nothing pops. With showCard
    /// false only the button state is updated.
    /// </summary>
    void InitPushMoreGameBtn(bool showCard)
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet || !AldeniaManager.instance.aldeniaSDK.hasSDKPromotionData())
        {
            PushMoreGameBtn.SetActive(false);
        }
        else
        {
            PushMoreGameBtn.SetActive(true);
            if (!showCard)
                return;

            //判断是否需要弹出推送
            DateTime now = DateTime.Now;
            // Compared with the stored text for equality only, so both sides must be built the
            // same way.
            string today = now.Year + "-" + now.Month + "-" + now.Day;
            string saveDay = PlayerUtils.GetString(KEY_SDK_MORE_GAME_TIME, "1970-1-1");
            int count = PlayerUtils.GetInt(KEY_SDK_MORE_GAME_COUNT, 0);
            // The first open of a day always pops and stores count 1. Later opens pop with a 30 in
            // 100 chance until the count exceeds autoSdkMoreGameCount; with 3 that allows counts 1
            // through 4, so at most four automatic pops a day.
            if (saveDay != today)
            {
                count = 0;
                PlayerUtils.Save(KEY_SDK_MORE_GAME_TIME, today);
                PlayerUtils.Save(KEY_SDK_MORE_GAME_COUNT, 1);
            }
            else
            {
                if (count > autoSdkMoreGameCount)
                    return;

                //30的概率
                int rd = UnityEngine.Random.Range(0, 100);
                if (rd >= 30)
                    return;

                PlayerUtils.Save(KEY_SDK_MORE_GAME_COUNT, count + 1);
            }

            OnClickSDKMoreGame();
        }
    }

    public void OnClickSDKMoreGame()
    {
        HowinLog.Log("推送");

        // On a true result a confirm panel is cloned under this panel's parent. The button is then
        // re-checked with showCard false, so the callback cannot start another automatic pop.
        AldeniaManager.instance.aldeniaSDK.showSDKPromotionDialog((bln) =>
        {
            HowinLog.Log("推送回调", bln);
            if (bln)
            {
                GameObject go = GameObject.Instantiate(PushConfirmPanel);
                go.transform.SetParent(this.transform.parent);
                // SetParent keeps world scale by default, so the local scale is reset to one.
                go.transform.localScale = Vector3.one;
            }

            InitPushMoreGameBtn(false);
        });
    }
    #endregion

    void Init()
    {
        if (DemoSceneManager.instance != null)
        {

            // uiModel is taken from DemoSceneManager on every enable. ShowAttribute, EquipRole and
            // Update use it.
            uiModel = DemoSceneManager.instance.m_UIModelHelper;
            DemoSceneManager.instance.StopPlayWeaponAnim();

        }
        else
        {
            Debug.LogError("wrong !!!  DemoSceneManager.instance is null");
        }
        // The free pet-egg flow takes priority; the small-charge and double push checks run only
        // when it does not.
        if (LevelStepManager.instance.IsGiveHorsePetEggFree && !LevelStepManager.instance.IsShowPetModelUI)
        {
            StartCoroutine(ShowPetEggPush());
        }
        else
        {
            SmallChargeManager.instance.IsShowSmallPushUIByPos(1);
            DoublePushManager.instance.IsShowPushUIByPos(1);
        }

        RoleCount = RoleManager.instance.getRoleCount();
        refreshMinIndex();

        // Operator and iOS builds always show the current role; only other builds can switch to
        // the unlocked role.
        if (!AldeniaManager.instance.aldeniaSDK.isOperators() && !DataController.Is_IOS)
        {
            if (isFromMainMenu && DataController.instance.IsRandomRole() && ItemManager.instance.GetItem(ItemIDCustom.GameLevel).Count >= 1)
            {
                isFromMainMenu = false;
                currentShowRoleId = RoleManager.instance.getUnlockRoleID();
            }
            else
            {
                currentShowRoleId = RoleManager.instance.curRoleID;
            }
        }
        else
        {
            currentShowRoleId = RoleManager.instance.curRoleID;
        }
        // Converts the chosen id to its index so paging continues from it.
        currentShowIndex = RoleManager.instance.getRoleIndex(currentShowRoleId);
        ShowAttribute(currentShowRoleId, Is_ChangeRoleModel, true);

        Is_ChangeRoleModel = true;

        CheckVipBtn();

        CheckUUBtn();
        // These three resurrect counters are reset to 0 each time this panel's Init runs.
        PlayerUtils.Save("ANDROID_VIDEO_RESURRECT", 0);
        PlayerUtils.Save("IOS_VIDEO_RESURRECT", 0);
        PlayerUtils.Save("UU_VIDEO_RESURRECT", 0); 
    }

    public override void OnDisable()
    {
        base.OnDisable();
        slide.OnSlideEvent.RemoveListener(OnSliderRolePage);
        RoleManager.instance.OnRoleUpgradeEvent.RemoveListener(OnRoleUpgrade);
        RoleManager.instance.OnRoleUnlockEvent.RemoveListener(OnRoleUnlock);

        RoleManager.instance.OnRoleQuikUpgradeEvent.RemoveListener(OnOneKeyCallback);

        PackageManager.instance.OnGetPackage.RemoveListener(OnBuyGiftPackage);

        // Kill(true) completes the tween before killing it.
        if (tween != null)
        {
            tween.Complete();
            StopCoroutine(pauseAni());

            tween.Kill(true);

        }
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    // 手机返回弹出退出界面
    public override void Cancel()
    {
        // The back key closes the same way as the close button.
        base.Cancel();
        OnClose();
    }

    public void Update()
    {
        // Skipped while the gift slot is shown. With f_aniWrapTime 10, every 10 s the model
        // animation refreshes, and the role voice plays only if this panel is on top.
        if (int_roleId != INT_ROLE_GIFT_ID)
        {
            f_startTime += Time.deltaTime;
            if (f_startTime >= f_aniWrapTime)
            {
                f_startTime = 0f;
                if (UIManager.instance.GetTopPanel() == this.gameObject)
                {
                    // Looks up the id by currentShowIndex rather than using currentShowRoleId.
                    MusicManager.instance.PlayRoleEnter(RoleManager.instance.getRoleId(currentShowIndex), true);
                }
                uiModel.RefreshAnim();
            }
        }
        // Every frame during a trial the countdown text is rewritten. At zero the expiry dialog
        // opens and isInTry is cleared, so it opens only once.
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

        // Advances the flying-equipment button pulse timer.
        UpdateFlyEquipmentImageAnim();
    }

    private void showTryEndDialog()
    {
        // The price text comes from the role's unlock pay config, with one word replaced to fit
        // this sentence.
        string str = DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock()), true);
        string message = str.Replace("只需", "花费");

        GameHelper.ShowDialogPanel(UIManager.instance, string.Format("{0:%s}试用已过期，{1:%s}即可获得,是否立即购买？", ra.Iitem.name, message), delegate(bool isConfirm)
        {
            if (isConfirm)
                OnBuyButtonClicked();
            else
            {
                // Decline path: marks the trial ended for this role, un-equips it if it was
                // equipped, and refreshes the view without reloading the model.
                ra.isTryEnd = 1;
                if (RoleManager.instance.curRoleID == currentShowRoleId)
                {
                    //表示当前 试用结束的角色 还没解锁，切换回默认角色
                    RoleManager.instance.curRoleID = 100;
                }
                ShowAttribute(currentShowRoleId, false, true);
            }
        });
    }
    ///////////////////////////////////////////////////////////////
    // 点击按键事件
    public void OnSkillPreviewButtonClicked()
    {
        if (isInGuiding())
            return;
        // The static skill id is set before the panel opens so the panel can read it when shown.
        SkillPreviewUI.previewSkillId = RoleManager.instance.getRoleAttrsByItemID(currentShowRoleId).m_SkillId;

        UIManager.instance.ShowPanel(UIPanelNames.SkillPreviewUI);
    }
    public void OnHandbookButtonClicked()
    {
        if (isInGuiding()) 
            return;

        UIManager.instance.ShowPanel(UIPanelNames.HandBookUI);
    }
    public void OnRoleStrengthButtonClicked()
    {
        // The page log is sent before the guide check.
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "人物强化", RoleManager.instance.getRoleAttrsByItemID(currentShowRoleId).Iitem.name);
        if (isInGuiding())
            return;
        // Unowned role: during trial the discount dialog opens; otherwise a buy dialog opens and
        // confirming goes to GameHelper.dealPay. Only an owned role reaches the strength panel.
        if (!ra.isGet())
        {
            if (isInTry)
            {
                showDiscountUnlockDialog();
            }
            else
            {
                FFGameHelper.ShowNeedBuyRoleDialogPanel(UIManager.instance, string.Format("尚未购买{0:%s},是否花费{1:%s}立即购买？", ra.Iitem.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock()),true)), delegate(bool isConfirm) {
                    if (isConfirm)
                    {
                        GameHelper.dealPay(RoleManager.instance.getRoleAttrsByItemID(currentShowRoleId), DealReason.Activity, PayPosCustom.人物强化, null);
                    }
                }, ra.getPayConfigIDUnlock());
            }
            return;
        }
        UIManager.instance.ShowPanel(UIPanelNames.RoleStrengthUI);
    }

    public void OnCloseButtonClicked()
    {
        // When EquipedRolesComponent.isBackToChoose is set, closing acts as starting the game.
        if (EquipedRolesComponent.isBackToChoose)
        {
            OnStartButtonClicked();
        }
        else
        {
            UIManager.instance.HidePanel(UIPanelNames.RoleUI, true);
            UIManager.instance.ShowPanel(UIPanelNames.MainUI);
        }
    }
    public void OnStartButtonClicked()
    {
        // The click that hits the lock does nothing else; the lock is released 0.5 s later.
        if (forbidStartBtnDoubleClick)
        {
            StartCoroutine(UnlockStartGameBtn(0.5f));
            return;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "开始游戏", "");

        // On the gift slot, start means buying the gift pack.
        if (currentShowIndex == 0)
        {
            OnBuyButtonClicked();
            return;
        }

        int tryRes = TryEquipRole();

        // -1: the role must be bought. The lock blocks repeat clicks while the dialog is open.
        // Confirming pays and then equips and restarts; declining falls back to role 100 and opens
        // level choice.
        if (tryRes == -1)
        {
            forbidStartBtnDoubleClick = true;
            FightPrepareUI.s_Is_ShowBuyTip = false;

            FFGameHelper.ShowNeedBuyRoleDialogPanel(UIManager.instance, string.Format("尚未购买{0:%s},是否花费{1:%s}立即购买？", ra.Iitem.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock()), true)), delegate(bool isConfirm)
            {
                if (isConfirm)
                {
                    GameHelper.dealPay(ra, DealReason.Activity, PayPosCustom.人物强化, delegate()
                    {
                        RoleManager.instance.curRoleID = currentShowRoleId;
                        

                        OnStartButtonClicked();
                    });

                }
                else
                {
                    // The view is refreshed for 100 before the index and id are updated to match.
                    ShowAttribute(100, false, false);
                    currentShowIndex = RoleManager.instance.getRoleIndex(100);
                    currentShowRoleId = 100;

                    OpenLevelChooseUI(true);

                }
            }, ra.getPayConfigIDUnlock());
            return;
        }
        else if (tryRes == 0)
        {
            GameHelper.ShowDialogPanel(UIManager.instance, "请先联网下载模型!", delegate(bool b)
            {
                if (b) uiModel.DownloadCurModel();
            }, false);
            return;
        }

        // 1: the role is owned or on trial and is now equipped.
        OpenLevelChooseUI(false);
    }

    IEnumerator UnlockStartGameBtn(float time)
    {
        yield return new WaitForSeconds(time);
        forbidStartBtnDoubleClick = false;
    }
    /// <summary>
    /// 打开选择关卡界面
    /// </summary>
    private void OpenLevelChooseUI(bool _isChangeModel = false)
    {
        // In guide mode the panels are hidden and level 1 loads directly; otherwise the role is
        // committed and the fight-prepare panel opens.
        if (isGuid)
        {
            ModelLevelManager.instance.CurLevelID = 1;
            UIManager.instance.HidePanel(UIPanelNames.RoleUI, true);
            UIManager.instance.HidePanel(UIPanelNames.MainUI, true);
            LoadingUI.StartLoadScene(LoadingType.LevelMode, "");
        }
        else
        {
            RoleManager.instance.curRoleID = currentShowRoleId;

            // Weapon 1105 is kept only with ItemIDCustom.Role6. Any other role holding it falls
            // back to the named weapon, and Role6 always gets 1105.
            if (WeaponManager.instance.curWeaponId == 1105)
            {

                if (RoleManager.instance.curRoleID != (int)ItemIDCustom.Role6)
                {
                    WeaponManager.instance.curWeaponId = (int)ItemID.野蛮掌;
                }

            }

            if (RoleManager.instance.curRoleID == (int)ItemIDCustom.Role6)
            {
                WeaponManager.instance.curWeaponId = 1105;
            }
            FightPrepareUI.Show(currentShowRoleId, true);
            UIManager.instance.HidePanel(UIPanelNames.RoleUI, false);
        }
    }

    public void OnPetButtonClicked()
    {
        // Ignored during a payment. The pet, rider and weapon buttons hide this panel first, then
        // open their own panel.
        if(GameHelper.isInPay)
        {
            return;
        }

         AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "宠物按钮", "");
        if (isInGuiding()) return;

        UIManager.instance.HidePanel(UIPanelNames.RoleUI, false);
        UIManager.instance.ShowPanel(UIPanelNames.PetUI);
    }
    /// <summary>
    /// Same guard and order as the pet button, for the rider panel.
    /// </summary>
    public void OnRiderButtonClicked()
    {
        if (GameHelper.isInPay)
        {
            return;
        }
         AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "坐骑按钮", "");
        if (isInGuiding()) return;

        UIManager.instance.HidePanel(UIPanelNames.RoleUI, false);
        UIManager.instance.ShowPanel(UIPanelNames.RiderUI);
    }
    /// <summary>
    /// Same guard and order as the pet button, for the weapon panel.
    /// </summary>
    public void OnWeaponButtonClicked()
    {
        if (GameHelper.isInPay)
        {
            return;
        }
         AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "武器按钮", "");
        if (isInGuiding()) return;

        //首先隐藏角色选择界面
        UIManager.instance.HidePanel(UIPanelNames.RoleUI, false);
        //打开武器选择界面
        UIManager.instance.ShowPanel(UIPanelNames.WeaponUI);
    }
    public void OnUpgradeButtonClicked()
    {
        Item curRole = ItemManager.instance.GetItem(currentShowRoleId);
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "升级按钮", curRole.name);

        if (isInGuiding()) return;
        // An unowned role, even on trial, gets the discount unlock dialog instead of the upgrade
        // panel.
        if (!ra.isGet())
        {
            showDiscountUnlockDialog(); return;
        }

        UIManager.instance.ShowPanel(UIPanelNames.RoleUpgradeUI);
        UIManager.instance.HidePanel(UIPanelNames.RoleUI, false);
    }
    void showDiscountUnlockDialog()
    {
        // The dialog gets the unlock id so it can show the matching price.
        int payConfigUnlock = ra.getPayConfigIDUnlock();
        GameHelper.ShowDialogPanel(UIManager.instance, string.Format("{0:%s}即可永久获得{1:%s},是否立即购买？", DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock()),true), ra.Iitem.name), delegate(bool isConfirm)
        {
            if (isConfirm) OnBuyButtonClicked();
        }, true, payConfigUnlock);
    }
    public void OnBuyButtonClicked()
    {
        Item curRole = ItemManager.instance.GetItem(currentShowRoleId);
        // The log names the gift pack on index 0, otherwise the role.
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "购买按钮", (currentShowIndex == 0) ? "人物礼包" : curRole.name);

        if (isInGuiding()) return;
        if (currentShowIndex == 0)
        {
            startBuyRoleGiftPack();
        }
        else GameHelper.dealPay(RoleManager.instance.getRoleAttrsByItemID(currentShowRoleId), DealReason.Activity, PayPosCustom.人物强化, null);
    }

    /// <summary>
    /// Pays for package config 122, the same package the gift slot shows.
    /// </summary>
    private void startBuyRoleGiftPack()
    {
        GameHelper.dealPay(PackageManager.instance.getPackageConfig(122), DealReason.Activity, PayPosCustom.人物强化, null);
    }

    private void OnBuyGiftPackage(int packageItemId, bool isTimeLimited)
    {
        // A time-limited package refreshes the current role with its model. Any other package
        // returns paging to role 100.
        if (isTimeLimited)
        {
            ShowAttribute(currentShowRoleId, true, true);
        }
        else
        {
            refreshMinIndex();
            currentShowIndex = RoleManager.instance.getRoleIndex(100);
            currentShowRoleId = 100;
            ShowAttribute(100, true, true);
        }

    }

    //返回值 -1：需要购买  0：需要联网下载  1：可使用/已试用
    private int TryEquipRole()
    {
        // Owned or in trial: equip without refreshing, returning 1 on success or 0 while the model
        // awaits download.
        if ((ra.isGet() || ra.isInTryTime()))
        {
            return (EquipRole(false, false) ? 1 : 0);
        }
        return -1;
    }

    /// <summary>
    /// Returns false, so none of the handlers' guide checks stop them.
    /// </summary>
    bool isInGuiding()
    {
        return false;
    }

    public void OnButtonLeftClicked()
    {

        // The left and right buttons share the slide handler.
        OnSliderRolePage(true);

    }

    public void OnButtonRightClicked()
    {
        OnSliderRolePage(false);

    }
    /// <summary>
    /// Paging steps the index with wraparound and skips roles that ServerSpecialControlManager
    /// hides. With RoleCount 5 and MinIndex 1, stepping left from 1 gives 0 and wraps to 5;
    /// stepping right from 5 gives 6 and wraps to 1. At least one role must pass IsCanShow, or the
    /// loop keeps cycling.
    /// </summary>
    public void OnSliderRolePage(bool isLeft)
    {
        if (isInGuiding()) return;

        f_startTime = 0f;

        // From the gift slot the first move may raise the package dialog once instead of paging.
        if (currentShowIndex == 0)
        {
            if (!hasPoped && DataController.instance.isAdvancedPackagePush_ClickPop())
            {
                hasPoped = true;
                Item item = ItemManager.instance.GetItem(122);
                string tip = item.name + "\n购买后获得所有角色";
                NeedToBuyRoleDialog.ShowPackageDialog(tip, delegate(bool b)
                    {
                        if (b)
                        {
                            startBuyRoleGiftPack();
                        }
                    },
                    122, PackageManager.instance.getPackageConfig(122).getPayConfigIDUnlock());

                return;
            }

        }


        bool isCanShow = true;//该角色选择是否可以展示 是否该显示的角色 
        do
        {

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
                currentShowIndex = RoleCount;
            }

            if (currentShowIndex > RoleCount)
            {
                currentShowIndex = MinIndex;
            }


            //显示的角色的id
            currentShowRoleId = RoleManager.instance.getRoleId(currentShowIndex);

            isCanShow = ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.角色, currentShowRoleId);

        } while (!isCanShow);


        ShowAttribute(currentShowRoleId, true, true);
    }


    void OnRoleUnlock()
    {
        // After an unlock the gift slot only equips; a role page equips and refreshes the view.
        if (currentShowIndex == 0)
        {
            refreshMinIndex();
            EquipRole(false, false);
        }
        else
        {
            refreshMinIndex();
            EquipRole(true);
        }
    }

    void OnRoleUpgrade()
    {
        // Stats-only refresh; the model is unchanged.
        ShowAttribute(currentShowRoleId, false, true);
    }
    void OnClose()
    {
        OnCloseButtonClicked();
    }

    /// <summary>
    /// Shares the stats-only refresh.
    /// </summary>
    public void PlayRoleUpgradeEffect()
    {
        ShowAttribute(currentShowRoleId, false, true);
    }
    ///////////////////////////////////////////
    #region
    // 幸运大冒险按钮
    public void OnLotteryButtonClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "幸运大冒险按钮", "");

        // 打开玩法界面
        UIManager.instance.ShowPanel(UIPanelNames.Activity_LotteryUI);
    }
    ///////////////////////////////////////////
    // 小卖部模式按钮
    public void OnShopModeButtonClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "小卖部模式按钮", "");

        UIManager.instance.ShowPanel(UIPanelNames.ShopModeUI);
    }
    ///////////////////////////////////////////
    // 在线礼包按钮
    public void OnOnlineGiftButtonClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "在线礼包按钮", "");

        UIManager.instance.ShowPanel(UIPanelNames.OnlineGiftUI);
    }
    #endregion PrepareUIScripts ----------------------------------End
    // 一键满级响应
    public void OnOneKeyCallback()
    {
        // Runs when RoleManager raises the quick-upgrade event: effect, sound, then a stats-only
        // refresh.
        uiModel.PlayRoleUpgradeEffect();
        MusicManager.instance.PlayUpgradeRole(currentShowRoleId);
        ShowAttribute(currentShowRoleId, false, true);
    }
    // 一键满级按钮
    public void OnOnkeyUpgradeButtonClick()
    {
        // Unowned roles get the discount unlock dialog. The id is read through the static
        // instance, and payment goes with the OneKeyUpgrade reason.
        if (!ra.isGet())
        {
            showDiscountUnlockDialog();
            return;
        }

        Item curRole = ItemManager.instance.GetItem(instance.currentShowRoleId);
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "一键满级按钮", curRole.name);

        GameHelper.dealPay(RoleManager.instance.getRoleAttrsByItemID(currentShowRoleId), DealReason.OneKeyUpgrade, PayPosCustom.人物强化, null);
    }

    ///新道具获取 红点动画提示
    private void OnItemCountChange(object sender, GameEvent evt)
    {
        // Only a change to the VIP item matters here; it hides the VIP button.
        ItemCountChangeEvent itemCountEvent = (ItemCountChangeEvent)evt;

        if (itemCountEvent.itemId == (int)ItemIDCustom.VIP)
        {
            VIPButton.gameObject.SetActive(false);
        }


    }

    public PackageItem m_OtherGift;
    public Text textGiftName;


    /// <summary>
    /// While any role is missing, the side gift is shown with TryShow(true). Once all roles are
    /// owned, it switches to the first missing set in the order flying equipment, pets, riders,
    /// weapons, then labels the button and calls TryShow(false).
    /// </summary>
    private void SetGiftPush()
    {
        //有一个角色没获得
        if (RoleManager.instance.isAllRoleGot() == false)
        {
            //需要显示提示按钮
            m_OtherGift.TryShow(true);

        }
        else//已获得所有角色
        {

            if (!FlyEquipmentManager.instance.IsAllGot())//飞行器未全部获得
            {
                m_OtherGift.PackageID = ItemIDCustom.飞行器组合礼包;
            }
            else if (PetManager.instance.IsAllPetGot() == false)//宠物
            {
                m_OtherGift.PackageID = ItemIDCustom.全宠物礼包_多个;
            }
            else if (RiderManager.instance.isAllRiderGot() == false)//坐骑
            {
                m_OtherGift.PackageID = ItemIDCustom.全坐骑礼包_多个;
            }
            else if (WeaponManager.instance.isAllWeaponGot() == false)//武器
            {
                m_OtherGift.PackageID = ItemIDCustom.全武器礼包_多个;
            }
            else
            {
                // When every set is owned the package id stays as it was. TryShow(false) below
                // still runs after this TryShow(true).
                m_OtherGift.TryShow(true);
            }

            //设置按钮文字
            Item giftItem = ItemManager.instance.GetItem((int)m_OtherGift.PackageID);
            textGiftName.text = giftItem.name;

            m_OtherGift.TryShow(false);
        }
    }

    //////////截屏测试专用按钮////////////////////
    public static bool s_Is_ShowHasBuy
    {
        // Persisted as 1 or 0 under BTN_SHOWHASBUY; any stored value other than 1 reads as false.
        set {
            PlayerUtils.Save(Is_ShowHasBuy, value ? 1 : 0);
        }

        get {
            return 1 == PlayerUtils.GetInt(Is_ShowHasBuy, 0);
        }

    }

    const string Is_ShowHasBuy = "BTN_SHOWHASBUY";
    public GameObject objShowHasBuy;

    private void CheckIsShowHasBuyBtn()
    {
        objShowHasBuy.SetActive(s_Is_ShowHasBuy);
    }


    public void OnClickShowHasBuy()
    {
        // One-shot: sets the server-control flags, clears the saved flag, refreshes without a
        // model reload and hides the button.
        ServerSpecialControlManager.s_Is_ShowGotObject = true;
        s_Is_ShowHasBuy = false;
        ServerSpecialControlManager.Is_DifferentLastData = false;

        ShowAttribute(currentShowRoleId, false, true);



        objShowHasBuy.SetActive(false);
    }

    ///////////////////////////飞行器按钮相关////////////////////////////////
    public Image imgFlyEquipmentBtn;
    /// <summary>
    /// Holds the tweens restarted by id: "Small" on the periodic pulse and "Big" on an image
    /// change.
    /// </summary>
    public DOTweenAnimation m_ScaleAnim;
    public void OnClickFlyEquipmentBtn() 
    {
        if (GameHelper.isInPay)
        {
            return;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "飞行器按钮", "");
        if (isInGuiding()) return;
        UIManager.instance.HidePanel(UIPanelNames.RoleUI, false);
        FlyEquipmentUI.Show(-1, null);
    }

    /// <summary>
    /// Suffix of the button sprite, cycling from 1 to FlyEquipmentCount.
    /// </summary>
    public int m_FlyEquipmentIndex = 1;
    public float m_AnimLoopTime = 3f;
    float i_AnimTime = 0f;
    /// <summary>
    /// With m_AnimLoopTime 3, the "Small" tween restarts every 3 s while this panel updates.
    /// </summary>
    private void UpdateFlyEquipmentImageAnim()
    {
        i_AnimTime += Time.deltaTime;
        if (i_AnimTime >= m_AnimLoopTime)
        {
            i_AnimTime = 0f;
            PlayScaleSmallAnim();
        }
    }

    private void PlayScaleSmallAnim()
    {
        m_ScaleAnim.DORestartById("Small");
    }

    /// <summary>
    /// Advances and wraps the index: with a count of 4, index 4 becomes 5 and wraps to 1. It then
    /// loads sprite "fxq_" + index and plays the "Big" tween.
    /// </summary>
    public void ChangeFlyEquipmentImage()
    {
        m_FlyEquipmentIndex++;
        if (m_FlyEquipmentIndex > FlyEquipmentManager.instance.FlyEquipmentCount)
        {
            m_FlyEquipmentIndex = 1;
        }
        ImageUtil.SetSprite(imgFlyEquipmentBtn, "fxq_" + m_FlyEquipmentIndex);
        m_ScaleAnim.DORestartById("Big");
    }

    #region---------------玩转超好玩点击按钮-----------------
    public GameObject AndroidvideoBtn;
    #endregion
    public void OnclickPlayAndroidVideo()
    {
        // Plays video id Video_id.动态模型切换 as AdType.VIDEO, passing 10.
        GMGSDKAssist.AndroidPlayVideo((int)Video_id.动态模型切换, (int)AdType.VIDEO, 10, null);
        
    }
    IEnumerator WaitShow()
    {
        yield return new WaitForSeconds(0.5f);
        // The Android video button shows only when ads are open on Android.
        if (Application.platform == RuntimePlatform.Android && GMGSDKAssist.isAdsOpen())
        {
            AndroidvideoBtn.SetActive(true);
        }
        else
        {
            AndroidvideoBtn.SetActive(false);
        }
    }

    //IOS视频观看按钮
    public GameObject objVedioBtn;
    //UU视频观看按钮
    public GameObject objUUVedioBtn;
    //判断VIP按钮
    private void CheckVipBtn()
    {

        // iOS hides the VIP button and returns before objVedioBtn is touched. Other builds hide
        // the video button and show VIP only to players without VIP.
        if (DataController.Is_IOS
            )
        {
            VIPButton.gameObject.SetActive(false);
            return;
        }

        objVedioBtn.SetActive(false);

        if (VIPManager.HasVip())
        {
            VIPButton.gameObject.SetActive(false);
        }
        else
        {
            VIPButton.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 视频看点击复活按钮
    /// </summary>
    public void OnClickPlayVideoBtn()
    {

        // Same video id and arguments as the Android video button, routed through
        // IosFreeVideoManager.
        IosFreeVideoManager.PlayVideo((int)Video_id.动态模型切换, (int)AdType.VIDEO, 10, null);

    }

    //判断显示视频观看按钮
    private void CheckUUBtn()
    {
        // The UU video button follows DataController.is_UUChannel alone.
        if (DataController.is_UUChannel)
        {
            objUUVedioBtn.SetActive(true);
        }
        else
        {
            objUUVedioBtn.SetActive(false);
        }
    }

    public void OnClickPlayUUVideoBtn()
    {

    }
    private void CheckIOSorAndroid()
    {
        // Platforms that are neither iOS nor Android leave the rotate-table button as the scene
        // set it.
        if (DataController.Is_IOS)
        {
            RotateTableButton.gameObject.SetActive(true);
            Debug.LogError("IOS");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            RotateTableButton.gameObject.SetActive(false);
            Debug.LogError("Android");
        }
    }
    /// <summary>
    /// The first bear button stays visible while either saved bear counter differs from
    /// advertisingNum + 1, and hides only when both equal it; with advertisingNum 3, both must be
    /// 4. Other platforms leave it untouched.
    /// </summary>
    public void LightButtonShowControl()
    {
        if ((MainUI.getVideoDisplayPosInfo.Contains(-15)&& Application.platform == RuntimePlatform.Android) || DataController.Is_IOS)
        {
            if (PlayerUtils.GetInt(PlayerUtilsKeyControl.gongfuBearTime,0) != LightBearUI.advertisingNum + 1||PlayerUtils.GetInt(PlayerUtilsKeyControl.birthdayBearTime,0)!= LightBearUI.advertisingNum + 1)
            {
                LightBearOne.gameObject.SetActive(true); 
            }
            else
            {
                LightBearOne.gameObject.SetActive(false);
            }
        }
    }

    public void OnSendDiamondClick()
    {
        // Plays video id Video_id.领取钻石 as AdType.VIDEO, passing 30. The counter is then set to 2,
        // so later opens on the same day take the hiding branch in OnEnable.
        GMGSDKAssist.AndroidPlayVideo((int)Video_id.领取钻石, (int)AdType.VIDEO, 30, null);
        SendDiamond.gameObject.SetActive(false);
        LightButtonShowControl();
        SendDianmondNum = 2;
        PlayerUtils.Save(PlayerUtilsKeyControl.SendDiamondCondition, SendDianmondNum);
    }
    /// <summary>
    /// Hides the diamond text after 1.5 s.
    /// </summary>
    IEnumerator WaiteTimeDead() {
        yield return new WaitForSeconds(1.5f);
        SendDiamondText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Uses the same test as LightButtonShowControl, but reads the birthday counter through
    /// PlayerPrefs.GetInt, whose default is 0. It opens the bear panel and hides phySys.
    /// </summary>
    public void OnLightBearButtonClick()
    {
        if (PlayerUtils.GetInt(PlayerUtilsKeyControl.gongfuBearTime, 0) != LightBearUI.advertisingNum + 1 || PlayerPrefs.GetInt(PlayerUtilsKeyControl.birthdayBearTime) != LightBearUI.advertisingNum + 1) { LightBearUI.Show(); DestroyPhySys(); }
    }
    public void OnRotateTableButtonClick()
    {
        // The physics objects are hidden when this panel opens.
        RotateTableUI.Show();
        DestroyPhySys();
    }
    /// <summary>
    /// Only deactivates the objects; ShowPhySys reactivates the same ones.
    /// </summary>
    public void DestroyPhySys()
    {
        for (int i = 0; i < phySys.Length; i++)
        {
            phySys[i].SetActive(false);
        }
    }
    public void ShowPhySys()
    {
        for (int i = 0; i < phySys.Length; i++)
        {
            phySys[i].SetActive(true);
        }
    }

    /// <summary>
    /// When true, zeroes the in-memory SendDianmondNum without saving it.
    /// </summary>
    void SendDiamondButtonControl(bool isgenxing)
    {
        if (isgenxing)
        {
            isgenxing = false;
            SendDianmondNum = 0;
        }
    }
}
