/*
 * Drives the equipment panel, where the player pages through equipment slots, unlocks or upgrades
 * them through payment buttons, and picks one to carry. The single state is m_index: 1 up to the
 * equipment count selects that equipment's config, and 0 selects the package item from
 * CallsManager. Slot 0 is offered only while isGetPackage() is false, and it then sits last in the
 * bottom buttons and nodes. Show, the item events and the navigation handlers all end in Refresh,
 * which rebuilds every widget from m_index and EquipmentManage. Show() needs Awake to have set
 * s_instance first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/**
 * @brief:装备面板
 * */
public class EquipmentUI : IptvPanel
{
    public const string Name = "EquipmentUI";
    
    private static EquipmentUI s_instance;
    //各个组件
    public List<GameObject> m_listObjectUnlock; //未解锁的物体
    public List<GameObject> m_listObjectUpgrade;//升级的物体
    public Text m_labelName;                    //装备名称
    public Text m_labelUnlockInformation;       //提示信息
    public List<Text> m_listLabelUpgradeName;   //升级的ui
    public List<Text> m_listLabelUpgradeInformation;
    public Image m_spriteGrade;
    private int m_index;
    public ButtonPayConfig m_buttonUnlockHat;
    public ButtonPayConfig m_buttonUpgrade;
    public ButtonPayConfig m_buttonQuickUpgrade;
    public GameObject m_objectCarry;
    public List<UIBottomButton> m_listBottomButton;
    public UICollocationButton m_collocationButton;
    public List<Image> m_listNode;
    public float m_nodeInterval;
    public string m_stringNodeChoose;
    public string m_stringNodeChooseNot;
    /// <summary>
    /// Only handles the offline case by showing an alert; when a connection exists nothing happens
    /// here.
    /// </summary>
    public void onClickDownLoad() 
    {
        bool isHaveInternet = PaymentManager.instance.paymentSdk.isHaveInternet;
        if (!isHaveInternet)
        {
            UIManager.instance.showAlertTip("网络异常，请检查网络");
        }
    }
    /// <summary>
    /// Stores the static instance that Show uses, and wires the touch listener so its two callbacks
    /// page backwards and forwards through the equipment.
    /// </summary>
    public void Awake()
    {
        s_instance = this;
        //添加监听 
        GameHelper.addTouchListener(this, OnClickPreviousEquipment, OnClickNextEquipment);

    }
    public static EquipmentUI instance
    {
        get { return s_instance; }
    }

