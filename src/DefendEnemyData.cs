using UnityEngine;

/// <summary>
/// 防守关的敌人：第 groupId 批，停步后 appearTime 秒出现
/// </summary>
[System.Serializable]
public class DefendEnemyData
{
    [HowinInspectorLabel("出现时间")]
    public float appearTime;
    [HowinInspectorLabel("批次")]
    public int groupId;
}
