using UnityEngine;

/// <summary>
/// 一条 Bezier 曲线的数据（点在出生点的本地空间）。TransformBezierUtil 把它装进 BezierUtil，
/// 之后按 从起点算起的距离（时间 × speed）取点
/// </summary>
public class BezierData : IDataSerializable
{
    [DataSerializable]
    public Vector3[] points;

    [DataSerializable]
    public float precision = 0.5f;

    [DataSerializable]
    public float speed = 1f;

    public BezierMoveType moveType = BezierMoveType.绝对距离;

    public void TransformBezierUtil(BezierUtil util)
    {
        util.Init(points, precision);
        util.moveType = moveType;
        util.speed = speed;
    }

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("points", ref points);
        dataSerializer.Serialize("precision", ref precision);
        dataSerializer.Serialize("speed", ref speed);
        dataSerializer.Serialize("moveType", ref moveType);
    }
}
