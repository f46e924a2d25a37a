using UnityEngine;

/// <summary>
/// 路面：左边缘-车道区左-车道区右-右边缘三条带。设了碰撞网格时另生成一条整宽的平面
/// </summary>
public class TrackMeshGeneratorDefault : TrackMeshGenerator
{
    private MeshBuilder colliderBuilder;

    public void SetColliderMeshCollider(MeshBuilder builder)
    {
        colliderBuilder = builder;
    }

    public override void GenerateMesh(MeshBuilder builder, TrackPoint[] points, TrackMaterial material, TrackChunk chunk, TrackChunk lastChunk)
    {
        Vector3[] left = new Vector3[points.Length];
        Vector3[] leftSegment = new Vector3[points.Length];
        Vector3[] rightSegment = new Vector3[points.Length];
        Vector3[] right = new Vector3[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            left[i] = points[i].left;
            leftSegment[i] = points[i].leftSegment;
            rightSegment[i] = points[i].rightSegment;
            right[i] = points[i].right;
        }
        AddStrip(builder, left, leftSegment);
        AddStrip(builder, leftSegment, rightSegment);
        AddStrip(builder, rightSegment, right);
        if (colliderBuilder != null)
        {
            AddStrip(colliderBuilder, left, right);
            colliderBuilder = null;
        }
    }
}
