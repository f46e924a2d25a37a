using UnityEngine;
using UnityEngine.UI;
using ValbeVo.FF;

/// <summary>
/// Weapon screen. Pages run over weapon indexes 1..WeaponCount (item ids 1100 upward): an unowned
/// weapon shows its unlock price, an owned one the equip and upgrade buttons. The shown id is
/// static, so WeaponUpgradeUI reads it and reopening the panel keeps the page.
/// </summary>
public class WeaponUI : IptvPanel
{
    public static WeaponUI instance;
    /// <summary>
    /// -1 until a weapon is shown; OnEnable then starts from the equipped weapon.
    /// </summary>
    public static int currentShowWeaponId = -1;

    public UISliderListener slide;
    public Button CloseButton;
    public Button ButtonLeft;
    public Button ButtonRight;
    public Button BuyButton;
    public Button EquipWeaponButton;
    public GameObject m_AlreadyEquipButton;
    public Button UpgradeButton;
    public GameObject MaxLevelArea;

    public Text WeaponNameText;
    public Text WeaponDescText;
    public Image weaponQualitySprite;
    public WeaponForceItem ForceItem;
    public UIModelHelper uiModel;
    public ShowIndexWithCount showIndexWithCount;

    private Weapon curWeapon;

    public void Awake()
    {
        instance = this;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        slide.OnSlideEvent.AddListener(OnSliderWeaponPage);
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
        ButtonLeft.onClick.AddListener(OnButtonLeftClicked);
        ButtonRight.onClick.AddListener(OnButtonRightClicked);
        BuyButton.onClick.AddListener(OnBuyButtonClicked);
        EquipWeaponButton.onClick.AddListener(OnEquipWeaponButtonClicked);
        UpgradeButton.onClick.AddListener(OnUpgradeButtonClicked);
        WeaponManager.instance.OnWeaponUnlockEvent.AddListener(OnWeaponChanged);
        WeaponManager.instance.OnWeaponUpgradeEvent.AddListener(OnWeaponChanged);
        WeaponManager.instance.OnWeaponEquipEvent.AddListener(OnWeaponChanged);

        if (WeaponManager.instance.getWeapon(currentShowWeaponId) == null)
        {
            currentShowWeaponId = WeaponManager.instance.curWeaponId;
        }
        ShowAttribute(currentShowWeaponId);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        slide.OnSlideEvent.RemoveListener(OnSliderWeaponPage);
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
        ButtonLeft.onClick.RemoveListener(OnButtonLeftClicked);
        ButtonRight.onClick.RemoveListener(OnButtonRightClicked);
        BuyButton.onClick.RemoveListener(OnBuyButtonClicked);
        EquipWeaponButton.onClick.RemoveListener(OnEquipWeaponButtonClicked);
        UpgradeButton.onClick.RemoveListener(OnUpgradeButtonClicked);
        WeaponManager.instance.OnWeaponUnlockEvent.RemoveListener(OnWeaponChanged);
        WeaponManager.instance.OnWeaponUpgradeEvent.RemoveListener(OnWeaponChanged);
        WeaponManager.instance.OnWeaponEquipEvent.RemoveListener(OnWeaponChanged);
    }

    /// <summary>
    /// withModel false keeps the current 3D model, for when only the numbers changed.
    /// </summary>
    public void ShowAttribute(int weaponId, bool withModel = true)
    {
        curWeapon = WeaponManager.instance.getWeapon(weaponId);
        currentShowWeaponId = curWeapon.itemId;
        bool isGet = curWeapon.isGet();
        bool isEquiped = WeaponManager.instance.curWeaponId == currentShowWeaponId;
        bool isMaxLevel = curWeapon.WeaponLevel >= curWeapon.maxLevel;

        showIndexWithCount.refresh(WeaponManager.instance.WeaponCount, WeaponManager.instance.getWeaponIndex(currentShowWeaponId), false, null);
        WeaponNameText.text = curWeapon.Iitem.name;
        WeaponDescText.text = curWeapon.desc;
        ImageUtil.SetSprite(weaponQualitySprite, curWeapon.gradeSpriteName);
        // An unowned weapon shows the force it starts with once bought.
        ForceItem.setWeaponForce(curWeapon.getWeaponForceByLevel(), isGet ? curWeapon.WeaponLevel : curWeapon.minLevel);

        BuyButton.gameObject.SetActive(!isGet);
        BuyButton.GetComponent<PayCostTip>().setPayCost(curWeapon.getPayConfigIDUnlock(), false);
        EquipWeaponButton.gameObject.SetActive(isGet && !isEquiped);
        m_AlreadyEquipButton.SetActive(isGet && isEquiped);
        UpgradeButton.gameObject.SetActive(isGet && !isMaxLevel);
        MaxLevelArea.SetActive(isGet && isMaxLevel);

        if (withModel)
        {
            uiModel.init(currentShowWeaponId, false, false, true, -100);
        }
    }

    public void OnButtonLeftClicked()
    {
        OnSliderWeaponPage(true);
    }

    public void OnButtonRightClicked()
    {
        OnSliderWeaponPage(false);
    }

    /// <summary>
    /// Paging wraps around at both ends of the list.
    /// </summary>
    public void OnSliderWeaponPage(bool isLeft)
    {
        int count = WeaponManager.instance.WeaponCount;
        int index = WeaponManager.instance.getWeaponIndex(currentShowWeaponId) + (isLeft ? -1 : 1);
        if (index < 1)
        {
            index = count;
        }
        else if (index > count)
        {
            index = 1;
        }
        ShowAttribute(WeaponManager.instance.getWeaponId(index));
    }

    public void OnBuyButtonClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "购买按钮", curWeapon.Iitem.name);
        GameHelper.dealPay(curWeapon, DealReason.UNLOCK, PayPosCustom.武器界面);
    }

    private void OnEquipWeaponButtonClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "装备按钮", curWeapon.Iitem.name);
        GameDataManager.setVal(G_DataType.CurWeaponId, currentShowWeaponId);
        WeaponManager.instance.curWeaponId = currentShowWeaponId;
    }

    private void OnUpgradeButtonClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "升级按钮", curWeapon.Iitem.name);
        UIManager.instance.ShowPanel(UIPanelNames.WeaponUpgradeUI);
    }

    private void OnWeaponChanged()
    {
        ShowAttribute(currentShowWeaponId, false);
    }

    /// <summary>
    /// Called by WeaponUpgradeUI on exit after an upgrade happened there.
    /// </summary>
    public void PlayUpgradeEffect()
    {
        ShowAttribute(currentShowWeaponId, false);
        uiModel.PlayWeaponUpgradeEffect();
    }

    public void OnCloseButtonClicked()
    {
        if (FightPrepareUI.Is_BackThere)
        {
            UIManager.instance.HidePanel(UIPanelNames.WeaponUI);
            FightPrepareUI.Show(RoleManager.instance.curRoleID, false);
        }
        else
        {
            UIManager.instance.ShowPanel(UIPanelNames.RoleUI);
            UIManager.instance.HidePanel(UIPanelNames.WeaponUI);
        }
    }

    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }

    private void OnClose()
    {
        OnCloseButtonClicked();
    }
}
