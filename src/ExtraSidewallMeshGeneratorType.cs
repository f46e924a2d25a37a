/// <summary>
/// 额外侧墙网格生成方式
/// </summary>
public enum ExtraSidewallMeshGeneratorType
{
    None,
    Default
}
