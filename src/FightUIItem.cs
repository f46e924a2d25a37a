/*
 * Drives one slot of the pre-fight preparation screen for the item category chosen by m_EquipType.
 * Refresh runs from Start. It reads the current item id from the matching manager, checks
 * ownership through ItemManager, and shows or hides the add, model, max-level, one-key-upgrade and
 * buy-tip objects to match. The id it caches in cur_ItemId is reused by OnClickOneKeyUpgrade, so
 * Refresh must run before that button acts. OnClickAddBtn closes the preparation panel and opens
 * the screen for the same category. OnClickOneKeyUpgrade hands the category's data to
 * GameHelper.dealPay and, in its callback, switches the slot to the max-level look.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightUIItem : MonoBehaviour
{
    /// <summary>
    /// Selects the branch taken in Refresh, OnClickAddBtn and OnClickOneKeyUpgrade; a value outside
    /// the four handled cases leaves the slot and its objects untouched.
    /// </summary>
    public EquipType m_EquipType;
    public GameObject objAddImage;
    public Transform transModelFather;
    public UIModelHelper m_UIModelHelp;
    public Image imgWeapon;
    public GameObject objOnekeyUpgrade;
    /// <summary>
    /// Shows the one-key upgrade price, filled in by Refresh from the category's quickPayItemId
    /// only when the item is owned and below max level.
    /// </summary>
    public PayCostTip m_OneKeyPrice;
    public GameObject objMaxLevel;
    public GameObject objDontGet;
    public GameObject objBuyTips;

    /// <summary>
    /// Item record for cur_ItemId, assigned only in the owned branches of Refresh, so it keeps the
    /// previous value when the current item is not owned.
    /// </summary>
    private Item cur_Item;
    /// <summary>
    /// Id read from the category manager on the last Refresh. OnClickOneKeyUpgrade looks up its pay
    /// data with this id, so it reflects what was current at that Refresh, not at click time.
    /// </summary>
    private int cur_ItemId;
    private bool Is_MaxLevel;

    /// <summary>
    /// Fills the slot once when the component starts; later changes to the current item appear only
    /// after another call to Refresh.
    /// </summary>
    void Start()
    {
        Refresh();
    }
    /// <summary>
    /// Every branch has the same shape. It fetches the current id and treats a Count above zero as
    /// owned. It then sets each toggle object so that either the max-level marker or the upgrade
    /// button with its buy tip is visible. An unowned item, with Count zero or below, shows the add
    /// image and the not-owned marker and hides everything else.
    /// </summary>
    public void Refresh()
    {
        switch (m_EquipType)
        {
            case EquipType.宠物:
                // The pet branch decides max level by comparing the item's Level with its config
                // maxLevel. For example, Level 30 with maxLevel 30 counts as maxed, and Level 29
                // does not.
                cur_ItemId = PetManager.instance.curPetId;
                Item pet_item = ItemManager.instance.GetItem(cur_ItemId);

                if (pet_item.Count > 0)
                {
                    objAddImage.SetActive(false);
                    transModelFather.gameObject.SetActive(true);
                    objDontGet.gameObject.SetActive(false);
                    cur_Item = ItemManager.instance.GetItem(cur_ItemId);
                    PetAttribute pet_attr = PetManager.instance.GetPetAttribute(cur_ItemId);
                    Is_MaxLevel = cur_Item.Level >= pet_attr.m_Config.maxLevel;
                    if (Is_MaxLevel)
                    {
                        objMaxLevel.gameObject.SetActive(true);
                        objOnekeyUpgrade.gameObject.SetActive(false);
                        objBuyTips.gameObject.SetActive(false);
                    }
                    else
                    {
                        objMaxLevel.gameObject.SetActive(false);
                        objOnekeyUpgrade.gameObject.SetActive(true);
                        objBuyTips.gameObject.SetActive(true);
                        m_OneKeyPrice.setPayCost(pet_attr.m_Config.quickPayItemId, false);
                    }
                    // The model helper is initialised only for owned pets and riders; the weapon
                    // and flyer branches draw a sprite into imgWeapon instead.
                    m_UIModelHelp.init(cur_ItemId, false, false, true);
                }
                else
                {
                    objAddImage.SetActive(true);
                    transModelFather.gameObject.SetActive(false);
                    objDontGet.gameObject.SetActive(true);
                    objMaxLevel.gameObject.SetActive(false);
                    objOnekeyUpgrade.gameObject.SetActive(false);
                    objBuyTips.gameObject.SetActive(false);
                }
                break;

            case EquipType.坐骑:
                // The rider and weapon branches take the max-level flag straight from the object's
                // isMaxExp rather than comparing Level with a maximum.
                cur_ItemId = RiderManager.instance.curRiderId;
                Item rider_item = ItemManager.instance.GetItem(cur_ItemId);

                if (rider_item.Count > 0)
                {
                    objAddImage.SetActive(false);
                    transModelFather.gameObject.SetActive(true);
                    objDontGet.gameObject.SetActive(false);
                    cur_Item = ItemManager.instance.GetItem(cur_ItemId);
                    Rider rider = RiderManager.instance.getRider(cur_ItemId);
                    Is_MaxLevel = rider.isMaxExp;
                    if (Is_MaxLevel)
                    {
                        objMaxLevel.gameObject.SetActive(true);
                        objOnekeyUpgrade.gameObject.SetActive(false);
                        objBuyTips.gameObject.SetActive(false);
                    }
                    else
                    {
                        objMaxLevel.gameObject.SetActive(false);
                        objOnekeyUpgrade.gameObject.SetActive(true);
                        objBuyTips.gameObject.SetActive(true);
                        m_OneKeyPrice.setPayCost(rider.quickPayItemId, false);
                    }
                    m_UIModelHelp.init(cur_ItemId, false, false, true);
                }
                else
                {
                    objAddImage.SetActive(true);
                    transModelFather.gameObject.SetActive(false);
                    objDontGet.gameObject.SetActive(true);
                    objMaxLevel.gameObject.SetActive(false);
                    objOnekeyUpgrade.gameObject.SetActive(false);
                    objBuyTips.gameObject.SetActive(false);
                }
                break;

            case EquipType.装备:
                cur_ItemId = WeaponManager.instance.curWeaponId;
                Item weapon_item = ItemManager.instance.GetItem(cur_ItemId);

                if (weapon_item.Count > 0)
                {
                    objAddImage.SetActive(false);
                    transModelFather.gameObject.SetActive(true);
                    objDontGet.gameObject.SetActive(false);
                    cur_Item = ItemManager.instance.GetItem(cur_ItemId);
                    Weapon weapon = WeaponManager.instance.getWeapon(cur_ItemId);
                    Is_MaxLevel = weapon.isMaxExp;
                    if (Is_MaxLevel)
                    {
                        objMaxLevel.gameObject.SetActive(true);
                        objOnekeyUpgrade.gameObject.SetActive(false);
                        objBuyTips.gameObject.SetActive(false);
                    }
                    else
                    {
                        objMaxLevel.gameObject.SetActive(false);
                        objOnekeyUpgrade.gameObject.SetActive(true);
                        objBuyTips.gameObject.SetActive(true);
                        m_OneKeyPrice.setPayCost(weapon.quickPayItemId, false);
                    }
                    // The sprite name comes from the owned Item record fetched just above.
                    ImageUtil.SetSprite(imgWeapon, cur_Item.spriteName);
                    imgWeapon.SetNativeSize();
                    // The image is first set to its native size and then rescaled to a fixed width
                    // of 100 while keeping the aspect ratio, so a 200 by 300 sprite ends up 100 by
                    // 150. A preferredWidth of zero makes this a float division by zero, which
                    // gives an infinite or NaN height rather than an exception.
                    imgWeapon.rectTransform.sizeDelta = new Vector2(100, 100 * imgWeapon.preferredHeight / imgWeapon.preferredWidth);
                }
                else
                {
                    objAddImage.SetActive(true);
                    transModelFather.gameObject.SetActive(false);
                    objDontGet.gameObject.SetActive(true);
                    objMaxLevel.gameObject.SetActive(false);
                    objOnekeyUpgrade.gameObject.SetActive(false);
                    objBuyTips.gameObject.SetActive(false);
                }
                break;

            case EquipType.飞行器:
                // The flyer branch uses the same Level against maxLevel rule as pets, reading
                // maxLevel from FlyEquipmentData, and sets the sprite without the weapon resize
                // step.
                cur_ItemId = FlyEquipmentManager.instance.CurFlyEquipment;
                Item fly_item = ItemManager.instance.GetItem(cur_ItemId);

                if (fly_item.Count > 0)
                {
                    objAddImage.SetActive(false);
                    transModelFather.gameObject.SetActive(true);
                    objDontGet.gameObject.SetActive(false);
                    cur_Item = ItemManager.instance.GetItem(cur_ItemId);
                    FlyEquipmentData fly_data = FlyEquipmentManager.instance.GetFlyEquipmentData(cur_ItemId);
                    Is_MaxLevel = cur_Item.Level >= fly_data.maxLevel;
                    if (Is_MaxLevel)
                    {
                        objMaxLevel.gameObject.SetActive(true);
                        objOnekeyUpgrade.gameObject.SetActive(false);
                        objBuyTips.gameObject.SetActive(false);
                    }
                    else
                    {
                        objMaxLevel.gameObject.SetActive(false);
                        objOnekeyUpgrade.gameObject.SetActive(true);
                        objBuyTips.gameObject.SetActive(true);
                        m_OneKeyPrice.setPayCost(fly_data.quickPayItemId, false);
                    }
                    ImageUtil.SetSprite(imgWeapon, cur_Item.spriteName);
                }
                else
                {
                    objAddImage.SetActive(true);
                    transModelFather.gameObject.SetActive(false);
                    objDontGet.gameObject.SetActive(true);
                    objMaxLevel.gameObject.SetActive(false);
                    objOnekeyUpgrade.gameObject.SetActive(false);
                    objBuyTips.gameObject.SetActive(false);
                }
                break;
        }
    }
    /// <summary>
    /// Hides FightPrepareUI before opening the category screen. Each case logs the button press and
    /// then sets FightPrepareUI.Is_BackThere to true before the target panel is shown.
    /// </summary>
    public void OnClickAddBtn()
    {
        UIManager.instance.HidePanel(UIPanelNames.FightPrepareUI);
        switch (m_EquipType)
        {
            case EquipType.宠物:
                AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "宠物界面跳转按钮", "");
                FightPrepareUI.Is_BackThere = true;
                UIManager.instance.ShowPanel(UIPanelNames.PetUI);
                break;

            case EquipType.坐骑:
                AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "坐骑界面跳转按钮", "");
                FightPrepareUI.Is_BackThere = true;
                UIManager.instance.ShowPanel(UIPanelNames.RiderUI);
                break;

            case EquipType.装备:
                AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "装备界面跳转按钮", "");
                FightPrepareUI.Is_BackThere = true;
                UIManager.instance.ShowPanel(UIPanelNames.WeaponUI);
                break;

            case EquipType.飞行器:
                AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "飞行器界面跳转按钮", "");
                FightPrepareUI.Is_BackThere = true;
                // The flyer screen is opened through FlyEquipmentUI.Show rather than through
                // UIManager.ShowPanel like the other three.
                FlyEquipmentUI.Show();
                break;
        }
    }
    /// <summary>
    /// Looks up pay data with the cur_ItemId cached by Refresh and passes it to GameHelper.dealPay
    /// with the lvup reason. Pets pass their config object, while the other cases pass the rider,
    /// weapon or flyer data object itself.
    /// </summary>
    public void OnClickOneKeyUpgrade()
    {
        switch (m_EquipType)
        {
            case EquipType.宠物:
                AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "宠物一键满级按钮", "");
                PetAttribute pet_attr = PetManager.instance.GetPetAttribute(cur_ItemId);
                GameHelper.dealPay(pet_attr.m_Config, DealReason.lvup, PayPosCustom.一键满级, delegate
                {
                    UIManager.instance.showAlertTip("购买一键满级成功");
                    objOnekeyUpgrade.SetActive(false);
                    objBuyTips.gameObject.SetActive(false);
                    objMaxLevel.SetActive(true);
                });
                break;

            case EquipType.坐骑:
                AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "坐骑一键满级按钮", "");
                Rider rider = RiderManager.instance.getRider(cur_ItemId);
                GameHelper.dealPay(rider, DealReason.lvup, PayPosCustom.一键满级, delegate
                {
                    UIManager.instance.showAlertTip("购买一键满级成功");
                    objOnekeyUpgrade.SetActive(false);
                    objBuyTips.gameObject.SetActive(false);
                    objMaxLevel.SetActive(true);
                });
                break;

            case EquipType.装备:
                AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "装备一键满级按钮", "");
                Weapon weapon = WeaponManager.instance.getWeapon(cur_ItemId);
                GameHelper.dealPay(weapon, DealReason.lvup, PayPosCustom.一键满级, delegate
                {
                    UIManager.instance.showAlertTip("购买一键满级成功");
                    objOnekeyUpgrade.SetActive(false);
                    objBuyTips.gameObject.SetActive(false);
                    objMaxLevel.SetActive(true);
                });
                break;

            case EquipType.飞行器:
                AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "飞行器一键满级按钮", "");
                FlyEquipmentData fly_data = FlyEquipmentManager.instance.GetFlyEquipmentData(cur_ItemId);
                GameHelper.dealPay(fly_data, DealReason.lvup, PayPosCustom.一键满级, delegate
                {
                    UIManager.instance.showAlertTip("购买一键满级成功");
                    objOnekeyUpgrade.SetActive(false);
                    objBuyTips.gameObject.SetActive(false);
                    objMaxLevel.SetActive(true);
                });
                break;
        }
    }
}
