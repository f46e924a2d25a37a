using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Snapshot of one VIP level's display data. The constructor fills only the identity, reward,
/// duration and icon fields from a VipLevelMessage.
/// </summary>
public class VIPPanelShowMessage
{
    public int levelID;
    public string levelName;
    public List<Item> dailyRewards;
    public List<string> showMessages;
    public string time;
    public string iconName;
    public string vipNameSpriteName;
    public string adPriceSpriteName;
   
    /// <summary>
    /// dailyRewards shares the list object returned by getVipProps. It is null unless Init has run
    /// on the message first.
    /// </summary>
    public VIPPanelShowMessage(VipLevelMessage message)
    {
        levelID = message.level;
        levelName = message.name;
        dailyRewards = message.getVipProps();
        // A positive time is shown as that many days with a day suffix. Zero or a negative value
        // gets the lifetime label, matching the "0 终身" note on VipLevelMessage.time.
        time = message.time > 0 ? message.time + "天" : "终身";
        iconName = message.IconName;
    }   
   
}
/// <summary>
/// Purchase prompt for the next VIP level. It registers itself as a static singleton in Awake, and
/// Show reaches it through that reference.
/// </summary>
public class UI_VIPPurchasePanel : MonoBehaviour
{
    public const string Name = "VIPPurchasePanel";
    private string vipName;
    public UnityEngine.UI.Text message;
    public UnityEngine.UI.Text labVipName;

    static UI_VIPPurchasePanel _instance;

    /// <summary>
    /// Show depends on ShowPanel having brought the panel to life so that Awake has set _instance.
    /// Otherwise instance is null and the ShowPage call throws.
    /// </summary>
    public static void Show(string vipName,int depth=-1)
    {
        if (depth < 0)
        {
            // With no explicit depth, the panel is placed 500 above the current top panel so it
            // draws over everything already open.
            depth = UIManager.instance.GetTopPanelZ() + 500;
        }
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage(vipName);
     
    }

    private void ShowPage(string vipName)
    {
		this.vipName = vipName;
        Flush();
    }

    private void Flush()
    {
        // The bracketed hex codes colour each segment of the text, and [-] closes them. Only
        // vipName is shown in the highlight colour.
        message.text = "[77574D]您当前未获得该特权，\n是否升级为[-][D90303]" + vipName + "[-][77574D]?[-]";
		labVipName.text = vipName;
    }

    /// <summary>
    /// Callback passed to PaymentManager.StartBuyItem. On success it raises the VIP item, closes
    /// the panel and shows a congratulation built from getMessage. getMessage ignores its level
    /// argument and reads the entry keyed 1.
    /// </summary>
    public void OnBuyResult(bool result, int param1, int param2)
    {
        if (result)
        {
            VIPManager.levelUp();
            UIManager.instance.HidePanel(Name, false);
            UIManager.instance.showAlertTip("恭喜您已经升级为：" + VIPManager.getMessage(VIPManager.getVipLevel()).vipName + "!");
        }
        else
        {
            UIManager.instance.showAlertTip("购买VIP失败！");
        }
    }

    public void OnClickCloseButton()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnClickPurchaseVIPButton()
    {

        // The pay intent is logged before the purchase starts, both for the level one above the
        // current VIP item count.
        LogSender.SaveIntentPayInfo(PayReason.提升VIP等级, (int)ItemID.VIP等级, VIPManager.getVipLevel() + 1, -1, PayPos.VIP界面, "");
        PaymentManager.instance.StartBuyItem(-1, (int)ItemID.VIP等级, VIPManager.getVipLevel() + 1, OnBuyResult);
    }

    void OnClose()
    {
        OnClickCloseButton();
    }

    public static UI_VIPPurchasePanel instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

}

/// <summary>
/// Thin wrappers over the debug logger. The leading flag is true for page events and false for
/// button events, and the enum value is sent as an int.
/// </summary>
public class VIPDebugLog
{
    public static void SendButtonLog(VIPButtonID btnId)
    {
        AldeniaManager.instance.logSender.SendDebugLog(false, (int)btnId, "");
    }

    public static void SendPageLog(VIPPageID pageId)
    {
        AldeniaManager.instance.logSender.SendDebugLog(true, (int)pageId, "");
    }
}
public enum VIPPageID
{
    VIP界面 = 15,
}

public enum VIPButtonID
{
    VIP领取按钮 = 19,
}

