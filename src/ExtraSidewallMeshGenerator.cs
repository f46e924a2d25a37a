using UnityEngine;

/// <summary>
/// 额外侧墙：紧贴路面边缘的高墙
/// </summary>
public class ExtraSidewallMeshGenerator : TrackMeshGenerator
{
    public ExtraSidewallMeshGeneratorType type;

    public float height = 4f;

    public ExtraSidewallMeshGenerator(ExtraSidewallMeshGeneratorType type)
    {
        this.type = type;
    }

    public override void GenerateMesh(MeshBuilder builder, TrackPoint[] points, TrackMaterial material, TrackChunk chunk, TrackChunk lastChunk)
    {
        if (type == ExtraSidewallMeshGeneratorType.None)
            return;
        AddWall(builder, points, true, Vector2.zero, height);
        AddWall(builder, points, false, Vector2.zero, height);
    }
}
