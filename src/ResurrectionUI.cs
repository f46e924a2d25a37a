/*
 * Runs the revive panel shown when a run ends: players can revive (free during the guide, with a
 * VIP card, by paying, or by watching a video), upgrade the current role, or close the panel to
 * end the run. OnEnable wires buttons and role-upgrade events, and OnDisable removes them. Start
 * calls Init, which picks the guide or normal layout, fills in score and coin text and draws the
 * role's stats. The role upgrade events call back into Start or OnekeyUpgradeCallback to redraw.
 * Payment and video callbacks revive the player and hide this panel.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ResurrectionUI : IptvPanel
{
    /// <summary>
    /// When true, Refresh and ShowPicEffect show full-level stats instead of the next level's. Init
    /// sets it to false in the guide branch and true otherwise, and forces it to false on the first
    /// open ever.
    /// </summary>
    private bool isMaxEffect = false;
    /// <summary>
    /// Set by Init when the guided role is already at max level. The next upgrade click then only
    /// clears the guide flag and does no upgrade.
    /// </summary>
    private bool isMaxLevelCondition = false;
    /// <summary>
    /// Per-instance flag, so the upgrade guide starts at most once for each panel object.
    /// </summary>
    private bool FirstTimeInit = true;
    public GuidManager guid;
    #region 属性定义
    public Button OnekeyUpgradeButton;
    public Button UpgradeButton;

    public Button ResurrectionButton;
    public Button CloseButton;
    public Button VIPBtn;

    public Text ScoreText;
    public Text TitleText;
    public Text CollectCoinCountText;
    public Text CanUpgradeCountText;

    public UIModelHelper uiModel;

    public ImageFadeInOut[] FullBlood;
    public ImageFadeInOut[] FullScoreAdd;
    public ImageFadeInOut[] FullCoinAdd;
    /// <summary>
    /// Role id cached from RoleManager when the panel is enabled and during Init. Refresh, Init,
    /// OnekeyUpgradeCallback and the one-key button read it, while some handlers read curRoleID
    /// again.
    /// </summary>
    private int curRoleid = -1;
    private RoleAttr ra;

    public ShowPlayerLife life;
    public ShowPlayerLife scoreAdd;
    public ShowPlayerLife coinAdd;

    public GameObject OnekeyArea;
    public Text scoreAddText;
    public Text coinAddText;

    public GameObject objVedioBtn;
    public GameObject AndroidVideoBtn;
    public GameObject objUUVedioBtn;
    #endregion
    #region 调用链
    /// <summary>
    /// Every listener added here is removed in OnDisable. Without that, reopening the panel would
    /// run each handler once more per open.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        curRoleid = RoleManager.instance.curRoleID;

        UpgradeButton.onClick.AddListener(OnUpgradeButtonClicked);
        ResurrectionButton.onClick.AddListener(OnResurrectionButtonClicked);
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
        RoleManager.instance.OnRoleUpgradeEvent.AddListener(UpgradeCallback);
        OnekeyUpgradeButton.onClick.AddListener(OnOnekeyUpgradeButtonClick);
        RoleManager.instance.OnRoleQuikUpgradeEvent.AddListener(OnekeyUpgradeCallback);

        // 死亡墙
        DoublePushManager.instance.IsShowPushUIByPos(9);

        VIPBtn.onClick.AddListener(OnVipButtonClick);
        GMGSDKAssist.AndroidPlayVideo(9, 0, 0, null);

        CheckVipBtn();
    }

    private IEnumerator WaitShow()
    {
        yield return new WaitForSeconds(0.5f);
    }
    public override void OnDisable()
    {
        base.OnDisable();
        UpgradeButton.onClick.RemoveListener(OnUpgradeButtonClicked);
        ResurrectionButton.onClick.RemoveListener(OnResurrectionButtonClicked);
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
        RoleManager.instance.OnRoleUpgradeEvent.RemoveListener(UpgradeCallback);
        OnekeyUpgradeButton.onClick.RemoveListener(OnOnekeyUpgradeButtonClick);
        RoleManager.instance.OnRoleQuikUpgradeEvent.RemoveListener(OnekeyUpgradeCallback);
        VIPBtn.onClick.RemoveListener(OnVipButtonClick);
    }
    void OnRoleUpgrade()
    {
        RefreshLeftUpgradeCount();
    }

    void OnVipButtonClick()
    {
        if (VIPManager.HasVip())
        {
            UIManager.instance.showAlertTip("已购买黄金特权！");
            return;
        }

        AldeniaManager.instance.logSender.SendPageLog(false, "死亡复活界面", "VIP按钮", "黄金VIP");
        string priceDes = DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(VIPManager.getMessage(-1).getPayConfigIDUnlock()));
        string priceStr = priceDes.Replace("只需", "");
        UIManager.instance.ShowDialogPanel(
            string.Format("尚未购买{0:%s},是否花费{1:%s}立即购买？", "黄金特权", priceStr),
            (bool isConfirm) =>
            {
                if (isConfirm)
                {
                    VipMessage vipMessage = VIPManager.getMessage(-1);
                    GameHelper.dealPay(vipMessage, DealReason.Normal, PayPosCustom.ResurrectionUI, () =>
                    {
                        ResurrectionButton.GetComponent<PayCostTip>().setPayCost(0);
                    });
                }
            },
            true
            );
    }
    /// <summary>
    /// Hides the game UI and this panel, then calls GameTimeOver(0.0f) to end the run instead of
    /// reviving. Cancel uses the same path.
    /// </summary>
    void OnCloseButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.GameUI);
        UIManager.instance.HidePanel(UIPanelNames.ResurrectionUI);
        GameRunUI.instance.m_targetUI.GameTimeOver(0.0f);
    }
    /// <summary>
    /// Checks run in a fixed order, and the first match wins. An IPTV build in the upgrade guide
    /// ignores the click. Any other guide state revives for free. A usable VIP card revives and
    /// records one use. Anything else falls back to a paid revive.
    /// </summary>
    void OnResurrectionButtonClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "死亡复活界面", "复活按钮", "");
        if (DataController.is_IPTV && guid.isGuiding() && DataController.instance.IsRoleUpgradeGuid)
        {
            return;
        }

        if (guid.isGuiding())
        {
            //使用引导复活
            BRAREDORInterface.instance.mInf.Resurrection();
            UIManager.instance.HidePanel(UIPanelNames.ResurrectionUI);
            return;
        }

        // AddRessurectionNum runs after the revive so the VIP card's use count matches the revives
        // it granted.
        if (VIPManager.canResurrection())
        {
            //使用vip卡复活
            BRAREDORInterface.instance.mInf.Resurrection();
            VIPManager.AddRessurectionNum();
            UIManager.instance.HidePanel(UIPanelNames.ResurrectionUI);
            return;
        }

        //花费钱复活
        GameHelper.dealPay(PayReson.ResurrectionUI_Resurrection, 3000, -1, -1, PayReason.Resurrection, PayPosCustom.ResurrectionUI, () =>
        {
            BRAREDORInterface.instance.mInf.Resurrection();
            UIManager.instance.HidePanel(UIPanelNames.ResurrectionUI);
        });
    }

    /// <summary>
    /// Shown for a role the player has only on trial. After a successful purchase, the upgrade
    /// handler runs again, now with the role owned.
    /// </summary>
    private void showDiscountUnlockDialog(RoleAttr ra)
    {
        UIManager.instance.ShowDialogPanel(
            string.Format("{0:%s}即可永久获得{1:%s},是否立即购买？", DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock())), ra.Iitem.name),
            (bool isConfirm) =>
            {
                if (isConfirm)
                {
                    GameHelper.dealPay(ra, DealReason.Normal, PayPosCustom.ResurrectionUI, () =>
                    {
                        OnUpgradeButtonClicked();
                    });
                }
            },
            true
            );
    }

    /// <summary>
    /// Branches in order: a pending max-level guide flag is cleared and the handler returns. An
    /// unowned role gets a purchase prompt. The guide then grants exactly one level through
    /// dealSuccess, and only below max level.
    /// </summary>
    void OnUpgradeButtonClicked()
    {
        // Reached through UpgradeButton.onClick.Invoke in Init, so a max-level role still closes
        // the upgrade-guide step without upgrading.
        if (isMaxLevelCondition)
        {
            DataController.instance.IsRoleUpgradeGuid = false;
            isMaxLevelCondition = false;
            return;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "死亡复活界面", "升级按钮", "");
        var ra = RoleManager.instance.getRoleAttr(RoleManager.instance.curRoleID);
        if (!ra.isGet())
        {
            if (!ra.isInTryTime())
            {
                ValbeVo.FF.FFGameHelper.ShowNeedBuyRoleDialogPanel(UIManager.instance,
                string.Format("尚未购买{0:%s},是否花费{1:%s}立即购买？", ra.Iitem.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock()))),
                (bool isConfirm) =>
                {
                    if (isConfirm)
                    {
                        GameHelper.dealPay(ra, DealReason.Normal, PayPosCustom.ResurrectionUI, () =>
                        {
                            // Re-enters this handler after purchase so the normal upgrade checks
                            // run again with the role now owned.
                            OnUpgradeButtonClicked();
                        });
                    }
                },
                ra.getPayConfigIDUnlock()
                );
            }
            else
            {
                showDiscountUnlockDialog(ra);
                return;
            }
        }
        if (guid.isGuiding() && DataController.instance.IsRoleUpgradeGuid)
        {
            // The flag is cleared before the level is granted, so a second click during the same
            // guide cannot grant another free level.
            DataController.instance.IsRoleUpgradeGuid = false;
            if (!ra.isMaxLevel())
            {
                ra.dealSuccess(DealReason.Upgrade, ra.Iitem.Level + 1);
            }
            return;
        }
    }

    public void Start()
    {
        Init();
    }

    /// <summary>
    /// Also called again through Start whenever a role upgrade event fires, so each step here must
    /// be safe to repeat.
    /// </summary>
    private void Init()
    {
        DefaultActiveArea();
        curRoleid = RoleManager.instance.curRoleID;
        ra = RoleManager.instance.getRoleAttrsByItemID(curRoleid);
        // The guide starts only on this instance's first Init and only for a role at level 1 or
        // lower. rootCanvas must be set before TryGuid.
        if (FirstTimeInit && ra.Iitem.Level <= 1)
        {
            FirstTimeInit = false;
            UpgradeButton.gameObject.SetActive(true);
            OnekeyArea.SetActive(false);
            guid.rootCanvas = UIHelpGetCanvas.GetCanvas();
            guid.TryGuid();
        }
        if (guid.isGuiding() && DataController.instance.IsRoleUpgradeGuid)
        {
            if (ra.isMaxLevel())
            {
                isMaxLevelCondition = true;
                // Invoke works here because OnEnable has already added the listener by the time
                // Start runs. With isMaxLevelCondition true, the handler only clears the guide
                // flags.
                UpgradeButton.onClick.Invoke();
                UpgradeButton.gameObject.SetActive(false);
            }
            else
            {
                isMaxEffect = false;
                // Sets the revive price tag to 0 because guided revives are free, as in
                // OnResurrectionButtonClicked.
                ResurrectionButton.GetComponent<PayCostTip>().setPayCost(0);
                UpgradeButton.gameObject.SetActive(true);
            }
            OnekeyArea.SetActive(false);
        }
        else
        {
            isMaxEffect = true;
            // The one-key upgrade area appears only when the role can still level up.
            OnekeyArea.SetActive(!ra.isMaxLevel());
            UpgradeButton.gameObject.SetActive(false);

            if (guid.isGuiding() || VIPManager.canResurrection())
            {
                ResurrectionButton.GetComponent<PayCostTip>().setPayCost(0);
            }
            else
            {
                ResurrectionButton.GetComponent<PayCostTip>().setPayCost(PayReson.ResurrectionUI_Resurrection);
            }

            // 复活界面推荐礼包
            if (DataController.instance.isShowLimitedPackageOnResurrection() && isPushPackage() && ItemManager.instance.GetItem(ItemIDs.PACKAGE_ID132).Count <= 0 && PaymentManager.instance.getChargeCount() <= 0)
            {
                PackagePushUI.showPackagePushUI(ItemIDs.PACKAGE_ID132, Vector3.one * 0.5f, PayPosCustom.ResurrectionUI);
            }
        }
        // Reading IsFirstOpenThisUI stores 0, so only the first Init ever sees true and shows
        // current-level stats.
        if (IsFirstOpenThisUI)
        {
            isMaxEffect = false;
        }
        // Casting to int truncates the computed score and coin values before display.
        ScoreText.text = ((int)AdditionManager.instance.CalcScoreResult(DynamicData.RunScore)).ToString();
        CollectCoinCountText.text = ((int)AdditionManager.instance.CalcCoinResult(GameDataManager.getVali(G_DataType.feather))).ToString();
        RefreshLeftUpgradeCount();
        uiModel.init(curRoleid, false);
        uiModel.PlayRoleResurrectionUIAni();

        ShowPicEffect(ra, isMaxEffect);
        Refresh();
    }
    /// <summary>
    /// Static, so the count is shared by every panel instance for the whole session.
    /// </summary>
    static int PushTime = 0;
    /// <summary>
    /// Returns true for the first two calls only. On the third call PushTime becomes 3, and 3 &lt;
    /// 3 is false.
    /// </summary>
    bool isPushPackage()
    {
        PushTime += 1;

        return PushTime < 3;
    }
    #endregion
    #region effect
    /// <summary>
    /// Shows life, score and coin bonuses from the full-level data when isMaxEffect is set.
    /// Otherwise it uses getBlood() and getAdditionID() without arguments. The one-key price tag is
    /// always refreshed.
    /// </summary>
    public void Refresh()
    {
        RoleAttr ra = RoleManager.instance.getRoleAttrsByItemID(curRoleid);

        AdditionItem addition;
        if (isMaxEffect)
        {
            addition = AdditionManager.instance.GetAddition(ra.getFullLevelAddition());
            life.setLifeNum(ra.getFullLevelBlood());
        }
        else
        {
            life.setLifeNum(ra.getBlood());
            addition = AdditionManager.instance.GetAddition(ra.getAdditionID());
        }
        scoreAdd.setLifeNum(addition.GetScoreAddCount());
        coinAdd.setLifeNum(addition.GetCoinAddCount());

        // Null bonus text is shown as empty instead of being assigned null.
        scoreAddText.text = addition.scoreAdd ?? "";
        coinAddText.text = addition.coinAdd ?? "";

        OnekeyUpgradeButton.GetComponent<PayCostTip>().setPayCost(ra.getPayConfigIDQuickUpgrade());
    }

    /// <summary>
    /// In each of the three image arrays, lights only the indices inside the range (floor, upper].
    /// The lower bound comes from values read with false, and the upper bound from the next-level
    /// or full-level values. For example, if getBlood(false) returns 3 and getBlood() returns 5,
    /// then floor is 2 and upper is 4, so FullBlood[3] and FullBlood[4] are enabled.
    /// </summary>
    public void ShowPicEffect(RoleAttr ra, bool isMax = false)
    {
        var addition = AdditionManager.instance.GetAddition(ra.getAdditionID(false));
        var fullAddition = AdditionManager.instance.GetAddition(ra.getFullLevelAddition());
        var nextAddition = AdditionManager.instance.GetAddition(ra.getAdditionID());
        var floor = ra.getBlood(false) - 1;
        var upper = ra.getBlood() - 1;
        int i = 0;
        if (isMax)
        {
            floor = ra.getBlood(false) - 1;
            upper = ra.getFullLevelBlood() - 1;
        }
        else
        {
            floor = ra.getBlood(false) - 1;
            upper = ra.getBlood() - 1;
        }
        for (i = 0; i < FullBlood.Length; i++)
        {
            // Each image is turned off first, so images lit by an earlier call go out when the
            // range shrinks.
            FullBlood[i].enabled = false;
            if (floor < i && i <= upper)
            {
                FullBlood[i].enabled = true;
            }
        }

        if (isMax)
        {
            floor = addition.GetCoinAddCount() - 1;
            upper = fullAddition.GetCoinAddCount() - 1;
        }
        else
        {
            floor = addition.GetCoinAddCount() - 1;
            upper = nextAddition.GetCoinAddCount() - 1;
        }
        i = 0;

        for (i = 0; i < FullCoinAdd.Length; i++)
        {
            FullCoinAdd[i].enabled = false;
            if (i > floor && i <= upper)
            {
                FullCoinAdd[i].enabled = true;
            }
        }

        if (isMax)
        {
            upper = fullAddition.GetScoreAddCount() - 1;
            floor = addition.GetScoreAddCount() - 1;
        }
        else
        {
            upper = nextAddition.GetScoreAddCount() - 1;
            floor = addition.GetScoreAddCount() - 1;
        }
        i = 0;

        for (i = 0; i < FullScoreAdd.Length; i++)
        {
            FullScoreAdd[i].enabled = false;
            if (i > floor && i <= upper)
            {
                FullScoreAdd[i].enabled = true;
            }
        }
    }
    #endregion
    /// <summary>
    /// Shows how many levels remain: with maxLevel 10 and Level 7 the text reads "3". At max level
    /// the text's parent object is hidden instead.
    /// </summary>
    private void RefreshLeftUpgradeCount()
    {
        RoleAttr ra = RoleManager.instance.getRoleAttr(RoleManager.instance.curRoleID);
        if (ra.isMaxLevel())
        {
            CanUpgradeCountText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            CanUpgradeCountText.transform.parent.gameObject.SetActive(true);
            CanUpgradeCountText.text = (ra.maxLevel - ra.Iitem.Level).ToString();
        }
    }

    #region 升级到下一个等级
    /// <summary>
    /// Redraws the whole panel by running Init again through Start.
    /// </summary>
    void UpgradeCallback()
    {
        Start();
    }
    #endregion

    #region 一键升满
    /// <summary>
    /// After a quick upgrade, only the stat numbers and one-key area are redrawn, using values read
    /// with false. The stat images from ShowPicEffect are left as they were.
    /// </summary>
    void OnekeyUpgradeCallback()
    {
        DefaultActiveArea();

        RoleAttr ra = RoleManager.instance.getRoleAttrsByItemID(curRoleid);
        var addition = AdditionManager.instance.GetAddition(ra.getAdditionID(false));

        life.setLifeNum(ra.getBlood(false));
        scoreAdd.setLifeNum(addition.GetScoreAddCount());
        coinAdd.setLifeNum(addition.GetCoinAddCount());

        scoreAddText.text = addition.scoreAdd ?? "";
        coinAddText.text = addition.coinAdd ?? "";

        OnekeyArea.SetActive(!ra.isMaxLevel());
        OnekeyUpgradeButton.GetComponent<PayCostTip>().setPayCost(ra.getPayConfigIDQuickUpgrade());
    }

    private void DefaultActiveArea()
    {
        TitleText.text = "复活";
    }

    /// <summary>
    /// Uses the same ownership checks as the single upgrade. Each purchase path returns, and its
    /// success callback re-enters this handler. Only an owned role reaches the QuickUpgrade
    /// payment.
    /// </summary>
    void OnOnekeyUpgradeButtonClick()
    {
        Item item = ItemManager.instance.GetItem(curRoleid);
        AldeniaManager.instance.logSender.SendPageLog(false, "死亡复活界面", "一键满级按钮", item.name);
        var ra = RoleManager.instance.getRoleAttr(RoleManager.instance.curRoleID);
        if (!ra.isGet())
        {
            if (!ra.isInTryTime())
            {
                ValbeVo.FF.FFGameHelper.ShowNeedBuyRoleDialogPanel(UIManager.instance,
                string.Format("尚未购买{0:%s},是否花费{1:%s}立即购买？", ra.Iitem.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock()))),
                (bool isConfirm) =>
                {
                    if (isConfirm)
                    {
                        GameHelper.dealPay(ra, DealReason.Normal, PayPosCustom.ResurrectionUI, () =>
                        {
                            OnOnekeyUpgradeButtonClick();
                        });
                    }
                },
                ra.getPayConfigIDUnlock()
                );
                return;
            }
            else
            {
                showDiscountUnlockDialog_Onekey(ra);
                return;
            }
        }
        // No callback is passed here. The redraw comes from OnRoleQuikUpgradeEvent, which is
        // handled by OnekeyUpgradeCallback.
        GameHelper.dealPay(RoleManager.instance.getRoleAttrsByItemID(curRoleid), DealReason.QuickUpgrade, PayPosCustom.ResurrectionUI);
    }

    /// <summary>
    /// 试用中角色的永久购买弹窗
    /// </summary>
    private void showDiscountUnlockDialog_Onekey(RoleAttr ra)
    {
        UIManager.instance.ShowDialogPanel(
            string.Format("{0:%s}即可永久获得{1:%s},是否立即购买？", DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock())), ra.Iitem.name),
            (bool isConfirm) =>
            {
                if (isConfirm)
                {
                    GameHelper.dealPay(ra, DealReason.Normal, PayPosCustom.ResurrectionUI, () =>
                    {
                        OnOnekeyUpgradeButtonClick();
                    });
                }
            },
            true
            );
    }
    #endregion

    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }

    /// <summary>
    /// The back or cancel action ends the run just like the close button.
    /// </summary>
    private void OnClose()
    {
        OnCloseButtonClicked();
    }

    /// <summary>
    /// 是否是第一次打开该界面
    /// </summary>
    public bool IsFirstOpenThisUI
    {
        // This getter has a side effect: it saves 0 on every read. It returns true only on the
        // first read ever, and that state persists through PlayerUtils.
        get
        {
            bool ret = PlayerUtils.GetInt("IsFirstOpenThisUI", 1) == 1;
            PlayerUtils.Save("IsFirstOpenThisUI", 0);
            return ret;
        }
    }

    /// <summary>
    /// 按平台设置视频复活按钮和VIP按钮的显示
    /// </summary>
    private void CheckVipBtn()
    {
        if (Application.platform == RuntimePlatform.Android || Application.isEditor)
        {
            if (GMGSDKAssist.isAdsOpen() && 0 == PlayerUtils.GetInt("ANDROID_VIDEO_RESURRECT", 0))
            {
                AndroidVideoBtn.SetActive(true);
                VIPBtn.gameObject.SetActive(false);
            }
            else
            {
                AndroidVideoBtn.SetActive(false);
                VIPBtn.gameObject.SetActive(true);
            }
            objVedioBtn.SetActive(false);
            objUUVedioBtn.SetActive(false);
        }
        else if (DataController.Is_IOS && (0 == PlayerUtils.GetInt("IOS_VIDEO_RESURRECT", 0)))
        {
            AndroidVideoBtn.SetActive(false);
            objVedioBtn.SetActive(true);
            objUUVedioBtn.SetActive(false);
            VIPBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击观看视频复活
    /// </summary>
    public void OnClickPlayVideoBtn()
    {
        // The flag is saved before the video plays, so CheckVipBtn hides the video option the next
        // time the panel opens, whether or not the video finished. Reviving and hiding the panel
        // wait for the playback callback.
        if (Application.platform == RuntimePlatform.Android)
        {
            PlayerUtils.Save("ANDROID_VIDEO_RESURRECT", 1);
            GMGSDKAssist.AndroidPlayVideo(-6, 0, 0, () =>
            {
                BRAREDORInterface.instance.mInf.Resurrection();
                UIManager.instance.HidePanel(UIPanelNames.ResurrectionUI);
            });
        }
        else
        {
            PlayerUtils.Save("IOS_VIDEO_RESURRECT", 1);
            IosFreeVideoManager.PlayVideo(-6, 0, 0, () =>
            {
                BRAREDORInterface.instance.mInf.Resurrection();
                UIManager.instance.HidePanel(UIPanelNames.ResurrectionUI);
            });
        }
    }
    public void OnClickPlayUUVideoBtn()
    {
    }
}
