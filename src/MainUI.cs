/*
 * Drives the title screen. On the very first entry it grants starting currency. On the first Init
 * of the process it runs the login steps: ads, logging, a possible VIP or role-package push, and
 * then either payment setup or an online-package panel. While the panel is enabled it wires the
 * start, quit, help, about and music buttons, and starting the game needs the agreement toggle to
 * be on. It also listens for item-count events; for certain bundle items it passes each related
 * role, pet, rider or weapon item 1 minus its count. Some buttons are hidden, shown or moved for
 * iOS.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UserAgent;


public class MainUI : IptvPanel {
    public static MainUI instance;

    public Button StartButton;
    public Button QuitButton;
    public Button HelpButton;
    public Button AboutButton;
    public Button MusicButton;
    public GameObject exitBtn;
    public Image MusicSprite;
    /// <summary>
    /// Index 0 is the music-on sprite and index 1 the off sprite, so the array needs at least two
    /// entries.
    /// </summary>
    public Sprite[] MusicOnOffSprite;
    public GuidManager guide;
    /// <summary>
    /// Filled on each Start from the SDK call and shared statically.
    /// </summary>
    public static List<int> getVideoDisplayPosInfo;
    /// <summary>
    /// Reading this has a side effect. The first read ever returns true and saves 0, so every later
    /// read, even in a new session, returns false.
    /// </summary>
    private bool isFirstTime
    {
        get
        {
            bool isFirst = (PlayerUtils.GetInt("firstTimeGameForPush", 1) == 1);
            PlayerUtils.Save("firstTimeGameForPush", 0);
            return isFirst;
        }
    }

    public void Awake()
    {
        exitBtn.SetActive(!DataController.Is_IOS);
        
        Input.multiTouchEnabled = false;
        instance = this;
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);

        // Invoke finds ShowUser by name after 0.2 seconds, so renaming that method breaks this
        // call with no compile error.
        Invoke("ShowUser", 0.2f);
    }
    private void ShowUser()
    {
        if (PlayerUtils.GetInt("isAgreePrivacy", 0).Equals(0))
        {
            UserPrivacyUI.Show();
        }
    }

    public void OpenCode()
    {
        UIManager.instance.ShowPanel(UIPanelNames.InputStringUI);
    }
    void OnDestroy()
    {
        if (GameDataManager.getCurrentChannel() == GameChannel.Soldavan)
        {
            SDKManager.instance.sdkInstance.ShowInitBanner(false);
        }
        // Pairs with the addListener in Awake, so a destroyed panel gets no more item events.
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    public UnityEngine.UI.Toggle _toggle;
    public GameObject Tip;
    /// <summary>
    /// Seconds the tip stays up. ShowTip resets it to 3, so pressing start again while the tip
    /// shows restarts the full time.
    /// </summary>
    private float TipShowTime = 3;
    private bool isShowTip = false;
    public void ShowTip()
    {
        TipShowTime = 3;
        Tip.SetActive(true);
        isShowTip = true;
    }

    void Update()
    {
        if (isShowTip)
        {
            // Counts down by frame time: at 60 frames per second each frame takes about 0.017, so
            // the tip hides after roughly 180 frames.
            TipShowTime -= Time.deltaTime;
            if (TipShowTime <= 0)
            {
                isShowTip = false;
                Tip.SetActive(false);
            }
        }
    }


    public void Start()
    {
        Init();
        _toggle.isOn = true;
        CheckIsShowSevenDayReward();

        getVideoDisplayPosInfo = GMGSDK.getVideoDisplayPosInfo();
    }

    void Init()
    {
        // One-time grant on first entry; the flag is saved as 0 before the items are added.
        if (PlayerUtils.GetInt("IsFirstTimeEnterGame", 1) == 1)
        {
            PlayerUtils.Save("IsFirstTimeEnterGame", 0);

            ItemManager.instance.AddItem(ItemID.Coin, 1000);     //金币
            ItemManager.instance.AddItem(ItemID.Diamond, 10);       //钻石
            UIManager.instance.showAlertTip("恭喜获得\n金币x1000\n钻石x10");
        }
        RoleUI.isFromMainMenu = true;
        // isLogin is static and starts true, so this block runs only on the first Init of the
        // process, not when the main panel is shown again.
        if (isLogin)
        {
            AldeniaManager.instance.aldeniaSDK.showInitAd();
            StepLoggerManager.Instance.SendStep(3);

            isLogin = false;
            TryPush();


            if (GameDataManager.getCurrentChannel() == GameChannel.Soldavan)
            {
                SDKManager.instance.sdkInstance.ShowAD();
                SDKManager.instance.sdkInstance.ShowInitBanner(true);
            }

            if (PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                PaymentManager.instance.paymentSdk.InitOperator();
            }
            else
            {
                // Without internet, the online-package panel is placed 500 above the top panel's
                // depth so it sits over the others.
                UIManager.instance.ShowPanel(UIPanelNames.OnLinePackage, UIManager.instance.GetTopPanelZ() + 500);
            }
        }

        DoublePushManager.instance.IsShowPushUIByPos(8);

        PaymentManager.instance.RegisterCostCurrencyCallback(new CostCurrencyListener());
        refreshMusicSprite();
    }

    private static bool isLogin = true;
    /// <summary>
    /// Static, so the push is tried at most once per process.
    /// </summary>
    private static bool isPushed = false;
    private void TryPush()
    {
        // Short-circuit order matters here. Once isPushed is true, isFirstTime is not read and its
        // saved flag stays as it is. On the first call ever, isFirstTime returns true and stops
        // the push, so a push can first happen in a later session.
        if (isPushed || isFirstTime)
            return;
        isPushed = true;
        if(DataController.instance.isShowVIPOrRolePackageOnEnterGame())
        {
            int randomPush = -1;
            List<int> canPushIndexs = new List<int>();
            if (!VIPManager.HasVip())
            {
                canPushIndexs.Add(0);
            }
            if (!RoleManager.instance.isAllRoleGot())
            {
                canPushIndexs.Add(1);
            }
            // Candidate 0 is the VIP panel (no VIP yet) and candidate 1 is the role package (some
            // role missing). With both, the int form of Random.Range(0, 2) excludes its upper
            // bound and so picks 0 or 1. With one candidate that one is used, and with none
            // nothing is pushed.
            if (canPushIndexs.Count >= 2)
                randomPush = UnityEngine.Random.Range(0, 2);
            else if (canPushIndexs.Count == 1)
                randomPush = canPushIndexs[0];
            else
                return;

            if (randomPush == -1)
                return;
            if (randomPush == 0)
            {
                VIPUI.BeforePos = PayPosCustom.VIP_PDMB;
                UIManager.instance.ShowPanel(UIPanelNames.VIPUI);
            }
            else
            {
                PackagePushUI.showPackagePushUI(122, Vector3.one * 0.5f, PayPosCustom.VIP_PDMB, false, null, true);
            }
        }
    }

    public void OnclickUserPrivacy()
    {
        Debug.LogError("11111111");
        UserJumpAPI.jumpUserprivacyPage();
    }

    public void OnclickUserServer()
    {
        Debug.LogError("22222222");
        UserJumpAPI.jumpUserServerPage();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        MusicManager.instance.RecoverSound();
        // OnDisable removes these listeners, so each enable leaves one handler per button and a
        // panel that is shown again does not fire clicks twice.
        StartButton.onClick.AddListener(onStartButtonClicked);
        QuitButton.onClick.AddListener(OnQuitButtonClicked);
        HelpButton.onClick.AddListener(OnHelpButtonClicked);
        AboutButton.onClick.AddListener(OnAboutButtonClicked);
        MusicButton.onClick.AddListener(OnMucsicToggle);

        CheckIosHandle();

        GMGSDKAssist.AndroidPlayVideo(0, 0, 0, null);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        StartButton.onClick.RemoveListener(onStartButtonClicked);
        QuitButton.onClick.RemoveListener(OnQuitButtonClicked);
        HelpButton.onClick.RemoveListener(OnHelpButtonClicked);
        AboutButton.onClick.RemoveListener(OnAboutButtonClicked);
        MusicButton.onClick.RemoveListener(OnMucsicToggle);
    }

    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }

    void OnMucsicToggle()
    {
        MusicManager.instance.Toogle();
        refreshMusicSprite();
    }

    void OnAboutButtonClicked()
    {
        UIManager.instance.ShowPanel(UIPanelNames.AboutUI);
    }

    void OnHelpButtonClicked()
    {
        UIManager.instance.ShowPanel(UIPanelNames.HelpUI);
    }

    public void OnQuitButtonClicked()
    {
        PaymentManager.instance.paymentSdk.exitGame();
    }

    void refreshMusicSprite()
    {
        MusicSprite.sprite = MusicManager.instance.IsMusicOn ? MusicOnOffSprite[0] : MusicOnOffSprite[1];
    }

    public void onStartButtonClicked()
    {
        // Start is blocked while the toggle is off; the tip appears instead.
        if (_toggle.isOn == false)
        {
            ShowTip();
            return;
        }
        MusicManager.instance.PlayButtonClick();
        // If a comic is shown, the click ends here and the role panel does not open.
        if (ComicUI.tryShowComic())
            return;
        AldeniaManager.instance.logSender.SendStartGameLog();
        AldeniaManager.instance.logSender.SendPageLog(false, "游戏封面", "开始游戏按钮", "");

        UIManager.instance.ShowPanel(UIPanelNames.RoleUI);
        UIManager.instance.HidePanel(UIPanelNames.MainUI, true);
    }

    void OnClose()
    {
        OnQuitButtonClicked();
    }

    public DateTime lastDate
    {
        set { PlayerUtils.Save("login_lastDate", value.ToString()); }
        // With nothing saved this returns the current time. The value is stored with ToString and
        // read back with DateTime.Parse.
        get { return DateTime.Parse(PlayerUtils.GetString("login_lastDate", DateTime.Now.ToString())); }
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        // Each bundle case walks consecutive item ids from a fixed base and passes 1 - Count to
        // AddItem. A count of 0 passes 1 and a count of 3 passes -2; with 4 roles, ids 100 to 103
        // are touched.
        switch (e.itemId)
        {
            case 122:       //解锁所有角色
                int roleCount = RoleManager.instance.getRoleCount();
                for (int i = 0; i < roleCount; i++)
                {
                    Item item = ItemManager.instance.GetItem(100 + i);
                    ItemManager.instance.AddItem(item.itemId, 1 - item.Count); 
                }
                break;
            case 123:       //解锁所有伙伴
                int comPanionCount = PetManager.instance.PetCount;
                for (int i = 0; i < comPanionCount; i++)
                {
                    Item item = ItemManager.instance.GetItem(31 + i);
                    ItemManager.instance.AddItem(item.itemId, 1 - item.Count); 
                }
                break;
            case 130:      //解锁所有坐骑
                int rideCount = RiderManager.instance.RiderCount;
                for (int i = 0; i < rideCount; i++)
                {
                    Item item = ItemManager.instance.GetItem(930 + i);
                    ItemManager.instance.AddItem(item.itemId, 1 - item.Count); 
                }
                break;
            case 131:        //解锁所有武器
                int weaponCount = WeaponManager.instance.getWeaponCount();
                for (int i = 0; i < weaponCount; i++)
                {
                    Item item = ItemManager.instance.GetItem(1100 + i);
                    ItemManager.instance.AddItem(item.itemId, 1 - item.Count); 
                }
                break;
            default:
                break;
        }
    }

    public void OnClickSevenDayRewardBtn()
    {
        SevenDayRewardUI.Show(null);
    }

    private void CheckIsShowSevenDayReward()
    {
        ShowSevenDayType showSevenDayType = SevenDayRewardManager.CheckIsShow();
        switch (showSevenDayType)
        {
            // Any other returned value leaves the button's visibility unchanged.
            case ShowSevenDayType.HideAll:
                objSevenDayBtn.SetActive(false);
                break;
            case ShowSevenDayType.ShowButton:
                objSevenDayBtn.SetActive(true);
                break;
        }
    }

    #region IOS特殊处理
    public GameObject objSevenDayBtn;   //七日礼
    /// <summary>
    /// Used only on iOS: the normal position when charging is on, the NoCharge position otherwise.
    /// </summary>
    public Vector3 m_SevenDayPosNormal = new Vector3(287,-287,0);
    public Vector3 m_SevenDayPosNoCharge = new Vector3(287, -112, 0);
    public GameObject objTimeLimitGiftBtn; //限时礼包
    public GameObject objReCoverBtn;//恢复按钮
    public GameObject objCodeBtn;    //兑换码
    /// <summary>
    /// iOS版本特殊处理，主界面隐藏“限时礼包”、“恢复按键”，增加“输入兑换码”按钮
    /// </summary>
    private void CheckIosHandle()
    {
        if (DataController.Is_IOS)
        {
            objTimeLimitGiftBtn.SetActive(false);
            objCodeBtn.SetActive(DataController.instance.IsShowCodeBtn());

            if (!DataController.instance.Is_NoCharge)
            {
                objReCoverBtn.SetActive(true);
                objSevenDayBtn.transform.localPosition = m_SevenDayPosNormal;
            }
            else
            {
                objReCoverBtn.SetActive(false);
                objSevenDayBtn.transform.localPosition = m_SevenDayPosNoCharge;
            }
        }
        else
        {
            // Outside iOS the time-limit gift button and the seven-day position are left
            // untouched, the recover button is hidden and the code button is shown.
            objReCoverBtn.SetActive(false);
            objCodeBtn.SetActive(true);
        }
    }
    #endregion
}
