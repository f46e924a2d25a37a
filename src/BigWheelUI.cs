/*
 * Drives the wheel panel. Each opening rebuilds the prize list from BigWheelManager, lays out the
 * icons, and sets the one-spin and ten-spin buttons to free or paid from the saved cooldowns. A
 * click picks RewardIndex first; then, after payment when the spin isn't free, the DoBetAni
 * coroutine steps a highlight around the 12 slots and stops on that index. The coroutine ends in
 * OneBetDeal or TenBetDeal, which grant the rewards, restart cooldowns, refresh the buttons and
 * release isLocked. Update counts down the cached cooldown times each frame and refreshes the
 * buttons once a cooldown runs out.
 */
using ValbeVo.FF;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ValbeVo;

public class BigWheelUI : IptvPanel {

    public static BigWheelUI instance;
    //正常显示光的物体，12个
    public GameObject[] lightGo;
    //正常显示Icon物体，12个
    public Image[] itemImgs;
    //int表示高光显示
    private int highLightIndex = -1;
    //开始转动起始序号
    public int StartIndex;
    //奖励对应的序号
    public int RewardIndex;
    /// <summary>
    /// Set for the whole spin. While set, it blocks both bet buttons and OnClose until a deal
    /// method clears it.
    /// </summary>
    private bool isLocked = false;
    //显示奖励集合
    public List<BigWheelShowItem> items;

    /// <summary>
    /// True while a countdown is shown, so Update calls RefreshButton only once when the cooldown
    /// ends.
    /// </summary>
    bool isNorFree = false;
    bool isAdvFree = false;

    /// <summary>
    /// Cached copies of the manager's cooldown times, refreshed only by RefreshButton. isNormalFree
    /// and isSuperFree compare against these copies.
    /// </summary>
    private DateTime m_timeFree_One;
    private DateTime m_timeFree_ten;
    public Text NormalFreeLeftTimeText;
    public Text AdvancedFreeLeftTimeText;
    public Button m_buttonOne;
    public Button m_buttonTen;

    //附加奖品
    public UIModelHelper uiRoleModel;
    public UIModelHelper uiPetModel;
    public UIModelHelper uiRiderModel;
    public UIModelHelper uiWeaponModel;
    /// <summary>
    /// Shown instead of a model when IsShowModel is false.
    /// </summary>
    public GameObject diamondGO;
    public Text getText;

    public void Awake()
    {
        instance = this;
    }


    public static void ShowUI()
    {
        UIManager.instance.ShowPanel(UIPanelNames.BigWheelUI, 0);
        // RefreshUI runs through the static instance that is set in Awake.
        instance.RefreshUI();
    }

    //打开界面调用刷新界面
    public void RefreshUI()
    {
        isLocked = false;
        // Integer Range excludes the max, so the starting slot is 1 to 4.
        highLightIndex = UnityEngine.Random.Range(1,5);
        // Each opening re-rolls the prizes, and RewardIndex is later drawn as an index into this
        // same list.
        items = BigWheelManager.instance.GetNewShowItemList();
        RefreshHighlightGO(highLightIndex);
        RefreshShowItems();
        // Caches the cooldown times that Update and the click handlers read.
        RefreshButton();
        RefreshAddRewardModel();
    }

