/*
 * Keeps the trial setup: for each OnTrialType, which ids may be tried and which one is on trial
 * now. Initialize loads the OnTrialConfig-IOS table into onTrialCfgs and sets every current trial
 * to -1. CheckOnTrial answers from the table, SetOnTrial hands an id to the pet, flyer or rider
 * manager and records it, and RefreshButton ends the trial and updates GameUI. Initialize must run
 * before the other methods, since both dictionaries are created there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OnTrialManager : MonoBehaviour
{
    /// <summary>
    /// 临时试用设定
    /// 包括宠物、飞行器和坐骑的IPA专属试用
    /// </summary>
    /// 

    public static OnTrialManager instance;

    /// <summary>
    /// Allowed ids per trial type, built by LoadOnTrialCfg; stays null if the config has no rows.
    /// </summary>
    public Dictionary<OnTrialType, List<int>> onTrialCfgs;

    /// <summary>
    /// Current trial per type, stored as an offset from that type's item-id base, or -1 when none.
    /// </summary>
    public Dictionary<OnTrialType, int> curOnTrail;

    [HowinInspectorLabel("测试用试用类型")] public OnTrialType TestType;                // 测试用 试用类型
    [HowinInspectorLabel("测试用试用id")] public int          TestId;                  // 测试用 试用id

    private void Awake()                                                            // 初始化
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Initialize()
    {
        LoadOnTrialCfg();

        // Every type is added here so ClearOnTrial and SetOnTrial can use the indexer without
        // missing keys.
        curOnTrail = new Dictionary<OnTrialType, int>();
        curOnTrail.Add(OnTrialType.宠物, -1);
        curOnTrail.Add(OnTrialType.飞行器, -1);
        curOnTrail.Add(OnTrialType.坐骑, -1);

        ClearOnTrial();
    }

    public void ClearOnTrial()
    {
        curOnTrail[OnTrialType.宠物] = -1;
        curOnTrail[OnTrialType.坐骑] = -1;
        curOnTrail[OnTrialType.飞行器] = -1;
    } 

    /// <summary>
    /// Returns false for a type with no config entry; onTrialCfgs must already be built, or the
    /// lookup fails on null.
    /// </summary>
    public bool CheckOnTrial(OnTrialType type , int id)
    {
        if (onTrialCfgs.ContainsKey(type))
        {
            return onTrialCfgs[type].Contains(id);
        }

        return false;
    }

    public void SetOnTrial(OnTrialType type , int id)
    {
        switch (type)
        {
            case OnTrialType.宠物:
                // The manager gets the full id, while curOnTrail gets it minus the base; for
                // example, pet id 33 is stored as 2, and id 5 stays 5.
                PetManager.instance.is_OnTrial = true;
                PetManager.instance.curPetId = id;

                if (id >= 31)
                {
                    id -= 31;
                }

                curOnTrail[type] = id;
                if (GameUI.instance != null)
                {
                    GameUI.instance.CheckPetSkillButton(PetManager.instance.curPetId);// 更新技能按钮状态
                }
                break;
            case OnTrialType.飞行器:
                FlyEquipmentManager.instance.is_OnTrial = true;
                FlyEquipmentManager.instance.CurFlyEquipment = id;

                // Flyer ids start at 2500 and rider ids at 930, the same bases RecoverPlayerData
                // uses for its item ranges.
                if (id >= 2500)
                {
                    id -= 2500;
                }

                curOnTrail[type] = id;
                if (GameUI.instance != null)
                {
                    GameUI.instance.CheckIsShowFlySkillButton(); // 更新飞行器技能按钮
                    GameUI.instance.CheckIsShowPushFly(FlyEquipmentManager.instance.CurFlyEquipment);
                }
                break;
            case OnTrialType.坐骑:
                RiderManager.instance.is_OnTrial = true;
                RiderManager.instance.curRiderId = id;

                if (id >= 930)
                {
                    id -= 930;
                }

                curOnTrail[type] = id;
                if (GameUI.instance != null)
                {
                    GameUI.instance.CheckPushRider(RiderManager.instance.curRiderId); // 更新坐骑按钮
                }
                break;
        }

        // Shown after the switch for any type value, including one that matched no case.
        UIManager.instance.showAlertTip("试用成功！");
    }

    public void RefreshButton(OnTrialType type)
    {
        // The manager's current id is read before it is reset to -1, so the UI refresh receives
        // the id that was on trial.
        curOnTrail[type] = -1;
        int id = -1;

        switch (type)
        {
            case OnTrialType.宠物:
                id = PetManager.instance.curPetId;
                PetManager.instance.curPetId = -1;
                PetManager.instance.is_OnTrial = false;
                if (GameUI.instance != null)
                {
                    GameUI.instance.CheckPetSkillButton(id);// 更新技能按钮状态
                }
                break;
            case OnTrialType.飞行器:
                id = FlyEquipmentManager.instance.CurFlyEquipment;
                FlyEquipmentManager.instance.CurFlyEquipment = -1;
                FlyEquipmentManager.instance.is_OnTrial = false;
                if (GameUI.instance != null)
                {
                    GameUI.instance.CheckIsShowFlySkillButton(); // 更新飞行器技能按钮
                    GameUI.instance.CheckIsShowPushFly(id); // 更新飞行器技能按钮
                }
                break;
            case OnTrialType.坐骑:
                id = RiderManager.instance.curRiderId;
                RiderManager.instance.curRiderId = -1;
                RiderManager.instance.is_OnTrial = false;
                if (GameUI.instance != null)
                {
                    GameUI.instance.CheckPushRider(id); // 更新坐骑按钮
                }
                break;
        }
    }

    private void LoadOnTrialCfg()
    {
        var _curConfig = new List<OnTrialConfig>();

        // OnCfgUpgradeResult is passed along and reloads the table when it is called with this
        // config's name.
        FileUtil.loadConfig("OnTrialConfig-IOS",
        ref          _curConfig,
                OnCfgUpgradeResult,
        false);

        if (_curConfig != null && _curConfig.Count>0)
        {
            onTrialCfgs = new Dictionary<OnTrialType, List<int>>();

            int _max = _curConfig.Count;

            List<int> _curAllIds = new List<int>();

            string[] _SplitIds;

            for (int n = 0; n < _max; n++)
            {
                // Each id must parse as an integer; Int32.Parse throws on anything else, including
                // an empty entry.
                _SplitIds = _curConfig[n].onTrailIds.Split(',');

                for (int i = 0; i < _SplitIds.Length; i++)
                {
                    _curAllIds.Add(Int32.Parse(_SplitIds[i]));
                }

                // Dictionary.Add throws if two rows share the same onTrialType.
                onTrialCfgs.Add((OnTrialType)_curConfig[n].onTrialType, _curAllIds);
            }
        }
        else
        {
            Debug.LogError("wrong");
        }

    }

    private void OnCfgUpgradeResult(string cfgName)
    {
        // Other config names are ignored; a reload builds a fresh onTrialCfgs.
        if (cfgName == "OnTrialConfig-IOS")
        {
            LoadOnTrialCfg();
        }
    }

    [ContextMenu("生成默认文件")]
    public void CreateDefaultConfig()
    {
        // Writes one row with type 0 and empty ids, as a template for the config file.
        List<OnTrialConfig> _OnTrialConfig = new List<OnTrialConfig>();

        OnTrialConfig _OTConfig = new OnTrialConfig();

        _OnTrialConfig.Add(_OTConfig);

        FileUtil.writeConfigToFile("OnTrialConfig-IOS", _OnTrialConfig, false);
    }

    [ContextMenu("测试设定的试用")]
    public void TestOnTrial()
    {
        SetOnTrial(TestType , TestId);
    }

}