/// <summary>
/// Static store of VIP level configs keyed by level, plus helpers over the VIP item and per-day
/// PlayerUtils counters. Init must run before TryShowVipRewardUI, and before
/// VipMessage.dealSuccess, because both call through mInf.
/// </summary>
public class VIPManager
{

    const string CFG_NAME = "VipCfg";
    public static VIPInf mInf;


    /// <summary>
    /// Shared by every static method here. It is filled only by LoadCfg.
    /// </summary>
    private static Dictionary<int, VipMessage> messages = new Dictionary<int, VipMessage>();

    public static void Init(VIPInf inf)
    {
        mInf = inf;

        LoadCfg();
    }

    /// <summary>
    /// loadConfig receives OnCfgUpdateResult as a callback, so a later update of this config
    /// reloads the dictionary. An empty or null result skips the Clear, which keeps the earlier
    /// entries.
    /// </summary>
    static void LoadCfg()
    {
        List<VipMessage> list = new List<VipMessage>();
        FileUtil.loadConfig<List<VipMessage>>(CFG_NAME,
            ref list, OnCfgUpdateResult);
        if (list != null && list.Count > 0)
        {
            messages.Clear();
            int num = list.Count;
            for (int index = 0; index < num; index++)
            {
                VipMessage message = list[index];
                message.Init();
                // Dictionary.Add throws on a duplicate level, which stops the load partway after
                // the Clear.
                messages.Add(message.level, message);
            }

        }
    }

