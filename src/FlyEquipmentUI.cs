/*
 * Runs the flying-gear screen. It keeps a 0-based index into the gear list, turns it into an
 * inventory item and a config entry, and redraws names, buttons, prices and level stats depending
 * on whether that item is owned, equipped or at its maximum level. Show opens the panel, picks the
 * starting index from a given item id or a random unbought gear, and stores an optional close
 * callback. Swipes and the paging buttons move the index with wraparound. Purchases, upgrades and
 * trials go through pay and video helpers, and the panel redraws when count or upgrade events for
 * the shown gear arrive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 飞行器界面系统
/// </summary>
public class FlyEquipmentUI : IptvPanel
{
    #region 控件

    /// <summary>
    /// Set in Awake; the static Show reaches the panel only through this reference.
    /// </summary>
    public static FlyEquipmentUI instance;

    /// <summary>
    /// Swipe source; its OnSlideEvent is subscribed in OnEnable and released in OnDisable.
    /// </summary>
    public UISliderListener m_Slide;

    public Text textName;
    public Image imgQuality;

    //未拥有功能区
    public GameObject objFlyEquipmentInfo;
    public Image imgIcon;
    public Text textDescribe;

    //已拥有功能区
    public GameObject objFlyEquipmentLevelInfo;

    public GameObject objEquipmentBtn;
    public GameObject objAlreadyEquipbtn;
    public GameObject objBuyBtn;
    /// <summary>
    /// Unlock price widget; it and the two upgrade price widgets below are filled in Refresh from
    /// pay config ids on the current config entry.
    /// </summary>
    public PayCostTip m_BuyPrice;

    public GameObject objUpgradeBtn;
    public PayCostTip m_UpgradePrice;

    public GameObject objOneKeyUpgradeBtn;
    public PayCostTip m_OneKeyPrice;

    public GameObject objMaxLevelBtn;
    public Text textCurLevel;
    public Text textCurFlyTime;
    public Text textCurFlyAddTime;
    public Text textMaxLevel;
    public Text textMaxFlyTime;
    public Text textMaxFlyAddTime;

    public  PackageItem objFlyEquipmentGiftBtn;

    #endregion

    /// <summary>
    /// Page indicator, fed the gear count and a 1-based position.
    /// </summary>
    public ShowIndexWithCount m_ShowIndexWithCount;
    /// <summary>
    /// Cached by RefreshData for the current index; the click and event handlers read these instead
    /// of looking the item up again.
    /// </summary>
    private Item cur_FlyEquipmentItem;
    private FlyEquipmentData cur_FlyEquipmentData;

    private DemoSceneManager m_DemoSceneManager;

    private CallBack_Void_B m_CallBack;

    private void Awake()
    {
        instance = this;
    }

    public override void OnEnable()
    {
        #region GMG
        // Called before base.OnEnable each time the panel is shown.
        GMGSDKAssist.AndroidPlayVideo(3, 0, 0, null);
        #endregion

        base.OnEnable();
        SmallChargeManager.instance.IsShowSmallPushUIByPos(10);
        // Listeners added here are removed in OnDisable, so swipes and item events only reach the
        // panel while it is enabled.
        m_Slide.OnSlideEvent.AddListener(OnSliderPage);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradechangeEvent);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        m_Slide.OnSlideEvent.RemoveListener(OnSliderPage);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradechangeEvent);
        // The showcase model is hidden whenever the panel is disabled, whichever path closed it.
        HideModel();
    }

    public static void Show(int _sprcialId = -1,CallBack_Void_B _callBack = null)
    {
        UIManager.instance.ShowPanel(UIPanelNames.FlyEquipmentUI, 0);
        // ShowPanel must run first so that Awake has set instance before it is used below.
        if (_sprcialId != -1)
        {
            // A special id is a full item id and is turned into a 0-based index here.
            instance.cur_FlyEquipIndex = _sprcialId - (int)ItemIDCustom.FlyEquipment;
        }
        else
        {
            instance.RandomFlyEquip();
        }
        // A null callback leaves any callback stored by an earlier Show in place.
        if (_callBack != null)
        {
            instance.m_CallBack = _callBack;
        }
        // Passing true also rebuilds the 3D model for the chosen gear.
        instance.Refresh(true);
    }

    private void RandomFlyEquip()
    {
        List<int> _notBuyList = new List<int>();
        int _words = 0;
        _notBuyList = FlyEquipmentManager.instance.GetNotBuyList();
        if (_notBuyList.Count <= 0)
        {
            // When everything is already owned, the equipped gear is shown; if nothing is equipped
            // (-1) the index becomes -2501.
            cur_FlyEquipIndex = FlyEquipmentManager.instance.CurFlyEquipment - (int)ItemIDCustom.FlyEquipment;
            return;
        }
        // Random.Range with int bounds excludes the upper bound, so two unbought ids give a pick
        // of 0 or 1; with a base id of 2500, a pick of 2503 becomes page index 3.
        _words = UnityEngine.Random.Range(0,_notBuyList.Count);
        cur_FlyEquipIndex = _notBuyList[_words] - (int)ItemIDCustom.FlyEquipment;
    }

    /// <summary>
    /// 0-based offset from the gear base item id. Show, RandomFlyEquip and paging write it, and
    /// RefreshData turns it back into an item id.
    /// </summary>
    private int cur_FlyEquipIndex = 0;
    /// <summary>
    /// 是否购买飞行器成功
    /// </summary>
    private bool Is_BuyFlySuccess = false;

    private void RefreshData()
    {
        cur_FlyEquipmentItem = ItemManager.instance.GetItem((int)ItemIDCustom.FlyEquipment + cur_FlyEquipIndex);
        // The item's full id is passed, and GetFlyEquipmentData uses it unchanged because it is
        // not below the base id.
        cur_FlyEquipmentData = FlyEquipmentManager.instance.GetFlyEquipmentData(cur_FlyEquipmentItem.itemId);
    }

    private void Refresh(bool _isRefreshModel = false)
    {
        RefreshData();
        // Has to come after RefreshData, because the trial button depends on the current item's
        // count.
        CheckTrialBtn();
        objFlyEquipmentGiftBtn.TryShow(false);
        // Cached here for RefreshModel and HideModel, which use it instead of the static instance.
        m_DemoSceneManager = DemoSceneManager.instance;

        textName.text = cur_FlyEquipmentItem.name;
        ImageUtil.SetSprite(imgQuality, cur_FlyEquipmentData.gradeSpriteName);

        // Index plus one gives a 1-based position, so index 0 of 5 gear shows as the first of 5.
        m_ShowIndexWithCount.refresh(FlyEquipmentManager.instance.FlyEquipmentCount, cur_FlyEquipIndex + 1, false, null);

        // Both info areas are hidden first, and the ownership branch below turns exactly one back
        // on.
        objFlyEquipmentInfo.SetActive(false); ;
        objFlyEquipmentLevelInfo.SetActive(false);

        // Owned gear shows levels and equip state; unowned gear shows icon, description and buy
        // price.
        if (cur_FlyEquipmentItem.Count > 0)
        {
            objBuyBtn.SetActive(false);
            objFlyEquipmentLevelInfo.SetActive(true);

            if (cur_FlyEquipmentItem.itemId == FlyEquipmentManager.instance.CurFlyEquipment)
            {
                objAlreadyEquipbtn.SetActive(true);
                objEquipmentBtn.SetActive(false);
            }
            else
            {
                objEquipmentBtn.SetActive(true);
                objAlreadyEquipbtn.SetActive(false);
            }

            // A maxed item hides both upgrade buttons, so upgrade prices are only looked up below
            // the cap.
            if (cur_FlyEquipmentItem.Level >= cur_FlyEquipmentData.maxLevel)
            {
                objUpgradeBtn.SetActive(false);
                objOneKeyUpgradeBtn.SetActive(false);
                objMaxLevelBtn.SetActive(true);
            }
            else
            {
                objUpgradeBtn.SetActive(true);
                objOneKeyUpgradeBtn.SetActive(true);
                objMaxLevelBtn.SetActive(false);
                // The upgrade price depends on the current level, while the one-key price comes
                // from a single config id.
                m_UpgradePrice.setPayCost(cur_FlyEquipmentData.getPayConfigIDUpgradeByLevel(cur_FlyEquipmentItem.Level), false);
                m_OneKeyPrice.setPayCost(cur_FlyEquipmentData.getPayConfigIDQuickUpgrade(), false);
            }

            textCurLevel.text = "当前等级：" + cur_FlyEquipmentItem.Level + "级";
            textCurFlyTime.text = "飞行时间：" + (cur_FlyEquipmentData.GetFlyTimeValueByLevel(cur_FlyEquipmentItem.Level)) + "秒";
            textCurFlyAddTime.text = "升级附加：" + cur_FlyEquipmentData.GetFlyAddValueByLevel(cur_FlyEquipmentItem.Level) + "秒";

            // The second column shows the stats the gear would have at maxLevel, for comparison
            // with the current level.
            textMaxLevel.text = "当前等级：" + cur_FlyEquipmentData.maxLevel + "级";
            textMaxFlyTime.text = "飞行时间：" + (cur_FlyEquipmentData.GetFlyTimeValueByLevel(cur_FlyEquipmentData.maxLevel)) + "秒";
            textMaxFlyAddTime.text = "升级附加：" + cur_FlyEquipmentData.GetFlyAddValueByLevel(cur_FlyEquipmentData.maxLevel) + "秒";

        }
        else
        {
            objFlyEquipmentInfo.SetActive(true);

            objEquipmentBtn.SetActive(false);
            objAlreadyEquipbtn.SetActive(false);
            objBuyBtn.SetActive(true);
            objMaxLevelBtn.SetActive(false);

            ImageUtil.SetSprite(imgIcon, cur_FlyEquipmentData.smallLogo);
            textDescribe.text = cur_FlyEquipmentData.desc;
            m_BuyPrice.setPayCost(cur_FlyEquipmentData.getPayConfigIDUnlock(), false);

        }


        if (_isRefreshModel)
        {
            RefreshModel();
        }
        // The select sound is chosen by page index and plays on every refresh, including ones
        // caused by item events.
        MusicManager.instance.PlayFlySelect(cur_FlyEquipIndex);
    }

    private void RefreshModel()
    {
        // Looks up which role displays this gear by its 0-based index.
        m_DemoSceneManager.ShowFlyEquipment(cur_FlyEquipmentItem.itemId, DemoSceneManager.instance.m_FlyShowRoleId[cur_FlyEquipmentItem.itemId - (int)ItemIDCustom.FlyEquipment]);
    }

    private void HideModel()
    {
        m_DemoSceneManager.HideFlyEquipment();
    }

    /// <summary>
    /// 左右滑屏
    /// </summary>
    /// <param name="isLeft"></param>
    public void OnSliderPage(bool isLeft)
    {
        if (isLeft)
        {
            // With 5 gears, going left from 0 lands on 4, and going right from 4 lands on 0.
            cur_FlyEquipIndex--;
            // Paging wraps around at both ends of the list.
            if (cur_FlyEquipIndex < 0)
            {
                cur_FlyEquipIndex = FlyEquipmentManager.instance.FlyEquipmentCount - 1;
            }
        }
        else
        {
            cur_FlyEquipIndex++;
            if (cur_FlyEquipIndex > FlyEquipmentManager.instance.FlyEquipmentCount - 1)
            {
                cur_FlyEquipIndex = 0;
            }
        }
        Refresh(true);
    }

    public void OnClickNext()
    {
        OnSliderPage(false);
    }

    public void OnClickPre()
    {
        OnSliderPage(true);
    }

    public override void Cancel()
    {
        base.Cancel();
        // The back action goes through the same close logic as the close button.
        OnClose();
    }

    public void OnClose()
    {
        if (m_CallBack != null)
        {
            // The callback is cleared after one call, so it runs only once for a Show.
            m_CallBack(Is_BuyFlySuccess);
            m_CallBack = null;
            UIManager.instance.HidePanel(UIPanelNames.FlyEquipmentUI, true);
        }
        else if (FightPrepareUI.Is_BackThere)
        {
            // Fight-prep path: the panel is hidden and FightPrepareUI is reopened for the current
            // role.
            UIManager.instance.HidePanel(UIPanelNames.FlyEquipmentUI, true);
            FightPrepareUI.Show(RoleManager.instance.curRoleID, false);   
        }
        else
        {
            // Default path returns to the role screen.
            UIManager.instance.ShowPanel(UIPanelNames.RoleUI, 0);
            UIManager.instance.HidePanel(UIPanelNames.FlyEquipmentUI, true);
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void OnClikBuy()
    {
        // The buy flag is only set by this purchase callback, and it is reported to the caller
        // when the panel closes.
        GameHelper.dealPay(cur_FlyEquipmentData, DealReason.DEALREASON_UNLOCK, PayPosCustom.PAYPOS_LICENSE_FLY,delegate
        {
            Is_BuyFlySuccess = true;
        });
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void OnClickUpgrade()
    {
        // Nothing is redrawn here; the panel updates through the ItemUpgradeEvent handler when an
        // upgrade event for the shown gear arrives.
        GameHelper.dealPay(cur_FlyEquipmentData, DealReason.DEALREASON_UPGRADE, PayPosCustom.PAYPOS_LICENSE_FLY, null);
    }

    /// <summary>
    /// 一键升级
    /// </summary>
    public void OnClickOneKeyUpgrade()
    {
        GameHelper.dealPay(cur_FlyEquipmentData, DealReason.DEALREASON_QUICK_UPGRADE, PayPosCustom.PAYPOS_LICENSE_FLY, null);
    }

    /// <summary>
    ///  装备飞行器
    /// </summary>
    public void OnClickEquip()
    {
        // The CurFlyEquipment setter saves the choice, and also the backup when no trial is
        // active; only the two equip buttons are toggled, with no full Refresh.
        if (cur_FlyEquipmentItem.itemId != FlyEquipmentManager.instance.CurFlyEquipment)
        {
            FlyEquipmentManager.instance.CurFlyEquipment = cur_FlyEquipmentItem.itemId;
            objAlreadyEquipbtn.SetActive(true);
            objEquipmentBtn.SetActive(false);
        }
    }

    private void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        // The cast relies on this handler being registered only under the matching event name in
        // OnEnable.
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        if (e.itemId == cur_FlyEquipmentItem.itemId)
        {
            // Any change in the count of the shown gear ends trial mode before the panel is
            // redrawn.
            FlyEquipmentManager.instance.is_OnTrial = false;
            Refresh(false);
        }
    }

    private void OnItemUpgradechangeEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent ee = (ItemUpgradeEvent)evt;
        if (ee.itemId == cur_FlyEquipmentItem.itemId)
        {
            Refresh(false);
        }
    }

    /// <summary>
    /// The iOS position shifts the buy button to make room for the trial button; the other position
    /// is used whenever the trial button is hidden.
    /// </summary>
    public Vector3 m_IOSBuyBtnPos = new Vector3(-184f, 19.4f, 0f);
    public Vector3 m_AndBuyBtbPos = new Vector3(0, 19.4f, 0f);

    public GameObject objTrialBtn;

    private void CheckTrialBtn()
    {
        // Owned gear never offers a trial.
        if (cur_FlyEquipmentItem.Count > 0)
        {
            objTrialBtn.SetActive(false);
            objBuyBtn.transform.localPosition = m_AndBuyBtbPos;
        }
        else
        {
            if (DataController.Is_IOS)
            {
                // Only on iOS can gear be tried; the check and the setter below pass different
                // OnTrialType values.
                if (OnTrialManager.instance.CheckOnTrial(OnTrialType.坐骑,cur_FlyEquipmentItem.itemId))
                {
                    // If this gear is already equipped, the trial button and buy position stay as
                    // they were.
                    if (FlyEquipmentManager.instance.CurFlyEquipment != cur_FlyEquipmentItem.itemId)
                    {
                        objTrialBtn.SetActive(true);
                        objBuyBtn.transform.localPosition = m_IOSBuyBtnPos;
                    }
                }
                else
                {
                    objTrialBtn.SetActive(false);
                    objBuyBtn.transform.localPosition = m_AndBuyBtbPos;
                }
            }
            else
            {
                objTrialBtn.SetActive(false);
                objBuyBtn.transform.localPosition = m_AndBuyBtbPos;
            }
        }
    }

    public void OnClickTrialBtn()
    {
        // In the editor the trial starts at once, with no video.
        if (Application.isEditor)
        {
            OnTrialRider();
        }
        else
        {
            // OnTrialRider is passed as the completion callback, so the trial begins only when the
            // video helper calls it.
            IosFreeVideoManager.PlayVideo(-10,0,0,OnTrialRider);
        }
    }

    private void OnTrialRider()
    {
        // The no-trial button layout is restored before the trial is registered for the shown item
        // id.
        objTrialBtn.SetActive(false);
        objBuyBtn.transform.localPosition = m_AndBuyBtbPos;
        OnTrialManager.instance.SetOnTrial(OnTrialType.飞行器, cur_FlyEquipmentItem.itemId);
    }
}
