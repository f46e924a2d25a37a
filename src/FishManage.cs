/*
 * Holds per-species fish settings loaded from the FishAttr config, with prices and total stored
 * weight saved per item id through PlayerUtils. FishData is one caught fish whose weight and
 * length are rolled within its species' bounds. FishManager is a lazily created singleton: it keys
 * configs by itemID, rerolls prices, keeps the caught fish grouped by item id, and notifies
 * registered callbacks whenever a species' stored weight is assigned.
 */
using System.Collections.Generic;
using UnityEngine;
/**
 * @file FishManage.cs
 * @brief 钓鱼管理类
 * */
/// <summary>
/// 鱼数据结构
/// </summary>

public class FishConfig
{
    public int itemID = GameConstant.ID_1200;
    /// <summary>
    /// 金币显示
    /// </summary>
    public int coinNumberShow;

    /// <summary>
    /// 金币数量
    /// </summary>
    public int coinNumber;
    /// <summary>
    /// 最低长度
    /// </summary>
    public float lengthMin = 40;
    /// <summary>
    /// 最大长度
    /// </summary>
    public float lengthMax = 50;
    /// <summary>
    /// 最低重量
    /// </summary>
    public float weightMin = 40;
    /// <summary>
    /// 最大重量
    /// </summary>
    public float weightMax = 50;
    /// <summary>
    /// 价格最低值
    /// </summary>
    public int priceMin;
    /// <summary>
    /// 价格最高值
    /// </summary>
    public int priceMax;
    /// <summary>
    /// 品质
    /// </summary>
    public int Quality;
    /// <summary>
    /// 鱼儿出现的船级概率
    /// </summary>
    public string probabilityWithShipLevel;
    private Item _item;
    /// <summary>
    /// The setting is an underscore-separated list indexed directly by level from 0, so level must
    /// be less than the number of entries. For example, "0.1_0.3_0.5" gives 0.3 for level 1. An
    /// empty setting or an unparseable entry yields 0.
    /// </summary>
    public float getProbalityByShipLevel(int level)
    {
        if (!string.IsNullOrEmpty(probabilityWithShipLevel))
        {
            string[] probs = probabilityWithShipLevel.Split(new char[] { '_' });
            float prob = 0;
            if (float.TryParse(probs[level], out prob))
            {
                return prob;
            }
            else
            {
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// Until a price has been saved, both current and previous price read as priceMin.
    /// </summary>
    public int getCurrentPrice()
    {
        return PlayerUtils.GetInt("fish_price_"+itemID, priceMin);
    }
    public void setCurrentPrice(int price)
    {
        PlayerUtils.Save("fish_price_" + itemID, price);
    }
    public void setPreviousPrice(int price)
    {
        PlayerUtils.Save("fish_price_previous_" + itemID, price);
    }

    public int getPreviousPrice()
    {
        return PlayerUtils.GetInt("fish_price_previous_" + itemID, priceMin);
    }

    /// <summary>
    /// Stored weight accumulates per species. Every assignment, even of an unchanged value, fires
    /// FishManager's weight callbacks.
    /// </summary>
    public float weight
    {
        get { return PlayerUtils.GetFloat("fish_weigh_" + itemID, 0); }
        set { PlayerUtils.Save("fish_weigh_" + itemID, value); FishManager.instance.upgradeWeight(); }
    }
    /// <summary>
    /// The item is fetched once and then cached, so later changes to itemID do not update it.
    /// </summary>
    public Item Iitem
    {
        get
        {
            if (_item == null)
            {
                _item = ItemManager.instance.GetItem(itemID);
            }
            return _item;
        }
    }
    public void init()
    {

    }
}
/// <summary>
/// 鱼数据2
/// </summary>
public class FishData
{

   
    public int itemID;
    private FishConfig _fc;
    /// <summary>
    /// Looked up lazily and cached; it is null when no config has that item id, and init then fails
    /// on the first bound it reads.
    /// </summary>
    public FishConfig FfishConfig
    {
        get
        {
            if (_fc == null)
            {
                _fc = FishManager.instance.getFishConfigByItemID(itemID);
            }
            return _fc;
        }
    }
    public float weight;
    public float length;

    public void init(int itemID)
    {
        this.itemID = itemID;
        // Random.Range with floats can return either bound, so a fish can weigh exactly weightMin
        // or weightMax.
        weight =Random.Range(FfishConfig.weightMin, FfishConfig.weightMax);
        length = Random.Range(FfishConfig.lengthMin, FfishConfig.lengthMax);
    }
}
public class FishManager
{
    private const string c_pathFilename = "FishAttr";
    private static FishManager s_instance;
    private CallBack_Void m_callback;

    public void upgradeWeight()
    {
        if (m_callback != null)
        {
            m_callback();
        }
    }
    public void addListener(CallBack_Void callback)
    {
        m_callback += callback;
    }
    public void removeListener(CallBack_Void callback)
    {
        m_callback -= callback;
    }
    private Dictionary<int, FishConfig> m_dictFish = new Dictionary<int, FishConfig>();
    /// <summary>
    /// Created on first access, which also loads the config synchronously.
    /// </summary>
    public static FishManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new FishManager();
                s_instance.init();

            }
            return s_instance;
        }
    }

