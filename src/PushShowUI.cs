/*
 * Promotional panel that shows one role, pet, rider or weapon with its preview, along with the
 * level's name, target, icon and reward sprites. Show stores a start-game callback, opens the
 * panel above the top one, and calls InitPush and then ShowAttribute. InitPush picks the item from
 * the level's begin-push id, from a server push result or at random among showable items.
 * RefreshUI then stores the item's id and type in fields that the buy and full-upgrade handlers
 * read. Successful payments rerun InitPush for the current level, and an item-count listener keeps
 * item 1105 and Role6 owned together.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PushShowUI : IptvPanel
{

    /// <summary>
    /// 宠物或坐骑的宣传界面
    /// 本来是做宣传界面用截取数据的，但是影响的地方挺多，这个功能是促销时弹出的
    /// </summary>
    public static PushShowUI instance;

    public Text titleName;
    public Text SkillName;

    //一键满级按钮
    public Button OnFullUpgradeButton;
    //添加因钻石不够宠物和坐骑
    public GameObject objFullUpgradeButton;

    public Button BuyButton;
    public GameObject objBuyButton;

    public Button StartGameButton;

    /// <summary>
    /// Type of the item on show. NONE makes the buy and upgrade handlers do nothing. It is set by
    /// RefreshUI and reset when random selection finds nothing.
    /// </summary>
    SkillShowType m_ShowType = SkillShowType.NONE;
    /// <summary>
    /// Id of the item on show, or -1 when nothing could be shown. The click handlers look the item
    /// up again by this id.
    /// </summary>
    int m_itemID;

    /// <summary>
    /// Set by ShowPreview. OnDestroy checks it to decide whether the manager's preview must be
    /// destroyed.
    /// </summary>
    SkillPreviewControl skillPreviewControl;
    /// <summary>
    /// 管理data中的数据对应pic中的button id
    /// </summary>
    Dictionary<int, string> buttonPic = new Dictionary<int, string>()
    {
        {1,"button6"},  //金1
        {2,"button2" }, //金2
        {3,"button4"},  //金3
    };

    void Awake()
    {
        // Show reaches the panel only through this static reference, so it must be assigned before
        // Show calls InitPush.
        instance = this;
    }

    /// <summary>
    /// Kept static because Show is static. TryStartGame invokes it with true.
    /// </summary>
    static CallBack_Void_B startGameCallback;
    public static void Show(int _levelId, CallBack_Void_B callabck)
    {
        startGameCallback = callabck;
        // The panel is placed 500 above the current top panel's z. InitPush fills the item area
        // and ShowAttribute fills the level texts and drops.
        UIManager.instance.ShowPanel(UIPanelNames.PushShowUI, UIManager.instance.GetTopPanelZ() + 500);
        instance.InitPush(_levelId);
        instance.ShowAttribute(_levelId);
    }

    void ShowAttribute(int ShowLevelId)
    {
        ModelLevelMessage levelMessage = ModelLevelManager.instance.getModelLevelMessage(ShowLevelId);
        // The name is "第", the level id, "关", then the level's top description; level 5 gives 第5关
        // followed by that text.
        SkillName.text ="第"+ShowLevelId+"关"+levelMessage.levelTopDescription;//预览界面的关卡名称显示

        LevelTarget.text = levelMessage.targetDescription;//关卡名称下的简介
        ImageUtil.SetSprite(LevelMissionIcon,levelMessage.iconSpriteName);

        List<string> levelRewards = levelMessage.getLevelRewardSpriteNames();
        // Each drop slot shows the reward sprite with the same index, and slots beyond the reward
        // count are hidden. With 3 slots and 2 rewards, slots 0 and 1 show and slot 2 is hidden.
        // Rewards beyond the slot count are not shown.
        for(int i=0;i<LevelDrops.Length;i++)
        {
            if (i < levelRewards.Count)
            {
                ImageUtil.SetSprite(LevelDrops[i], levelRewards[i]);
                LevelDrops[i].gameObject.SetActive(true);
            }
            else
                LevelDrops[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Item chosen by InitPush. It is set to null when the result asks for a random item.
    /// </summary>
    PushResult push;
    public Text LevelTarget;
    public Image LevelMissionIcon;
    public Image[] LevelDrops;

    void InitPush(int ShowLevelId)
    {
        // A push is chosen only when the operator does not block pushes and the level detail UI
        // allows random items. Otherwise a random item is shown straight away.
        if (!DataController.instance.isBlockPushOnOperator() && DataController.instance.isRandomOnLevelDetailUI())
        {
            PushMessage message = new PushMessage();
            message.isRandomPet = 1;
            message.isRandomRider = 1;
            message.isRandomWeapon = 1;

            push = new PushResult();
            ModelLevelMessage levelMessage = ModelLevelManager.instance.getModelLevelMessage(ShowLevelId);
            // The level's begin-push id is used only when it is neither 0 nor -1 and the player
            // owns none of that item. Otherwise the server push result for the level detail
            // position is used.
            if (levelMessage.levelBeginPushId != 0 && levelMessage.levelBeginPushId != -1 && ItemManager.instance.GetItem(levelMessage.levelBeginPushId).Count <= 0)
            {
                // Each following branch checks that the id lies from its type's base id up to base
                // plus count minus one, and that server control lets it show. If no branch
                // matches, pushType keeps the value PushResult starts with.
                push.itemId = levelMessage.levelBeginPushId;

                //在解锁之前判断“服务器功能控制接口”中该宠物是否可以展示
                if (push.itemId >= (int)ItemIDCustom.Pet && push.itemId < ((int)ItemIDCustom.Pet + PetManager.instance.PetCount) && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.宠物,push.itemId))
                {
                    push.pushType = PushGiftType.Pet;
                }
                else if (push.itemId >= (int)ItemIDCustom.Rider && push.itemId < ((int)ItemIDCustom.Rider + RiderManager.instance.RiderCount) && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.坐骑,push.itemId))
                {
                    push.pushType = PushGiftType.Rider;
                }
                else if (push.itemId >= (int)ItemIDCustom.Weapon && push.itemId < ((int)ItemIDCustom.Weapon + WeaponManager.instance.WeaponCount) && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.武器,push.itemId))
                {
                    push.pushType = PushGiftType.Weapon;
                }else if(push.itemId>=(int)ItemIDCustom.Role && push.itemId<((int)ItemIDCustom.Role+RoleManager.instance.getRoleCount()) && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.角色,push.itemId))
                {
                    push.pushType = PushGiftType.Role;
                }
            }
            else
            {
                push = message.getPushResult(PushPos.LEVELDETAILUI);
            }

            // A Random push type is handed over to RandomShowItem instead.
            if (push.pushType == PushGiftType.Random)
            {
                push = null;
                RandomShowItem();
            }
            else
            {
                // This local shadows the field. RefreshUI writes the field from the value it is
                // given.
                SkillShowType m_ShowType = SkillShowType.NONE;
                if (push != null)
                {
                    IPayData dealPayItem = null;
                    switch (push.pushType)
                    {
                        case PushGiftType.Role:
                            m_ShowType = SkillShowType.ROLE;
                            dealPayItem = RoleManager.instance.getRoleAttr(push.itemId);
                            break;
                        case PushGiftType.Pet:
                            m_ShowType = SkillShowType.PET;
                            dealPayItem = PetManager.instance.GetPetAttribute(push.itemId).m_Config;
                            break;
                        case PushGiftType.Rider:
                            m_ShowType = SkillShowType.RIDER;
                            dealPayItem = RiderManager.instance.getRider(push.itemId);
                            break;
                        case PushGiftType.Weapon:
                            m_ShowType = SkillShowType.WEAPON;
                            dealPayItem = WeaponManager.instance.getWeapon(push.itemId);
                            break;
                    }
                    // When no case sets dealPayItem it stays null, and a random item is shown
                    // instead.
                    if (dealPayItem != null)
                    {
                        // The id passed on comes from the looked-up item rather than from
                        // push.itemId.
                        RefreshUI(dealPayItem.Iitem.itemId, m_ShowType);
                    }
                    else
                    {
                        RandomShowItem();
                    }
                }
                else
                {
                    RandomShowItem();
                }
            }
        }
        else
        {
            RandomShowItem();
        }
    }

    void RandomShowItem() 
    {
        // Random.Range with int bounds excludes the maximum, so the first type is 1 to 4. The step
        // type % 4 + 1 wraps 4 back to 1, so a start of 3 tries 3, 4, 1, 2. The loop stops as soon
        // as id is no longer -1.
        int type = Random.Range(1, 5);
        SkillShowType m_ShowType = SkillShowType.NONE;
        int id = -1;
        int count = 0;
        // Each type is tried in turn, starting from the random one, until a showable id is found.
        for (int t = 0; t < 4 && id == -1; t++, type = type % 4 + 1)
        switch (type)
        {
            case 1:
                count = RoleManager.instance.getRoleCount();
                    // Each type yields -1 when the server hides all of its ids. Roles start at
                    // offset 1, so with count 1 the range is empty.
                    id = PickShowableId((int)ItemIDCustom.Role, 1, count, ServerSpecialControlType.角色); //角色的基础id为100
                    m_ShowType = SkillShowType.ROLE;
                break;
            case 2:
                count = PetManager.instance.PetCount;
                // Pets, riders and weapons start at offset 0, so every id from the base up to base
                // plus count minus one is eligible.
                id = PickShowableId((int)ItemIDCustom.Pet, 0, count, ServerSpecialControlType.宠物); //宠物的基础id为31

                m_ShowType = SkillShowType.PET;
                break;
            case 3:
                count = RiderManager.instance.getRiderCount();
                id = PickShowableId((int)ItemIDCustom.Rider, 0, count, ServerSpecialControlType.坐骑); //坐骑的基础id为930
                m_ShowType = SkillShowType.RIDER;
                break;
            case 4:
                count= WeaponManager.instance.getWeaponCount();
                id = PickShowableId((int)ItemIDCustom.Weapon, 0, count, ServerSpecialControlType.武器); //武器的基础id为1100
                m_ShowType = SkillShowType.WEAPON;
                break;
        }
        // If every type is hidden by the server, no item is shown and the buy and upgrade buttons
        // are hidden.
        if (id == -1)
        {
            // Both fields are reset so the buy and upgrade handlers take their NONE case and do
            // nothing.
            m_itemID = id;
            this.m_ShowType = SkillShowType.NONE;
            objBuyButton.SetActive(false);
            objFullUpgradeButton.SetActive(false);
            return;
        }
        RefreshUI(id, m_ShowType);
    }

    /// <summary>A random id from baseId + first to baseId + count - 1 that the server control lets show, tried in turn from
    /// a random start; -1 when it hides them all. LevelSuccessUI's random item uses it too.</summary>
    internal static int PickShowableId(int baseId, int first, int count, ServerSpecialControlType controlType)
    {
        // The span is the number of candidate ids.
        int span = count - first;
        // A count at or below first returns -1 without drawing a random number.
        if (span <= 0)
            return -1;
        // For example, with baseId 100, first 1 and count 4, the span is 3. If start is 2, the
        // candidates are tried as 103, then 101, then 102.
        int start = Random.Range(0, span);
        for (int i = 0; i < span; i++)
        {
            // The modulo wraps the index back to the beginning, so each candidate is checked once.
            int candidate = baseId + first + (start + i) % span;
            if (ServerSpecialControlManager.instance.IsCanShow(controlType, candidate))
                return candidate;
        }
        return -1;
    }

    void SetStartBtnPosToMid()
    {
        // Places the start button at local position (0, 84, 0).
        StartGameButton.transform.localPosition = new Vector3(0, 84, 0);
    }

    #region 测试菜单
    /// <summary>
    /// The ContextMenu entries run from the component's context menu in the Unity editor. Each one
    /// shows the first id of a type's range.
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
    #endregion

    void RefreshUI(int id, SkillShowType type)
    {
        // The fields are written before the preview and the per-type display, so the click
        // handlers act on this item.
        m_itemID = id;
        m_ShowType = type;

        // A preview is created for every type, including NONE, and is kept for OnDestroy.
        ShowPreview(id);
        switch (m_ShowType)
        {
            case SkillShowType.NONE:
                break;

            case SkillShowType.RIDER:
                this.ShowRiderSkill();
                break;

            case SkillShowType.PET:
                ShowPetSkill();
                break;

            case SkillShowType.WEAPON:
                ShowWeaponSkill();
                break;

            case SkillShowType.ROLE:
                ShowRole();
                break;
        }
    }

    void ShowRole()
    {
        RoleAttr attribute = RoleManager.instance.getRoleAttr(m_itemID);
        titleName.text =attribute.Iitem.name;
        // An owned role gets the full-upgrade button, priced with its quick-upgrade pay id and
        // shown only below max level. An unowned role gets the buy button, priced with its unlock
        // pay id. The pet, rider and weapon methods follow the same pattern.
        if (attribute.isGet())
        {
            OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.升级角色;
            OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(attribute.getPayConfigIDQuickUpgrade(), false);
            objFullUpgradeButton.SetActive(!attribute.isMaxLevel());
            objBuyButton.SetActive(false);
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(attribute.getPayConfigIDUnlock(), false);
            objBuyButton.SetActive(true);
            objFullUpgradeButton.SetActive(false);
        }
    }
    /// <summary>
    /// 创建预览对象
    /// </summary>
    /// <param name="id"></param>
    void ShowPreview(int id)
    {
        skillPreviewControl = SkillPreviewManager.instance.ShowSkillPreview(id);
    }

    #region skill

    void ShowPetSkill()
    {
        PetConfig m_Config = PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config;
        SkillV2 _skillData = m_Config.getSkill();

        titleName.text =m_Config.Iitem.name;
        if (m_Config.isGet())
        {
            // An owned pet can be upgraded only once its egg has hatched. Before that the upgrade
            // button stays hidden.
            if (m_Config.getPetEggState()== EggState.Hatched)
            {
                OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.升级宠物;
                OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(m_Config.getPayConfigIDQuickUpgrade(), false);
                // The upgrade button is hidden once the pet has reached its maximum experience.
                objFullUpgradeButton.SetActive(!m_Config.isMaxExp);
               
            }
            else
            {
                objFullUpgradeButton.SetActive(false);
            }
            objBuyButton.SetActive(false);
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(m_Config.getPayConfigIDUnlock(), false);
            objBuyButton.SetActive(true);
            objFullUpgradeButton.SetActive(false);
        }
    }
    void ShowRiderSkill()
    {
        Rider m_Config = RiderManager.instance.getRider( m_itemID);
        SkillV2 _skillData = m_Config.getSkill();

        titleName.text = m_Config.Iitem.name;
        if (m_Config.isGet())
        {
            OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.升级坐骑;
            OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(m_Config.getPayConfigIDQuickUpgrade(), false);
            objFullUpgradeButton.SetActive(!m_Config.isMaxExp);
            objBuyButton.SetActive(false);
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(m_Config.getPayConfigIDUnlock(), false);
            objBuyButton.SetActive(true);
            objFullUpgradeButton.SetActive(false);
        }

    }
    void ShowWeaponSkill()
    {
        Weapon m_Config = WeaponManager.instance.getWeapon(m_itemID);

        titleName.text = m_Config.Iitem.name;
        if (m_Config.isGet())
        {
            OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.升级武器;
            OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(m_Config.getPayConfigIDQuickUpgrade(), false);
            objFullUpgradeButton.SetActive(!m_Config.isMaxExp);
            objBuyButton.SetActive(false);
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(m_Config.getPayConfigIDUnlock(), false);
            objBuyButton.SetActive(true);
            objFullUpgradeButton.SetActive(false);
        }
    }
    #endregion

    public override void OnEnable()
    {
        base.OnEnable();
        // Listeners are added here and removed in OnDisable, so each show and hide pairs them up
        // and an inactive panel does not react.
        OnFullUpgradeButton.onClick.AddListener(OnFullUpgradeBtnClick);
        BuyButton.onClick.AddListener(OnBuyButtonClicked);
        StartGameButton.onClick.AddListener(OnStartGameButtonClicked);
        GameEventDispatcher.addListener("ItemCountChangeEvent",OnItemCountChange);
    }

    void OnItemCountChange(object sender,GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        // Item 1105 and Role6 are kept in step. When either one's count changes and the other is
        // not owned, one of the other is added.
        if (e.itemId == 1105)
        {
            if (ItemManager.instance.GetItem(ItemIDCustom.Role6).Count <= 0)
            {
                ItemManager.instance.AddItem(ItemIDCustom.Role6, 1);
            }
        }
        if (e.itemId == (int)ItemIDCustom.Role6)
        {
            if (ItemManager.instance.GetItem(1105).Count <= 0)
            {
                ItemManager.instance.AddItem(1105, 1);
            }
        }
    }

    void OnStartGameButtonClicked()
    {
        // The page log records the current level id, not the item shown.
        AldeniaManager.instance.logSender.SendPageLog(false,"关卡详情界面", "开始游戏按钮", ModelLevelManager.instance.CurLevelID.ToString());
        TryStartGame();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        OnFullUpgradeButton.onClick.RemoveListener(OnFullUpgradeBtnClick);
        BuyButton.onClick.RemoveListener(OnBuyButtonClicked);
        StartGameButton.onClick.RemoveListener(OnStartGameButtonClicked);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    /// <summary>
    /// Each case logs the click with the item id and then pays for an upgrade of the item on show.
    /// On success an alert is shown and InitPush reruns, which may pick a different item.
    /// </summary>
    public void OnFullUpgradeBtnClick()
    {
        switch (m_ShowType)
        {
            case SkillShowType.NONE:
                break;
            case SkillShowType.RIDER:
                AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "一键满级按钮", m_itemID.ToString());
                Rider config = RiderManager.instance.getRider(m_itemID);
                GameHelper.dealPay(RiderManager.instance.getRider(m_itemID), DealReason.Upgrade, PayPosCustom.推送界面直接购买, () =>
                {
                    //升级成功....刷新界面
                    UIManager.instance.showAlertTip("升级成功！");
                    // InitPush is given the level manager's current level id, not the id that was
                    // passed to Show.
                    InitPush(ModelLevelManager.instance.CurLevelID);
                });
                break;
            case SkillShowType.PET:
                AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "一键满级按钮", m_itemID.ToString());
                PetConfig config1 = PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config;
                GameHelper.dealPay(PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config, DealReason.Upgrade, PayPosCustom.推送界面直接购买, () =>
                {
                    //升级成功....刷新界面
                    UIManager.instance.showAlertTip("升级成功！");
                    InitPush(ModelLevelManager.instance.CurLevelID);
                });
                break;
            case SkillShowType.WEAPON:
                AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "一键满级按钮", m_itemID.ToString());
                Weapon config2 = WeaponManager.instance.getWeapon(m_itemID);
                GameHelper.dealPay(config2, DealReason.Upgrade, PayPosCustom.推送界面直接购买, () =>
                {
                    //升级成功....刷新界面
                    UIManager.instance.showAlertTip("升级成功！");
                    InitPush(ModelLevelManager.instance.CurLevelID);
                });
                break;
            case SkillShowType.ROLE:
                AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "一键满级按钮", m_itemID.ToString());
                RoleAttr config3 = RoleManager.instance.getRoleAttr(m_itemID);
                GameHelper.dealPay(config3, DealReason.Upgrade, PayPosCustom.推送界面直接购买, () =>
                {
                    //升级成功....刷新界面
                    UIManager.instance.showAlertTip("升级成功！");
                    InitPush(ModelLevelManager.instance.CurLevelID);
                });
                break;
        }
    }

    /// <summary>
    /// Follows the same flow as the upgrade handler but with DealReason.Unlock, and shows no alert
    /// on success.
    /// </summary>
    public void OnBuyButtonClicked()
    {
        switch (m_ShowType)
        {
            case SkillShowType.NONE:
                break;
            case SkillShowType.RIDER:
                AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "购买按钮", m_itemID.ToString());
                Rider config = RiderManager.instance.getRider(m_itemID);
                GameHelper.dealPay(RiderManager.instance.getRider(m_itemID), DealReason.Unlock, PayPosCustom.推送界面直接购买, () =>
                {
                    //购买成功....刷新界面
                    InitPush(ModelLevelManager.instance.CurLevelID);
                });
                break;
            case SkillShowType.PET:
                AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "购买按钮", m_itemID.ToString());
                PetConfig config1 = PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config;
                GameHelper.dealPay(PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config, DealReason.Unlock, PayPosCustom.推送界面直接购买, () =>
                {
                    //购买成功....刷新界面
                    InitPush(ModelLevelManager.instance.CurLevelID);
                });
                break;
            case SkillShowType.WEAPON:
                AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "购买按钮", m_itemID.ToString());
                Weapon config2 = WeaponManager.instance.getWeapon(m_itemID);
                GameHelper.dealPay(config2, DealReason.Unlock, PayPosCustom.推送界面直接购买, () =>
                {
                    //购买成功....刷新界面
                    InitPush(ModelLevelManager.instance.CurLevelID);
                });
                break;
            case SkillShowType.ROLE:
                AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "购买按钮", m_itemID.ToString());
                RoleAttr config3 = RoleManager.instance.getRoleAttr(m_itemID);
                GameHelper.dealPay(config3, DealReason.Unlock, PayPosCustom.推送界面直接购买, () =>
                {
                    //购买成功....刷新界面
                    InitPush(ModelLevelManager.instance.CurLevelID);
                });
                break;

        }

    }
    
    static void TryStartGame()
    {
        // Without a stored callback, the start button does nothing.
        if (startGameCallback != null)
        {
            startGameCallback(true);
        }
    }

    public void OnDestroy()
    {
        // The manager's preview is destroyed only if this panel created one through ShowPreview.
        if (skillPreviewControl != null)
        {
            SkillPreviewManager.instance.DestroySkillPreview();
        }
    }

    public override void Cancel()
    {
        // Cancel does the base handling first and then hides the panel through the UI manager.
        base.Cancel();
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.PushShowUI, true);
    }
}
