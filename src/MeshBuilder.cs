using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 收集网格的顶点和三角形。网格不渲染，GetMesh 只给出填充的 Mesh 对象，顶点留在 vertices/triangles 里
/// </summary>
public class MeshBuilder
{
    public List<Vector3> vertices = new List<Vector3>();

    public List<int> triangles = new List<int>();

    /// <summary> 赛道两端的法线 </summary>
    public Vector3 startNormal = Vector3.up;

    public Vector3 endNormal = Vector3.up;

    private Mesh mesh;

    /// <summary> 清空，并在之后把结果写进已有的 mesh </summary>
    public void ReuseMesh(Mesh mesh)
    {
        this.mesh = mesh;
        vertices.Clear();
        triangles.Clear();
    }

    public void CreateNewMesh()
    {
        ReuseMesh(new Mesh());
    }

    public bool IsEmpty()
    {
        return triangles.Count == 0;
    }

    public int AddVertex(Vector3 v)
    {
        vertices.Add(v);
        return vertices.Count - 1;
    }

    /// <summary> 四边形 a-b-c-d（顺时针）拆成两个三角形 </summary>
    public void AddQuad(int a, int b, int c, int d)
    {
        triangles.Add(a);
        triangles.Add(b);
        triangles.Add(c);
        triangles.Add(a);
        triangles.Add(c);
        triangles.Add(d);
    }

    public void SetTrackNormalEndpoints(Vector3 start, Vector3 end)
    {
        startNormal = start;
        endNormal = end;
    }

    public Mesh GetMesh()
    {
        if (mesh == null)
            mesh = new Mesh();
        mesh.name = "Track " + vertices.Count + "v " + (triangles.Count / 3) + "t";
        return mesh;
    }
}
