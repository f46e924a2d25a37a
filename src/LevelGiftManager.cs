using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡礼包：配置表LevelGiftConfig（格式同PropPageConfig），按levelId取
/// </summary>
public static class LevelGiftManager
{
    private const string CFG_NAME = "LevelGiftConfig";
    private static Dictionary<int, PropPageConfig> gifts = new Dictionary<int, PropPageConfig>();

    public static void Initialize()
    {
        List<PropPageConfig> list = new List<PropPageConfig>();
        FileUtil.loadConfig(CFG_NAME, ref list, OnCfgUpdateResult, false);
        gifts.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].items.Clear();
            list[i].Init();
            gifts[list[i].levelId] = list[i];
        }
    }

    private static void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == CFG_NAME)
        {
            Initialize();
        }
    }
}
