/// <summary>
/// 路段生成方式
/// </summary>
public enum SegmentType
{
    /// <summary> 按顺序给出固定的路段 </summary>
    Sequence
}
