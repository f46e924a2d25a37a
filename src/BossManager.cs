using UnityEngine;

/// <summary>
/// 按编号生成 Boss：预制体路径 Boss/Boss_编号
/// </summary>
public class BossManager
{
    public const string BOSS_RESOURCE_PATH = "Boss/Boss_";

    public GameObject CreateBoss(int id)
    {
        GameObject prefab = Resources.Load(BOSS_RESOURCE_PATH + id) as GameObject;
        if (prefab == null)
            return null;
        GameObject boss = Object.Instantiate(prefab);
        boss.SetActive(true);
        return boss;
    }
}
