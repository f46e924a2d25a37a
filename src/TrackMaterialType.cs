/// <summary>
/// 赛道材质类型
/// </summary>
public enum TrackMaterialType
{
    Default,
    Special1,
    /// <summary> 碰撞网格与显示网格分开生成 </summary>
    Special2
}
