using UnityEngine;
 /// <summary>
        /// 是否一段一段的画等分线段
        /// </summary>
public enum GoldeWrapMode
{
    /// <summary>
    /// 整体等分的渲染方式
    /// </summary>
    ONCE,
    /// <summary>
    /// 每段曲线单独等分的渲染方式
    /// </summary>
    LOOP,

}

    /// <summary>
    /// Each enum's first member is 0, the value an unset field holds, which matches AUTO and NODE
    /// as the marked defaults. Reordering members changes stored values.
    /// </summary>
    public enum GoldeEndPointsMode
    {
        /// <summary>
        /// [默认值] 自动计算线路节点的数量，线路规划的第一个线段决定位置、第二个线段决定方向。
        /// 当两条线段连接处角度超过45度的时候，会在中间插入一个垂直过渡线段。
        /// </summary>
        AUTO,

        /// <summary>
        /// 自动计算线路节点的数量，并将线路规划的首尾两端闭合。
        /// </summary>
        AUTOCLOSED,

        /// <summary>
        /// 手动控制线路节点
        /// </summary>
        EXPLICIT,
    }
    /// <summary>
    /// 节点方位模式：匹配线段方向还是断点方向
    /// </summary>
    public enum GoldeOrientationMode
    {
        /// <summary>
        /// [默认值]
        /// </summary>
        NODE,
        /// <summary>
        /// 切线方向
        /// </summary>
        TANGENT
    }
