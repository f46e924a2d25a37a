using UnityEngine;

public enum BulletOwner {
    玩家,
    怪物
}
public enum BulletType {
    直线,
    跟踪子弹,
    闪电链,
    激光,
    单拐曲线,
    曲折移动,
    分裂,
    升高再直线,
    转圆圈前进,
    直线散弹,
    点射子弹
}
/// <summary>
/// Explicit values, so these may be stored or compared as ints.
/// </summary>
public enum BulletReceiverOwner {
    玩家 = 0,
    玩家可攻击物体 = 1,
    玩家可攻击无效果物体 = 2,
    待定 =3,
}

public enum hitLayerType {
    EnemyLayer,
    Obstaclelayer,
    GroundLayer,
    PlayerLayer,
    CustomLayer
}
