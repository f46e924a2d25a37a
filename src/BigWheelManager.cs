/*
 * Loads the wheel prize rows and the paid ten-spin bonus table through FileUtil, and reloads
 * either table when its change callback passes back that table's path. It then builds the visible
 * prize list. GetNewShowItemList picks the prizes for the slots, and GetFreeBetIndex,
 * GetRandBetIndex and GetBetReward draw from that list by summing its rates, so the list must be
 * built before any draw. The cooldown times and the paid ten-spin counter are kept in PlayerUtils
 * storage, and BigWheelUI reads and writes them around each spin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.Text;
using System.Globalization;
using ValbeVo;

public class BigWheelManager : MonoBehaviour {

    public static BigWheelManager instance;

    public string xmlPath_BigWheel = "BigWheelConfig";
    public string xmlPath_BigWheelAddReward = "BigWheelAddRewardConfig";
    //大轮盘奖励配置
    public List<BigWheelData> BigWheelConfigDates = new List<BigWheelData>();
    //满n次免费分别获得
    public List<BigWheelAddItem> bigWheelAddConfigDates = new List<BigWheelAddItem>();

    //Show物品集合
    public List<BigWheelShowItem> ShowItemList = new List<BigWheelShowItem>();
    //十连次数
    public int PayTenBetTimes
    {
        get {
            // A stored -1 means no paid ten-spin has been counted yet. The getter caps the value
            // at the last bonus index, so 8 stored with 6 entries reads as 5. The setter stores
            // whatever it is given.
            int result = PlayerUtils.GetInt("PayTenBetTimes", -1);
            if (result >= bigWheelAddConfigDates.Count)
                return bigWheelAddConfigDates.Count - 1;
            return result;
        }
        set { PlayerUtils.Save("PayTenBetTimes", value); }
    }

    /// <summary>
    /// Result of the latest ten-spin, set by BigWheelUI.TenBetDeal.
    /// </summary>
    public List<Item> curTenItems;
    public Activity_LotteryType curTenType;

    public void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    public void Start () {
        // The prize rows must be loaded before GetNewShowItemList reads them, and the bonus table
        // before anything reads PayTenBetTimes against it.
        LoadBigWheelConfigXml();
        LoadBigWheelAddConfigXml();
        GetNewShowItemList();
    }
	
    //读取大轮盘奖励XML
    private void LoadBigWheelConfigXml()
    {
        // Init must run after every load so that itemList matches items. A reload from the
        // callback re-inits the whole list.
        FileUtil.loadConfig(xmlPath_BigWheel, ref BigWheelConfigDates, OnCfgUpdateResult);
        foreach (BigWheelData data in BigWheelConfigDates)
        {
            data.Init();
        }
    }
    private void OnCfgUpdateResult(string param)
    {
        // Only a callback naming this table's path triggers a reload.
        if (param == xmlPath_BigWheel)
        {
            LoadBigWheelConfigXml();
        }

    }

    //读取大轮盘附加奖励XML
    private void LoadBigWheelAddConfigXml()
    {
        FileUtil.loadConfig(xmlPath_BigWheelAddReward, ref bigWheelAddConfigDates, OnAddcfgUpdateResult);
        foreach (BigWheelAddItem data in bigWheelAddConfigDates)
        {
            data.Init();
        }
    }

    private void OnAddcfgUpdateResult(string param)
    {
        if (param == xmlPath_BigWheelAddReward)
            LoadBigWheelAddConfigXml();
    }




    //获得随机列表
    public List<BigWheelShowItem> GetNewShowItemList()
    {
        ShowItemList.Clear();
        for (int i = 0; i < BigWheelConfigDates.Count;i++)
        {
            // Works on a copy so picks can be removed without touching the row. Each row yields
            // count distinct prizes, drawn without replacement.
            List<string> itemList = new List<string>(BigWheelConfigDates[i].itemList);
            for (int j = 0; j < BigWheelConfigDates[i].count;j++)
            {
                int index = UnityEngine.Random.Range(0, itemList.Count);
                string val = itemList[index];
                itemList.RemoveAt(index);
                // The row's rate is shared evenly by its picks, so rate 30 over count 3 gives each
                // slot 10.
                float rate = BigWheelConfigDates[i].rate / BigWheelConfigDates[i].count;
                // Each entry has the form id_count.
                int itemID = int.Parse(val.Split('_')[0]);
                int count = int.Parse(val.Split('_')[1]);
                int type = BigWheelConfigDates[i].type;
                BigWheelShowItem bigItem = new BigWheelShowItem();
                bigItem.Init(itemID, rate, count, type);
                ShowItemList.Add(bigItem);
            }
        }
        //将集满的Item调到第一个显示
        int fixIndex = 0;
        // Moves the first type-3 prize to slot 0. With none, fixIndex stays 0 and the order is
        // kept.
        for (int j = 0; j < ShowItemList.Count;j++)
        {
            if(ShowItemList[j].type == 3)
            {
                fixIndex = j;
                break;
            }
        }
        if(fixIndex != 0)
        {
            BigWheelShowItem fixItem = ShowItemList[fixIndex];
            // Removing and then inserting at 0 shifts each earlier prize down by one slot.
            ShowItemList.Remove(fixItem);
            ShowItemList.Insert(0, fixItem);
        }
        return ShowItemList;
    }

    //根据概率获得单抽的Index
    public int GetFreeBetIndex()
    {
        //获得Item列表
        if (ShowItemList.Count > 0)
        {
            // Random.Range with int bounds gives 0 to 99. Rates are summed slot by slot until the
            // total reaches the roll.
            float rate = UnityEngine.Random.Range(0, 100);
            float tempRate = ShowItemList[0].rate;
            for (int i = 0; i < ShowItemList.Count; i++)
            {
                if (tempRate >= rate)
                {
                    // A free draw never returns slot 0. A roll covered by slot 0 breaks out and
                    // returns 1, and so does a roll above all summed rates. With rates 5, 10, 20:
                    // roll 3 gives 1, roll 12 gives 1, and roll 20 gives 2.
                    if(i != 0)
                    {
                        if (i < ShowItemList.Count)
                            return i;
                        else
                            return 1;
                    }
                        else
                        break;

                }

                // Adds the next slot's rate, or 0 past the end.
                tempRate += i + 1 < ShowItemList.Count ? ShowItemList[i + 1].rate : 0;
            }
        }
        return 1;
    }

    public int GetRandBetIndex()
    {
        //获得Item列表
        if (ShowItemList.Count > 0)
        {
            // Uses the same cumulative walk as GetFreeBetIndex, except slot 0 can be returned:
            // with rates 5, 10, 20, roll 3 gives 0. A roll above the summed rates, or an empty
            // list, returns 1.
            float rate = UnityEngine.Random.Range(0, 100);
            float tempRate = ShowItemList[0].rate;
            for (int i = 0; i < ShowItemList.Count; i++)
            {
                if (tempRate >= rate)
                {
                    if (i < ShowItemList.Count)
                        return i;
                    else
                        return 1;
                }

                tempRate += i + 1 < ShowItemList.Count ? ShowItemList[i + 1].rate : 0;
            }
        }
        return 1;
    }

    //获得十连奖励
    public void GetPayAddReward()
    {
        // Reads the capped counter. BigWheelUI.DoTenBetAni increments it before the spin, so the
        // first paid ten-spin reads 0 and gets entry 0.
        int index = PayTenBetTimes;
        if (index < 0)
        {
            Debug.Log("Index----------------:"+index);
            return;
        }
           
        BigWheelAddItem tempData = bigWheelAddConfigDates[index];
        // The clone is only for display in BetAddRewardUI. AddItem is what grants the reward.
        Item itemNew = ItemManager.instance.CloneItem(tempData.itemId, tempData.count);
        ItemManager.instance.AddItem(tempData.itemId, tempData.count);
        BetAddRewardUI.ShowUI(itemNew);
    }

    public bool IsFreeOneBet()
    {
        return true;
    }


    //获得大轮盘的免费冷却时间
    public DateTime NextNormalBetTime
    {
        // Stored in a fixed text format, which the getter parses back with DateTime.ParseExact.
        set { PlayerUtils.Save("NextNormalBetTime", value.ToString("MM/dd/yyyy HH:mm:ss.fff")); }
        get
        {
                // With nothing saved, the default is the current time, so the cooldown reads as
                // already over. Parsing uses the setter's format.
                DateTime nextTime = DateTime.ParseExact(PlayerUtils.GetString("NextNormalBetTime", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff")), "MM/dd/yyyy HH:mm:ss.fff", CultureInfo.CurrentCulture);
            return nextTime;
        }
    }

    //获得大轮盘的免费冷却时间
    public DateTime NextAdvancedBetTime
    {
        set { PlayerUtils.Save("NextAdvancedBetTime", value.ToString("MM/dd/yyyy HH:mm:ss.fff")); }
        get
        {
            // Follows the same storage rule as NextNormalBetTime, under its own key.
            DateTime nextTime = DateTime.ParseExact(PlayerUtils.GetString("NextAdvancedBetTime", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff")), "MM/dd/yyyy HH:mm:ss.fff", CultureInfo.CurrentCulture);
            return nextTime;
        }
    }

    //是否有免费次数
    public bool IsHaveFreeBetChance()
    {
        // True when either cooldown has passed.
        if (DateTime.Now > NextAdvancedBetTime || DateTime.Now > NextNormalBetTime)
        {
            return true;
        }
        return false;
    }

    //是否显示附加奖励
    public bool IsShowModel()
    {
        // The model shows while the next bonus index stays below Count - 2. With 10 entries,
        // counter -1 gives 0 < 8, which is true, and counter 7 gives 8 < 8, which is false.
        if (PayTenBetTimes + 1 < bigWheelAddConfigDates.Count - 2)
            return true;
        return false;
    }

    public int NormalPayConfig
    {
        // Pay config ids passed to GameHelper.dealPay and PayCostTip by BigWheelUI.
        get { return 33; }
    }

    public int AdvancedPayConfig
    {
        get { return 34; }
    }

    //获得10连奖励itemID列表 pCout默认是1
    public List<Item> GetBetReward(int index,int pCount = 1,bool isFree = true)
    {
        List<Item> items = new List<Item>();
        // The first reward is the landed slot itself. Any further rewards are fresh draws.
        BigWheelShowItem data = ShowItemList[index];
        Item singleItem = new Item();
        singleItem.itemId = data.itemId;
        singleItem.Count = data.count;
        items.Add(singleItem);
        //获得+前面奖励
        int getIndex = 0;
        // Makes pCount - 1 extra draws, so pCount 10 gives the landed prize plus 9. Free draws go
        // through GetFreeBetIndex and so never add slot 0.
        for (int i = 0; i < pCount - 1; i++)
        {
            if (isFree)
            {
                getIndex = GetFreeBetIndex();
            }
            else
            {
                getIndex = GetRandBetIndex();
            }
            Item currentItem = new Item();
            BigWheelShowItem tempData = ShowItemList[getIndex];
            currentItem.Count = tempData.count;
            currentItem.itemId = tempData.itemId;
            items.Add(currentItem);
        }

        return items;
    }


}
