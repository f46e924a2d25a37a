/// <summary>
/// 侧墙网格生成方式；默认值和 Empty 都表示没有侧墙
/// </summary>
public enum SidewallMeshGeneratorType
{
    None,
    Empty,
    Default
}
