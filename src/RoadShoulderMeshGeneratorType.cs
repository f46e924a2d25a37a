/// <summary>
/// 路肩网格生成方式
/// </summary>
public enum RoadShoulderMeshGeneratorType
{
    None,
    Default
}
