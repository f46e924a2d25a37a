using UnityEngine;

/// <summary>
/// None is 0, so a default-initialised field means no skill; new skills go at the end.
/// </summary>
public enum SkillTypeV2
{
    None,               // 无效

    SpeedUp,            // 滑板加速，包含外星滑板
    Fly,                // 飞行器
    Magnet,             // 吸铁石
    GrowUp,             // 角色成长
    ClearObstacle,      // 清除鲨鱼、猎鹰、陷阱  
    Resurrect,          // 中途复活
    DeathGoOn,          // 死亡接关卡
    ObstacleToGold,     // 陷阱变金币（鲨鱼也算）
    Shield,             // 护盾
}