    /// <summary>
    /// Reloads only when the updated config name matches, so other configs that use the same
    /// callback are ignored.
    /// </summary>
    public static void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == CFG_NAME)
        {
            LoadCfg();
        }
    }

    /// <summary>
    /// The level argument is unused; the entry keyed 1 is always returned. If the config holds no
    /// level 1, the indexer throws KeyNotFoundException.
    /// </summary>
    public static VipMessage getMessage(int level = -1)
    {

        return messages[1];
    }


    /// <summary>
    /// The VIP level is stored as the item's Count, not its Level. Level serves as a per-level
    /// allowance in the resurrection checks.
    /// </summary>
    public static int getVipLevel()
    {
        Item item = ItemManager.instance.GetItem(ItemID.VIP等级);
        return item.Count;
    }

    public static bool levelUp()
    {
        Item item = ItemManager.instance.GetItem(ItemID.VIP等级);
        // Passes 1 minus the current count. For example, a count of 0 passes 1 and a count of 1
        // passes 0, so the intent is a count of exactly 1.
        ItemManager.instance.AddItem((int)ItemID.VIP等级, 1 - item.Count);
        ItemManager.instance.UpgradeItemTo((int)ItemID.VIP等级, 1);
        return true;
    }

    public static bool HasVip()
    {
        Item item = ItemManager.instance.GetItem(ItemID.VIP等级);
        return item.Count > 0;
    }

    /// <summary>
    /// 是否有下个等级
    /// </summary>
    public static bool hasNextLevel(int level)
    {
        Item item = ItemManager.instance.GetItem(ItemID.VIP等级);
        // The level parameter is ignored. With 3 configs, a count of 2 gives true and a count of 3
        // gives false.
        return messages.Count > item.Count;
    }

    public static int getMinLevel()
    {
        return 0;
    }

    /// <summary>
    /// The max level is the number of loaded configs, so it is 0 before LoadCfg finds any.
    /// </summary>
    public static int getMaxLevel()
    {
        return messages.Count;
    }

    /// <summary>
    /// 今天是否已经领取vip奖励
    /// </summary>
    public static bool isTodayHasCollected(int level)
    {
        DateTime dt = DateTime.Now;
        // Month and day are not zero-padded. Combined with the level in the key, the flag is
        // tracked per level per calendar day, and a new day starts unset.
        string today = dt.Year + "_" + dt.Month + "_" + dt.Day;
        int collectionVal = PlayerUtils.GetInt("collection_vip_reward_" + today + "_" + level, 0);
        return collectionVal > 0;
    }

    /// <summary>
    /// 设置今天领取了vip奖励
    /// </summary>
    public static void setTodayHasCollected(int level = 0, bool isCollection = true)
    {
        DateTime dt = DateTime.Now;
        string today = dt.Year + "_" + dt.Month + "_" + dt.Day;
        // Saving 0 through isCollection false clears the flag for the day.
        PlayerUtils.Save("collection_vip_reward_" + today + "_" + level, isCollection ? 1 : 0);
    }

    /// <summary>
    /// 复活
    /// </summary>
    public static bool canResurrect()
    {
        Item item = ItemManager.instance.GetItem(ItemID.VIP等级);
        if (item.Count > 0)
        {
            DateTime dt = DateTime.Now;
            // The bare date string is the key here, so this counter is shared by everything stored
            // under that day key.
            string today = dt.Year + "_" + dt.Month + "_" + dt.Day;
            int collectionVal = PlayerUtils.GetInt(today, 0);
            // Resurrections per day are capped by the VIP item's Level. A Level of 2 allows tries
            // while the day's count is 0 or 1.
            if (collectionVal < item.Level)
                return true;

        }
        return false;
    }

    public static void AddResurrectd()
    {
        DateTime dt = DateTime.Now;
        string today = dt.Year + "_" + dt.Month + "_" + dt.Day;
        // Adds one to the same date-keyed counter that canResurrect reads.
        int collectionVal = PlayerUtils.GetInt(today, 0);
        PlayerUtils.Save(today, collectionVal + 1);
    }

    public static bool canResurrection()
    {
        Item item = ItemManager.instance.GetItem(ItemID.VIP等级);
        if (item.Count > 0)
        {
            // This counter has no date in its key, so it only falls back to zero through
            // ResetResurrectNum.
            int val = PlayerUtils.GetInt("ResurrectionNum", 0);
            if (val < item.Level)
                return true;
        }
        return false;
    }

    public static void AddRessurectionNum()
    {
        int val = PlayerUtils.GetInt("ResurrectionNum", 0);
        PlayerUtils.Save("ResurrectionNum", val + 1);
    }

    /// <summary>
    /// Resets the counter only while the player has VIP. It skips the save when the value is
    /// already zero.
    /// </summary>
    public static void ResetResurrectNum()
    {
        Item item = ItemManager.instance.GetItem(ItemID.VIP等级);
        if (item.Count > 0)
        {
            int val = PlayerUtils.GetInt("ResurrectionNum", 0);
            if (val != 0)
            {
                PlayerUtils.Save("ResurrectionNum", 0);
            }
        }
    }


    /// <summary>
    /// 今天是否已经使用了免费拯救伙伴
    /// </summary>
    public static bool isTodayUsedFreeSavePartner()
    {
        DateTime dt = DateTime.Now;
        string today = dt.Year + "_" + dt.Month + "_" + dt.Day;
        // The key is the prefix followed directly by the date, with no separator.
        int usedPartner = PlayerUtils.GetInt("FreeSavePartner_vip" + today, 0);
        return usedPartner > 0;
    }

    /// <summary>
    /// 设置今天使用了免费拯救伙伴
    /// </summary>
    public static void setTodayUsedFreeSavePartner(bool isUsed)
    {
        DateTime dt = DateTime.Now;
        string today = dt.Year + "_" + dt.Month + "_" + dt.Day;
        PlayerUtils.Save("FreeSavePartner_vip" + today, isUsed ? 1 : 0);
    }

    /// <summary>
    /// 是否有vip是否该显示V领取按钮
    /// </summary>
    public static void TryShowVipRewardUI()
    {
        // Both guards must pass before the interface shows the reward UI. The day flag checked is
        // the one stored for level 0.
        if (!HasVip()) return;//无VIP
        if (isTodayHasCollected(0)) return;//今日已领
        mInf.ShowVIPRewardUI();
    }




}
public enum VipBuff
{
    Coin_Add,//金币加成
    Classic_Model_Score_Add,//经典模式积分加成
    Prop_Time_Add,//道具时间加成
}

public class VIPPanel
{
    public const string Vip = "currentUI/VIPUI";
    public const string VipReward = "currentUI/VIPRewardUI";
}

/// <summary>
/// Config row for one VIP tier that also acts as pay data. dealSuccess applies a completed
/// purchase.
/// </summary>
public class VipMessage : IPayData
{
    public int level = 0;
    public string rewards = "1_2";
    public string vipName = "钻石VIP";
    public int additionId = 1;
    public int bindItemId = 100;
    public int bindItemLevel = 1;
    public int unlock;
    public int timeToRefresh = 100;

    /// <summary>
    /// Parses "id_count" pairs separated by commas. The default "1_2" gives one item with id 1 and
    /// count 2. A pair without an underscore throws IndexOutOfRange. A non-numeric part becomes 0,
    /// because TryParse overwrites the -1 start value.
    /// </summary>
    public List<Item> getRewards()
    {
        string[] arr = rewards.Split(',');
        int L = arr.Length;
        List<Item> items = new List<Item>();
        for (int index = 0; index < L; index++)
        {
            string wstr = arr[index];
            string[] wa = wstr.Split('_');
            int id = -1;
            int value = -1;
            int.TryParse(wa[0], out id);
            int.TryParse(wa[1], out value);
            Item item = new Item();
            item.Count = value;
            item.itemId = id;
            items.Add(item);
        }
        return items;
    }

