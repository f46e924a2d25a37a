using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The pay configs, read from Resources/PayConfig (a JSON list of PayConfigItem) and looked up by id.
/// </summary>
public static class PayConfigManager
{
    private const string PAY_CONFIG = "PayConfig";
    private static Dictionary<int, PayConfigItem> s_configs;

    public static void Initialize()
    {
        s_configs = new Dictionary<int, PayConfigItem>();
        TextAsset asset = Resources.Load<TextAsset>(PAY_CONFIG);
        if (asset == null)
        {
            Debug.LogError("PayConfigManager: no " + PAY_CONFIG);
            return;
        }
        JsonData list = JsonMapper.ToObject(asset.text);
        for (int i = 0; i < list.Count; i++)
        {
            JsonData row = list[i];
            PayConfigItem item = new PayConfigItem();
            item.id = ReadInt(row, "id");
            item.desc = row.ContainsKey("desc") ? row["desc"].ToString() : "";
            item.buyInFragmentId = ReadInt(row, "buyInFragmentId");
            item.priceInFragment = ReadInt(row, "priceInFragment");
            item.priceInCoin = ReadInt(row, "priceInCoin");
            item.priceInDiamond = ReadInt(row, "priceInDiamond");
            item.priceInMoney = ReadInt(row, "priceInMoney");
            item.priceInLess = ReadInt(row, "priceInLess");
            s_configs[item.id] = item;
        }
    }

    private static int ReadInt(JsonData row, string key)
    {
        if (!row.ContainsKey(key)) return 0;
        int value;
        return int.TryParse(row[key].ToString(), out value) ? value : 0;
    }

    /// <summary>
    /// The pay config with this id, or null when there is none.
    /// </summary>
    public static PayConfigItem getPayConfig(int id)
    {
        if (s_configs == null) Initialize();
        PayConfigItem item;
        return s_configs.TryGetValue(id, out item) ? item : null;
    }
}
