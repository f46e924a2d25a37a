/// <summary>
/// 赛道截面点的生成方式
/// </summary>
public enum TrackPointGeneratorType
{
    /// <summary> 每个路点一个截面 </summary>
    LINEAR
}