    private void init()
    {
        LoadConfig();
    }

    /// <summary>
    /// Rebuilds the map from scratch. The reload callback calls this again only when the updated
    /// config name matches. Dictionary.Add throws if two configs share an itemID.
    /// </summary>
    private void LoadConfig()
    {
        m_dictFish.Clear();
        List<FishConfig> listFish = new List<FishConfig>();
        FileUtil.loadConfig<List<FishConfig>>(c_pathFilename,ref listFish, OnCfgUpdateResult, false);
        foreach (FishConfig config in listFish)
        {
            config.init();
            m_dictFish.Add(config.itemID, config);
        }
    }
    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName.Equals(c_pathFilename))
        {
            LoadConfig();
        }
    }
    /// <summary>
    /// 获取鱼信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public FishConfig getFishConfigByItemID(int id)
    {
        if (m_dictFish.ContainsKey(id))
        {
            return m_dictFish[id];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 获取全部鱼
    /// </summary>
    /// <returns></returns>
    public List<FishConfig> getFishConfigList() 
    {
        List<FishConfig> list = new List<FishConfig>();
        foreach (KeyValuePair<int,FishConfig> item in m_dictFish)
        {
            list.Add(item.Value);
        }
        return list;
    }
    /// <summary>
    /// 产生随机定价
    /// </summary>
    public void randomFishPrice()
    {
        foreach (KeyValuePair<int,FishConfig> item in m_dictFish)
        {
            item.Value.setPreviousPrice(item.Value.getCurrentPrice());
            item.Value.setCurrentPrice(Random.Range(item.Value.priceMin,item.Value.priceMax));
        }
    }

    /// <summary>
    /// Caught fish grouped by item id. It stays null until clearFishData, addFishData or
    /// addFishWeight creates it, so the getters and getAllFishWeight need one of those to run
    /// first.
    /// </summary>
    public Dictionary<int, List<FishData>> m_dictFishData;
    /// <summary>
    /// 获取存储的鱼的数据
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, List<FishData>> getFishDataData()
    {
        return m_dictFishData;
    }
    public void clearFishData()
    {
        if (m_dictFishData == null)
        {
            m_dictFishData = new Dictionary<int, List<FishData>>();
        }
        else
        {
            m_dictFishData.Clear();
        }
        
    }
    /// <summary>
    /// 通过id 获取某种鱼的数据
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public List<FishData> getFishDataListByItemID(int itemID)
    {
        if (m_dictFishData.ContainsKey(itemID))
        {
            return m_dictFishData[itemID];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 添加鱼的存储数据
    /// </summary>
    /// <param name="index"></param>
    public void addFishData(int index)
    {
        int itemID = GameConstant.ID_1200 + index-1;
        FishData fd = new FishData();
        fd.init(itemID);
        if (m_dictFishData == null)
        {
            m_dictFishData = new Dictionary<int, List<FishData>>();
        }
        if (!m_dictFishData.ContainsKey(itemID))
        {
            m_dictFishData.Add(itemID, new List<FishData>());
        }
        m_dictFishData[itemID].Add(fd);
    }
    /// <summary>
    /// 增加鱼存储重量
    /// </summary>
    public void addFishWeight()
    {
        if (m_dictFishData == null)
        {
            m_dictFishData = new Dictionary<int, List<FishData>>();
        }
        foreach (KeyValuePair<int,List<FishData>> fd in m_dictFishData)
        {
            foreach (FishData f in fd.Value)
            {
                f.FfishConfig.weight+= f.weight;
            }
        }
    }

    /// <summary>
    /// Sums the rolled weights of the fish currently held, not the saved totals.
    /// </summary>
    public float getAllFishWeight()
    {
        
        float weightCount = 0;
        foreach (KeyValuePair<int, List<FishData>> fd in m_dictFishData)
        {
            foreach (FishData f in fd.Value)
            {
                weightCount += f.weight;
            }
        }
        return weightCount;
    }
}
