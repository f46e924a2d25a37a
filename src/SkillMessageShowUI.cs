/*
 * Shows a panel that describes one rider, pet or weapon skill next to a 3D preview, and offers an
 * unlock purchase, a one-key full upgrade or a gift package for it. The static entry points set
 * the shared start-button mode and open the panel through UIManager. They then call RefreshUI on
 * the woken instance, which stores the item ID and type, spawns the preview, sets up the package
 * button and fills the texts through the type-specific Show*Skill method. The click handlers later
 * use the stored ID and type to choose the manager and payment call. In start-button mode, the
 * start button or a finished purchase invokes the stored callback with true.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using MiniJSON;
using ValbeVo;

public class SkillMessageShowUI : IptvPanel
{
    /// <summary>
    /// Assigned in Awake. The static entry points use it right after ShowPanel, so the panel object
    /// must have woken by then.
    /// </summary>
    public static SkillMessageShowUI instance;
    public Text titleName;
    public Text SkillName, SkillLevel, SkillDes, SkillDuration, SkillCdTime, WeaponForceText;
    public Image SkillImg;//技能Icon
    public Button CloseButton, OnFullUpgradeButton;
    public GameObject objOneKeyBtn;
    public Button BuyButton;
    public GameObject objBuyButton;
    public Button StartGameButton;//开始游戏按钮，随着展示图一起，用来开始游戏
    public Button PackageButton;
    public GameObject objPackageButton;
    public GameObject HideArea;//用作其它的隐藏模式

    /// <summary>
    /// Set by RefreshUI and read by the buy and full-upgrade handlers, so both act on whichever
    /// item is shown now. NONE makes both handlers do nothing.
    /// </summary>
    private SkillShowType m_ShowType = SkillShowType.NONE;
    private int m_itemID;
    /// <summary>
    /// Preview spawned for the current item. OnDestroy destroys its GameObject together with this
    /// panel.
    /// </summary>
    private SkillPreviewControl skillPreviewControl;

    Dictionary<int, string> buttonPic = new Dictionary<int, string>
    {
        { 1,"button6"},
        { 2,"button2"},
        { 3,"button4"}
    };

    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Static, so the mode chosen by the last Show or ShowWithStartGameButton call stays in force
    /// for RefreshUI, TryStartGame and the context-menu entries until the next such call.
    /// </summary>
    private static bool isShowStartButton;
    private static CallBack_Void_B startGameCallback;

    /// <summary>
    /// 战斗界面展示技能，展示后开始战斗
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callabck"></param>
    /// <param name="itemID"></param>
    public static void ShowWithStartGameButton(int itemID, SkillShowType type, CallBack_Void_B callabck)
    {
        isShowStartButton = true;
        startGameCallback = callabck;
        // Opens at Z 0, whereas Show places the panel 500 above the current top panel.
        UIManager.instance.ShowPanel(UIPanelNames.SkillMessageShowUI, 0);
        instance.RefreshUI(itemID, type);
    }

    /// <summary>
    /// 主界面点击展示技能
    /// </summary>
    /// <param name="type"></param>
    public static void Show(int itemID, SkillShowType type = SkillShowType.NONE)
    {
        // Cleared before the NONE check, so even an early return turns start-button mode off and
        // keeps an older callback from firing.
        isShowStartButton = false;
        if(type == SkillShowType.NONE) return;
        UIManager.instance.ShowPanel(UIPanelNames.SkillMessageShowUI, UIManager.instance.GetTopPanelZ() + 500);
        instance.RefreshUI(itemID, type);
    }

    /// <summary>
    /// The context-menu entries refresh the panel in place. They don't call ShowPanel and keep
    /// whatever start-button mode is left from the last entry point.
    /// </summary>
    [ContextMenu("宠物")]
    public void Debug_ShowPet()
    {
        m_itemID = (int)ItemIDCustom.Pet;
        m_ShowType = SkillShowType.PET;
        RefreshUI(m_itemID, m_ShowType);
    }

    [ContextMenu("坐骑")]
    public void Debug_ShowRider()
    {
        m_itemID = (int)ItemIDCustom.Rider;
        m_ShowType = SkillShowType.RIDER;
        RefreshUI(m_itemID, m_ShowType);
    }

    [ContextMenu("武器")]
    public void Debug_ShowWeapon()
    {
        m_itemID = (int)ItemIDCustom.Weapon;
        m_ShowType = SkillShowType.WEAPON;
        RefreshUI(m_itemID, m_ShowType);
    }

    private void RefreshUI(int id,SkillShowType type)
    {
        m_itemID = id;
        m_ShowType = type;
        // Spawned first. SkillPreviewManager destroys the previous item's model, so only one
        // preview exists at a time.
        ShowPreview(id);
        
        // Hidden on every refresh. Shown only outside start-button mode, when the DataController
        // flag is on and the package holding this item is not yet obtained, and then the close
        // button is hidden too.
        PackageButton.gameObject.SetActive(false);
        objPackageButton.gameObject.SetActive(false);
        if (!isShowStartButton && DataController.instance.isAdvancedAddPacakgeOnPush())
        {
            GiftPackageConfig pConfig = PackageManager.instance.getItemInWitchPackage(id);
            if (!pConfig.isGet())
            {
                CloseButton.gameObject.SetActive(false);
                PackageButton.GetComponent<PayCostTip>().setPayCost(pConfig.getPayConfigIDUnlock(), false);
                PackageButton.GetComponent<PayCostTip>().buyBtnText.text = pConfig.Iitem.name;
                // The listener captures this refresh's pConfig and type, so older listeners are
                // cleared first and a click pays only for the package now shown.
                PackageButton.onClick.RemoveAllListeners();
                PackageButton.onClick.AddListener(delegate
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "技能展示界面", "购买礼包按钮", type + "");
                    // The panel closes when dealPay invokes the callback.
                    GameHelper.dealPay(pConfig, DealReason.UN_LOCK, PayPosCustom.SHOWMSG, OnClose);
                });
                PackageButton.gameObject.SetActive(true);
                objPackageButton.gameObject.SetActive(true);
            }
        }

        StartGameButton.gameObject.SetActive(isShowStartButton);

        // Weapon mode hides level, duration, CD and HideArea. Re-enabling them here brings them
        // back when a rider or pet follows a weapon.
        SkillLevel.gameObject.SetActive(true);
        SkillDuration.gameObject.SetActive(true);
        SkillCdTime.gameObject.SetActive(true);
        HideArea.SetActive(true);

        // Must run after the package button setup, because each Show*Skill method checks
        // PackageButton.activeInHierarchy to decide whether to move the one-key button.
        switch (type)
        {
            case SkillShowType.NONE:
                break;
            case SkillShowType.RIDER:
                ShowRiderSkill();
                break;
            case SkillShowType.PET:
                ShowPetSkill();
                break;
            case SkillShowType.WEAPON:
                ShowWeaponSkill();
                break;
            default:
                break;
        }
    }

    private void ShowPreview(int id)
    {
        skillPreviewControl = SkillPreviewManager.instance.ShowSkillPreview(id);
    }

    private void ShowPetSkill()
    {
        PetConfig petConfig = PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config;
        
        SkillV2 SkillConfig = petConfig.getSkill();
        titleName.text = petConfig.Iitem.name;
        SkillName.text = SkillConfig.Iitem.name;
        // Feed levels count from zero, so petFeedLevel 0 shows as Lv.1.
        SkillLevel.text = "Lv." + (petConfig.petFeedLevel + 1);

        SkillDes.text = SkillConfig.Iitem.description;

        int duration = SkillConfig.getDurationByLevel(petConfig.petFeedLevel);
        // A duration of 0 is shown as permanent (永久), any other value as seconds, e.g. 8 gives 8秒.
        SkillDuration.text = duration == 0 ? "永久" : duration + "秒";
        SkillCdTime.text = SkillConfig.getCDTimeByLevel(petConfig.petFeedLevel) + "秒";

        ImageUtil.SetSprite(SkillImg, SkillConfig.Iitem.spriteName);
        WeaponForceText.gameObject.SetActive(false);
        // An owned pet gets the full-upgrade offer only once hatched and only while below max
        // experience. An unowned pet gets the unlock buy button instead.
        if (petConfig.isGet())
        {
            if (petConfig.getPetEggState() == EggState.Hatched)
            {
                OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.SHOP_PET_FULLEXP_UPGRADE;
                OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(petConfig.getPayConfigIDQuickUpgrade(), false);
                // With no package button showing, the one-key button moves to fullUpgradeBtnPos.
                // Otherwise it keeps its current local position.
                if (!PackageButton.gameObject.activeInHierarchy)
                {
                    objOneKeyBtn.gameObject.transform.localPosition = fullUpgradeBtnPos;
                }
                OnFullUpgradeButton.gameObject.SetActive(!petConfig.isMaxExp);
                objOneKeyBtn.gameObject.SetActive(!petConfig.isMaxExp);
                BuyButton.gameObject.SetActive(false);
                objBuyButton.SetActive(false);
            }
            else
            {
                OnFullUpgradeButton.gameObject.SetActive(false);
                objOneKeyBtn.gameObject.SetActive(false);
                BuyButton.gameObject.SetActive(false);
                objBuyButton.SetActive(false);
            }
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(petConfig.getPayConfigIDUnlock(), false);
            BuyButton.gameObject.SetActive(true);
            objBuyButton.SetActive(true);
            OnFullUpgradeButton.gameObject.SetActive(false);
            objOneKeyBtn.gameObject.SetActive(false);
        }
    }

    private void ShowRiderSkill()
    {
        Rider riderSkill = RiderManager.instance.getRider(m_itemID);
        SkillV2 SkillConfig = riderSkill.getSkill();
        titleName.text = riderSkill.Iitem.name;
        SkillName.text = SkillConfig.Iitem.name;
        SkillLevel.text = "Lvl." + (riderSkill.riderFeedLevel + 1);

        SkillDes.text = SkillConfig.Iitem.description;

        // Here a duration of 0 is printed as 0秒 rather than as permanent.
        SkillDuration.text = SkillConfig.getDurationByLevel(riderSkill.riderFeedLevel) + "秒";
        SkillCdTime.text = SkillConfig.getCDTimeByLevel(riderSkill.riderFeedLevel) + "秒";

        ImageUtil.SetSprite(SkillImg, SkillConfig.Iitem.spriteName);
        WeaponForceText.gameObject.SetActive(false);
        // An owned rider gets the full-upgrade button unless at max experience, with no hatch
        // check. An unowned rider gets the unlock button.
        if (riderSkill.isGet())
        {
            OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.SHOP_RIDER_FULLEXP_UPGRADE;
            OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(riderSkill.getPayConfigIDQuickUpgrade(), false);
            if (!PackageButton.gameObject.activeInHierarchy)
            {
                objOneKeyBtn.gameObject.transform.localPosition = fullUpgradeBtnPos;
            }
            OnFullUpgradeButton.gameObject.SetActive(!riderSkill.isMaxExp);
            objOneKeyBtn.gameObject.SetActive(!riderSkill.isMaxExp);
            BuyButton.gameObject.SetActive(false);
            objBuyButton.SetActive(false);
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(riderSkill.getPayConfigIDUnlock(), false);
            BuyButton.gameObject.SetActive(true);
            objBuyButton.SetActive(true);
            OnFullUpgradeButton.gameObject.SetActive(false);
            objOneKeyBtn.gameObject.SetActive(false);
        }
    }

    private void ShowWeaponSkill()
    {
        Weapon weapon = WeaponManager.instance.getWeapon(m_itemID);

        titleName.text = weapon.Iitem.name;

        SkillName.text = weapon.Iitem.name;
        // Weapons show no level, duration or CD, so these and HideArea are hidden and the attack
        // bonus text takes their place.
        SkillLevel.gameObject.SetActive(false);
        SkillDes.text = weapon.Iitem.description;

        SkillDuration.gameObject.SetActive(false);
        SkillCdTime.gameObject.SetActive(false);

        ImageUtil.SetSprite(SkillImg, weapon.Iitem.spriteName);

        HideArea.SetActive(false);
        WeaponForceText.gameObject.SetActive(true);

        WeaponForceText.text = "专属技能: 攻击力+" + weapon.getFeedWeaponForceByFeedLevel(false);

        if (weapon.isGet())
        {
            OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.SHOP_WP_FULLEXP_UPGRADE;
            OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(weapon.getPayConfigIDQuickUpgrade(), false);
            if (!PackageButton.gameObject.activeInHierarchy)
            {
                objOneKeyBtn.gameObject.transform.localPosition = fullUpgradeBtnPos;
            }
            OnFullUpgradeButton.gameObject.SetActive(!weapon.isMaxExp);
            objOneKeyBtn.gameObject.SetActive(!weapon.isMaxExp);
            BuyButton.gameObject.SetActive(false);
            objBuyButton.SetActive(false);
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(weapon.getPayConfigIDUnlock(), false);
            BuyButton.gameObject.SetActive(true);
            objBuyButton.SetActive(true);
            OnFullUpgradeButton.gameObject.SetActive(false);
            objOneKeyBtn.gameObject.SetActive(false);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Each listener added here is removed in OnDisable with the same method, so repeated show
        // and hide cycles don't stack handlers.
        CloseButton.onClick.AddListener(OnClose);
        OnFullUpgradeButton.onClick.AddListener(OnFullUpgradeBtnClick);
        BuyButton.onClick.AddListener(OnBuyButtonClicked);
        StartGameButton.onClick.AddListener(OnStartGameButtonClicked);
    }

    private void OnStartGameButtonClicked()
    {
        //開始遊戲
        UIManager.instance.HidePanel(UIPanelNames.SkillMessageShowUI, false);
        // Only start-button mode shows this button, so TryStartGame calls back here.
        TryStartGame();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        CloseButton.onClick.RemoveListener(OnClose);
        OnFullUpgradeButton.onClick.RemoveListener(OnFullUpgradeBtnClick);
        BuyButton.onClick.RemoveListener(OnBuyButtonClicked);
        StartGameButton.onClick.RemoveListener(OnStartGameButtonClicked);
    }

    /// <summary>
    /// 一键满级
    /// </summary>
    public void OnFullUpgradeBtnClick()
    {
        // Logs the click, then pays for the displayed item's full upgrade with FACT_PAY. The panel
        // closes when dealPay invokes the callback.
        switch (m_ShowType)
        {
            case SkillShowType.NONE:
                break;
            case SkillShowType.RIDER:
                AldeniaManager.instance.logSender.SendPageLog(false, "技能展示界面", "一键满级按钮", m_itemID.ToString());
                Rider rider = RiderManager.instance.getRider(m_itemID);
                GameHelper.dealPay(RiderManager.instance.getRider(m_itemID), DealReason.FACT_PAY, PayPosCustom.SHOWMSG, delegate { OnClose(); });
                break;
            case SkillShowType.PET:
                AldeniaManager.instance.logSender.SendPageLog(false, "技能展示界面", "一键满级按钮", m_itemID.ToString());
                PetConfig petConfig = PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config;
                GameHelper.dealPay(PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config, DealReason.FACT_PAY, PayPosCustom.SHOWMSG, delegate { OnClose(); });
                break;
            case SkillShowType.WEAPON:
                AldeniaManager.instance.logSender.SendPageLog(false, "技能展示界面", "一键满级按钮", m_itemID.ToString());
                Weapon weapon = WeaponManager.instance.getWeapon(m_itemID);
                GameHelper.dealPay(weapon, DealReason.FACT_PAY, PayPosCustom.SHOWMSG, delegate { OnClose(); });
                break;
        }
    }
    
    public void OnBuyButtonClicked()
    {
        // Unlock purchase for the displayed item. When dealPay invokes the callback, the
        // start-game callback runs first (start-button mode only), then the panel closes.
        switch (m_ShowType)
        {
            case SkillShowType.NONE:
                break;
            case SkillShowType.RIDER:
                AldeniaManager.instance.logSender.SendPageLog(false, "技能展示界面", "购买按钮", m_itemID.ToString());
                Rider rider = RiderManager.instance.getRider(m_itemID);
                GameHelper.dealPay(RiderManager.instance.getRider(m_itemID), DealReason.UN_LOCK, PayPosCustom.SHOWMSG, delegate
                {
                    TryStartGame();
                    OnClose();
                });
                break;
            case SkillShowType.PET:
                AldeniaManager.instance.logSender.SendPageLog(false, "技能展示界面", "购买按钮", m_itemID.ToString());
                PetConfig petConfig = PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config;
                GameHelper.dealPay(PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config, DealReason.UN_LOCK, PayPosCustom.SHOWMSG, delegate
                {
                    TryStartGame();
                    OnClose();
                });
                break;
            case SkillShowType.WEAPON:
                AldeniaManager.instance.logSender.SendPageLog(false, "技能展示界面", "购买按钮", m_itemID.ToString());
                Weapon weapon = WeaponManager.instance.getWeapon(m_itemID);
                GameHelper.dealPay(weapon, DealReason.UN_LOCK, PayPosCustom.SHOWMSG, delegate
                {
                    TryStartGame();
                    OnClose();
                });
                break;
        }
    }

    /// <summary>
    /// Calls back with true only when the panel was opened through ShowWithStartGameButton with a
    /// non-null callback. The callback is kept, so each qualifying click fires it again.
    /// </summary>
    private static void TryStartGame()
    {
        if (isShowStartButton && startGameCallback != null)
        {
            startGameCallback(true);
        }
    }

    public void OnDestroy()
    {
        // Destroys the preview from ShowPreview along with the panel. It is null if RefreshUI
        // never ran.
        if (skillPreviewControl != null)
        {
            Destroy(skillPreviewControl.gameObject);
        }
    }

    public override void Cancel()
    {
        // Cancel closes the panel the same way the close button does.
        base.Cancel();
        OnClose();
    }

    public void OnClose()
    {
        // Passes true, while the start-game path passes false.
        UIManager.instance.HidePanel(UIPanelNames.SkillMessageShowUI, true);
    }

    /// <summary>
    /// Local position for the one-key button. The Show*Skill methods apply it only when no package
    /// button is active.
    /// </summary>
    public Vector3 fullUpgradeBtnPos;
}
