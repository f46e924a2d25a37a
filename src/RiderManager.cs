using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

/// <summary>
/// 坐骑管理。坐骑配置来自riderAttrCfg，按itemId（930起）存放；是否拥有和等级在ItemManager里，
/// 当前装备的坐骑存在PlayerUtils里（equip_rider，-1为没有装备）
/// </summary>
public class RiderManager
{
    const string Rider_Attr_Config_Name = "riderAttrCfg";
    /// <summary>
    /// 第一个坐骑的id，坐骑id从这里连续往后排
    /// </summary>
    public const int Rider_Start_Id = (int)ItemID.Rider;

    Dictionary<int, Rider> riderMap = new Dictionary<int, Rider>();
    private static RiderManager _instance;

    /// <summary>
    /// 试用中的坐骑不记到RiderIdBackup里
    /// </summary>
    public bool is_OnTrial = false;

    public UnityEvent OnRiderUpgradeEvent = new UnityEvent();
    public UnityEvent OnRiderUnlockEvent = new UnityEvent();

    public static RiderManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RiderManager();
            }
            return _instance;
        }
    }

    private RiderManager()
    {
        LoadAttrRiderCfg();
    }

    /// <summary>
    /// 启动时调用。上次退出时装备的是试用坐骑（没有买），换回备份的自己的坐骑
    /// </summary>
    public static void Initialize()
    {
        int riderId = instance.curRiderId;
        if (riderId > 0 && ItemManager.instance.GetItem(riderId).Count <= 0)
        {
            instance.curRiderId = instance.RiderIdBackup;
        }
    }

    /// <summary>
    /// 当前装备的坐骑，-1为没有装备
    /// </summary>
    public int curRiderId
    {
        get
        {
            return PlayerUtils.GetInt("equip_rider", -1);
        }
        set
        {
            if (curRiderId != value)
            {
                PlayerUtils.Save("equip_rider", value);
            }
            // 试用的坐骑不记，备份里一直是玩家自己的坐骑
            if (!is_OnTrial)
            {
                RiderIdBackup = value;
            }
        }
    }

    /// <summary>
    /// 玩家自己的（不是试用的）最后装备的坐骑
    /// </summary>
    public int RiderIdBackup
    {
        get
        {
            return PlayerUtils.GetInt("equip_rider_backup", -1);
        }
        set
        {
            if (RiderIdBackup != value)
            {
                PlayerUtils.Save("equip_rider_backup", value);
            }
        }
    }

    void LoadAttrRiderCfg()
    {
        List<Rider> riderList = new List<Rider>();
        FileUtil.loadConfig<List<Rider>>(Rider_Attr_Config_Name, ref riderList, OnCfgUpdate, false);
        if (riderList == null || riderList.Count == 0)
        {
            Debug.LogError("加载坐骑配置文件出错");
            return;
        }

        riderMap.Clear();
        int max = riderList.Count;
        for (int i = 0; i < max; i++)
        {
            Rider tmp = riderList[i];
            if (tmp.riderLevelIds == null)
            {
                tmp.riderLevelIds = new List<int>();
            }
            tmp.Init();
            riderMap[tmp.itemId] = tmp;
        }
    }

    public void OnCfgUpdate(string cfgName)
    {
        if (cfgName == Rider_Attr_Config_Name)
        {
            LoadAttrRiderCfg();
        }
    }

    /// <summary>
    /// 取坐骑配置。小于930的当作索引（0是930），没有的返回null
    /// </summary>
    public Rider getRider(int riderId)
    {
        if (riderId >= 0 && riderId < Rider_Start_Id)
        {
            riderId += Rider_Start_Id;
        }
        Rider rider;
        if (riderMap.TryGetValue(riderId, out rider))
        {
            return rider;
        }
        return null;
    }

    /// <summary>
    /// 当前装备的坐骑
    /// </summary>
    public Rider getRider()
    {
        return getRider(curRiderId);
    }

    public int RiderCount
    {
        get
        {
            return riderMap.Count;
        }
    }

    public int getRiderCount()
    {
        return RiderCount;
    }

    /// <summary>
    /// 坐骑都有了：买过坐骑礼包（130）或者每个坐骑都有
    /// </summary>
    public bool isAllRiderGot()
    {
        if (ItemManager.instance.GetItem((int)ItemID.坐骑收集续费).Count > 0)
            return true;
        return IsAllRiderGogInRiderPackage();
    }

    /// <summary>
    /// 坐骑礼包里的坐骑（930起的每个坐骑）是否都有了，不看礼包本身
    /// </summary>
    public bool IsAllRiderGogInRiderPackage()
    {
        int maxRiderCount = RiderCount;
        for (int i = 0; i < maxRiderCount; i++)
        {
            if (ItemManager.instance.GetItem(Rider_Start_Id + i).Count <= 0)
            {
                return false;
            }
        }
        return true;
    }

    public List<int> getNotBuyList()
    {
        List<int> notBuyList = new List<int>();
        foreach (KeyValuePair<int, Rider> kvp in riderMap)
        {
            if (!kvp.Value.isGet())
            {
                notBuyList.Add(kvp.Key);
            }
        }
        notBuyList.Sort();
        return notBuyList;
    }

    /// <summary>
    /// 坐骑id转成索引，930是0；getRiderId反过来
    /// </summary>
    public int getRiderIndex(int riderId)
    {
        return riderId - Rider_Start_Id;
    }

    public int getRiderId(int index)
    {
        return index + Rider_Start_Id;
    }

    /// <summary>
    /// 当前等级已经付过的升级次数，每一级从1开始（换了等级就是新的key）
    /// </summary>
    public int getRiderUpgradeCount(int riderID)
    {
        Item tmpRider = ItemManager.instance.GetItem(riderID);
        return PlayerUtils.GetInt("rider_upgrade_count_" + riderID + "_" + tmpRider.Level, 1);
    }

    public void setRiderUpgradeCount(int riderID, int count)
    {
        Item tmpRider = ItemManager.instance.GetItem(riderID);
        PlayerUtils.Save("rider_upgrade_count_" + riderID + "_" + tmpRider.Level, count);
    }

    /// <summary>
    /// 战斗力，fightValue里按等级取（1级取第一个），超过的按最后一个
    /// </summary>
    public int GetFightValue(int riderId)
    {
        Rider tmpRider = getRider(riderId);
        if (tmpRider == null)
        {
            return 0;
        }
        string[] pw = tmpRider.fightValue.Split(',');
        int level = Mathf.Clamp(tmpRider.Iitem.Level, 1, pw.Length);
        int value;
        int.TryParse(pw[level - 1], out value);
        return value;
    }
}