    private Item _item;

    public void Init()
    {

    }

    /// <summary>
    /// Item 803 is looked up on first access and cached. Later reads return that same instance.
    /// </summary>
    public Item Iitem
    {
        get
        {
            if (_item == null)
            {
                _item = ItemManager.instance.GetItem(803);
            }
            return _item;
        }
    }

    /// <summary>
    /// Only the VIP-opening reason is handled; any other reason does nothing.
    /// </summary>
    public void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            case DealReason.开通VIP:
                {
                    // Uses the same 1-minus-count step as VIPManager.levelUp, then upgrades the
                    // item to toLevel.
                    ItemManager.instance.AddItem(803, 1 - Iitem.Count);//VIP等级
                    ItemManager.instance.UpgradeItemTo(803, toLevel);
                    string msg = "恭喜您已经升级为：" + vipName;

                    if (bindItemId > 0)
                    {
                        // The bound item is granted only if none is owned, and its name is
                        // appended to the tip. It is then raised to bindItemLevel if its Level is
                        // lower.
                        if (ItemManager.instance.GetItem(bindItemId).Count <= 0)
                        {
                            ItemManager.instance.AddItem(bindItemId, 1);
                            msg += "\n\n获得 " + ItemManager.instance.GetItem(bindItemId).name;
                        }
                        if (ItemManager.instance.GetItem(bindItemId).Level < bindItemLevel)
                        {
                            ItemManager.instance.UpgradeItem(bindItemId, bindItemLevel);
                        }
                    }
                    UIManager.instance.showAlertTip(msg);
                    // Requires VIPManager.Init to have set mInf, or this throws
                    // NullReferenceException.
                    VIPManager.mInf.GetSevenDayRewardVip();
                }
                break;
        }
    }

    public int getMaxLevel()
    {
        return 3;
    }

    public int getMinLevel()
    {
        return 1;
    }

    public int getPayConfigIDQuickUpgrade()
    {
        throw new NotSupportedException();
    }

    public int getPayConfigIDUnlock()
    {
        return unlock;
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        throw new NotSupportedException();
    }

    public bool isGet()
    {
        Item item = ItemManager.instance.GetItem(803);
        // Compares this tier's level with the count of item 803. For example, count 2 makes levels
        // 0–2 report true.
        return level <= item.Count;
    }


}

/// <summary>
/// Static purchase flow. level and callback hold one pending purchase, so a second Pay1 before the
/// result arrives replaces both.
/// </summary>
public class VIPPayManager
{
    static int level = -1;

    //购买VIP结果
    public static string m_vipInfoString = "";
    private static CallBack_Void_B callback;
    public static void Pay1(int lv, CallBack_Void_B cb)
    {
        callback = cb;
        level = lv;
        LogSender.SaveIntentPayInfo(PayReason.提升VIP等级, (int)ItemID.VIP等级, level, -1, PayPos.VIP界面, "");
        PaymentManager.instance.StartBuyItem(-1, (int)ItemID.VIP等级, level, OnBuyResult1);
    }

    public static void OnBuyResult1(bool result, int param1, int param2)
    {
        if (result)
        {
            // Grants the VIP item when none is owned, then upgrades only if the purchased level is
            // higher than the current count.
            if (ItemManager.instance.GetItem(ItemID.VIP等级).Count <= 0)
            {
                ItemManager.instance.AddItem(ItemID.VIP等级, 1);
            }
            if (VIPManager.getVipLevel() < level)
            {
                ItemManager.instance.UpgradeItemTo(ItemID.VIP等级, level);
            }
            string s = VIPManager.getMessage(level).vipName;
            // The message exists only while the callback runs and is cleared right after. A
            // callback must read m_vipInfoString synchronously.
            m_vipInfoString = "恭喜您已经升级为：" + s + "!\n";
            if (callback != null)
            {
                callback.Invoke(true);
            }

            m_vipInfoString = "";
        }
        else
        {

            UIManager.instance.showAlertTip("购买VIP失败！");
            if (callback != null)
            {
                callback.Invoke(false);
            }
        }

    }

}

