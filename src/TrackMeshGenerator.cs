using UnityEngine;

/// <summary>
/// 网格生成器的基类：由截面生成一条网格带
/// </summary>
public abstract class TrackMeshGenerator
{
    public abstract void GenerateMesh(MeshBuilder builder, TrackPoint[] points, TrackMaterial material, TrackChunk chunk, TrackChunk lastChunk);

    /// <summary>
    /// 相邻截面的 inner/outer 两条边之间各接一个四边形
    /// </summary>
    protected static void AddStrip(MeshBuilder builder, Vector3[] inner, Vector3[] outer)
    {
        int prev = -1;
        for (int i = 0; i < inner.Length; i++)
        {
            int a = builder.AddVertex(inner[i]);
            builder.AddVertex(outer[i]);
            if (prev >= 0)
                builder.AddQuad(prev, a, a + 1, prev + 1);
            prev = a;
        }
    }

    /// <summary>
    /// 在每个截面的左（或右）边缘外移 offset（x 向外，y 向上）处竖一面高 height 的墙
    /// </summary>
    protected static void AddWall(MeshBuilder builder, TrackPoint[] points, bool left, Vector2 offset, float height)
    {
        Vector3[] bottom = new Vector3[points.Length];
        Vector3[] top = new Vector3[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            Vector3 outward = left ? -points[i].side : points[i].side;
            Vector3 edge = left ? points[i].left : points[i].right;
            bottom[i] = edge + outward * offset.x + points[i].normal * offset.y;
            top[i] = bottom[i] + points[i].normal * height;
        }
        AddStrip(builder, bottom, top);
    }
}
