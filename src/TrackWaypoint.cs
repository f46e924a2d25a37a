using UnityEngine;

/// <summary>
/// 赛道路点：路段空间里的位置、朝向和路宽。左右边缘与车道边缘由朝向的右方算出
/// </summary>
public class TrackWaypoint : IDataSerializable
{
    [DataSerializable]
    public Vector3 position;

    [DataSerializable]
    public Quaternion rotation = Quaternion.identity;

    /// <summary> 路面总宽 </summary>
    [DataSerializable]
    public float width = 9f;

    /// <summary> 车道区宽度（三条车道所占的宽度） </summary>
    [DataSerializable]
    public float segmentWidth = 6f;

    /// <summary> 所在模型的位置（RoadModelConfig 设置） </summary>
    public Vector3 ModelPosition;

    /// <summary> 所在模型的旋转（RoadModelConfig 设置） </summary>
    public Quaternion ModelRotation = Quaternion.identity;

    public Vector3 forward { get { return rotation * Vector3.forward; } }

    public Vector3 right { get { return rotation * Vector3.right; } }

    public Vector3 normal { get { return rotation * Vector3.up; } }

    public Vector3 positionMiddle { get { return position; } }

    public Vector3 positionLeft { get { return position - right * (width * 0.5f); } }

    public Vector3 positionRight { get { return position + right * (width * 0.5f); } }

    public Vector3 positionSegmentLeft { get { return position - right * (segmentWidth * 0.5f); } }

    public Vector3 positionSegmentRight { get { return position + right * (segmentWidth * 0.5f); } }

    /// <summary>
    /// 把路点从路段空间移到 pos/rot 所在的空间
    /// </summary>
    public void Transform(Vector3 pos, Quaternion rot)
    {
        position = rot * position + pos;
        rotation = rot * rotation;
    }

    public TrackWaypoint Clone()
    {
        TrackWaypoint w = new TrackWaypoint();
        w.position = position;
        w.rotation = rotation;
        w.width = width;
        w.segmentWidth = segmentWidth;
        w.ModelPosition = ModelPosition;
        w.ModelRotation = ModelRotation;
        return w;
    }

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("position", ref position);
        dataSerializer.Serialize("rotation", ref rotation);
        dataSerializer.Serialize("width", ref width);
        dataSerializer.Serialize("segmentWidth", ref segmentWidth);
    }
}
