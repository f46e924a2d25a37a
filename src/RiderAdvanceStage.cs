using UnityEngine;

/// <summary>
/// 坐骑进阶阶段，按坐骑等级分：换皮肤用（DriverSkinSet）
/// </summary>
public enum RiderAdvanceStage
{
    FirstStage,     // 未进阶
    SecondStage,    // 一阶
    ThirdStage,     // 满级
}
