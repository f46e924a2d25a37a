/*
 * Drives a backpack panel that shows one backpack at a time, chosen by m_index. Indices 1..count
 * map to BackpackManager configs, and index 0 is an extra package slot that can be reached only
 * while isGetPackage is false. Every state change ends in Refresh, which rebuilds the pay buttons,
 * unlock and upgrade views, model, collection button and page nodes from the current index. Swipe
 * listeners registered in Awake step the index with wrap-around. Item events subscribed in
 * OnEnable and removed in OnDisable trigger refreshes, and the click handlers start pay flows
 * through GameHelper.dealPay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIBackpack : MonoBehaviour
{
    private const string c_name = "UIBackpack";
    private static UIBackpack s_instance;
    private int m_index;

    public List<GameObject> m_listObjectUnlock;
    public List<GameObject> m_listObjectUpgrade;

    public Text m_labelName;
    public Text m_labelUnlockInformation;
    public List<Text> m_listLabelUpgradeInformation;
    public Image m_spriteGrade;

    public ButtonPayConfig m_buttonUnlock;
    public ButtonPayConfig m_buttonUpgrade;
    public ButtonPayConfig m_buttonQuickUpgrade;

    public GameObject m_objectCarry;

    public List<UILevelStar> m_listLevelStar;

    public UICollocationButton m_collocationButton;

    public List<Image> m_listNode;
    public float m_nodeInterval;
    public string m_stringNodeChoose;
    public string m_stringNodeChooseNot;


    public Image m_spriteSkill;
    public Text m_labelSKill;

    /// <summary>
    /// Looked up again on every access from m_index, so it follows index changes without caching;
    /// the refresh paths check for index 0 before using it.
    /// </summary>
    private BackpackConfig m_backpackConfig { get { return BackpackManager.instance.getBackpackConfigByIndex(m_index); } }
    private UIModelShow m_model { get { return UIModelShow.instance; } }
    public static UIBackpack instance { get { return s_instance; } }

    public void Awake()
    {
        // Static access through instance and Show depends on this assignment, so Show must not run
        // before the panel's Awake.
        s_instance = this;
        GameHelper.addTouchListener(this, OnClickPreviousBackpack, OnClickNextBackpack);
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel(c_name);
        // Opening the panel always starts at index 1, the first backpack.
        s_instance.init();
    }

    private void init()
    {
        m_index = 1;
        Refresh();
    }

    /// <summary>
    /// Does not show the panel. It switches the index on the existing instance and refreshes with
    /// the content update delayed by one frame.
    /// </summary>
    public static void Show(int index)
    {
        s_instance.init(index);
    }

    private void init(int index)
    {
        m_index = index;
        Refresh(true);
    }

    private int getPackageItemID()
    {
        return CallsManager.instance.getZXJPackage();
    }

    private bool isGetPackage()
    {
        return CallsManager.instance.isZXJPackage();
    }

    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", onLevelEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", onCountEvent);
    }

    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemUpgradeEvent", onLevelEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", onCountEvent);
    }

    private void onLevelEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent t = (ItemUpgradeEvent)evt;
        Item item = ItemManager.instance.GetItem(t.itemId);
        switch (item.tag)
        {
            case "backpack":
                Refresh();
                break;
        }
    }

    private void onCountEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent t = (ItemCountChangeEvent)evt;
        Item item = ItemManager.instance.GetItem(t.itemId);
        switch (item.tag)
        {
            case "backpack":
                // A backpack count change makes that backpack the carried one and runs a full
                // Refresh, which already includes the collection button; any other item refreshes
                // only the collection button.
                selectItem(item.itemId);
                Refresh();
                return;
        }
        RefreshCollection();
    }

    private void RefreshCollection()
    {
        // Index 0 has no backpack item, so the button is initialised with -1.
        if (m_index != 0)
            m_collocationButton.init(m_backpackConfig.Iitem.itemId);
        else
            m_collocationButton.init(-1);
    }

    private void selectItem(int itemId)
    {
        BackpackManager.instance.setCurBackpackItemID(itemId);
    }

    private void Refresh(bool isAnimation = false)
    {
        // Pay buttons are set at once. With isAnimation the other content fields wait a frame
        // through RefreshAnimation1, while the model, collection button and nodes update
        // immediately.
        RefreshUnlocUpgradekButton();

        if (isAnimation)
            RefreshAnimation();
        else
        {
            RefreshUnlock();
            RefreshUnlockUpgrade();
            RefreshItem();
            RefreshCarry();
            RefreshUpgarde();
            RefreshSkill();
        }

        RefreshModel();
        RefreshCollection();
        RefreshNode();
    }

    private void RefreshSkill()
    {
        if (m_index == 0)
        {
            Item item = ItemManager.instance.GetItem(getPackageItemID());
            ImageUtil.SetSprite(m_spriteSkill, item.spriteName);
            m_labelSKill.text = item.description;
        }
        else
        {
            SkillV2 skill = SkillConfigManager.getSkill(m_backpackConfig.skillID);
            ImageUtil.SetSprite(m_spriteSkill, skill.Iitem.spriteName);
            m_labelSKill.text = skill.Iitem.description;
        }
    }

    private void RefreshAnimation()
    {
        StartCoroutine("RefreshAnimation1");
    }

    IEnumerator RefreshAnimation1()
    {
        // Yields one frame before filling the same fields that the non-animated branch of Refresh
        // fills.
        yield return 0;
        RefreshUnlock();
        RefreshUnlockUpgrade();
        RefreshItem();
        RefreshCarry();
        RefreshUpgarde();
        RefreshSkill();
    }

    private int getCount()
    {
        return BackpackManager.instance.getBackpackCount();
    }

    private void RefreshNode()
    {
        // One node per backpack, plus one for the package slot while it has not been obtained.
        int count = isGetPackage() ? getCount() : getCount() + 1;
        // Nodes are centred on zero: with interval 100 and count 3, bic is 200 and the nodes sit
        // at -100, 0 and 100.
        float bic = m_nodeInterval * (count - 1);

        for (int i = 0; i < count; i++)
        {
            // Extra nodes are cloned from the first one and parented beside it, so m_listNode must
            // hold at least one image.
            if (i >= m_listNode.Count)
            {
                Image image = GameObject.Instantiate(m_listNode[0]);
                m_listNode.Add(image);
                image.transform.parent = m_listNode[0].transform.parent;
                image.transform.localScale = m_listNode[0].transform.localScale;
            }

            m_listNode[i].transform.localPosition = new Vector3(i * m_nodeInterval - bic / 2, 0f);
            // The last node stands for index 0 while the package slot exists; otherwise node i
            // stands for index i + 1.
            if (!isGetPackage() && i == (count - 1))
            {
                ImageUtil.SetSprite(m_listNode[i], m_index == 0 ? m_stringNodeChoose : m_stringNodeChooseNot);
            }
            else
            {
                ImageUtil.SetSprite(m_listNode[i], i + 1 == m_index ? m_stringNodeChoose : m_stringNodeChooseNot);
            }
        }
    }

    private void RefreshModel()
    {
        if (m_index == 0)
            m_model.init(ItemManager.instance.GetItem(getPackageItemID()));
        else
        {
            // Syncs the manager's data for this backpack item before the model is built from it.
            BackpackManager.instance.syncBackpackByItemID(m_backpackConfig.Iitem.itemId);
            m_model.init(m_backpackConfig.Iitem);
        }
    }

    private void RefreshCarry()
    {
        if(m_index == 0)
            m_objectCarry.SetActive(false);
        else
            m_objectCarry.SetActive(m_backpackConfig.Iitem.Count > 0 ? !(BackpackManager.instance.getCurBackpackItemID() == m_backpackConfig.Iitem.itemId) : false);
    }

    private void RefreshItem()
    {
        if (m_index != 0)
        {
            ImageUtil.SetSprite(m_spriteGrade, m_backpackConfig.gradeSprite);
            m_labelName.text = m_backpackConfig.Iitem.name;
        }
    }

    private void RefreshUnlockUpgrade()
    {
        // Unlock objects show for the package slot and for unowned backpacks; upgrade objects show
        // only for owned ones.
        if (m_index == 0)
        {
            RefreshObejct(true, false);
        }
        else
        {
            if (m_backpackConfig.Iitem.Count > 0)
            {
                RefreshObejct(false, true);
            }
            else
            {
                RefreshObejct(true, false);
            }
        }
    }

    private void RefreshObejct(bool isUnlock, bool isUpgrade)
    {
        GameObject t;

        foreach (GameObject item in m_listObjectUnlock)
        {
            t = item;
            t.SetActive(isUnlock);
        }

        foreach (GameObject item in m_listObjectUpgrade)
        {
            t = item;
            t.SetActive(isUpgrade);
        }
    }

    private void RefreshUpgarde()
    {
        if (m_index != 0 && m_backpackConfig.isGet())
        {
            SkillV2 skill = SkillConfigManager.getSkill(m_backpackConfig.skillID);
            List<string> infoList = new List<string>();
            // Entries 0 and 1 describe the current level and are looked up at Level - 1. Entries 2
            // and 3, added only below max level, use Level, which is the next one.
            infoList.Add(skill.getCDTimeInfoByLevel(m_backpackConfig.Iitem.Level - 1));
            infoList.Add(skill.getDurationInfoByLevel(m_backpackConfig.Iitem.Level - 1));
            m_listLevelStar[0].init(m_backpackConfig.Iitem.Level);

            if (m_backpackConfig.Iitem.Level < m_backpackConfig.getMaxLevel())
            {
                infoList.Add(skill.getCDTimeInfoByLevel(m_backpackConfig.Iitem.Level));
                infoList.Add(skill.getDurationInfoByLevel(m_backpackConfig.Iitem.Level));
                m_listLevelStar[1].init(m_backpackConfig.Iitem.Level + 1);
                // The block holding label 2 is hidden at max level, because only two entries are
                // filled then.
                m_listLabelUpgradeInformation[2].transform.parent.gameObject.SetActive(true);
            }
            else
                m_listLabelUpgradeInformation[2].transform.parent.gameObject.SetActive(false);

            for (int i = 0; i < infoList.Count; i++)
            {
                m_listLabelUpgradeInformation[i].text = infoList[i];
            }
        }
    }

    private void RefreshUnlock()
    {
        if (m_index == 0)
        {
            Item item = ItemManager.instance.GetItem(getPackageItemID());
            m_labelUnlockInformation.text = item.description;
        }
        else
        {
            m_labelUnlockInformation.text = m_backpackConfig.Iitem.description;
        }
    }

    public void RefreshUnlocUpgradekButton()
    {
        if (m_index == 0)
        {
            // The package slot gets pay config -1 with an always-true predicate and no upgrade
            // buttons.
            m_buttonUnlock.InitPayConfig(-1, () =>
            {
                return true;
            }, "免费开启", "");
            m_buttonUpgrade.gameObject.SetActive(false);
            m_buttonQuickUpgrade.gameObject.SetActive(false);
        }
        else
        {
            if (m_backpackConfig.isGet())
            {
                // The upgrade price comes from the config at Level - 1. Both upgrade buttons stay
                // enabled only while Level is below maxLevel, and the last argument is the number
                // of levels remaining.
                m_buttonUpgrade.InitPayConfig(m_backpackConfig.getUpgradePayConfigIDByLevel(m_backpackConfig.Iitem.Level - 1), () =>
                {
                    return m_backpackConfig.maxLevel > m_backpackConfig.Iitem.Level;
                }, "升 级", "已满级", m_backpackConfig.maxLevel - m_backpackConfig.Iitem.Level);
                m_buttonQuickUpgrade.InitPayConfig(m_backpackConfig.quickUpgradePayConfigId, () =>
                {
                    return m_backpackConfig.maxLevel > m_backpackConfig.Iitem.Level;
                }, "一键升级");
                m_buttonUnlock.gameObject.SetActive(false);
            }
            else
            {
                m_buttonUnlock.InitPayConfig(m_backpackConfig.unlockPayConfigID, () =>
                {
                    return true;
                }, "装 备");
                m_buttonUpgrade.gameObject.SetActive(false);
                m_buttonQuickUpgrade.gameObject.SetActive(false);
            }
        }
    }

    public void OnClickPreviousBackpack()
    {
        // Wrap rules: with the package obtained, stepping back from 1 goes to count. Without it, 1
        // goes to 0 and 0 goes to count; for example, with count 4 and no package the sequence is
        // 1, 0, 4, 3.
        m_index--;
        if (isGetPackage())
        {
            if (m_index <= 0)
            {
                m_index = BackpackManager.instance.getBackpackCount();
            }
        }
        else
        {
            if (m_index < 0)
            {
                m_index = BackpackManager.instance.getBackpackCount();
            }
        }
        init(m_index);
    }

    public void OnClickNextBackpack()
    {
        // Mirrors the previous handler: stepping past count goes to 1 when the package is
        // obtained, otherwise to the package slot 0.
        m_index++;
        if (isGetPackage())
        {
            if (m_index > BackpackManager.instance.getBackpackCount())
            {
                m_index = 1;
            }
        }
        else
        {
            if (m_index > BackpackManager.instance.getBackpackCount())
            {
                m_index = 0;
            }
        }
        init(m_index);
    }

    void buyGift()
    {
        GiftUI.Show(GiftType.ZJGift, null, false);
    }

    void callback(bool isSuccess)
    {
        if (isSuccess)
        {
        }
    }

    public void OnClickUnlockBackpack()
    {
        DebugLog.SendButtonLog(ButtonID.背包解锁按钮);
        // Index 0 plays the treasure animation, which opens the gift UI through buyGift; a
        // backpack starts a purchase only when it is not yet owned.
        if (m_index == 0)
        {
            Debug.Log("解锁宝箱");
            UIModelShow.instance.PlayTreasureAnimation(buyGift);
        }
        else
        {
            if (m_backpackConfig.Iitem.Count <= 0)
                GameHelper.dealPay(m_backpackConfig, DealReason.Buy, PayPosCustom.C_BackpackUnlockShop);
        }
    }

    public void OnClickUpgradeBackpack()
    {
        DebugLog.SendButtonLog(ButtonID.背包升级按钮);
        if (m_backpackConfig.Iitem.Level < m_backpackConfig.maxLevel)
        {
            // Buys the next level, priced by the config entry at Level - 1 and targeting Level +
            // 1.
            GameHelper.dealPay(m_backpackConfig.getUpgradePayConfigIDByLevel(m_backpackConfig.Iitem.Level - 1), m_backpackConfig, m_backpackConfig.Iitem.Level + 1, DealReason.Upgrade, PayPosCustom.C_BackpackUnlockShop);
        }
    }

    public void OnClickQuickUpgrade()
    {
        DebugLog.SendButtonLog(ButtonID.背包一健升级按钮);
        if (m_backpackConfig.Iitem.Level < m_backpackConfig.maxLevel)
        {
            // One payment takes the backpack straight to maxLevel.
            GameHelper.dealPay(m_backpackConfig.quickUpgradePayConfigId, m_backpackConfig, m_backpackConfig.maxLevel, DealReason.QUpgrade, PayPosCustom.C_BackpackUnlockShop);
        }
    }

    public void OnClose()
    {
        Debug.Log("UIBackpack:OnClose");
        UIManager.instance.HidePanel(c_name);
        UIMain.Show();
    }

    public void OnClickCarry()
    {
        // Only an owned backpack can be made current, and afterwards only the carry control is
        // refreshed.
        if (m_index != 0 && m_backpackConfig.isGet())
        {
            BackpackManager.instance.setCurBackpackItemID(m_backpackConfig.Iitem.itemId);
            RefreshCarry();
        }
    }
}
