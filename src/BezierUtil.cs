using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一条 Bezier 曲线（控制点为起点、中间点、终点，任意阶，De Casteljau 求点），按弧长取点。
/// GetPointAtDistance 的参数按 moveType：增量距离 为本次前进的距离（曲线记住走到哪），
/// 绝对距离 为从起点算起的距离。第一次走到终点时调用 OnFinished 登记的回调
/// </summary>
public class BezierUtil : MonoBehaviour
{
    public BezierMoveType moveType = BezierMoveType.增量距离;

    /// <summary> 参数乘上它才是距离 </summary>
    public float speed = 1f;

    private Vector3[] points = new Vector3[0];

    /// <summary> 采样点和它们从起点算起的弧长 </summary>
    private List<Vector3> samples = new List<Vector3>();

    private List<float> sampleDistances = new List<float>();

    private float travelled;

    private bool finished;

    private Action<BezierUtil> onFinished;

    private Action<float> onFinishedError;

    public float Length
    {
        get { return sampleDistances.Count > 0 ? sampleDistances[sampleDistances.Count - 1] : 0f; }
    }

    public void Init(Transform[] trans, float precision)
    {
        Vector3[] pos = new Vector3[trans.Length];
        for (int i = 0; i < trans.Length; i++)
        {
            pos[i] = trans[i].position;
        }
        Init(pos, precision);
    }

    /// <summary>
    /// precision 为弧长采样的大致间隔
    /// </summary>
    public void Init(Vector3[] pos, float precision)
    {
        points = pos;
        travelled = 0f;
        finished = false;
        samples.Clear();
        sampleDistances.Clear();
        if (points.Length == 0)
            return;
        float chord = 0f;
        for (int i = 1; i < points.Length; i++)
        {
            chord += Vector3.Distance(points[i - 1], points[i]);
        }
        int steps = Mathf.Clamp(Mathf.CeilToInt(chord / Mathf.Max(precision, 0.01f)), 1, 10000);
        float length = 0f;
        for (int s = 0; s <= steps; s++)
        {
            Vector3 p = GetPoint((float)s / steps);
            if (s > 0)
                length += Vector3.Distance(samples[s - 1], p);
            samples.Add(p);
            sampleDistances.Add(length);
        }
    }

    /// <summary>
    /// 比例 t（0..1）处的点
    /// </summary>
    public Vector3 GetPoint(float t)
    {
        if (points.Length == 0)
            return Vector3.zero;
        Vector3[] tmp = (Vector3[])points.Clone();
        for (int k = tmp.Length - 1; k > 0; k--)
        {
            for (int i = 0; i < k; i++)
            {
                tmp[i] = Vector3.LerpUnclamped(tmp[i], tmp[i + 1], t);
            }
        }
        return tmp[0];
    }

    public void OnFinished(Action<BezierUtil> callback)
    {
        onFinished = callback;
    }

    public void OnFinished(Action<float> callback)
    {
        onFinishedError = callback;
    }

    public Vector3 GetPointAtDistance(float value)
    {
        if (moveType == BezierMoveType.增量距离)
            travelled += value * speed;
        else
            travelled = value * speed;
        if (samples.Count == 0)
            return Vector3.zero;
        float length = Length;
        if (travelled >= length)
        {
            if (!finished)
            {
                finished = true;
                if (onFinished != null)
                    onFinished(this);
                if (onFinishedError != null)
                    onFinishedError(travelled - length);
            }
            return samples[samples.Count - 1];
        }
        int i = 1;
        while (i < sampleDistances.Count - 1 && sampleDistances[i] < travelled)
        {
            i++;
        }
        float d0 = sampleDistances[i - 1];
        float d1 = sampleDistances[i];
        return Vector3.Lerp(samples[i - 1], samples[i], d1 > d0 ? (travelled - d0) / (d1 - d0) : 0f);
    }

    /// <summary>
    /// 画过 trans 的曲线
    /// </summary>
    public void OnDrawGizmos(Transform[] trans, Color color)
    {
        if (trans == null || trans.Length < 2)
            return;
        Init(trans, 0.5f);
        Gizmos.color = color;
        for (int i = 1; i < samples.Count; i++)
        {
            Gizmos.DrawLine(samples[i - 1], samples[i]);
        }
    }

    /// <summary>
    /// 运行时画出已初始化的曲线，点按 rotation 旋转后加上 origin
    /// </summary>
    public void OnDrawGizmosSelectedInPlayingMode(Vector3 origin, Quaternion rotation)
    {
        Gizmos.color = Color.green;
        for (int i = 1; i < samples.Count; i++)
        {
            Gizmos.DrawLine(rotation * samples[i - 1] + origin, rotation * samples[i] + origin);
        }
    }
}
