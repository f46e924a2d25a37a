using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 在线奖励配置的一条：在线time分钟后可领，奖励是rewards（"id_count"，多个用逗号分隔）
/// </summary>
[System.Serializable]
public class OnlineRewardData {
    public int id;
    public int time;
    public string rewards = "";

    [XmlIgnore]
    public List<Item> rewardItems = new List<Item>();

    /// <summary>
    /// 把rewards解析成rewardItems（带道具的静态数据）
    /// </summary>
    public void anaylseData() {
        rewardItems.Clear();
        if (string.IsNullOrEmpty(rewards)) {
            return;
        }
        string[] arr = rewards.Split(',');
        for (int i = 0; i < arr.Length; i++) {
            string[] wa = arr[i].Split('_');
            int itemId = int.Parse(wa[0]);
            int count = wa.Length > 1 ? int.Parse(wa[1]) : 1;
            rewardItems.Add(ItemManager.instance.CloneItem(itemId, count));
        }
    }
}
