/// <summary>
/// Bezier 曲线上的移动方式（BezierUtil.GetPointAtDistance 的参数含义）
/// </summary>
public enum BezierMoveType
{
    /// <summary> 参数是本次前进的距离，曲线记住走到的位置 </summary>
    增量距离,
    /// <summary> 参数是从起点算起的距离 </summary>
    绝对距离
}
