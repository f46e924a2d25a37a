/*
 * Drives the lottery panel, which has a single-draw button and a ten-draw button. Each draw is
 * free once its timer has passed and is otherwise paid through GameHelper.dealPay. RefreshButton
 * copies both timers from Activity_LotteryManager into local fields, and isNormalFree and
 * isSuperFree compare against those copies, so any timer change must be followed by RefreshButton.
 * Update shows a countdown while a button is not free and refreshes the buttons once when it
 * becomes free. A draw rolls items from the first LotteryConfig, grants them to the player and
 * opens LotteryRewardUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ValbeVo.FF;

public class Activity_LotteryUI : IptvPanel
{ 
    public Button CloseButton;
    public GameObject TenPayTipArea;
    public Text ButtonText;
    /// <summary>
    /// Set in Awake, so instance points to the panel that woke most recently.
    /// </summary>
    private static Activity_LotteryUI s_instance;
    public TweenButton TenButtonAni;
    private DateTime m_timeFree_One;
    private DateTime m_timeFree_ten;
    public Button m_buttonOne;
    public Button m_buttonTen;
    public Text normalFreeLeftTimeText;
    public Text AdvancedFreeLeftTimeText;
    private GameObject finger;

    public static Activity_LotteryUI instance
    {
        get { return s_instance; }
    }


    public void Awake()
    {
        s_instance = this;
        RefreshButton();
    }

    /// <summary>
    /// Makes the ten button clickable again after the given number of seconds.
    /// </summary>
    IEnumerator DelayUnlockButton(float time)
    {
        yield return new WaitForSeconds(time);
        m_buttonTen.interactable = true;
    }


    /// <summary>
    /// The listeners added here are removed in OnDisable, so showing the panel again does not
    /// register the handlers twice.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        m_buttonOne.onClick.AddListener(OnClickLotteryOne);
		m_buttonTen.onClick.AddListener(OnClickLotteryTen);
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();

        m_buttonOne.onClick.RemoveListener(OnClickLotteryOne);
        m_buttonTen.onClick.RemoveListener(OnClickLotteryTen);
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
    }

    public void OnCloseButtonClicked()
    {
        // Closing is ignored while the lottery animation is playing.
        if (LevelStepManager.instance.isDoLotteryAniNow)
            return;
        UIManager.instance.HidePanel(UIPanelNames.Activity_LotteryUI, true);
    }

    private bool isLockButton = false;
    /// <summary>
    /// Each flag is true while its button is counting down. Update uses them to refresh once, on
    /// the frame a countdown ends, not on every frame.
    /// </summary>
    private bool isNorFree = false;
    private bool isAdvFree = false;


    public void Update()
    {
        int seconds;
        if (isNormalFree() == false)
        {
            isNorFree = true;
            // Remaining seconds to the cached timer. A timer 90 seconds ahead gives 90, which
            // secIntToHourStr formats before the label suffix is appended.
            seconds = (int)(m_timeFree_One - DateTime.Now).TotalSeconds;
            normalFreeLeftTimeText.text = FFGameHelper.secIntToHourStr(seconds) + " 后免费";

        }
        else
        {
            // This is the first frame after the countdown ends. One refresh hides the countdown
            // text and switches the shown cost to pay config 0.
            if (isNorFree)
            {
                isNorFree = false;
                RefreshButton();
            }
        }


        if (isSuperFree() == false)
        {
            isAdvFree = true;
            seconds = (int)(m_timeFree_ten - DateTime.Now).TotalSeconds;
            AdvancedFreeLeftTimeText.text = FFGameHelper.secIntToHourStr(seconds) + " 后免费";
        }
        else
        {
            if (isAdvFree)
            {
                isAdvFree = false;
                RefreshButton();
            }
        }
    }

    void Refresh()
    {
        RefreshButton();
    }

    void RefreshButton()
    {
        // isNormalFree and isSuperFree read these cached copies, not the stored values.
        m_timeFree_One = Activity_LotteryManager.nextNormalLotteryTime;
        m_timeFree_ten = Activity_LotteryManager.nextAdvancedLotteryTime;
        if (isSuperFree())
        {
            m_buttonTen.GetComponent<PayCostTip>().setPayCost(PayConfigManager.getPayConfig(0));
            AdvancedFreeLeftTimeText.gameObject.SetActive(false);
        }
        else
        {
            float price = PayConfigManager.getPayConfig(Activity_LotteryManager.getConfig().AdvancedPayConfigId).priceInMoney;
            AdvancedFreeLeftTimeText.gameObject.SetActive(true);
            m_buttonTen.GetComponent<PayCostTip>().setPayCost(PayConfigManager.getPayConfig(Activity_LotteryManager.getConfig().AdvancedPayConfigId));
        }

        if (isNormalFree())
        {
            normalFreeLeftTimeText.gameObject.SetActive(false);
            m_buttonOne.GetComponent<PayCostTip>().setPayCost(PayConfigManager.getPayConfig(0));
        }
        else
        {
            m_buttonOne.GetComponent<PayCostTip>().setPayCost(PayConfigManager.getPayConfig(Activity_LotteryManager.getConfig().NormalPayConfigId));
            normalFreeLeftTimeText.gameObject.SetActive(true);
        }

        if (LevelStepManager.instance.isDoLotteryAniNow)
        {
        }
    }


    public void OnClickLotteryOne()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "十连抽界面", "冒险一次按钮", "");

        if (isNormalFree())
        {
            openOne();
            // The next free single draw is ten minutes from now. RefreshButton then reloads the
            // cache so the button shows the paid cost at once.
            Activity_LotteryManager.nextNormalLotteryTime = DateTime.Now.AddMinutes(10);
            print(Activity_LotteryManager.nextNormalLotteryTime.ToLongTimeString());
            RefreshButton();
        }
        else
        {
            // On the paid path, openOne is passed to dealPay as its callback instead of being
            // called directly.
            GameHelper.dealPay(Activity_LotteryManager.getConfig().NormalPayConfigId, 801, 1, -1, PayReason.Lottery, PayPosCustom.Nan_Treasure, openOne);
        }

        Refresh();
    }



    public void OnClickLotteryTen()
    {
        LevelStepManager.instance.IsFinishUnlockLotteryBtnAni = true;
        if (finger != null)
            finger.SetActive(false);
        AldeniaManager.instance.logSender.SendPageLog(false, "十连抽界面", "超级冒险按钮", "");

        if (isSuperFree())
        {
            // openTen has to run before the timer moves, because it checks isSuperFree to choose
            // the free pool. Setting the timer and refreshing first would roll a free draw from
            // the paid pool.
            openTen();
            // The next free ten draw is one day from now.
            Activity_LotteryManager.nextAdvancedLotteryTime = DateTime.Now.AddDays(1);
            RefreshButton();
        }
        else
        {
            GameHelper.dealPay(Activity_LotteryManager.getConfig().AdvancedPayConfigId, 801, 2, -1, PayReason.Lottery, PayPosCustom.Nan_Treasure, openTen);
        }
        Refresh();
    }

    void openOne()
    {
        openEgg(Activity_LotteryType.Normal);
    }

    void openTen()
    {
        // This method is reached from the free path and as the payment callback. On the paid path
        // the cached timer is still in the future, so the paid pool is used.
        if (isSuperFree())
        {
            openEgg(Activity_LotteryType.Advance_Free);
        }
        else
        {
            openEgg(Activity_LotteryType.Advanced);
        }
    }

    void openEgg(Activity_LotteryType type)
    {
        List<Item> items = new List<Item>();
        LotteryConfig config = Activity_LotteryManager.getConfig();
        // Each type maps to a pool index in LotteryConfig: 0 for a single draw, 1 for a paid ten
        // draw and 2 for a free ten draw.
        switch (type)
        {
            case Activity_LotteryType.Normal:
                items = config.getRandomItems(0);
                break;
            case Activity_LotteryType.Advanced:
                items = config.getRandomItems(1);
				break;
			case Activity_LotteryType.Advance_Free:
				items = config.getRandomItems(2);
				break;
        }
        // Items are granted before the reward panel opens, so closing that panel does not change
        // what the player received.
        getRewardByItems(items);

        LotteryRewardUI.Show(items, type, LotterySpecialConfigManager.instance.getDialogString(), LotterySpecialConfigManager.instance.getNextGetItemID());
     
    } 


    public void getRewardByItems(List<Item> items)
    { 
        foreach (Item item in items)
        {
            FFGameHelper.AddItemWithTimeLimitedRole(ItemManager.instance, item, -1);
        }
    }


  
    bool isNormalFree()
    {
        return DateTime.Now > m_timeFree_One;
    }
    bool isSuperFree()
    {
        return DateTime.Now > m_timeFree_ten;

    } 

    void OnClose()
    {
        OnCloseButtonClicked();
    }

}
