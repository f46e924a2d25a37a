using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按时间插值的路径：AddPoint 加入带时间的节点，位置用 Catmull-Rom（Hermite）插值，旋转用 Slerp。
/// 只计算，不移动物体；循环模式下时间按总时长取余
/// </summary>
public class SplineInterpolator : MonoBehaviour
{
    private const int NEAREST_SAMPLES = 200;

    protected List<Vector3> positions = new List<Vector3>();

    protected List<Quaternion> rotations = new List<Quaternion>();

    protected List<float> times = new List<float>();

    protected List<Vector2> easeInOuts = new List<Vector2>();

    protected bool isRotations;

    protected bool isLoop;

    protected bool isClosed;

    public void Reset()
    {
        positions.Clear();
        rotations.Clear();
        times.Clear();
        easeInOuts.Clear();
        isClosed = false;
    }

    /// <summary>
    /// easeInOut 把段内比例映射到 x..y，(0,1) 为匀速
    /// </summary>
    public void AddPoint(Vector3 pos, Quaternion quat, float timeInSeconds, Vector2 easeInOut)
    {
        positions.Add(pos);
        rotations.Add(quat);
        times.Add(timeInSeconds);
        easeInOuts.Add(easeInOut);
    }

    /// <summary>
    /// 闭合：在 joiningPointTime 处再加一个与第一个节点相同的节点
    /// </summary>
    public void SetAutoCloseMode(float joiningPointTime)
    {
        if (positions.Count == 0)
            return;
        AddPoint(positions[0], rotations[0], joiningPointTime, easeInOuts[0]);
        isClosed = true;
    }

    public void StartInterpolation(bool bRotations, eWrapMode mode)
    {
        isRotations = bRotations;
        isLoop = mode == eWrapMode.LOOP;
    }

    /// <summary>
    /// 时间所在段的下标和段内比例
    /// </summary>
    protected int FindSegment(float time, out float u)
    {
        u = 0f;
        int n = times.Count;
        if (n < 2)
            return -1;
        float start = times[0];
        float end = times[n - 1];
        if (isLoop && end > start)
        {
            time = start + (time - start) % (end - start);
            if (time < start)
                time += end - start;
        }
        time = Mathf.Clamp(time, start, end);
        int i = 0;
        while (i < n - 2 && time > times[i + 1])
        {
            i++;
        }
        float span = times[i + 1] - times[i];
        u = span > 0f ? (time - times[i]) / span : 1f;
        u = Mathf.Lerp(easeInOuts[i].x, easeInOuts[i].y, u);
        return i;
    }

    private Vector3 At(int i)
    {
        int n = positions.Count;
        if (isClosed && n > 2)
        {
            // 最后一个节点与第一个重合，绕回时跳过它
            if (i < 0) return positions[n - 2];
            if (i >= n) return positions[1];
        }
        return positions[Mathf.Clamp(i, 0, n - 1)];
    }

    public Vector3 GetHermiteAtTime(float timeParam)
    {
        float u;
        int i = FindSegment(timeParam, out u);
        if (i < 0)
            return positions.Count > 0 ? positions[0] : Vector3.zero;
        return Spline.CatmullRom(At(i - 1), At(i), At(i + 1), At(i + 2), u);
    }

    public Quaternion GetQuaternionAtTime(float timeParam)
    {
        float u;
        int i = FindSegment(timeParam, out u);
        if (i < 0)
            return rotations.Count > 0 ? rotations[0] : Quaternion.identity;
        return Quaternion.Slerp(rotations[i], rotations[i + 1], u);
    }

    /// <summary>
    /// 曲线上离 point 最近处的时间（采样）
    /// </summary>
    protected float GetNearestTime(Vector3 point)
    {
        if (times.Count < 2)
            return 0f;
        float start = times[0];
        float end = times[times.Count - 1];
        float bestTime = start;
        float best = float.MaxValue;
        for (int s = 0; s <= NEAREST_SAMPLES; s++)
        {
            float t = Mathf.Lerp(start, end, (float)s / NEAREST_SAMPLES);
            float d = (GetHermiteAtTime(t) - point).sqrMagnitude;
            if (d < best)
            {
                best = d;
                bestTime = t;
            }
        }
        return bestTime;
    }

    public Vector3 GetHermiteAtPoint(Vector3 point)
    {
        return GetHermiteAtTime(GetNearestTime(point));
    }

    public Quaternion GetQuaternionAtPoint(Vector3 point)
    {
        return GetQuaternionAtTime(GetNearestTime(point));
    }
}
