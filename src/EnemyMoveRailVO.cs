/// <summary>
/// Holds the settings for an enemy's pounce: an animation clip name plus a nested throw
/// configuration with field defaults. SetData overwrites every field of an existing throw
/// configuration from another one. The owner keeps its reference, and only the values change.
/// </summary>
[System.Serializable]
public class EnemyOverDataVO
{
    [HowinInspectorLabel("飞扑动画")]
    public string overClip;
    /// <summary>
    /// This field has no initializer, so it stays null unless something assigns it.
    /// </summary>
    public EnemyThrowDataVO throwDataVO;
}


[System.Serializable]
public class EnemyThrowDataVO
{
    [HowinInspectorLabel("投掷路径")]
    public string attackThrowPath;
    [HowinInspectorLabel("投掷起始点")]
    public UnityEngine.Transform attackThrowTrans;
    [HowinInspectorLabel("投掷结束点偏移")]
    public UnityEngine.Vector3 attackTargetGap = UnityEngine.Vector3.up * 2;
    [HowinInspectorLabel("投掷中间点Y偏移")]
    public float attackCenterYGap = 1;
    [HowinInspectorLabel("投掷中间点Z比例")]
    public float attackCenterZScale = .5f;
    [HowinInspectorLabel("投掷物速度")]
    public float throwSpeed = 20;
    [HowinInspectorLabel("投掷物变慢距离")]
    public float throwSlowDistance = 20;
    [HowinInspectorLabel("投掷物变慢倍数")]
    public float throwSlowScale = .1f;
    [HowinInspectorLabel("投掷物变慢渐变速度")]
    public float throwSlowSpeed = 1;
    [HowinInspectorLabel("投掷物变慢总时间")]
    public float throwSlowTimeTotal = 3;
    [HowinInspectorLabel("扑屏预制体")]
    public string overCamerePath;
    [HowinInspectorLabel("移动结束音效")]
    public string moveEndSound;
    [HowinInspectorLabel("死亡音效")]
    public string deadSound;
    [HowinInspectorLabel("血量")]
    public int life;

    /// <summary>
    /// Throws NullReferenceException when other is null. The Transform reference ends up shared
    /// between both objects rather than cloned, while Vector3 is copied by value.
    /// </summary>
    public void SetData(EnemyThrowDataVO other)
    {
        attackThrowPath = other.attackThrowPath;
        attackThrowTrans = other.attackThrowTrans;
        attackTargetGap = other.attackTargetGap;
        attackCenterYGap = other.attackCenterYGap;
        attackCenterZScale = other.attackCenterZScale;
        throwSpeed = other.throwSpeed;
        throwSlowDistance = other.throwSlowDistance;
        throwSlowScale = other.throwSlowScale;
        throwSlowSpeed = other.throwSlowSpeed;
        throwSlowTimeTotal = other.throwSlowTimeTotal;
        overCamerePath = other.overCamerePath;
        moveEndSound = other.moveEndSound;
        deadSound = other.deadSound;
        life = other.life;
    }
}
