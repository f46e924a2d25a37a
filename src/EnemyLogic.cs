using UnityEngine;

/// <summary>
/// 敌人的血量与击杀奖励
/// </summary>
[System.Serializable]
public class EnemyLogic
{
    [HowinInspectorLabel("生命")]
    public int maxHp = 1;
    [HowinInspectorLabel("击杀得分")]
    public int killScore = 100;
    [HowinInspectorLabel("击杀金币")]
    public int killCoin = 5;

    [HideInInspector]
    public int hp = 1;

    public void Reset()
    {
        hp = maxHp;
    }

    /// <summary>
    /// 扣 damage 点血，返回是否因此死亡
    /// </summary>
    public bool Hurt(int damage)
    {
        if (hp <= 0)
            return false;
        hp = Mathf.Max(0, hp - damage);
        return hp == 0;
    }
}