/// <summary>
/// Second purchase prompt with the same panel name as UI_VIPPurchasePanel. Unlike that class, it
/// buys through GameHelper.dealPay using a VipMessage.
/// </summary>
public class VIPPurchaseUI : MonoBehaviour
{
    public const string Name = "VIPPurchasePanel";
    private string vipName;
    public UnityEngine.UI.Text message;
    public UnityEngine.UI.Text labVipName;

    static VIPPurchaseUI _instance;

    public static void Show(string vipName, int depth = -1)
    {
        if (depth < 0)
        {
            depth = UIManager.instance.GetTopPanelZ() + 500;
        }
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage(vipName);

    }

    private void ShowPage(string vipName)
    {
        this.vipName = vipName;
        Flush();
    }

    private void Flush()
    {
        message.text = "[77574D]您当前未获得该特权，\n是否升级为[-][D90303]" + vipName + "[-][77574D]?[-]";
        labVipName.text = vipName;
    }

    public void OnClickCloseButton()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnClickPurchaseVIPButton()
    {
        // With the -1 argument, getMessage still returns the config keyed 1.
        VipMessage message= VIPManager.getMessage(-1);
        GameHelper.dealPay(message, DealReason.开通VIP, PayPosCustom.VIP界面, OnPayResult);
    }

    private void OnPayResult()
    {
            UIManager.instance.HidePanel(Name, false);
    }

    void OnClose()
    {
        OnClickCloseButton();
    }

    public static VIPPurchaseUI instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

}

public class VipHelp
{
    /// <summary>
    /// Same "id_count" format as VipMessage.getRewards, but int.Parse throws on a non-numeric part.
    /// Items come from CloneItem instead of being constructed directly.
    /// </summary>
    public static List<Item> changeStringToItems(string str)
    {
        List<Item> items = new List<Item>();
        string[] itemsStr = str.Split(',');
        foreach (string temp in itemsStr)
        {
            string[] tempArray = temp.Split('_');
            Item item = ItemManager.instance.CloneItem(int.Parse(tempArray[0]), int.Parse(tempArray[1]));
            items.Add(item);
        }
        return items;
    }

    public static List<string> changeStringToStrings(string str)
    {
        List<string> messages = new List<string>();
        // Splits on '#'. An empty input gives a single empty string, not an empty list.
        messages.AddRange(str.Split('#'));
        return messages;
    }

    public static DateTime getToday()
    {
        // Local date at midnight, with the time of day dropped.
        DateTime now = System.DateTime.Now;
        return new DateTime(now.Year, now.Month, now.Day);
    }





}

/// <summary>
/// Serializable config row for one VIP level. Init must run before getVipProps to turn
/// Daily_Props_Str into items.
/// </summary>
[Serializable]
public class VipLevelMessage : IComparable
{
    public int level;//等级
    public string name;//vip名称
    public int time;//时间	0 终身
    public int payItemId;//	对应货币
    public string Daily_Props_Str;//对应道具
    public int additionId;
    public int priceEarnTotal = 8888;
    public string IconName;
    private List<Item> _Vip_Props;

    public void Init()
    {
        _Vip_Props = new List<Item>();
        // The list created on the line before is replaced by the parsed result. A malformed
        // Daily_Props_Str throws here.
        _Vip_Props = VipHelp.changeStringToItems(Daily_Props_Str);
        Debug.Log(showMessage());
    }

    public string showMessage()
    {
        return "VIP等级为：" + level + "级\t名称是：" + name + "\t" + Daily_Props_Str;
    }

    public List<Item> getVipProps()
    {
        return _Vip_Props;
    }



    /// <summary>
    /// Orders by level ascending. A null or non-VipLevelMessage argument returns 1, which places
    /// this object after it.
    /// </summary>
    public int CompareTo(object obj)
    {
        VipLevelMessage vipObj = obj as VipLevelMessage;
        if (vipObj == null)
        {
            return 1;
        }
        return this.level.CompareTo(vipObj.level);
    }
}
/// <summary>
/// Hooks the host game provides to the VIP code. ShowVIPRewardUI is called from TryShowVipRewardUI
/// and GetSevenDayRewardVip from VipMessage.dealSuccess.
/// </summary>
public interface VIPInf
{
    bool GetShowFingerInButton();
    bool GetCloseAllColliderInVIPUI();

    GameObject RefreshModel(int itemId, int level, bool isNew, out string levelFlag, out bool isDefault);
    string GetAdditionDesc(int additionId);

    void GetSevenDayRewardVip();

    void ShowVIPRewardUI();
}
