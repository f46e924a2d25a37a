/*
 * Singleton that loads FlyEquipmentData rows from the FlyEquipmentConfig file into a map keyed by
 * itemId and tracks which craft is equipped. The equipped id and a backup owner id live in
 * PlayerUtils storage, and the setter copies each non-trial equip into the backup so Initialize
 * can fall back to it when the equipped item is no longer held. Lookups and ownership scans treat
 * craft ids as ItemIDCustom.FlyEquipment plus a 0-based offset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FlyEquipmentManager
{
    public const string CONFIGNAME = "FlyEquipmentConfig";

    private static FlyEquipmentManager _instance;

    public static FlyEquipmentManager instance
    {
        get
        {
            // Created on first access; this is a plain class, not a MonoBehaviour.
            if (_instance == null)
            {
                _instance = new FlyEquipmentManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 当前装备飞行器
    /// </summary>
    public int CurFlyEquipment
    {
        get
        {
            // -1 when nothing has been saved yet.
            return PlayerUtils.GetInt("equip_fly", -1);
        }
        set
        {
            // Skips the save when unchanged, so a repeated set never touches the backup either.
            if (CurFlyEquipment == value)
            {
                return;
            }
            PlayerUtils.Save("equip_fly", value);
            // A trial equip changes only the current id, leaving the backup on the last owned
            // craft.
            if (!is_OnTrial)
            {
                FlyEquipmentBackup = value;
            }
        }
    }

    /// <summary>
    /// 用于记录所有者
    /// </summary>
    public int FlyEquipmentBackup
    {
        get
        {
            return PlayerUtils.GetInt("equip_fly_backup", -1);
        }
        set
        {
            if (FlyEquipmentBackup == value)
            {
                return;
            }
            PlayerUtils.Save("equip_fly_backup", value);
        }
    }

    public Dictionary<int, FlyEquipmentData> m_FlyEquipmentMap = new Dictionary<int, FlyEquipmentData>();
    public int FlyEquipmentCount { get { return m_FlyEquipmentMap.Count; } }

    /// <summary>
    /// While true, CurFlyEquipment changes are not mirrored into the backup.
    /// </summary>
    public bool is_OnTrial = false;

    /// <summary>
    /// Config is loaded before the ownership check; a stored id of zero or below, including -1 for
    /// none, skips the check.
    /// </summary>
    public void Initialize()
    {
        LoadConfig();

        if (CurFlyEquipment > 0)
        {
            Item _item = ItemManager.instance.GetItem(CurFlyEquipment);
            if (_item.Count <= 0)
            {
                // With is_OnTrial false this also writes the backup onto itself, which the backup
                // setter's equality check turns into no save.
                CurFlyEquipment = FlyEquipmentBackup;
            }
        }
    }

    private void LoadConfig()
    {
        List<FlyEquipmentData> _datas = new List<FlyEquipmentData>();
        // OnCfgUpdateResult is handed over as the update callback; when this config name is
        // reported it reruns LoadConfig.
        FileUtil.loadConfig(CONFIGNAME, ref _datas, OnCfgUpdateResult, false);
        if (_datas != null && _datas.Count > 0)
        {
            int _count = _datas.Count;
            FlyEquipmentData _data;
            for (int i = 0; i < _count; i++)
            {
                _data = _datas[i];
                _data.Init();
                // An entry with an itemId already in the map replaces it, so a reload from the
                // update callback refreshes the map.
                m_FlyEquipmentMap[_data.itemId] = _data;
            }
        }
        else
        {
            Debug.LogError("wrong!");
        }
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == CONFIGNAME)
        {
            LoadConfig();
        }
    }

    public FlyEquipmentData GetFlyEquipmentData(int _itemId)
    {
        // Ids below the base are taken as offsets, so 2 becomes base + 2.
        if (_itemId < (int)ItemIDCustom.FlyEquipment)
        {
            _itemId += (int)ItemIDCustom.FlyEquipment;
        }
        if (m_FlyEquipmentMap.ContainsKey(_itemId))
        {
            return m_FlyEquipmentMap[_itemId];
        }
        Debug.LogError("未找到数据：" + _itemId);
        // Callers get null for an id that has no loaded row.
        return null;
    }

    public List<int> GetNotBuyList()
    {
        List<int> _notBuyList = new List<int>();
        int _flyEquipCount = FlyEquipmentCount;
        Item _item;

        // Checks ids base through base + Count - 1, one per loaded row: with three rows that is
        // base, base + 1 and base + 2.
        for (int i = 0; i < _flyEquipCount; i++)
        {
            _item = ItemManager.instance.GetItem(i + (int)ItemIDCustom.FlyEquipment);
            if (_item.Count <= 0)
            {
                _notBuyList.Add(i + (int)ItemIDCustom.FlyEquipment);
            }
        }
        return _notBuyList;
    }

    public bool IsAllGot()
    {
        int _flyEquipCount = FlyEquipmentCount;
        Item _item;

        for (int i = 0; i < _flyEquipCount; i++)
        {
            _item = ItemManager.instance.GetItem(i + (int)ItemIDCustom.FlyEquipment);
            if (_item.Count <= 0)
            {
                return false;
            }
        }

        return true;
    }

    public float GetFlyTimeValueByID(int _flyId)
    {
        FlyEquipmentData _data = GetFlyEquipmentData(_flyId);
        return _data.GetFlyTimeValueByLevel(_data.Iitem.Level);
    }
}
