/*
 * Drives the pre-battle preparation panel. When shown, it picks one item (character, pet, mount or
 * flying equipment) to promote, points the scene camera at it, and shows one of three buttons with
 * a price: buy, one-key upgrade or max level, depending on the item's ownership and level. The
 * chosen id lives in the static cur_ShowId, so reopenings that skip re-selection show the same
 * item. The cur_* attribute fields cache the data the click handlers later charge against. A
 * combined fight value is summed from the equipped items and counted up on screen each frame, and
 * item-count, upgrade and feed events re-run RefreshPage and refresh the matching slot.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using SimpleJSON;
using System;
using ValbeVo.FF;
using ValbeVo;
/// <summary>
/// 战斗前的准备界面
/// </summary>
public class FightPrepareUI : IptvPanel
{
    /// <summary>
    /// Set in Awake. Show dereferences it right after ShowPanel, so the panel object must have run
    /// Awake by then.
    /// </summary>
    public static FightPrepareUI instance;
    public static string Name = "currentUI/FightPrepareUI";

    /// <summary>
    /// Show resets this to false after each refresh.
    /// </summary>
    public static bool Is_BackThere = false;

    //1.Onekey
    public GameObject objOneKeyUpgradeBtn;
    public Text textOneKeyBtn;

    //2.Max
    public GameObject objMaxLevelBtn;

    //3.fightValue
    public UI_SpriteLabel m_FightValueLab;
    /// <summary>
    /// Displayed value that Update eases toward m_fightValue. RefreshPage resets it to 0, so every
    /// refresh counts up from zero.
    /// </summary>
    private float m_AnimFightValue = 0.0f;
    /// <summary>
    /// Multiplier on Time.deltaTime that gives the lerp fraction per frame. At 1.5 and a 0.02 s
    /// frame, each frame closes 3% of the remaining gap.
    /// </summary>
    public float m_AnimSpeed = 1.5f;
    private int m_fightValue = 0;
    //4. Fight Item
    public FightUIItem[] m_FightUIItems;

    //5.Buy Push
    public GameObject objBuyBtn;
    /// <summary>
    /// Shows the unlock price when the buy button is active; m_OneKeyPrice below shows the
    /// quick-upgrade price.
    /// </summary>
    public PayCostTip m_BuyPushPrice;

    public PayCostTip m_OneKeyPrice;

    //Cache PushItem
    private Item cur_PushItem;

    /// <summary>
    /// Only the field matching cur_PushItem.tag is assigned in a given RefreshPage; the others keep
    /// values from earlier refreshes. Each click handler reads the field that matches the tag.
    /// </summary>
    private RoleAttr cur_RoleAttr;
    private PetAttribute cur_PetAttr;
    private Rider cur_RiderAttr;
    private FlyEquipmentData cur_FlyAttr;

    /// <summary>
    /// Candidate ids built by GetPushID, from which one is drawn at random.
    /// </summary>
    private List<int> m_PushList = new List<int>();
    /// <summary>
    /// -1 means GetPushID found no candidate.
    /// </summary>
    private int m_PushId = -1;
    /// <summary>
    /// Static, so it survives closing and reopening; RefreshPage(false) reuses it. A value of 0 or
    /// below makes RefreshPage fall back to the current role id.
    /// </summary>
    private static int cur_ShowId = -1;

    //6.Activity
    public GameObject objAcitvityBtn;
    public PromotionBtn promotionBtn;

    /// <summary>
    /// Gates the buy prompt in OnClickStartGame; OnStartGame sets it back to true.
    /// </summary>
    public static bool s_Is_ShowBuyTip = true;

    void Awake()
    {
        instance = this;

        // These three subscriptions are mirrored in OnDestroy and must stay paired, or a destroyed
        // panel would keep receiving events.
        FeedManager.instance.OnPetFeedFullEvent.AddListener(OnItemFeed);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    void OnDestroy()
    {
        FeedManager.instance.OnPetFeedFullEvent.RemoveListener(OnItemFeed);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    /// <summary>
    /// With _isBackThere true the promoted item is re-picked; with false the previous cur_ShowId is
    /// shown again.
    /// </summary>
    public static void Show(int _curRoleId,bool _isBackThere)
    {
        UIManager.instance.ShowPanel(UIPanelNames.FightPrepareUI);

        instance.RefreshPage(_isBackThere);

        Is_BackThere = false;
    }

    /// <summary>
    /// Chooses candidates in strict priority. First, an unequipped slot (flying equipment, then
    /// pet, then mount) yields that kind's unbought items. Next, any kind not fully owned yields
    /// its unbought items. Only when everything is owned does it list equipped items that are not
    /// yet maxed. One candidate is then drawn at random into m_PushId.
    /// </summary>
    private void GetPushID()
    {
        if (m_PushList != null && m_PushList.Count > 0)
        {
            // The final branch appends rather than replaces, so the list must start empty or stale
            // ids from the previous call would remain.
            m_PushList.Clear();
        }

        //优先找没有得到的武器
        if (FlyEquipmentManager.instance.CurFlyEquipment <= 0)//没有带武器
        {
            m_PushList = FlyEquipmentManager.instance.GetNotBuyList();
        }
        else if (PetManager.instance.curPetId <= 0)//没有带宠物
        {
            m_PushList = PetManager.instance.getNotBuyList();
        }
        else if (RiderManager.instance.curRiderId <= 0)//没有带坐骑
        {
            m_PushList = RiderManager.instance.getNotBuyList();
        }
        else if (!FlyEquipmentManager.instance.IsAllGot())
        {
            m_PushList = FlyEquipmentManager.instance.GetNotBuyList();
        }
        else if (!PetManager.instance.IsAllPetGot())
        {
            m_PushList = PetManager.instance.getNotBuyList();
        }
        else if (!RiderManager.instance.isAllRiderGot())
        {
            m_PushList = RiderManager.instance.getNotBuyList();
        }
        else//都有那就优先强化
        {
            // The earlier branches guarantee that pet, mount and flying equipment ids are positive
            // here, so these lookups target equipped items.
            RoleAttr roleAttr = RoleManager.instance.getRoleAttr(RoleManager.instance.curRoleID);
            PetAttribute petAttribute = PetManager.instance.GetPetAttribute(PetManager.instance.curPetId);
            Rider rider = RiderManager.instance.getRider(RiderManager.instance.curRiderId);
            FlyEquipmentData flyEquipmentData = FlyEquipmentManager.instance.GetFlyEquipmentData(FlyEquipmentManager.instance.CurFlyEquipment);
            if (!roleAttr.isMaxLevel())
            {
                m_PushList.Add(roleAttr.itemID);
            }
            if (!petAttribute.m_Config.isMaxExp)
            {
                m_PushList.Add(PetManager.instance.curPetId);
            }
            if (!rider.isMaxExp)
            {
                m_PushList.Add(RiderManager.instance.curRiderId);
            }
            if (!flyEquipmentData.IsMaxLevel())
            {
                m_PushList.Add(FlyEquipmentManager.instance.CurFlyEquipment);
            }
        }

        if (m_PushList.Count > 0)
        {
            // The int overload excludes the upper bound. For example, with two candidates it
            // returns 0 or 1, so every index is valid.
            int listIndex = UnityEngine.Random.Range(0, m_PushList.Count);

            m_PushId = m_PushList[listIndex];
        }
        else
        {
            m_PushId = -1;
        }
    }

    /// <summary>
    /// Rebuilds the button state for cur_ShowId. When _isSetPush is true it first draws a new
    /// candidate. It then restarts the fight-value count-up and re-evaluates the activity button.
    /// </summary>
    private void RefreshPage(bool _isSetPush)
    {
        GMGSDKAssist.AndroidPlayVideo(2, 0, 0);

        // -1 stays unused when no branch assigns a price.
        int cost = -1;
        if (_isSetPush)
        {
            GetPushID();
            cur_ShowId = m_PushId;
        }

        // All three buttons are hidden first, so each branch below enables at most one.
        objMaxLevelBtn.SetActive(false);
        objOneKeyUpgradeBtn.SetActive(false);
        objBuyBtn.SetActive(false);
        // A value of 0 or below means GetPushID found nothing to buy or upgrade. The camera then
        // shows the current role with the max-level button, and cur_PushItem is left unchanged.
        if (cur_ShowId <= 0)//全都满级了
        {
            cur_ShowId = RoleManager.instance.curRoleID;
            objMaxLevelBtn.SetActive(true);

            DemoSceneManager.instance.MoveCameraToFightUI(cur_ShowId);
        }
        else
        {
            DemoSceneManager.instance.MoveCameraToFightUI(cur_ShowId);
            cur_PushItem = ItemManager.instance.GetItem(cur_ShowId);
            // The item's tag string selects which manager holds its attributes and which price
            // applies.
            switch (cur_PushItem.tag)
            {
                case "role":
                    {
                        cur_RoleAttr = RoleManager.instance.getRoleAttr(cur_ShowId);
                        // Roles have no buy path, only quick upgrade or max level.
                        cost = cur_RoleAttr.getPayConfigIDQuickUpgrade();
                        if (!cur_RoleAttr.isMaxLevel())
                        {
                            m_OneKeyPrice.setPayCost(cost);
                            objOneKeyUpgradeBtn.SetActive(true);
                        }
                        else
                        {
                            objMaxLevelBtn.SetActive(true);
                        }
                        break;
                    }
                case "pet":
                    {
                        cur_PetAttr = PetManager.instance.GetPetAttribute(cur_ShowId);

                        // A count of 0 or below means the pet is not owned, so the unlock price
                        // and buy button are shown.
                        if (cur_PushItem.Count <= 0)
                        {
                            cost = cur_PetAttr.m_Config.getPayConfigIDUnlock();
                            m_BuyPushPrice.setPayCost(cost);

                            objBuyBtn.SetActive(true);
                        }
                        else
                        {
                            // Pets compare Level with the config maxLevel here, while GetPushID
                            // checks isMaxExp.
                            if (cur_PushItem.Level < cur_PetAttr.m_Config.maxLevel)
                            {
                                cost = cur_PetAttr.m_Config.getPayConfigIDQuickUpgrade();
                                m_OneKeyPrice.setPayCost(cost);

                                objOneKeyUpgradeBtn.SetActive(true);
                            }
                            else
                            {
                                objMaxLevelBtn.SetActive(true);
                            }
                        }
                    }
                    break;
                case "rider":
                    {
                        cur_RiderAttr = RiderManager.instance.getRider(cur_ShowId);

                        if (cur_PushItem.Count <= 0)
                        {
                            cost = cur_RiderAttr.getPayConfigIDUnlock();
                            m_BuyPushPrice.setPayCost(cost);

                            objBuyBtn.SetActive(true);
                        }
                        else
                        {
                            // Mounts rely on the isMaxExp flag rather than a level comparison.
                            if (!cur_RiderAttr.isMaxExp)
                            {
                                cost = cur_RiderAttr.getPayConfigIDQuickUpgrade();
                                m_OneKeyPrice.setPayCost(cost);

                                objOneKeyUpgradeBtn.SetActive(true);
                            }
                            else
                            {
                                objMaxLevelBtn.SetActive(true);
                            }
                        }
                    }
                    break;
                case "flyequipment":
                    {
                        cur_FlyAttr = FlyEquipmentManager.instance.GetFlyEquipmentData(cur_ShowId);

                        if (cur_PushItem.Count <= 0)
                        {
                            cost = cur_FlyAttr.getPayConfigIDUnlock();
                            m_BuyPushPrice.setPayCost(cost);

                            objBuyBtn.SetActive(true);
                        }
                        else
                        {
                            if (cur_PushItem.Level < cur_FlyAttr.maxLevel)
                            {
                                cost = cur_FlyAttr.getPayConfigIDQuickUpgrade();
                                m_OneKeyPrice.setPayCost(cost);

                                objOneKeyUpgradeBtn.SetActive(true);
                            }
                            else
                            {
                                objMaxLevelBtn.SetActive(true);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        // Resetting label and animated value to 0 lets Update count up to the new total.
        m_FightValueLab.ShowContent("0");
        m_AnimFightValue = 0;
        RefreshFightValue();

        CheckActivityBtn();
    }
    //onClick
    public void OnClickStartGame()
    {
        // The purchase prompt appears only when the tip flag is set, the promoted item is unowned,
        // and the platform is not iOS. Confirming routes through payment and starts the game in
        // the success callback; declining starts it immediately.
        if (s_Is_ShowBuyTip)
        {
            if (cur_PushItem != null && cur_PushItem.Count <= 0 && !DataController.Is_IOS)
            {
                int payId = 0;
                EquipType equipType = EquipType.宠物;
                // payId and equipType are chosen per tag. payId feeds the price text in the
                // message and the dialog itself.
                if (cur_PushItem.tag.CompareTo("pet") == 0)
                {
                    payId = cur_PetAttr.m_Config.unlockPayConfigId;
                    equipType = EquipType.宠物;
                }
                else if (cur_PushItem.tag.CompareTo("rider") == 0)
                {
                    payId = cur_RiderAttr.unlockPayItemId;
                    equipType = EquipType.坐骑;
                }
                else if (cur_PushItem.tag.CompareTo("flyequipment") == 0)
                {
                    payId = cur_FlyAttr.unlockPayItemId;
                    equipType = EquipType.飞行器;
                }

                // The message is built from the item name and the annotated price text of the pay
                // config for payId.
                FFGameHelper.ShowNeedBuyRoleDialogPanel(UIManager.instance, String.Format("尚未购买{0:%s},是否花费{1:%s}立即购买？", cur_PushItem.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(payId), true)), (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        if (equipType == EquipType.宠物)
                        {
                            // OnStartGame is passed as the payment callback, so the level only
                            // starts once the purchase completes.
                            GameHelper.dealPay(cur_PetAttr.m_Config, default(DealReason), PayPosCustom.PUSH_item_upgrade, () =>
                            {
                                OnStartGame();
                            });
                        }
                        else if (equipType == EquipType.坐骑)
                        {
                            GameHelper.dealPay(cur_RiderAttr, default(DealReason), PayPosCustom.PUSH_item_upgrade, () =>
                            {
                                OnStartGame();
                            });
                        }
                        else if (equipType == EquipType.飞行器)
                        {
                            GameHelper.dealPay(cur_FlyAttr, default(DealReason), PayPosCustom.PUSH_item_upgrade, () =>
                            {
                                OnStartGame();
                            });
                        }
                    }
                    else
                    {
                        OnStartGame();
                    }
                }, payId);
            }
            else
            {
                OnStartGame();
            }
        }
        else
        {
            OnStartGame();
        }
    }

    private void OnStartGame()
    {
        // Resetting here means the buy prompt is offered again on the next start.
        s_Is_ShowBuyTip = true;//每次打开都要询问
        AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "开始游戏按钮", ModelLevelManager.instance.CurLevelID+"");
        // Hides this panel and hands over to level selection.
        UIManager.instance.HidePanel(UIPanelNames.FightPrepareUI, true);
        UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI);
    }

    /// <summary>
    /// Charges the cached attribute matching the tag with DealReason.gold. Only the role branch
    /// re-runs RefreshPage(false) in its callback. For other kinds, the page updates only if an
    /// item event for cur_ShowId arrives.
    /// </summary>
    public void OnClickOneKeyUpgrade()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "一键满级按钮", cur_PushItem.name);
        switch (cur_PushItem.tag)
        {
            case "role":
                if (cur_RoleAttr == null)
                {
                    Debug.LogError("wrong");
                }
                GameHelper.dealPay(cur_RoleAttr, DealReason.gold, PayPosCustom.PUSH_item_upgrade, () =>
                {
                    RefreshPage(false);
                    UIManager.instance.showAlertTip("购买一键满级成功！");
                });
                break;
            case "pet":
                if (cur_PetAttr == null)
                {
                    Debug.LogError("wrong");
                }

                GameHelper.dealPay(cur_PetAttr.m_Config, DealReason.gold, PayPosCustom.PUSH_item_upgrade, () =>
                {
                    UIManager.instance.showAlertTip("购买一键满级成功！");
                });
                break;
            case "rider":
                if (cur_RiderAttr == null)
                {
                    Debug.LogError("wrong");
                }
                GameHelper.dealPay(cur_RiderAttr, DealReason.gold, PayPosCustom.PUSH_item_upgrade, () =>
                {
                    UIManager.instance.showAlertTip("购买一键满级成功！");
                });
                break;
            case "flyequipment":
                if (cur_FlyAttr == null)
                {
                    Debug.LogError("wrong");
                }
                GameHelper.dealPay(cur_FlyAttr, DealReason.gold, PayPosCustom.PUSH_item_upgrade, () =>
                {
                    UIManager.instance.showAlertTip("购买一键满级成功！");
                });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// No role case exists because RefreshPage never shows the buy button for roles. The null
    /// callback leaves the refresh to OnItemCountChangeEvent.
    /// </summary>
    public void OnClickBuyPush()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "一键满级按钮", cur_PushItem.name);

        switch (cur_PushItem.tag)
        {
            case "pet":
                if (cur_PetAttr == null)
                {
                    Debug.LogError("wrong");
                }
                GameHelper.dealPay(cur_PetAttr.m_Config, default(DealReason), PayPosCustom.PUSH_item_upgrade, null);
                break;
            case "rider":
                if (cur_RiderAttr == null)
                {
                    Debug.LogError("wrong");
                }
                GameHelper.dealPay(cur_RiderAttr, default(DealReason), PayPosCustom.PUSH_item_upgrade, null);
                break;
            case "flyequipment":
                GameHelper.dealPay(cur_FlyAttr, default(DealReason), PayPosCustom.PUSH_item_upgrade, null);
                break;
            default:
                break;
        }
    }

    public void OnClose()
    {
        // The flag is set before RoleUI is shown so that panel can react to it when it opens.
        RoleUI.Is_ChangeRoleModel = true;
        UIManager.instance.HidePanel(UIPanelNames.FightPrepareUI, true);
        UIManager.instance.ShowPanel(UIPanelNames.RoleUI);
    }

#region FightValue        
    /// <summary>
    /// Sums the current role's value with the equipped pet, mount and weapon, skipping any slot
    /// whose id is 0 or below. For example, role 1200 plus pet 300 with no mount or weapon gives
    /// 1500.
    /// </summary>
    private void RefreshFightValue()
    {
        m_fightValue = RoleManager.instance.GetFightValue(RoleManager.instance.curRoleID);

        if (PetManager.instance.curPetId > 0)
        {
            m_fightValue += PetManager.instance.GetFightValue(PetManager.instance.curPetId);
        }
        if (RiderManager.instance.curRiderId > 0)
        {
            m_fightValue += RiderManager.instance.GetFightValue(RiderManager.instance.curRiderId);
        }
        if (WeaponManager.instance.curWeaponId > 0)
        {
            m_fightValue += WeaponManager.instance.GetFightValue(WeaponManager.instance.curWeaponId);
        }
    }

    void Update()
    {
        // Float comparison against the int target; the snap below makes them equal, which ends the
        // animation.
        if (m_AnimFightValue != m_fightValue)
        {
            // Lerp closes a fraction of the gap each frame. From 0 toward 5000 with deltaTime 0.02
            // and speed 1.5, the first frame reaches 150.
            m_AnimFightValue = Mathf.Lerp(m_AnimFightValue, m_fightValue, Time.deltaTime * m_AnimSpeed);
            // Lerp only approaches its target, so within 100 the value snaps to the target.
            // Without the snap the label would keep redrawing forever.
            if (Mathf.Abs(m_AnimFightValue - m_fightValue) < 100) m_AnimFightValue = m_fightValue;
            m_FightValueLab.ShowContent((int)m_AnimFightValue + "");
        }
    }
#endregion
    //Activity
    private void CheckActivityBtn()
    {
        // The button is visible only when RandomPush returns a non-negative id. If PackageManager
        // is absent, the button keeps its previous state.
        promotionBtn.Init();
        if (PackageManager.instance != null)
        {
            int gitId = PackageManager.instance.RandomPush();

            if (gitId < 0)
            {
                objAcitvityBtn.SetActive(false);
            }
            else
            {
                objAcitvityBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does nothing while a promotion is active. On iOS with an available ad, or Android with ads
    /// open, it opens the video gift panel. Otherwise it asks PackageManager for a random package.
    /// </summary>
    public void OnClickRandomGift()
    {
        if (promotionBtn.hasPromotion)
        {
            return;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "战前准备界面", "礼包推送按钮", "");
        if (DataController.Is_IOS && IOSSDKManager.instance.CanShowAd(1))
        {
            IosVedioGiftUI.Show(IosVideoType.战斗准备界面);
        }
        else if (Application.platform == RuntimePlatform.Android && GMGSDKAssist.isAdsOpen())
        {
            IosVedioGiftUI.Show(IosVideoType.战斗准备界面);
        }
        else if (PackageManager.instance != null)
        {
            int gitId = PackageManager.instance.RandomPush();

            // Negative ids mean nothing to offer, except the MechaBear id, which falls through to
            // its own panel.
            if (gitId < 0 && gitId != (int)AssignItem.MechaBear)
            {
                UIManager.instance.showAlertTip("暂无优惠活动！");
                return;
            }
            // The generic negative check above skips -100, so that id reaches PushMechaBear here.
            if (gitId == (int)AssignItem.MechaBear)
            {
                PushMechaBear.Show();
            }
            else
            {
                // The popup is anchored at the activity button's viewport position. A successful
                // purchase re-checks whether the activity button should stay visible.
                PackagePushUI.showPackagePushUI(gitId, UIHelpGetCanvas.GetCanvas().worldCamera.WorldToViewportPoint(objAcitvityBtn.transform.position), PayPosCustom.PUSH_item_upgrade, true, (result) =>
                {
                    if (result)
                    {
                        CheckActivityBtn();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Reacts only when the changed item is the promoted one. A newly obtained pet or mount becomes
    /// the equipped one before its slot refreshes. Flying equipment only refreshes slot 2 and is
    /// not equipped here.
    /// </summary>
    void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = evt as ItemCountChangeEvent;
        if (e.itemId == cur_ShowId)
        {
            RefreshPage(false);
            Item item = ItemManager.instance.GetItem(cur_ShowId);
            if (item.tag.CompareTo("pet") == 0)
            {
                PetManager.instance.curPetId = cur_ShowId;
                m_FightUIItems[0].Refresh();
            }
            else if (item.tag.CompareTo("rider") == 0)
            {
                RiderManager.instance.curRiderId = cur_ShowId;
                m_FightUIItems[1].Refresh();
            }
            else if (item.tag.CompareTo("flyequipment") == 0)
            {
                m_FightUIItems[2].Refresh();
            }
        }
    }

    /// <summary>
    /// Upgrades refresh the page, plus slot 2 only when the item is flying equipment.
    /// </summary>
    void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent e = evt as ItemUpgradeEvent;
        if (e.itemId == cur_ShowId)
        {
            RefreshPage(false);
            Item item = ItemManager.instance.GetItem(cur_ShowId);
            if (item.tag.CompareTo("flyequipment") == 0)
            {
                m_FightUIItems[2].Refresh();
            }
        }
    }

    /// <summary>
    /// Runs on every feed-full event regardless of item id, then refreshes the pet or mount slot
    /// matching the promoted item's tag.
    /// </summary>
    public void OnItemFeed()
    {
        RefreshPage(false);
        Item item = ItemManager.instance.GetItem(cur_ShowId);
        if (item.tag.CompareTo("pet") == 0)
        {
            m_FightUIItems[0].Refresh();
        }
        else if (item.tag.CompareTo("rider") == 0)
        {
            m_FightUIItems[1].Refresh();
        }
    }


}
