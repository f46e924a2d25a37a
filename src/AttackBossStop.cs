using UnityEngine;

/// <summary>
/// 打 Boss 时的停步：主角停下射击，Boss 不在或已离场时结束
/// </summary>
public class AttackBossStop : AttackEnemyStopBase
{
    protected override void OnUpdate()
    {
        if (BossControl.instance == null || !BossControl.instance.gameObject.activeInHierarchy)
            EndStop(0);
    }
}
