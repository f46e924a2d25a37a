using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具页面（礼包）配置，配置表PropPageConfig，按id取
/// </summary>
public static class PropPageManager
{
    private const string CFG_NAME = "PropPageConfig";
    private static Dictionary<int, PropPageConfig> configs = new Dictionary<int, PropPageConfig>();

    public static void Init()
    {
        List<PropPageConfig> list = new List<PropPageConfig>();
        FileUtil.loadConfig(CFG_NAME, ref list, OnCfgUpdateResult, false);
        configs.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].items.Clear();
            list[i].Init();
            configs[list[i].id] = list[i];
        }
    }

    private static void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == CFG_NAME)
        {
            Init();
        }
    }
}