    /// <summary>
    /// Opens the panel before calling init, because s_instance is only set once the panel object
    /// has run Awake; init then resets the view to the first equipment, index 1.
    /// </summary>
    public static void Show()
    {

        UIManager.instance.ShowPanel( Name,0);

        s_instance.init();
       
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void init()
    {
        m_index = 1;
        Refresh();

    }
    /// <summary>
    /// Used by Show(int) to jump to a given slot, and takes the animated path so the slot-specific
    /// content is filled one frame later.
    /// </summary>
    private void init(int index)
    {
        m_index = index;
        Refresh(true);

    }

    /// <summary>
    /// 刷新
    /// </summary>
    private void Refresh(bool isAnimation=false)
    {
        RefreshUnlockUpgradeButton();
        if (isAnimation)
        {
            RefreshAnimation();
        }
        else
        {
            RefreshUpgarde();
            RefreshUnlock();
            RefreshUnlockUpgrade();
            RefreshItem();
            RefreshCarry();
        }
        RefreshNodesButton();
        RefreshModel();
        RefreshCollection();
        RefreshNode();
    }

    private void RefreshAnimation()
    {
       // Starts the coroutine by name, so the string has to match the method name exactly.
       StartCoroutine("RefreshAnimation1");
        
    }

   private IEnumerator RefreshAnimation1() 
   {
       // Yielding 0 postpones the content refresh by one frame.
       yield return 0;
       RefreshUpgarde();
       RefreshUnlock();
       RefreshUnlockUpgrade();
       RefreshItem();
       RefreshCarry();
    }


    private int getCount()
   {
		return EquipmentManage.instance.getEquipmentCount();
    }
    /// <summary>
    /// Lays out one indicator per selectable slot, count + 1 while the package slot is offered,
    /// centred on the parent. For example, with 3 nodes and an interval of 40, w is 80 and the x
    /// positions are -40, 0 and 40. Missing nodes are cloned from the first. Node i stands for
    /// equipment i + 1, except the final node in package mode, which stands for index 0.
    /// </summary>
    private void RefreshNode()
   {
       
        int index = (isGetPackage()?getCount():getCount()+1);
       float w = m_nodeInterval * (index - 1);
       for (int i = 0; i < index; i++)
       {
           if (i >= m_listNode.Count)
           {
               Image nodeNew = GameObject.Instantiate(m_listNode[0]);
               m_listNode.Add(nodeNew);
               nodeNew.transform.parent = m_listNode[0].transform.parent;
               nodeNew.transform.localScale = m_listNode[0].transform.localScale;
           }
           m_listNode[i].transform.localPosition = new Vector3(i * m_nodeInterval - w / 2,0f);
           if (!isGetPackage() && i==index-1)
           {
               ImageUtil.SetSprite(m_listNode[i], m_index == 0 ? m_stringNodeChoose : m_stringNodeChooseNot);
           }
           else
           ImageUtil.SetSprite(m_listNode[i], (i + 1 == m_index ? m_stringNodeChoose : m_stringNodeChooseNot));
       }
    }
    /// <summary>
    /// Each refresh reads the shared model viewer rather than holding its own reference.
    /// </summary>
    private UIModelShow m_model { get { return UIModelShow.instance; } }
    private void RefreshModel()
    {
        if (m_index == 0)
        {
            m_model.init(ItemManager.instance.GetItem(getPackageItemID()));
        }
        else
            m_model.init(m_equipmentConfig.Iitem);
    }
    private void RefreshCollection()
    {
        if (m_index != 0)
        m_collocationButton.init(m_equipmentConfig.Iitem.itemId);
        else
        m_collocationButton.init(-1);//显示搭配按钮
    }
    /// <summary>
    /// The carry control is shown only for an owned item (Count &gt; 0) that is not already the
    /// current equipment, so it hides right after the player carries it.
    /// </summary>
    private void RefreshCarry()
    {
        if (m_index == 0)
        {
            m_objectCarry.SetActive(false);
        }
        else
        m_objectCarry.SetActive(m_equipmentConfig.Iitem.Count > 0 ? (EquipmentManage.instance.getCurEquipmentItemID()==m_equipmentConfig.Iitem.itemId?false:true) : false);
    }
    
    public static void Show(int index)
    {
        instance.init(index);
    }

    /// <summary>
    /// Neither property caches anything: both are looked up from m_index on every access, so they
    /// always follow the current slot.
    /// </summary>
    private Item m_equipmentItem
    {
        get { return m_equipmentConfig.Iitem; }
    }
    private EquipmentConfig m_equipmentConfig { get { return EquipmentManage.instance.getEquipmentByIndex(m_index); } }
    /// <summary>
    /// 刷新解锁信息
    /// </summary>
    private void RefreshUnlock()
    {
        if (m_index == 0)//魔法猫
        {
            Item item = ItemManager.instance.GetItem(getPackageItemID());
            m_labelUnlockInformation.text = item.description;//解锁描述
        }
        else
        m_labelUnlockInformation.text = m_equipmentItem.description;//解锁描述
    }
    /// <summary>
    /// 解锁和升级按钮支付配置
    /// </summary>
    private void RefreshUnlockUpgradeButton()
    {
        if (m_index == 0)//魔法猫
        {
            m_buttonUnlockHat.InitPayConfig(-1, () => { return true; }, "免费开启", "");
            m_buttonQuickUpgrade.gameObject.SetActive(false);
            m_buttonUpgrade.gameObject.SetActive(false);
        }
        else//其它
        {
            // Ownership is tested here with isGet(), while the visibility and carry code test
            // Item.Count > 0.
            if (m_equipmentConfig.isGet())//已解锁
            {
                 m_buttonUnlockHat.gameObject.SetActive(false);
                m_buttonUpgrade.InitPayConfig(m_equipmentConfig.getPayConfigIDUpgradeByLevel(m_equipmentItem.Level-1),
                    () => { return m_equipmentConfig.maxLevel > m_equipmentItem.Level; }, "升 级","已满级", m_equipmentConfig.maxLevel - m_equipmentItem.Level);
                m_buttonQuickUpgrade.InitPayConfig(m_equipmentConfig.quickUpgradePayConfigId, () => { return m_equipmentConfig.maxLevel > m_equipmentItem.Level; }, "一键升级");
            }
            else//未解锁
            {
                m_buttonUnlockHat.InitPayConfig(m_equipmentConfig.getPayConfigIDUnlock(), ()=>{return true;}, "装 备");
                m_buttonQuickUpgrade.gameObject.SetActive(false);
                m_buttonUpgrade.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 刷新物品
    /// </summary>
    private void RefreshItem()
    {
        if (m_index != 0)
        {
            ImageUtil.SetSprite(m_spriteGrade, m_equipmentConfig.gradeSprite);
            m_labelName.text = m_equipmentItem.name;//名称
        }
    }
    /// <summary>
    /// 上一个装备
    /// </summary>
    public void OnClickPreviousEquipment()
    {
        m_index--;
        if (isGetPackage())
        {
            if (!(m_index > 0))
            {
                m_index = EquipmentManage.instance.getEquipmentCount();
            }
        }
        else
        {
            if (m_index < 0)
            {
                m_index =  EquipmentManage.instance.getEquipmentCount();
            }
        }
        // The new index is not refreshed here; it is handed to the matching bottom button through
        // its OnClick message.
        buttonToCenter();
    }

    /// <summary>
    /// Maps m_index to its bottom button: index 0 is the last button and index n is button n - 1.
    /// DontRequireReceiver avoids an error when the target has no OnClick handler.
    /// </summary>
    private void buttonToCenter()
    {
        m_listBottomButton[m_index == 0 ? m_listBottomButton.Count - 1 : m_index - 1].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    #region 界面按钮亮态和灰态刷新--【换装修改】

    /// <summary>
    /// Listeners are removed on disable and added again on enable, so the event handlers only run
    /// while the panel is active.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        GameEventDispatcher.removeListener("ItemUpgradeEvent", onLevelEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", onCountEvent);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        GameEventDispatcher.addListener("ItemUpgradeEvent", onLevelEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", onCountEvent);

    }

    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }
    /// <summary>
    /// Only upgrades of items tagged "equipment" trigger a full refresh; other upgrades are
    /// ignored.
    /// </summary>
    private void onLevelEvent(object sender, GameEvent evt)
    {

        ItemUpgradeEvent e = evt as ItemUpgradeEvent;
        Item item = ItemManager.instance.GetItem(e.itemId);
        switch (item.tag)
        {
            case "equipment":
                Refresh();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// A count change on an equipment item makes that item the current equipment before refreshing,
    /// so a newly gained equipment is carried at once. Any other item only refreshes the
    /// collocation button.
    /// </summary>
    private void onCountEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = evt as ItemCountChangeEvent;
        Item item = ItemManager.instance.GetItem(e.itemId);
        switch (item.tag)
        {
            case "equipment":
                selectItem(item.itemId);
                Refresh();
                break;
            default:
                RefreshCollection();
                break;
        }
    }

    
    private void selectItem(int itemId) 
    {
		EquipmentManage.instance.setCurEquipmentItemID(itemId);
    }


    #endregion

    /// <summary>
    /// 下一个装备
    /// </summary>
    public void OnClickNextEquipment()
    {
        m_index++;
        if (isGetPackage())
        {
            if (m_index > EquipmentManage.instance.getEquipmentCount())
            {
                m_index = 1;
            }
        }
        else
        {
            if (m_index > EquipmentManage.instance.getEquipmentCount())
            {
                m_index = 0;
            }
        }
        
        
        buttonToCenter();
    }
    /// <summary>
    /// 刷新升级信息
    /// </summary>
    private void RefreshUpgarde()
    {

        if (m_index == 0) return;
        for (int i = 0; i < 2; i++)
        {
            AdditionItem item = AdditionManager.instance.GetAddition(m_equipmentConfig.getPropertyInfo(m_equipmentConfig.Iitem.Level-1,i));
            m_listLabelUpgradeName[i].text = item.descList[0] + ":";
            m_listLabelUpgradeInformation[i].text = item.descList[1];
        }
        if (m_equipmentConfig.maxLevel > m_equipmentConfig.Iitem.Level)
        {
            m_listLabelUpgradeInformation[2].gameObject.SetActive(true);
            m_listLabelUpgradeInformation[3].gameObject.SetActive(true);
            for (int i = 0; i < 2; i++)
            {
                AdditionItem item = AdditionManager.instance.GetAddition(m_equipmentConfig.getPropertyInfo(m_equipmentConfig.Iitem.Level, i));
                m_listLabelUpgradeInformation[i+2].text = item.descList[1];
            }
        }
        else
        {
            m_listLabelUpgradeInformation[2].gameObject.SetActive(false);
            m_listLabelUpgradeInformation[3].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The unlock objects show for slot 0 or an unowned item; the upgrade objects show only once
    /// the item count is positive. The two groups are never both visible.
    /// </summary>
    private void RefreshUnlockUpgrade()
    {
        if (m_index == 0)
        {
            RefreshObejct(true, false);
        }
        else
        {
            if (!(m_equipmentItem.Count > 0))
            {
                // 未解锁
                RefreshObejct(true, false);
            }
            else
            {
                RefreshObejct(false, true);
            }
                
            
                
        }
    }
    /// <summary>
    /// 刷新物体显示
    /// </summary>
    /// <param name="isUnlock"></param>
    /// <param name="isUpgrade"></param>
    private void RefreshObejct(bool isUnlock,bool isUpgrade)
    {

        foreach (GameObject item in m_listObjectUnlock)
        {
            item.SetActive(isUnlock);
        }
        foreach (GameObject item in m_listObjectUpgrade)
        {
            item.SetActive(isUpgrade);
        }
    }
    /// <summary>
    /// These two wrappers are the only places the panel reads the package item id and whether the
    /// package is already got.
    /// </summary>
    private int getPackageItemID()
    {
        return CallsManager.instance.getZXJPackage();
    }
    private bool isGetPackage()
    {
        return CallsManager.instance.isZXJPackage();
    }
    #region 底下4个按钮的刷新
    /// <summary>
    /// Keeps one bottom button per selectable slot, using the same count and slot order as
    /// RefreshNode. Each button is given its item id and whether it matches m_index. Missing
    /// buttons are cloned from the first. Surplus buttons are destroyed from position count onward,
    /// and because RemoveAt shifts the list down, the loop stops once the list length equals count.
    /// </summary>
    private void RefreshNodesButton()
    {
        int count = isGetPackage() ? EquipmentManage.instance.getEquipmentCount()
                 : EquipmentManage.instance.getEquipmentCount() + 1;
        for (int i = 0; i < count; i++)
        {
            if (i >= m_listBottomButton.Count)
            {
                UIBottomButton btn = GameObject.Instantiate(m_listBottomButton[0], Vector3.zero, Quaternion.identity);
                btn.transform.parent = m_listBottomButton[0].transform.parent;
                btn.transform.localScale = Vector3.one;
                m_listBottomButton.Add(btn);
            }
            if (!isGetPackage() && i == count - 1)
            {
                m_listBottomButton[i].init(getPackageItemID(), m_index==0);
            }
            else
            {
                EquipmentConfig eConfig = EquipmentManage.instance.getEquipmentByIndex(i + 1);
                m_listBottomButton[i].init(eConfig.itemID, m_index == eConfig.index);
            }
        }

        while (count < m_listBottomButton.Count)
        {
            GameObject.Destroy(m_listBottomButton[count].gameObject);
            m_listBottomButton.RemoveAt(count);
        }
    }
    #endregion

    private void buyGift() 
    {

    }
    #region 解锁和升级

    /// <summary>
    /// 处理解锁流程
    /// </summary>
    public void OnClickUnlockEquipment()
    {
        DebugLog.SendButtonLog(ButtonID.装备解锁按钮,"");
        if (m_index == 0)//魔法猫解锁
        {
            Debug.Log("解锁宝箱");
            UIModelShow.instance.PlayTreasureAnimation(buyGift);
        }
        else
            if (!(m_equipmentItem.Count > 0))
            {
                GameHelper.dealPay(m_equipmentConfig);
            }
    }

    /// <summary>
    /// 处理升级流程
    /// </summary>
    public void OnClickUpgradeEquipment()
    {
        DebugLog.SendButtonLog(ButtonID.装备升级按钮, "");
        if (m_equipmentItem.Level < m_equipmentConfig.maxLevel)
        {
            GameHelper.dealPay(m_equipmentConfig, DealReason.POOR_UPGRADE, PayPosCustom.EQUIPMENT_UPGRADE );
        }

    }
    public void OnClickQuickUpgrade()
    {
        DebugLog.SendButtonLog(ButtonID.装备一健升级按钮, "");
        if (m_equipmentItem.Level < m_equipmentConfig.maxLevel)
        {
            GameHelper.dealPay(m_equipmentConfig, DealReason.QUICK_UPGRADE, PayPosCustom.EQUIPMENT_UPGRADE);
        }

    }
    #endregion
    /// <summary>
    /// 退出界面
    /// </summary>
    public void OnClose()
    {
        Debug.Log("EquipmentUI:OnClose");
        UIManager.instance.HidePanel( Name,false);
        UIMain.Show();
    }
    /// <summary>
    /// 佩带装备
    /// </summary>
    public void OnClickCarry()
    {
        if (m_index != 0)
        {
            if (m_equipmentConfig.isGet())
            {
                EquipmentManage.instance.setCurEquipmentItemID(m_equipmentConfig.Iitem.itemId);
                RefreshCarry();
            }
        }
    }


}
