/*
 * Shows an in-game upgrade panel for one role: its current level and stats, the next level's
 * stats, the price of one level, and an optional guide finger. Show opens the panel at depth 3000
 * and calls ShowPage on the instance stored in Awake. ShowPage records the role and guide mode,
 * subscribes to item upgrade events, and draws through RefreshPage. OnUpgrade and OnQuickUpgrade
 * start payments through GameHelper.dealPay, and OnRoleUpgraded redraws and plays a sound once an
 * upgrade lands. While the guide is active, OnClose does nothing until OnUpgrade clears it.
 */
using ValbeVo.FF;


using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class UpgradeInGame : MonoBehaviour
{
    private const string Name = "UpgradeGaming";
    private static UpgradeInGame instance;

    public UpgradeInGameUIInfo mUI;
    private int roleId;
    /// <summary>
    /// Cleared by OnUpgrade and checked by OnClose, which ignores close requests while it is true.
    /// </summary>
    private bool isGuid;

    public static void Show(int roleId, bool isGuid = false)
    {
        UIManager.instance.ShowPanel(Name, 3000);
        instance.ShowPage(roleId, isGuid);
    }
    private void ShowPage(int roleId, bool isGuid)
    {
        DebugLog.SendPageLog(PageID.游戏中升级界面);
        this.roleId = roleId;
        this.isGuid = isGuid;
        isEnterGuid = isGuid;
        // Reparents the guide finger on every show, so a finger moved to the close button by
        // OnQuickUpgrade returns to the guide overlay.
        mUI.mGuid.spFinger.transform.parent = mUI.mGuid.rlContent.transform;
        if (isGuid)
        {
            mUI.mGuid.rlContent.SetActive(true);
        }
        else
        {
            mUI.mGuid.rlContent.SetActive(false);
        }
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnRoleUpgraded);
        RefreshPage();
    }

    void Awake()
    {
        instance = this;
    }

    void RefreshPage()
    {
        // The general hint finger is hidden while the guide overlay is showing; otherwise it
        // follows the DataController setting.
        if (mUI.mGuid.rlContent.activeSelf)
        {
            mUI.rlFinger.SetActive(false);
        }
        else
        {
            mUI.rlFinger.SetActive(DataController.instance.GetShowFingerInButton());
        }
        RoleAttr roleAttr = RoleManager.instance.getRoleAttr(roleId);
        Item curRoleItem = ItemManager.instance.GetItem(roleId);

        // The "before" side always shows the current level. The "after" side and the pay area
        // appear only below max level.
        refreshProperty(mUI.rlBefore, m_propertyItem[0], curRoleItem.Level);
        // 最大级别
        if (curRoleItem.Level >= roleAttr.maxLevel)
        {
            mUI.rlAfter.rlContent.SetActive(false);
            mUI.rlMax.SetActive(true);
            mUI.rlPay.rlContent.SetActive(false);
            mUI.rlPay.rlNum.SetActive(false);
        }
        else
        {
            mUI.rlAfter.rlContent.SetActive(true);
            mUI.rlMax.SetActive(false);
            refreshProperty(mUI.rlAfter, m_propertyItem[1], curRoleItem.Level + 1);

            mUI.rlPay.rlContent.SetActive(true);
            // Shows the remaining levels: max 5 at level 2 shows 3. The price uses the config for
            // the current level minus one, index 1 here.
            mUI.rlPay.labNum.text = (roleAttr.maxLevel - curRoleItem.Level).ToString();
            RefreshPay(roleAttr.getUpgradePayConfigID(curRoleItem.Level - 1));
        }
    }

    /// <summary>
    /// Draws five level pips and lights the first level of them, so spBloods needs at least five
    /// images. Stats come from propertyInfos in two blocks of five: level 3 reads indices 2 and 7.
    /// Level must be at least 1, and at level 5 the list needs ten entries.
    /// </summary>
    private void refreshProperty(UpgradeInGamePropertyInfo property1, UpgradePropertyInfo property, int level)
    {
        for (int i = 0; i < 5; i++)
        {
            if (i < level)
            {
                ImageUtil.SetSprite(property1.spBloods[i], "youxizhongshengji_3");
            }
            else
            {
                ImageUtil.SetSprite(property1.spBloods[i], "youxizhongshengji_2");
            }
        }
        RoleAttr roleAttr = RoleManager.instance.getRoleAttr(roleId);
        AdditionItem item1 = AdditionManager.instance.GetAddition(roleAttr.propertyInfos[level - 1]);
        AdditionItem item2 = AdditionManager.instance.GetAddition(roleAttr.propertyInfos[level + 4]);

        property.m_labelProperty0.text = item1.desc;
        property.m_labelProperty1.text = item2.desc;
    }

    /// <summary>
    /// Picks one currency in the order coin, diamond, real money. When none is positive, the
    /// upgrade is treated as free.
    /// </summary>
    private void RefreshPay(int payConfigItemId)
    {
        PayConfigItem priceItem = PayConfigManager.getPayConfig(payConfigItemId);

        ItemID itemId = ItemID.NONE;
        int count = 0;
        bool isFree = false;
        if (priceItem.priceInCoin > 0)
        {
            itemId = ItemID.COIN;
            count = priceItem.priceInCoin;
        }
        else if (priceItem.priceInDiamond > 0)
        {
            itemId = ItemID.GEM;
            count = priceItem.priceInDiamond;
        }
        else if (priceItem.priceInMoney > 0)
        {
            itemId = ItemID.NONE;
            count = priceItem.priceInMoney;
        }
        else
        {
            isFree = true;
        }

        // A free level either offers a fragment exchange in the first slot or shows the
        // free-upgrade label.
        if (isFree)
        {
            mUI.rlPay.rlPay2.SetActive(false);
            // 如果有碎片兑换
            if (priceItem.buyInFragmentId > 0 && priceItem.priceInFragment > 0)
            {
                mUI.rlPay.rlPay1.SetActive(true);
                mUI.rlPay.rlNormal.SetActive(false);
                mUI.rlPay.spPay1Logo.gameObject.SetActive(true);
                mUI.rlPay.labPay1Price.gameObject.SetActive(true);
                mUI.rlPay.labMoney.gameObject.SetActive(false);
                ImageUtil.SetSprite(mUI.rlPay.spPay1Logo, ItemManager.instance.GetItem(priceItem.buyInFragmentId).spriteName);
                mUI.rlPay.labPay1Price.text = "x" + priceItem.priceInFragment.ToString();
                mUI.rlPay.labPay1Note.text = "兑换";
                mUI.rlPay.labMoney.gameObject.SetActive(false);
            }
            else
            {
                mUI.rlPay.rlPay1.SetActive(false);
                mUI.rlPay.rlNormal.SetActive(true);
                mUI.rlPay.labNormal.text = "免费升级";
            }
        }
        else
        {
            mUI.rlPay.rlPay1.SetActive(true);
            mUI.rlPay.rlNormal.SetActive(false);
            // A real-money price shows only the plain upgrade button, with no price figure.
            if (itemId == ItemID.NONE)
            {
                mUI.rlPay.rlPay1.gameObject.SetActive(false);
                mUI.rlPay.rlPay1.SetActive(false);
                mUI.rlPay.rlNormal.SetActive(true);
                mUI.rlPay.labNormal.text = "升  级";
            }
            else
            {
                // For example, priceInCoin 0 and priceInDiamond 20 shows the gem sprite with
                // "x20".
                mUI.rlPay.spPay1Logo.gameObject.SetActive(true);
                mUI.rlPay.labPay1Price.gameObject.SetActive(true);
                mUI.rlPay.labMoney.gameObject.SetActive(false);
                ImageUtil.SetSprite(mUI.rlPay.spPay1Logo, ItemManager.instance.GetItem(itemId).spriteName);
                mUI.rlPay.labPay1Price.text = "x" + count;
                mUI.rlPay.labPay1Note.text = "升级";
            }
            // A configured fragment price appears as a second option beside the currency price.
            if (priceItem.buyInFragmentId > 0 && priceItem.priceInFragment > 0)
            {
                mUI.rlPay.rlPay2.SetActive(true);
                ImageUtil.SetSprite(mUI.rlPay.spPay2Logo, ItemManager.instance.GetItem(priceItem.buyInFragmentId).spriteName);
                mUI.rlPay.labPay2Price.text = priceItem.priceInFragment.ToString();
            }
            else
            {
                mUI.rlPay.rlPay2.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unsubscribing happens only when the close goes through.
    /// </summary>
    public void OnClose()
    {
        if (isGuid)
        {
            return;
        }
        UIManager.instance.HidePanel(Name,false);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnRoleUpgraded);
    }

    public void OnUpgrade()
    {
        DebugLog.SendButtonLog(ButtonID.游戏中升级);

        // The first upgrade ends the guide, which also lets OnClose work again.
        if (isGuid)
        {
            isGuid = false;
            mUI.mGuid.rlContent.SetActive(false);
        }

        Item curRoleItem = ItemManager.instance.GetItem(roleId);
        RoleAttr roleAttr = RoleManager.instance.getRoleAttr(curRoleItem.itemId);
        // Targets the next level and pays the config for the current level minus one.
        GameHelper.dealPay(roleAttr.getPayConfigIDUpgradeByLevel(roleAttr.Iitem.Level - 1), roleAttr, roleAttr.Iitem.Level + 1, DealReason.Upgrade,PayPosCustom.游戏中升级界面, null);
    }

    public void OnQuickUpgrade()
    {
        DebugLog.SendButtonLog(ButtonID.游戏中一键满级);

        // isEnterGuid stays true for the whole visit, so a guided visit moves the guide finger
        // onto the close button at posForFingerAtClose after a quick upgrade.
        if (isEnterGuid)
        {
            mUI.rlFinger.SetActive(false);
            mUI.mGuid.spFinger.transform.parent = mUI.traClose;
            mUI.mGuid.spFinger.transform.localPosition = mUI.posForFingerAtClose;
        }
        Item curRoleItem = ItemManager.instance.GetItem(roleId);
        // Runs only below level 5 and buys the jump straight to the configured max.
        if (curRoleItem.Level < 5)
        {
            RoleAttr roleAttr = RoleManager.instance.getRoleAttr(roleId);
            GameHelper.dealPay(roleAttr.getPayConfigIDQuickUpgrade(), roleAttr, roleAttr.maxLevel, DealReason.QuickUpgrade,PayPosCustom.游戏中升级界面, null);
        }
    }

    public void OnRoleUpgraded(object sender, GameEvent evt)
    {
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        // Redraws only for the shown role, but the sound below plays for any upgraded item. It
        // picks the max-level sound once that item reaches its role's max, and passes the item id
        // minus 100.
        if (e.itemId == roleId)
        {
            RefreshPage();
        }
        Item iitem = ItemManager.instance.GetItem(e.itemId);
        if (iitem.Level < RoleManager.instance.getRoleAttr(iitem.itemId).maxLevel)
        {
            MusicManager.instance.PlayUpgradeRole(iitem.itemId - 100);
        }
        else
        {
            MusicManager.instance.PlayUpgradeRoleMax(iitem.itemId - 100);
        }
    }

    /// <summary>
    /// Index 0 holds the labels for the current level and index 1 the labels for the next level.
    /// </summary>
    public List<UpgradePropertyInfo> m_propertyItem;

    /// <summary>
    /// Set from isGuid in ShowPage; OnUpgrade does not clear it.
    /// </summary>
    bool isEnterGuid = false;
}

/// <summary>
/// Serializable groups so the panel's widgets can be assigned in the Unity Inspector.
/// </summary>
[Serializable]
public class UpgradeInGameUIInfo
{
    public UpgradeInGamePropertyInfo rlBefore;
    public UpgradeInGamePropertyInfo rlAfter;
    public UpgradeInGameGuid mGuid;
    public GameObject rlFinger;
    public Vector3 posForFingerAtClose = Vector3.zero;
    public UpgradeInGamePayInfo rlPay;
    public Transform traClose;
    public GameObject rlMax;
}

[Serializable]
public class UpgradeInGamePropertyInfo
{
    public GameObject rlContent;
    public List<Image> spBloods;
    public Text labCoin;
    public Text labPropTime;
}

[Serializable]
public class UpgradePropertyInfo
{
    public Text m_labelProperty0;
    public Text m_labelProperty1;
}

[Serializable]
public class UpgradeInGamePayInfo
{
    public GameObject rlContent;
    public GameObject rlUpgrade;
    public GameObject rlQuick;

    public GameObject rlPay1;
    public Text labPay1Price;
    public Text labPay1Note;
    public Image spPay1Logo;
    public Text labMoney;
    public GameObject rlPay2;
    public Text labPay2Price;
    public Image spPay2Logo;
    public GameObject rlNormal;
    public Text labNormal;
    public GameObject rlNum;
    public Text labNum;
}

[Serializable]
public class UpgradeInGameGuid
{
    public GameObject rlContent;
    public Image spFinger;
}