    public void Update()
    {
        //刷新免费时间
        if (!isNormalFree())
        {
            isNorFree = true;
            // Seconds left until the cached time, shown with the free-after suffix.
            int leftTime = (int)(m_timeFree_One - DateTime.Now).TotalSeconds;
            NormalFreeLeftTimeText.text = FFGameHelper.secIntToHourStr(leftTime) + " 后免费";
        }
        else
        {
            if (isNorFree)
            {
                isNorFree = false;
                // Runs once, on the first frame after the cooldown passes.
                RefreshButton();
            }
        }
        if (!isSuperFree())
        {
            isAdvFree = true;
            int leftTime = (int)(m_timeFree_ten - DateTime.Now).TotalSeconds;
            AdvancedFreeLeftTimeText.text = FFGameHelper.secIntToHourStr(leftTime) + " 后免费";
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

    private void RefreshAddRewardModel()
    {
        uiPetModel.gameObject.SetActive(false);
        uiRoleModel.gameObject.SetActive(false);
        uiWeaponModel.gameObject.SetActive(false);
        uiRiderModel.gameObject.SetActive(false);
        diamondGO.SetActive(false);

        // Adds 1 because the previewed bonus is the one the next paid ten-spin earns. The result
        // is clamped into 0..Count-1, so counter -1 previews entry 0.
        int index = BigWheelManager.instance.PayTenBetTimes + 1;
        if (index < 0)
        {
            index = 0;
            Debug.Log("Index----------------:" + index);
        }
        else if (index >= BigWheelManager.instance.bigWheelAddConfigDates.Count)
            index = BigWheelManager.instance.bigWheelAddConfigDates.Count - 1;
        BigWheelAddItem tempData = BigWheelManager.instance.bigWheelAddConfigDates[index];
        Item addItem = ItemManager.instance.GetItem(tempData.itemId);
        getText.text = "必得 <color=#FBFF00FF>"+addItem.name+"</color>";
        if (BigWheelManager.instance.IsShowModel())
        {
            //优化模型
            switch (addItem.tag)
            {
                case "role":
                    uiRoleModel.gameObject.SetActive(true);
                    uiRoleModel.init(addItem.itemId, false, false, true, -1);
                    break;
                case "pet":
                    uiPetModel.gameObject.SetActive(true);
                    uiPetModel.init(addItem.itemId, false, false, true, 0);
                    break;
                case "rider":
                    uiRiderModel.gameObject.SetActive(true);
                    uiRiderModel.init(addItem.itemId, false, false, true, 0);
                    break;
                case "weapon":
                    uiWeaponModel.gameObject.SetActive(true);
                    uiWeaponModel.init(addItem.itemId, false, false, true, 0);
                    break;
            }
        }
        else
        {
            diamondGO.SetActive(true);
        }
    }

    private void RefreshButton()
    {
        // Re-caches the cooldowns, so values saved by the deal methods take effect here.
        m_timeFree_One = BigWheelManager.instance.NextNormalBetTime;
        m_timeFree_ten = BigWheelManager.instance.NextAdvancedBetTime;

        if (isSuperFree())
        {
            getText.gameObject.SetActive(false);
            // While the ten-spin is free, its cost is shown with pay config 0. getText is hidden
            // because a free ten-spin earns no bonus.
            m_buttonTen.GetComponent<PayCostTip>().setPayCost(PayConfigManager.getPayConfig(0));
            AdvancedFreeLeftTimeText.gameObject.SetActive(false);
        }
        else
        {
            getText.gameObject.SetActive(true);
            float tempTip = PayConfigManager.getPayConfig(BigWheelManager.instance.AdvancedPayConfig).priceInMoney;
            AdvancedFreeLeftTimeText.gameObject.SetActive(true);
            m_buttonTen.GetComponent<PayCostTip>().setPayCost(BigWheelManager.instance.AdvancedPayConfig,false);
        }

        if (isNormalFree())
        {
            NormalFreeLeftTimeText.gameObject.SetActive(false);
            // While the one-spin is free, its cost is shown with pay config 0.
            m_buttonOne.GetComponent<PayCostTip>().setPayCost(PayConfigManager.getPayConfig(0));
        }
        else
        {
            //显示按铵价格
            m_buttonOne.GetComponent<PayCostTip>().setPayCost(BigWheelManager.instance.NormalPayConfig, false);
            NormalFreeLeftTimeText.gameObject.SetActive(true);
        }
    }

    private bool isNormalFree()
    {
        // Strictly after. Before RefreshButton first runs, the cached time is DateTime.MinValue,
        // so this reads as free.
        if (DateTime.Now > m_timeFree_One)
        {
            return true;
        }
        return false;
    }

    private bool isSuperFree()
    {
        if (DateTime.Now > m_timeFree_ten)
        {
            return true;
        }
        return false;
    }

    //刷新集结图集显示
    public void RefreshHighlightGO(int index)
    {
        // Lights only the slot equal to index. An index outside 0..11 turns every light off.
        for(int i = 0; i < lightGo.Length;i++)
        {
            if(i == index)
            {
                lightGo[i].SetActive(true);
            }
            else
            {
                lightGo[i].SetActive(false);
            }
        }     
    }


    //显示物品
    public void RefreshShowItems()
    {
        // Slot i shows items[i], so itemImgs needs at least items.Count entries.
        for (int i = 0; i < items.Count; i++)
        {
            Item tempItem = ItemManager.instance.GetItem(items[i].itemId);
            ImageUtil.SetSprite(itemImgs[i], tempItem.spriteName);
        }
    }

    public void OnOneBetButtonClick()
    {
        if (isLocked)
            return;

        AldeniaManager.instance.logSender.SendPageLog(false, "十连抽界面", "冒险一次按钮", "");
        if (isNormalFree())
        {
            // When free, the slot is drawn with the free rule and the animation starts at once.
            RewardIndex = BigWheelManager.instance.GetFreeBetIndex();
            DoOneBetAni();
        }
        else
        {
            // When paid, the slot is drawn before payment. DoOneBetAni is the pay callback that
            // starts the spin.
            RewardIndex = BigWheelManager.instance.GetRandBetIndex();
            //按价格支付
            GameHelper.dealPay(BigWheelManager.instance.NormalPayConfig, 801, 1,-1, PayReason.KeyGetReward, PayPosCustom.SUPER_DICE, DoOneBetAni);
        }
    }


    public void DoOneBetAni()
    {
        StartCoroutine(DoBetAni(RewardIndex, BetType.OneBet));
    }

    public void DoTenBetAni()
    {
        //免费不算次数
        if (!isSuperFree())
        {
            // Only paid ten-spins are counted. It runs before the spin so TenBetDeal's
            // GetPayAddReward reads the new value. The increment goes through the capped getter,
            // so the stored value stops at Count.
            BigWheelManager.instance.PayTenBetTimes += 1;
        }
        StartCoroutine(DoBetAni(RewardIndex,BetType.TenBet));
    }

    public void OnTenBetButtonClick()
    {
        if (isLocked)
            return;
        AldeniaManager.instance.logSender.SendPageLog(false, "十连抽界面", "超级冒险按钮", "");

        if (isSuperFree())
        {

            // A free ten-spin uses the free draw rule and counts nothing toward the bonus.
            RewardIndex = BigWheelManager.instance.GetFreeBetIndex();
            DoTenBetAni();
        }
        else
        {
            // The paid ten-spin uses the paid random draw for its landing slot.
            RewardIndex = BigWheelManager.instance.GetRandBetIndex();
            GameHelper.dealPay(BigWheelManager.instance.AdvancedPayConfig, 801, 2,-1, PayReason.KeyGetReward, PayPosCustom.SUPER_DICE, DoTenBetAni); 
        }
    }

    //播放转动动画
    private IEnumerator DoBetAni(int index,BetType betType = BetType.None)
    {
        // Stays set through the whole animation. It is released in OneBetDeal or TenBetDeal.
        isLocked = true;
        int lastIndex = highLightIndex;
        int maxTime1 = 36;
        float addSpeed = 0.3f;
        // Speed-up phase: five steps, with waits of 0.25, 0.2, 0.15, 0.1 and 0.05 s, until
        // addSpeed falls below 0.0555.
        for (; addSpeed > 0.0555f; )
        {
            highLightIndex++;
            SetHighLight(highLightIndex);
            MusicManager.instance.PlayBetAniMusic();
            addSpeed -= 0.05f;
            yield return new WaitForSeconds(addSpeed);
        }
        // 36 steps at 0.05 s, three full laps of 12.
        for(; maxTime1 > 0; maxTime1--)
        {
            highLightIndex++;
            SetHighLight(highLightIndex);
            MusicManager.instance.PlayBetAniMusic();
            yield return new WaitForSeconds(addSpeed);
        }
        //先算出高光增加的个数
        int maxRound = 7;
        // highLightIndex only grows, and the lit slot is highLightIndex mod 12. leftCount + 1 more
        // steps follow (the adjustment, 7 slowing steps and 1 final step), so the wheel lands on
        // index mod 12. Adding 24, then 12 at a time until leftCount is at least 7, keeps it the
        // same mod 12. For highLightIndex 44 and index 2, leftCount goes from -43 to 17, giving 10
        // fast, 7 slow and 1 final step to 62, and 62 mod 12 is 2.
        int leftCount = index - highLightIndex - 1;
        Debug.Log("highLightIndex-----------------:" + highLightIndex);
        Debug.Log("leftCount--------------------:" + leftCount);
        if(leftCount < maxRound)
            leftCount += 12 * 2;
        //调整数
        int adjustmentCount = leftCount - maxRound;
        Debug.Log("adjustmentCount--------------:" + adjustmentCount);
        while(adjustmentCount < 0)
        {
            leftCount += 12;
            adjustmentCount = leftCount - maxRound;
        }

        while (adjustmentCount > 0)
        {
            highLightIndex++;
            SetHighLight(highLightIndex);
            MusicManager.instance.PlayBetAniMusic();
            adjustmentCount--;
            yield return new WaitForSeconds(addSpeed);
        }
        // Slow-down phase: the waits grow from 0.1 s to 0.4 s.
        while(maxRound > 0)
        {
            highLightIndex++;
            SetHighLight(highLightIndex);
            MusicManager.instance.PlayBetAniMusic();
            maxRound--;
            addSpeed += 0.05f;
            yield return new WaitForSeconds(addSpeed);
        }
        // The final step lights only the landing slot and switches off its trail.
        SetHighLight(++highLightIndex,true);
        yield return new WaitForSeconds(0.2f);
        Debug.Log("highLightIndex-----------------:" + highLightIndex);
        Debug.Log("rewardIndex--------------------:" + index);

        // OneBetDeal and TenBetDeal are what clear isLocked.
        switch (betType)
        {
            case BetType.OneBet:
                OneBetDeal();
                break;
            case BetType.TenBet:
                TenBetDeal();
                break;
        }
    }

    private void SetHighLight(int highLightIndex,bool isEnd = false)
    {
        // Draws a trail: the head at full alpha, 0.7 and 0.3 behind it, and the slot four back
        // turned off to clear the previous step's tail. The parameter shadows the field, so the
        // decrements only change the local.
        SetSingleHighLight(highLightIndex--,1f);
        SetSingleHighLight(highLightIndex--, isEnd ? 0f : 0.7f);
        SetSingleHighLight(highLightIndex--, isEnd ? 0f : 0.3f);
        SetSingleHighLight(highLightIndex, 0);
    }

    private void SetSingleHighLight(int highLightIndex,float fade)
    {
        // Adding 12 then taking %12 maps indices from -12 upward into 0..11, so -2 becomes 10 and
        // 62 becomes 2.
        highLightIndex += 12;
        highLightIndex %= 12;
        // A fade of 0 only hides the light. Any other value also sets the Image alpha.
        lightGo[highLightIndex].SetActive(fade != 0);
        if (fade != 0)
        {
            Color color = lightGo[highLightIndex].GetComponent<Image>().color;
            lightGo[highLightIndex].GetComponent<Image>().color = new Color(color.r,color.g,color.b,fade);
        }
    }

    //一次的转动后奖励逻辑处理
    public void OneBetDeal()
    {
        //获得物品思路:根据免费单抽获得免费奖励，付费获得付费奖励的ID
        List<Item> items = new List<Item>();

        // pCount 1 returns only the landed slot, so the free flag makes no draw here.
        items = BigWheelManager.instance.GetBetReward(RewardIndex, 1,isNormalFree());

        //免费RestStart计时
        if (isNormalFree())
        {
            // The cached time still holds its pre-spin value, so a free spin sets a 10-minute
            // cooldown and a paid spin leaves the cooldown as it was.
            BigWheelManager.instance.NextNormalBetTime = DateTime.Now.AddMinutes(10);
        }


        // Re-caches the new cooldown before unlocking.
        RefreshButton();
        isLocked = false;

        //增加获得的东西
        getRewardByItems(items);

        LotteryRewardUI.Show(items, Activity_LotteryType.Normal, LotterySpecialConfigManager.instance.getDialogString(), 0);
    }

    //十次的转动后奖励逻辑处理
    public void TenBetDeal()
    {
        //获得多次物品思路:根据免费单抽获得免费奖励，付费获得付费奖励的ID
        List<Item> items = new List<Item>();
        
        // curTenType is stored as Advanced before the free branch changes the local, so the stored
        // type stays Advanced.
        Activity_LotteryType lotteryType = Activity_LotteryType.Advanced;
        //十连记录抽奖类型
        BigWheelManager.instance.curTenType = lotteryType;

        // The free flag comes from the cached ten-spin cooldown. On a free ten-spin, the other
        // nine draws never yield slot 0.
        items = BigWheelManager.instance.GetBetReward(RewardIndex,10, isSuperFree());
        BigWheelManager.instance.curTenItems = items;
        if (isSuperFree())
        {
            //免费RestStart计时
            lotteryType = Activity_LotteryType.Advance_Free;
            // A free ten-spin sets a one-day cooldown and shows its results straight in
            // LotteryRewardUI.
            BigWheelManager.instance.NextAdvancedBetTime = DateTime.Now.AddDays(1);
            LotteryRewardUI.Show(items, lotteryType, LotterySpecialConfigManager.instance.getDialogString(), 0);
        }
        else
        {
            //刷新附加奖励
            BigWheelManager.instance.GetPayAddReward();
            // On a paid ten-spin, GetPayAddReward grants and shows the bonus for the counter
            // raised in DoTenBetAni, then the preview moves to the next bonus. No LotteryRewardUI
            // is shown in this branch.
            RefreshAddRewardModel();
        }

        RefreshButton();
        isLocked = false;

        // In both branches, the items are granted after the buttons refresh and the lock is
        // released.
        getRewardByItems(items);
    }

    public void getRewardByItems(List<Item> items)
    {
        foreach (Item item in items)
        {
            // Each item is granted through AddItemWithTimeLimitedRole rather than through
            // ItemManager.AddItem.
            FFGameHelper.AddItemWithTimeLimitedRole(ItemManager.instance, item);
        }
    }



    public void OnClose()
    {
        // Closing is blocked while a spin is running.
        if (isLocked)
            return;
        UIManager.instance.HidePanel(UIPanelNames.BigWheelUI);
    }

   /// <summary>
   /// Editor context-menu action that moves the highlight to StartIndex.
   /// </summary>
   [ContextMenu("刷新数据")]
   public void DoRefresh()
   {
       highLightIndex = StartIndex;
       RefreshHighlightGO(highLightIndex);
   }

}
