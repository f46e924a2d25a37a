using System;
using System.Collections.Generic;

/// <summary>
/// 道具页面配置
/// </summary>
[Serializable]
public class PropPageConfig
{
    public int id = 0;
    /// <summary>
    /// 参数，解析后就没用，服务端推送需要
    /// </summary>
    public int levelId = 0;
    /// <summary>
    /// 为0时是服务端触发推送，为1是本地触发推送
    /// </summary>
    public int isPush = 0;
    /// <summary>
    /// 需要的道具配置，格式：道具ID_数量,道具ID_数量,......
    /// itemId_number,
    /// </summary>
    public string message = "1_10,2_10,32_1";
    /// <summary>
    /// 是否系统赠送的礼包（只于用于记录）
    /// </summary>
    public int type = 0;
    /// <summary>
    /// 充值道具ID
    /// </summary>
    public int payConfigItem = 0;
    /// <summary>
    /// 1--扣道具礼包，2--直接变钻石,5--活动礼包购买
    /// </summary>
    public int useConfigPrice = 1;
    /// <summary>
    /// 多个礼包的道具
    /// </summary>
    public List<Item> items = new List<Item>();

    public string desc;

    /// <summary>
    /// 解析配置，把配置转成道具信息放到item里面去，方便其他使用
    /// </summary>
    public void Init()
    {
        // A null or empty message leaves items unchanged. Init appends, so a second call
        // duplicates the pack contents.
        if (!string.IsNullOrEmpty(message))
        {
            string _sysinfo_1 = message;
            string[] _sysinfo_2;
            int _sysinfo_3 = 0;
            string _sysinfo_4 = "";
            int _sysinfo_5 = 0;
            string[] _sysinfo_6;
            int _sysinfo_7 = 0;
            int _sysinfo_8 = 0;
            Item _sysinfo_9;
            _sysinfo_2 = _sysinfo_1.Split(',');
            _sysinfo_3 = _sysinfo_2.Length;
            for (_sysinfo_5 = 0; _sysinfo_5 < _sysinfo_3; _sysinfo_5++)
            {
                _sysinfo_4 = _sysinfo_2[_sysinfo_5];
                // Each entry is "itemId_number", e.g. "32_1" gives item 32, count 1. Parts after
                // the second '_' are ignored.
                _sysinfo_6 = _sysinfo_4.Split('_');
                _sysinfo_7 = 0;
                _sysinfo_8 = 0;
                // Entries without '_' or with a non-numeric part are dropped silently, so a bad
                // entry only shrinks the pack.
                if (_sysinfo_6 != null && _sysinfo_6.Length > 1)
                {
                    if (int.TryParse(_sysinfo_6[0], out _sysinfo_7) && int.TryParse(_sysinfo_6[1], out _sysinfo_8))
                    {
                        _sysinfo_9 = ItemManager.instance.CloneItem(_sysinfo_7, _sysinfo_8);
                        items.Add(_sysinfo_9);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 是否有效
    /// </summary>
    /// <returns></returns>
    public bool isValidate()
    {
        // Packs with type 0 always stay valid, whatever the player owns.
        if (type == 0)
            return true;
        int _sysinfo_1 = items.Count;
        Item _sysinfo_2;
        for (int i = 0; i < _sysinfo_1; i++)
        {
            _sysinfo_2 = items[i];
            // Only role, pet and rider items are checked. Owning any one of them, with a count
            // above zero, invalidates the pack, so such a gift is not offered twice.
            if (_sysinfo_2.tag == "role" || _sysinfo_2.tag == "pet" || _sysinfo_2.tag == "rider")
            {
                if (ItemManager.instance.GetItem(_sysinfo_2.itemId).Count > 0)
                {
                    return false;
                }
            }
        }
        // Also reached when items is empty.
        return true;
    }
}
