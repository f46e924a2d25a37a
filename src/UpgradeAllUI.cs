/*
 * Drives a panel with four upgrade rows (role, equipment, rider, skill) and a swimsuit purchase
 * section. Show opens the panel through UIManager and then calls ShowPage on the static instance
 * stored in Awake, so the panel object must have awakened first. ShowPage subscribes to item
 * upgrade and count events, picks which role, rider and skill to feature, stores them in the cur*
 * fields, and draws the rows through RefrshPage. Each row's button handler starts a payment flow.
 * The event handlers redraw the page when a featured item changes, and OnClose hides the panel and
 * unsubscribes.
 */
using ValbeVo.FF;

using DG.Tweening;


using LitJson;

using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class UpgradeAllUI : MonoBehaviour
{
    private const string Name = "UpgradeAll";
    /// <summary>
    /// Set in Awake and used by Show, so only the most recently awakened panel is addressed.
    /// </summary>
    private static UpgradeAllUI instance;

    /// <summary>
    /// Rows in a fixed order: 0 role, 1 equipment, 2 rider, 3 skill.
    /// </summary>
    public List<UpgradeAllPageItem> items;

    /// <summary>
    /// Ids chosen by ShowPage and reused by the button handlers and by event redraws, so the
    /// featured items stay the same until the page is shown again.
    /// </summary>
    private int curRoleId;
    private int curRiderId;
    private int curSkillId;
    private int curSwimID;
    private int curEquipmentID;

    public UnityEngine.UI.Image m_textureSwimSuit;
    public UnityEngine.UI.Image m_textureSwimsuitZLX;

    public Text m_labelSwimName;
    public Text m_labelSwimDescription;
    public Text m_labelSwimButton;

    /// <summary>
    /// Set once the matching skin texture has loaded, so refreshClothes stops requesting it.
    /// </summary>
    bool isZLXUpdated = false;
    bool isXAUpdated = false;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int depth = 0)
    {
        // A negative depth places the panel 500 above the current top panel; zero and positive
        // values pass through unchanged.
        if (depth < 0)
        {
            depth = UIManager.instance.GetTopPanelZ() + 500;
        }
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage();
    }

    private void ShowPage()
    {
        DebugLog.SendPageLog(PageID.提升能力界面);

        // Paired with the matching removals in OnClose.
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnUpgradeEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnAddEvent);

        int roleId = RoleManager.instance.curRoleID;
        int riderId = GameDataManager.getCurrentRiderId();
        int equipId = EquipmentManage.instance.getCurEquipmentForShow();
        // An id below the rider base means no valid rider was returned, so the rider manager's
        // current rider is used instead.
        if (riderId < (int)ItemIDCustom.Rider)
        {
            riderId = RiderManager.instance.curRiderId;
        }
        RoleAttr role = RoleManager.instance.getRoleAttr(roleId);
        Item iitemRole = ItemManager.instance.GetItem(roleId);
        // A maxed role is swapped for a random role whose count is negative or whose level is
        // below its max. With roles base+0 to base+2 where only base+1 qualifies, base+1 is
        // featured. If none qualify, the current role stays.
        if (iitemRole.Level >= role.maxLevel)
        {
            int cnt = RoleManager.instance.getRoleCount();
            List<int> roleIDs = new List<int>();
            for (int i = 0; i < cnt; i++)
            {
                // Roles are read as consecutive ids starting at ItemIDCustom.Role, one per role in
                // the count.
                Item iitem = ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Role + i));
                RoleAttr roleAttr = RoleManager.instance.getRoleAttr(iitem.itemId);
                if (iitem.Count < 0 || iitem.Level < roleAttr.maxLevel)
                {
                    roleIDs.Add((int)ItemIDCustom.Role + i);
                }
            }
            if (roleIDs.Count > 0)
            {
                roleId = roleIDs[UnityEngine.Random.Range(0,roleIDs.Count)];
            }
        }

        List<int> riderIDs = new List<int>();
        int riderCnt = RiderManager.instance.RiderCount;
        // Riders get the same replacement: when the id is still below the base or the rider is
        // maxed, a random non-maxed rider is picked. If none qualify, the id stays.
        if (riderId < (int)ItemIDCustom.Rider || ItemManager.instance.GetItem(riderId).Level >= RiderManager.instance.getRider(riderId).maxLevel)
        {
            for (int i = 0; i < riderCnt; i++)
            {
                Rider rider = RiderManager.instance.getRider((int)ItemIDCustom.Rider + i);
                Item iitem = ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Rider + i));
                if (iitem.Level < rider.maxLevel)
                {
                    riderIDs.Add((int)ItemIDCustom.Rider + i);
                }
            }
            if (riderIDs.Count > 0)
            {
                riderId = riderIDs[UnityEngine.Random.Range(0, riderIDs.Count)];
            }
        }

        // Falls back to the first rider id when no candidate replaced an invalid id.
        if (riderId < (int)ItemIDCustom.Rider)
            riderId = (int)ItemIDCustom.Rider;

        int skillId = -1;
        Dictionary<int, PlayerSkill>.KeyCollection skillKeys = DataController.instance.playerSkills.Keys;
        int skillCnt = skillKeys.Count;
        int iKey = -1;
        PlayerSkill skill;
        List<Item> skillItems = new List<Item>();
        // Gathers the item of every player skill.
        foreach (int key in skillKeys)
        {
            iKey = key;
            skill = DataController.instance.playerSkills[key];
            skillItems.Add(ItemManager.instance.GetItem(skill.itemId));
        }
        List<int> tempSkillIDs = new List<int>();
        int tmpItemCnt = skillItems.Count;
        for (int i = 0; i < tmpItemCnt; i++)
        {
            Item iitem = skillItems[i];
            // Looks the skill up again by its item id, which requires each playerSkills key to
            // equal that skill's itemId.
            skill = DataController.instance.playerSkills[iitem.itemId];
            Item iitemSkill = ItemManager.instance.GetItem(iitem.itemId);
            if (iitemSkill.Level < skill.maxLevel)
            {
                tempSkillIDs.Add(iitem.itemId);
            }
        }
        // When every skill is maxed, a random skill is still featured, so the row always shows
        // one.
        if (tempSkillIDs.Count == 0)
        {
            Item iitem = skillItems[UnityEngine.Random.Range(0, skillItems.Count)];
            skillId = iitem.itemId;
        }
        else
        {
            skillId = tempSkillIDs[UnityEngine.Random.Range(0, tempSkillIDs.Count)];
        }
       
        curEquipmentID = equipId;
        curRiderId = riderId;
        curRoleId = roleId;
        curSkillId = skillId;
        curSwimID = getClothes();
        RefrshPage(roleId, curEquipmentID, riderId, skillId);
    }

    private int getClothes()
    {
        return 0;
    }

    /// <summary>
    /// Draws the four rows from the given ids. The equipment and skill rows use a fixed max of 5;
    /// the role and rider rows use their config max.
    /// </summary>
    void RefrshPage(int roleId, int equipID, int riderId, int skillId)
    {
        Item role = ItemManager.instance.GetItem(roleId);
        Item rider = ItemManager.instance.GetItem(riderId);
        Item skill = ItemManager.instance.GetItem(skillId);
        Item equip = ItemManager.instance.GetItem(equipID);
        RoleAttr attr = RoleManager.instance.getRoleAttr(roleId);
        EquipmentConfig equipAttr = EquipmentManage.instance.getEquipmentByItemID(equipID);
        Rider riderAttr = RiderManager.instance.getRider(riderId);
        int roleSkinId = attr.SelectedSkin;

        RefreshItem(items[0], attr.smallLogo, role, "", attr.maxLevel);
        RefreshItem(items[1], equipAttr.smallLogo, equip, "", 5);
        RefreshItem(items[2], riderAttr.smallLogo, rider, "", riderAttr.maxLevel);
        PlayerSkill playerSkillItem = DataController.instance.playerSkills[skill.itemId];
        // A maxed skill shows no price.
        if (skill.Level >= playerSkillItem.maxLevel)
        {
            RefreshItem(items[3], skill.spriteName, skill, "", 5);
            items[3].labDesc.text = "提升技能效果";
        }
        else
        {
            // The level config is indexed by the current level: a skill at level 2 shows the price
            // from levelIds[2], the cost of reaching level 3. The coin price takes precedence over
            // the diamond price when both are set.
            PlayerSKillLevelCfg cfg = DataController.instance.playerSkillLevels[playerSkillItem.levelIds[skill.Level]];
            PayConfigItem item = PayConfigManager.getPayConfig(cfg.upgradePrice);
            if (item.priceInCoin > 0)
            {
                RefreshItem(items[3], skill.spriteName, skill, "(" + item.priceInCoin + "金币)", 5);
            }
            else if (item.priceInDiamond> 0)
            {
                RefreshItem(items[3], skill.spriteName, skill, "(" + item.priceInDiamond + "钻石)", 5);
            }
            items[3].labDesc.text = "提升技能";
        }
        refreshClothes();
    }

    /// <summary>
    /// Only a non-null texture marks the skin as loaded. A null result leaves the flag false, so
    /// the next refresh requests it again.
    /// </summary>
    public void OnLoadResResultZLX(Texture ret, bool isNewVerResDirty = false)
    {
        if (ret != null)
        {
            isZLXUpdated = true;
        }
    }

    public void OnLoadResResultXA(Texture ret, bool isNewVerResDirty = false)
    {
        if (ret != null)
        { 
            isXAUpdated = true; 
        }
    }

    /// <summary>
    /// Requests each skin image until it has loaded once, then fills the swimsuit name, description
    /// and button text from the curSwimID item.
    /// </summary>
    private void refreshClothes()
    {
        if (!isXAUpdated)
        {
            FileUtil.getImg("skinXA", OnLoadResResultXA);
        }

        if (!isZLXUpdated)
        {
            FileUtil.getImg("skinZLX", OnLoadResResultZLX);
        }
        Item item = ItemManager.instance.GetItem(curSwimID);
        m_labelSwimName.text = item.name;
        m_labelSwimDescription.text = item.description;
        if (item.Count > 0)
        {
            m_labelSwimButton.text = "已购买";
        }
        else
        {
            m_labelSwimButton.text = "购买";
        }
    }

    public void onClickBuySwimsuit()
    {
		LogSender.SaveIntentPayInfo(PayReason.购买能力提升界面,curSwimID,-1,-1,PayPos.能力提升界面,"");
        Item item = ItemManager.instance.GetItem(curSwimID);
        // Starts a purchase only when the item count is zero or less; an owned swimsuit gets
        // nothing beyond the intent log above.
        if (item.Count > 0)
        {

        }
        else
        {
            PaymentManager.instance.StartBuyItem(-1, curSwimID, 1, OnBuySwimsuitResult);
        }
    }

    private void OnBuySwimsuitResult(bool result, int param1, int param2)
    {
        if (result)
        {
            Item item = null;
            if (item != null)
            {
                if (item.Count <= 0)
                {
                    ItemManager.instance.AddItem(item.itemId, 1);
                }
                RoleAttr attr = RoleManager.instance.getRoleAttr(item.itemId);
                if (item.Level < attr.minLevel)
                {
                    ItemManager.instance.UpgradeItemTo(item.Level, attr.minLevel);
                }
            }
        }
    }

    /// <summary>
    /// labPrice is optional on a row. With max 5, an owned item at level 3 shows "3/5" and the
    /// upgrade label, and at level 5 the max-level label. An item with a count of zero or less
    /// shows "0/5" and the buy label.
    /// </summary>
    void RefreshItem(UpgradeAllPageItem ui, string logoName, Item item, string price, int max)
    {
        ImageUtil.SetSprite(ui.spLogo, logoName);
        if (ui.labPrice != null)
        {
            ui.labPrice.text = price;
        }

        if (item.Count > 0)
        {
        ui.labLevel.text = item.Level + "/" + max;
            if (item.Level >= max)
            {
                ui.labBtn.text = "满级";
            }
            else
            {
                ui.labBtn.text = "升级";
            }
        }
        else
        {
        ui.labLevel.text = "0/" + max;
            ui.labBtn.text = "购买";
        }
    }

    /// <summary>
    /// Lights the first level images: with level 3 and five images, indices 0 to 2 get "a12" and
    /// indices 3 to 4 get "a11".
    /// </summary>
    void SetLevel(List<Image> levels, int level)
    {
        int cnt = levels.Count;
        for (int i = 0; i < cnt; i++)
        {
            if (level > i)
            {
                ImageUtil.SetSprite(levels[i], "a12");
            }
            else
            {
                ImageUtil.SetSprite(levels[i], "a11");
            }
        }
    }

    /// <summary>
    /// Returns at max level. An owned role above its min level pays the per-level config for its
    /// level minus one and targets the next level; with min 1 and level 3 that is config index 2
    /// and target 4. An owned role at or below min level gets the quick upgrade to max. An unowned
    /// role pays the unlock to its min level.
    /// </summary>
    public void OnUpgradeRole()
    {
        DebugLog.SendButtonLog(ButtonID.升级人物按钮);

        Item iitem = ItemManager.instance.GetItem(curRoleId);
        RoleAttr roleAttr = RoleManager.instance.getRoleAttr(curRoleId);
        if (iitem.Level >= roleAttr.maxLevel)
            return;
        if (iitem.Count > 0)
        {
            if (iitem.Level > roleAttr.minLevel)
            {
                GameHelper.dealPay(roleAttr.getUpgradePayConfigID(roleAttr.Iitem.Level - 1), roleAttr, roleAttr.Iitem.Level + 1, DealReason.Upgrade, PayPosCustom.能力提升界面, null);
            }
            else
            {
                GameHelper.dealPay(roleAttr.getPayConfigIDQuickUpgrade(), roleAttr, roleAttr.maxLevel, DealReason.QuickUpgrade, PayPosCustom.能力提升界面, null);
            }
        }
        else
        {
            GameHelper.dealPay(roleAttr.getPayConfigIDUnlock(), roleAttr, roleAttr.minLevel, DealReason.Unlock, PayPosCustom.能力提升界面, null);
        }
    }

    /// <summary>
    /// Equipment uses a fixed max of 5. Owned equipment takes the quick upgrade to its configured
    /// max, and unowned equipment takes the unlock to its min level.
    /// </summary>
    public void OnUpgradePet()
    {
        DebugLog.SendButtonLog(ButtonID.升级装备按钮);

        Item iitem = ItemManager.instance.GetItem(curEquipmentID);
        if (iitem.Level >= 5)
            return;
        if (iitem.Count > 0)
        {
            EquipmentConfig item = EquipmentManage.instance.getEquipmentByItemID(iitem.itemId);
            GameHelper.dealPay(item.getPayConfigIDQuickUpgrade(), item, item.maxLevel, DealReason.QuickUpgrade, PayPosCustom.能力提升界面, null);
        }
        else
        {
            EquipmentConfig item = EquipmentManage.instance.getEquipmentByItemID(iitem.itemId);
            GameHelper.dealPay(item.getPayConfigIDUnlock(), item, item.minLevel, DealReason.Unlock, PayPosCustom.能力提升界面, null);
        }
    }

    public void OnUpgradeRider()
    {
        DebugLog.SendButtonLog(ButtonID.升级坐骑按钮);

        // An owned rider buys the quick upgrade to max through quickPayItemId; an unowned rider
        // unlocks to level 1 through unlockPayItemId. Each path records the purchase intent first.
        Item iitem = ItemManager.instance.GetItem(curRiderId);
        Rider rider = RiderManager.instance.getRider(curRiderId);
        if (iitem.Level >= rider.maxLevel)
            return;
        if (iitem.Count > 0)
        {
            LogSender.SaveIntentPayInfo(PayReason.升级技能, iitem.itemId, 5, -1, PayPos.能力提升界面, "");
            PayConfigItem payItem = PayConfigManager.getPayConfig(rider.quickPayItemId);
            RiderUpgradeManager.dealPay(payItem, (ItemID)iitem.itemId, rider.maxLevel, DealRiderReason.QuickUpgrade);
        }
        else
        {
            LogSender.SaveIntentPayInfo(PayReason.购买能力提升界面, iitem.itemId, 1, -1, PayPos.能力提升界面, "");
            PayConfigItem payItem = PayConfigManager.getPayConfig(rider.unlockPayItemId);
            RiderUpgradeManager.dealPay(payItem, (ItemID)iitem.itemId, 1, DealRiderReason.Unlock);
        }
    }

    public void OnUpgradeSkill()
    {
        DebugLog.SendButtonLog(ButtonID.升级技能按钮);

        Item iitem = ItemManager.instance.GetItem(curSkillId);
        PlayerSkill playItem = DataController.instance.playerSkills[iitem.itemId];
        if (iitem.Level >= playItem.maxLevel)
            return;
        {
            LogSender.SaveIntentPayInfo(PayReason.升级技能, iitem.itemId, iitem.Level + 1, -1, PayPos.能力提升界面, "");
            // Uses the same level-indexed price as the skill row, targets the next level, and
            // passes along the skill's max.
            PlayerSKillLevelCfg cfg = DataController.instance.playerSkillLevels[playItem.levelIds[iitem.Level]];
            PayConfigItem payItem = PayConfigManager.getPayConfig(cfg.upgradePrice);
            SkillUpgradeManager.dealPay(payItem, (ItemID)iitem.itemId, iitem.Level + 1,playItem.maxLevel, DealSkillReason.Upgrade);
        }
    }

    /// <summary>
    /// Unsubscribing stops a hidden panel from redrawing on item events.
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel(Name,false);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnUpgradeEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnAddEvent);
    }

    /// <summary>
    /// The cast expects the "ItemUpgradeEvent" listener to deliver an ItemUpgradeEvent. The page
    /// redraws with the stored ids only when one of the four featured items changed.
    /// </summary>
    public void OnUpgradeEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        Item iitem = ItemManager.instance.GetItem(e.itemId);
        if (iitem.itemId == curRoleId || iitem.itemId == curEquipmentID || iitem.itemId == curRiderId || iitem.itemId == curSkillId)
        {
            RefrshPage(curRoleId, curEquipmentID, curRiderId, curSkillId);
        }
    }

    /// <summary>
    /// Applies the same filter to count changes, which covers unlocks and purchases.
    /// </summary>
    public void OnAddEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        Item iitem = ItemManager.instance.GetItem(e.itemId);
        if (iitem.itemId == curRoleId || iitem.itemId == curEquipmentID || iitem.itemId == curRiderId || iitem.itemId == curSkillId)
        {
            RefrshPage(curRoleId, curEquipmentID, curRiderId, curSkillId);
        }
    }
}

/// <summary>
/// Serializable so each row's widgets can be assigned in the Unity Inspector; spLevels is the image
/// set that SetLevel lights.
/// </summary>
[Serializable]
public class UpgradeAllPageItem
{
    public GameObject rlContent;
    public Image spLogo;
    public List<Image> spLevels;
    public Text labLevel;
    public Text labBtn;
    public Text labPrice;
    public Text labDesc;
}
