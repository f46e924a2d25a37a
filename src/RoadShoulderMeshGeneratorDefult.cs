using UnityEngine;

/// <summary>
/// 路肩：SetRoadShoulderAttribute 选定哪一侧的第几段和它的起点偏移，GenerateMesh 生成这一段
/// </summary>
public class RoadShoulderMeshGeneratorDefult : TrackMeshGenerator
{
    public RoadShoulderMeshGeneratorType type;

    private bool isLeft;

    private Vector2 offset;

    private int index;

    public RoadShoulderMeshGeneratorDefult(RoadShoulderMeshGeneratorType type)
    {
        this.type = type;
    }

    public void SetRoadShoulderAttribute(bool isLeft, Vector2 offset, int index)
    {
        this.isLeft = isLeft;
        this.offset = offset;
        this.index = index;
    }

    public override void GenerateMesh(MeshBuilder builder, TrackPoint[] points, TrackMaterial material, TrackChunk chunk, TrackChunk lastChunk)
    {
        TrackMaterial.RoadShoulder shoulder = isLeft ? material.leftRoadShoulder[index] : material.rightRoadShoulder[index];
        float rad = shoulder.angle * Mathf.Deg2Rad;
        Vector2 end = offset + shoulder.shoulderWidth * new Vector2(Mathf.Cos(rad), Mathf.Sin(rad));
        Vector3[] inner = new Vector3[points.Length];
        Vector3[] outer = new Vector3[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            Vector3 outward = isLeft ? -points[i].side : points[i].side;
            Vector3 edge = isLeft ? points[i].left : points[i].right;
            inner[i] = edge + outward * offset.x + points[i].normal * offset.y;
            outer[i] = edge + outward * end.x + points[i].normal * end.y;
        }
        AddStrip(builder, inner, outer);
    }
}
