using UnityEngine;

/// <summary>
/// 侧墙：立在路肩外侧（Offset 给出两侧路肩的总偏移）
/// </summary>
public class SidewallMeshGenerator : TrackMeshGenerator
{
    public SidewallMeshGeneratorType type;

    public float height = 2f;

    private Vector2 leftOffset;

    private Vector2 rightOffset;

    public SidewallMeshGenerator(SidewallMeshGeneratorType type)
    {
        this.type = type;
    }

    public void Offset(Vector2 leftOffset, Vector2 rightOffset)
    {
        this.leftOffset = leftOffset;
        this.rightOffset = rightOffset;
    }

    public override void GenerateMesh(MeshBuilder builder, TrackPoint[] points, TrackMaterial material, TrackChunk chunk, TrackChunk lastChunk)
    {
        if (type != SidewallMeshGeneratorType.Default)
            return;
        AddWall(builder, points, true, leftOffset, height);
        AddWall(builder, points, false, rightOffset, height);
    }
}
