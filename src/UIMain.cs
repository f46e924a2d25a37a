/*
 * Drives the role-selection main menu. A 1-based role index picks a RoleAttr from RoleManager, and
 * Refresh pushes that role's description, skills, skeleton, model, pay buttons and page dots into
 * the UI. Swipes and the previous/next handlers step the index cyclically and refresh with
 * animation. Item upgrade and count events from GameEventDispatcher trigger partial refreshes.
 * Four bottom buttons take their state from the hat, backpack, equipment and pet managers, and
 * RefreshButtonTips then flags at most two of them. Start and event buttons go through
 * checkRoleAvailable, which stops on the chest slot, a locked role or a missing model, and
 * otherwise saves the selection and runs the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Howin;
using Spine.Unity;
using Spine;

public class UIMain : MonoBehaviour
{
    public const string c_name = "UIMain";
    public static UIMain instance;

    public Text m_labelRoleDescription;
    public Image m_labelGradeSprite;
    public UILevelStar m_roleBlood;
    public Text m_labelName;

    public ButtonPayConfig m_buttonRoleUnlockQuickUpgrade;//解锁&一键满级
    public ButtonPayConfig m_buttonRoleUpgrade;//升级
    public GameObject m_objectRoleInfo;
    public GameObject m_objectRoleUpgrade;

    public List<Text> m_skillInfos;
    public List<Text> m_skillName;

    public UIMainBottomButton m_buttonBottomHat;
    public UIMainBottomButton m_buttonBottomBackpack;
    public UIMainBottomButton m_buttonBottomPet;
    public UIMainBottomButton m_buttonBottomEquipment;
    public List<Animator> m_listAnimator;
    public SkeletonAnimation m_skeleton;


    public UIPositionPoint m_postionPoint;

    bool m_isRole = true;  // 一个界面时用
    int m_roleIndex = 1;//玩家选择的人物(编号从1开始,宝箱编号为0)
    /// <summary>
    /// Both role properties query RoleManager again on every access, so they follow m_roleIndex as
    /// soon as it changes; m_roleItem is the Iitem of that RoleAttr.
    /// </summary>
    Item m_roleItem { get { return m_roleAttr.Iitem; } }
    RoleAttr m_roleAttr { get { return RoleManager.instance.getRoleAttrsByItemIDByIndex(m_roleIndex); } }
    UIModelShow m_model { get { return UIModelShow.instance; } }

    public static void Show()
    {
        UIModelShow.Show(-1);
        UIManager.instance.ShowPanel(c_name, 0);
        // Init goes through instance, which only Awake assigns, so the panel must have been
        // awakened by the ShowPanel call before this line runs.
        instance.Init();
    }
    public void Awake()
    {
        instance = this;

        // 选择人物切换的左右滑动
        GameHelper.addTouchListener(this, OnClickPreviousRole, OnClickNextRole);
    }


    void Init()
    {
        InitRoleEquipment();
        Refresh();
        // Runs after Refresh because RefreshBottomButton re-inits every bottom button, and each
        // init turns that button's flag off; flags set before Refresh would be cleared.
        RefreshButtonTips();
    }


    void InitRoleEquipment()
    {
    }

    // isPlayAnimation 是否播放切换人物的动画
    void Refresh(bool isPlayAnimation = false)
    {
        StopCoroutine("RefreshAnimation1");
        // With animation, only the animators restart here, and the skill, role info, skeleton and
        // panel steps are skipped; the model, pay buttons, bottom buttons and page dots below
        // update in both cases.
        if (isPlayAnimation)
        {
            RefreshAnimation();
        }
        else
        {
            RefreshSkillInfo();
            RefreshRoleInfo();
            RefreshSkeleton();
            RefreshRoleInfoUpgrade();
        }
        RepeatRefreshRoleModel();

        RefreshButtonUnlockQuickUpgrade();
        RefreshRoleButtonUpgrade();

        RefreshBottomButton();

        RefreshNodes();
    }
    void RefreshNodes()
    {
        // UIPositionPoint takes a zero-based position, hence the -1: role 1 of 5 passes position 0
        // and count 5.
        m_postionPoint.init(m_roleIndex - 1, RoleManager.instance.getRoleCount());
    }
    public void RefreshSkeleton()
    {
        // The skeleton asset is loaded by the role's item ID through the role model helper, and
        // Reset is called after the swap so the component picks up the new asset.
        m_skeleton.skeletonDataAsset = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Role).loadSkeletonByItemID(m_roleAttr.itemID);
        m_skeleton.Reset();
    }

    void RefreshAnimation()
    {
        foreach (Animator a in m_listAnimator)
        {
            a.Play(0);
        }
    }
    void RefreshBottomButton()
    {
        // Each button gets a callback that maps its manager's state to a type and an item. With no
        // current item (ID -1), the type is Equiped when buying is available and Unequiped
        // otherwise, and there is no item. With a current item, the type is Upgrade when that item
        // can be upgraded and Normal otherwise, with the config's Iitem. Each branch sets both
        // fields, so the local struct is definitely assigned before it is returned.
        m_buttonBottomHat.init(
            () =>
            {
                UIMainBottomButtonData data;
                if(HatManager.instance.getCurHatItemID() == -1)
                {
                    if (HatManager.instance.isBuyVailable())
                    {
                        data.type = UIMainBottomButtonType.Equiped;
                    }
                    else
                    {
                        data.type = UIMainBottomButtonType.Unequiped;
                    }
                    data.item = null;
                }
                else
                {
                    HatConfig config = HatManager.instance.getHatConfigByItemID(HatManager.instance.getCurHatItemID());
                    if (HatManager.instance.isUpgradeVailable(config))
                    {
                        data.type = UIMainBottomButtonType.Upgrade;
                    }
                    else
                    {
                        data.type = UIMainBottomButtonType.Normal;
                    }
                    data.item = config.Iitem;
                }
                return data;
            }
        );
        // Same mapping as the hat button, against BackpackManager.
        m_buttonBottomBackpack.init(
            () =>
            {
                UIMainBottomButtonData data;
                if (BackpackManager.instance.getCurBackpackItemID() == -1)
                {
                    if (BackpackManager.instance.isBuyVailable())
                    {
                        data.type = UIMainBottomButtonType.Equiped;
                    }
                    else
                    {
                        data.type = UIMainBottomButtonType.Unequiped;
                    }
                    data.item = null;
                }
                else
                {
                    BackpackConfig config = BackpackManager.instance.getBackpackConfigByItemID(BackpackManager.instance.getCurBackpackItemID());
                    if (BackpackManager.instance.isUpgradeVailable(config))
                    {
                        data.type = UIMainBottomButtonType.Upgrade;
                    }
                    else
                    {
                        data.type = UIMainBottomButtonType.Normal;
                    }
                    data.item = config.Iitem;
                }
                return data;
            }
        );
        // Same mapping, against EquipmentManage.
        m_buttonBottomEquipment.init(
            () =>
            {
                UIMainBottomButtonData data;
                if (EquipmentManage.instance.getCurEquipmentItemID() == -1)
                {
                    if (EquipmentManage.instance.isBuyVailable())
                    {
                        data.type = UIMainBottomButtonType.Equiped;
                    }
                    else
                    {
                        data.type = UIMainBottomButtonType.Unequiped;
                    }
                    data.item = null;
                }
                else
                {
                    EquipmentConfig config = EquipmentManage.instance.getEquipmentByItemID(EquipmentManage.instance.getCurEquipmentItemID());
                    if (EquipmentManage.instance.isUpgradeVailable(config))
                    {
                        data.type = UIMainBottomButtonType.Upgrade;
                    }
                    else
                    {
                        data.type = UIMainBottomButtonType.Normal;
                    }
                    data.item = config.Iitem;
                }
                return data;
            }
        );
        // Same mapping, against PetManager.
        m_buttonBottomPet.init(
            () =>
            {
                UIMainBottomButtonData data;
                if (PetManager.instance.getCurPetItemID() == -1)
                {
                    if (PetManager.instance.isBuyVailable())
                    {
                        data.type = UIMainBottomButtonType.Equiped;
                    }
                    else
                    {
                        data.type = UIMainBottomButtonType.Unequiped;
                    }
                    data.item = null;
                }
                else
                {
                    PetAttribute config = PetManager.instance.GetPetAttribute(PetManager.instance.getCurPetItemID());
                    if (PetManager.instance.isUpgradeVailable(config))
                    {
                        data.type = UIMainBottomButtonType.Upgrade;
                    }
                    else
                    {
                        data.type = UIMainBottomButtonType.Normal;
                    }
                    // Pet configs hold their item one level deeper, under m_Config.
                    data.item = config.m_Config.Iitem;
                }
                return data;
            }
        );
    }
    void RefreshButtonTips()
    {
        // The two arrays are parallel: state i belongs to button i, so their orders must stay in
        // step.
        var gizmoObj = new UIMainBottomButton[] { m_buttonBottomBackpack, m_buttonBottomEquipment, m_buttonBottomHat, m_buttonBottomPet };
        var gizmoObjState = new TypeItemState[] { BackpackManager.instance.getItemState(), EquipmentManage.instance.getItemState(), HatManager.instance.getItemState(), PetManager.instance.getItemState() };

        List<UIMainBottomButton> listHide = new List<UIMainBottomButton>();
        List<UIMainBottomButton> listShow = new List<UIMainBottomButton>();

        // canBuy buttons go to listHide and canUpgrade buttons to listShow; any other state leaves
        // the button unflagged.
        for (int i = 0; i < gizmoObjState.Length; i++)
        {
            switch (gizmoObjState[i])
            {
                case TypeItemState.canBuy:
                    listHide.Add(gizmoObj[i]);
                    break;
                case TypeItemState.canUpgrade:
                    listShow.Add(gizmoObj[i]);
                    break;
                default:
                    break;
            }
        }
        // At most two buttons get a flag. If the backpack is canBuy and the hat is canUpgrade, the
        // backpack gets Unlock and the hat gets Hide. If only canUpgrade states exist, one random
        // button gets Unlock. If only canBuy states exist, one random button gets Upgrade. If
        // neither exists, nothing is flagged.
        if (listHide.Count > 0 && listShow.Count > 0)
        {
            listHide[UnityEngine.Random.Range(0, listHide.Count)].setFlags(TypeUIMainBottonFlag.Unlock);
            listShow[UnityEngine.Random.Range(0, listShow.Count)].setFlags(TypeUIMainBottonFlag.Hide);
        }
        else if (listHide.Count <= 0)
        {
            if (listShow.Count > 0)
            {
                listShow[UnityEngine.Random.Range(0, listShow.Count)].setFlags(TypeUIMainBottonFlag.Unlock);
            }
        }
        else
        {
            listHide[UnityEngine.Random.Range(0, listHide.Count)].setFlags(TypeUIMainBottonFlag.Upgrade);
        }
    }

    void RefreshRoleButtonUpgrade()
    {
        // The pay config is looked up by zero-based level (Level - 1), and the button is enabled
        // while the role is below maxLevel. The last argument is the number of levels left, so
        // level 3 of 5 passes 2.
        m_buttonRoleUpgrade.InitPayConfig(m_roleAttr.getUpgradePayConfigID(m_roleItem.Level - 1), () => { return m_roleAttr.maxLevel > m_roleItem.Level; }, "升 级", "已满级", m_roleAttr.maxLevel - m_roleItem.Level);
    }

    public void RefreshRoleInfoUpgrade()
    {
        // A Count of 0 or less means the role is not owned and shows the info panel; an owned role
        // shows the upgrade panel instead.
        m_objectRoleInfo.SetActive(m_roleItem.Count <= 0);
        m_objectRoleUpgrade.SetActive(m_roleItem.Count > 0);
    }

    /// <summary>
    /// Skill texts come from descList, with entry 0 as the name and entry 1 as the text. Current
    /// values use the zero-based index Level - 1. Preview rows 2 and 3 use index Level, the next
    /// level, and are hidden at max level. Example: a role at level 2 of 5 reads index 1 for the
    /// current values and index 2 for the preview.
    /// </summary>
    public void RefreshSkillInfo()
    {
        // 技能1
        var addition = AdditionManager.instance.GetAddition(m_roleAttr.getPropertyInfoIDByLevel(m_roleItem.Level - 1, 0));
        m_skillInfos[0].text = addition.descList[1];
        m_skillName[0].text = addition.descList[0] + ":";

        // 技能2
        addition = AdditionManager.instance.GetAddition(m_roleAttr.getPropertyInfoIDByLevel(m_roleItem.Level - 1, 1));
        m_skillInfos[1].text = addition.descList[1];
        m_skillName[1].text = addition.descList[0] + ":";

        if (m_roleItem.Level < m_roleAttr.maxLevel)
        {
            m_skillInfos[2].gameObject.SetActive(true);
            m_skillInfos[3].gameObject.SetActive(true);
            // 技能1升级
            addition = AdditionManager.instance.GetAddition(m_roleAttr.getPropertyInfoIDByLevel(m_roleItem.Level, 0));
            m_skillInfos[2].text = addition.descList[1];

            // 技能2升级
            addition = AdditionManager.instance.GetAddition(m_roleAttr.getPropertyInfoIDByLevel(m_roleItem.Level, 1));
            m_skillInfos[3].text = addition.descList[1];
        }
        else
        {
            m_skillInfos[2].gameObject.SetActive(false);
            m_skillInfos[3].gameObject.SetActive(false);
        }
    }

    void RefreshButtonUnlockQuickUpgrade()
    {
        // An owned role gets quick upgrade, enabled only below maxLevel; an unowned role gets
        // unlock, which is always enabled.
        if (m_roleItem.Count > 0)
        {
            m_buttonRoleUnlockQuickUpgrade.InitPayConfig(m_roleAttr.quickUpgradePayConfigId, () => { return m_roleAttr.maxLevel > m_roleItem.Level; }, "一键满级");
        }
        else
        {
            m_buttonRoleUnlockQuickUpgrade.InitPayConfig(m_roleAttr.unlockPayConfigId, () => { return true; }, "解 锁");
        }
    }

    void PlayRoleSound()
    {
        // Passes the role's offset from ItemID.ROLE1 as the sound index.
        MusicManager.instance.PlayerRoleSound(m_roleItem.itemId - (int)ItemID.ROLE1);
    }

    public void RefreshRoleInfo()
    {
        m_labelRoleDescription.text = m_roleItem.description;
        ImageUtil.SetSprite(m_labelGradeSprite, m_roleAttr.gradeSpriteName);
        // A level below 1 is passed as 1.
        m_roleBlood.init(Mathf.Max(1, m_roleItem.Level));
        m_labelName.text = m_roleItem.name;
    }

    public void OnEnable()
    {
        // Switches music only when the menu BGM is not already the current one, so re-enabling the
        // panel does not restart it.
        if (!MusicManager.instance.isMenuBGM())
        {
            MusicManager.instance.PauseBGM();
            MusicManager.instance.PlayMenuBGM();
        }
        // These listeners are removed in OnDisable, so events reach the panel only while it is
        // enabled.
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }
    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }
    void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        // Only the bottom buttons are rebuilt; their init clears the tip flags, and
        // RefreshButtonTips is not called here to set them again.
        RefreshBottomButton();
    }
    public void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        // A direct cast: the event raised under this name is expected to be an ItemUpgradeEvent.
        // Upgrades of items other than the shown role are ignored.
        ItemUpgradeEvent param = (ItemUpgradeEvent)evt;
        if (param.itemId == m_roleItem.itemId)
        {
            // 修改按钮状态
            Refresh();
            // 播放动画
            m_model.PlayRoleUpgradeEffect();
        }
    }

    public void OnClose()
    {
        // Closing also hides the model view and returns to SelectModelUI, while the static Hide
        // only hides this panel.
        UIManager.instance.HidePanel(c_name);
        UIModelShow.Hide();
        SelectModelUI.Show();
    }
    public static void Hide()
    {
        UIManager.instance.HidePanel(c_name);
    }

    //上一个人物
    public void OnClickPreviousRole()
    {
        int roleCount = RoleManager.instance.getRoleCount();
        // Steps back cyclically within 1..roleCount. With 5 roles, 1 becomes (1-2+5)%5+1 = 5, and
        // 3 becomes 2. Adding roleCount keeps the dividend non-negative for the modulo.
        m_roleIndex = (m_roleIndex - 2 + roleCount) % roleCount + 1;
        MusicManager.instance.PlayChangePage();
        Refresh(true);
    }

    //下一个人物
    public void OnClickNextRole()
    {
        int roleCount = RoleManager.instance.getRoleCount();
        // Steps forward cyclically: with 5 roles, 5 becomes 5%5+1 = 1, and 2 becomes 3.
        m_roleIndex = (m_roleIndex) % roleCount + 1;
        MusicManager.instance.PlayChangePage();
        Refresh(true);
    }

    #region 模型相关一些功能   

    int getPackageItemID()
    {
        return CallsManager.instance.getZXJPackage();
    }

    bool isGetPackage()
    {
        return CallsManager.instance.isZXJPackage();
    }

    public void RepeatRefreshRoleModel()
    {
        // Index 0 is the chest slot, so the model shows the package item from CallsManager instead
        // of a role.
        if (m_roleIndex == 0)     // 模型为宝箱
        {
            m_model.init(ItemManager.instance.GetItem(getPackageItemID()));
        }
        else
        {
            m_model.init(m_roleAttr.Iitem);
        }
    }

    void OnConfirmDownloadRoleCallBack(bool result)
    {
        if (result)
        {
        }
    }

    #endregion

    #region 按钮响应
    public void OnClickStartGame()
    {
        DebugLog.SendButtonLog(ButtonID.选人界面开始游戏按钮, "");

        // StartGame runs only if the selected role passes checkRoleAvailable.
        checkRoleAvailable(StartGame);
    }

    // 进入游戏
    void StartGame()
    {
        MusicManager.instance.StopUIAudio();
        // Resets the stored EquipmentState value to 0 before the map is shown.
        GameDataManager.setVal(G_DataType.EquipmentState, 0);
        UIMapManager.instance.ShowMap();
        UIManager.instance.HidePanel(c_name);
        Hide();
        UIModelShow.Hide();
    }

    void SaveRoleUIData()
    {
        // Stores the chosen role's item ID through DataController.
        DataController.instance.SaveGameData(m_roleItem.itemId);
    }

    // 检查模型 是否有下载
    bool CheckRoleModel(int mCurRoleID)
    {
        Item item = ItemManager.instance.GetItem(mCurRoleID);
        RoleAttr info = RoleManager.instance.getRoleAttr(mCurRoleID);

        // Only items tagged "role" are checked. A missing model shows a notice and returns false,
        // which stops checkRoleAvailable before the save and the callback.
        if (item.tag == "role" && !GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Role).HasModel(info.roleId))
        {
            Debug.LogError("提示下载人物");
            NoticeUI.Show(item.name + "还未到场，是否通知" + item.name + "参加?", OnConfirmDownloadRoleCallBack, -1, 0);
            return false;
        }
        return true;
    }

    public void OnClickEvents()
    {
        DebugLog.SendButtonLog(ButtonID.选人界面开始游戏按钮, "");
        // Passes an empty callback, so the visible effects are the prompts and the save of the
        // selected role.
        checkRoleAvailable(() =>
        {

        });
    }

    /// <summary>
    /// Gates an action on the selected role, in this order. The chest slot logs and stops. An
    /// unowned role opens the unlock dialog, whose answer goes to callback_buyRole. A missing model
    /// stops through CheckRoleModel. Otherwise the role is saved before call runs.
    /// </summary>
    void checkRoleAvailable(CallBack_Void call)
    {
        int id = m_roleIndex;
        if (id == 0)
        {    // 宝箱
            Debug.Log("人物大礼包");
            return;
        }
        // 没有解锁时，发起解锁请求
        if (m_roleItem.Count <= 0)
        {
            Debug.Log("您尚未够买");
            UIUniversalView.Show("解锁角色", "当前角色未解锁\n    是否解锁？", m_roleAttr.Iitem.spriteName, "好 的", null, callback_buyRole);
            return;
        }

        // 检查模型 是否有下载
        if (!CheckRoleModel(m_roleItem.itemId))
            return;

        SaveRoleUIData();
        call();
    }

    void callback_buyRole(bool isOK)
    {
        if (isOK)
        {
            // Pays for the unlock and hides the dialog from the payment's completion callback.
            GameHelper.dealPay(m_roleAttr, DealReason.Unlock, PayPosCustom.UIRole, () => { UIUniversalView.Hide(); });
        }
        else
        {
            // 选中一个已解锁的角色
            int rolecount = RoleManager.instance.getRoleCount();
            // Declining selects a random owned role instead. Role item IDs are treated as
            // consecutive from ItemID.ROLE1, and the +1 turns the zero-based i back into the
            // 1-based index. This needs at least one owned role, since an empty list has no
            // element to pick.
            List<int> listIds = new List<int>();
            for (int i = 0; i < rolecount; i++)
            {
                if (ItemManager.instance.GetItem(ItemID.ROLE1 + i).Count > 0)
                {
                    listIds.Add(i);
                }
            }
            m_roleIndex = listIds[UnityEngine.Random.Range(0, listIds.Count)] + 1;

            Refresh();
            UIUniversalView.Hide();
        }
    }

    public void OnClickRoleUnlockQuickUpgrade()
    {
        // An owned role is quick-upgraded straight to maxLevel, and the click is ignored at max
        // level. An unowned role is unlocked at minLevel. Both use pay configs taken from
        // RoleAttr.
        if (m_roleItem.Count > 0)
        {
            // 已满级时点击一键满级按钮无效
            if (m_roleAttr.maxLevel <= m_roleItem.Level)
            {
                return;
            }
            DebugLog.SendButtonLog(ButtonID.选人界面一健升级按钮, "");
            GameHelper.dealPay(m_roleAttr.getPayConfigIDQuickUpgrade(), m_roleAttr, m_roleAttr.maxLevel, DealReason.QuickUpgrade, PayPosCustom.UIRole);
        }
        else
        {
            DebugLog.SendButtonLog(ButtonID.选人界面解锁按钮, "");
            GameHelper.dealPay(m_roleAttr.getPayConfigIDUnlock(), m_roleAttr, m_roleAttr.minLevel, DealReason.Unlock, PayPosCustom.UIRole);
        }
    }

    public void OnClickRoleUpgrade()
    {
        DebugLog.SendButtonLog(ButtonID.选人界面升级按钮, "");
        // On an unowned role the click only logs the button press.
        if (m_roleItem.Count > 0)
        {
            // 解锁状态时点击升级按钮时,判断能否升级
            if (m_roleAttr.maxLevel <= m_roleItem.Level)
            {
                return;
            }
            // Targets the next level and picks the pay config by the zero-based current level: a
            // role at level 3 uses config index 2 and asks for level 4.
            GameHelper.dealPay(m_roleAttr.getPayConfigIDUpgradeByLevel(m_roleAttr.Iitem.Level - 1), m_roleAttr, m_roleAttr.Iitem.Level + 1, DealReason.LevelUp, PayPosCustom.UIRole);
        }
    }
    public void OnClickPet()
    {

        Debug.Log("OnClickPet");
        // Each bottom-button handler hides this panel before showing its own panel; ship and
        // companion open without hiding it.
        UIManager.instance.HidePanel(c_name);
        UIPet.Show();
    }
    public void OnClickEquipment()
    {

        Debug.Log("OnClickEquipment");
        UIManager.instance.HidePanel(c_name);
        EquipmentUI.Show();

    }
    public void OnClickHat()
    {
        Debug.Log("OnClickHat");
        UIManager.instance.HidePanel(c_name);
        UIHat.Show();
    }
    public void OnClickBackpack()
    {
        Debug.Log("OnClickBackpack");
        UIManager.instance.HidePanel(c_name);
        UIBackpack.Show();
    }

    public void OnClickShip()
    {
        Debug.Log("OnClickShip");
        UIShip.Show();

    }
    public void OnClickCommpanion()
    {
        Debug.Log("OnClickCommpanion");
        UICompanion.Show(false, null);
    }
    #endregion
}
