/*
 * Serializable skill settings: PlayerSkill turns its comma-separated levelIdStr into the levelIds
 * list and grants the skill item at level 0 when the player holds none, while PlayerSKillLevelCfg
 * holds one level's price and bonus.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class PlayerSkill {
    public int itemId = 170;//技能itemid
    public int unlockPrice = 1;//解锁技能的价格
    public string levelIdStr = "";//技能下的等级id字符串
    public int maxLevel = 5;
    public List<int> levelIds;
    public void Init() {
        var ss = levelIdStr.Split(',');
        var len = ss.Length;
        for (int i = 0; i < len; i++) {
            // levelIds must already exist before Init runs, and a non-numeric entry makes
            // int.Parse throw.
            int levelId = int.Parse(ss[i]);
            if (ItemManager.instance.GetItem(itemId).Count <= 0) {
                ItemManager.instance.AddItem(itemId, 1);
                ItemManager.instance.UpgradeItemTo(itemId, 0);
            }
            levelIds.Add(levelId);
        }
    }
}
[System.Serializable]
public class PlayerSKillLevelCfg {
    public int levelId = 1;//技能等级id
    public int upgradePrice = 1;//技能当前等级的升级价格
    public int additionId = 1;//技能当前等级的加成
}
