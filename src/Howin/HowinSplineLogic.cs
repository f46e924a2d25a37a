using System.Collections.Generic;
using UnityEngine;

namespace Howin
{
    /// <summary>
    /// 三次 Bezier 路径。pointList 按 关键点、控制点、控制点、关键点…… 排列，
    /// 控制点由相邻关键点按 Catmull-Rom 的切线算出，所以曲线经过每个关键点。
    /// 时间分割：距离 按弧长分配 duration，点 每段等分，空 用关键点自己的 time
    /// </summary>
    public class HowinSplineLogic
    {
        private const int LENGTH_STEPS = 16;

        public List<HowinSplinePointVO> pointList = new List<HowinSplinePointVO>();

        public bool isClose;

        public bool isLoop;

        public float duration;

        public HowinSplineTimeType timeType;

        public void Init(bool isClose, bool isLoop, float duration, HowinSplineTimeType timeType, Transform[] transList)
        {
            HowinSplinePointVO[] keys = new HowinSplinePointVO[transList.Length];
            for (int i = 0; i < transList.Length; i++)
            {
                keys[i] = new HowinSplinePointVO();
                keys[i].pos = transList[i].position;
                keys[i].rot = transList[i].rotation;
                keys[i].scale = transList[i].localScale;
            }
            Init(isClose, isLoop, duration, timeType, keys);
        }

        public void Init(bool isClose, bool isLoop, float duration, HowinSplineTimeType timeType, HowinSplinePointVO[] keyArr)
        {
            this.isClose = isClose;
            this.isLoop = isLoop;
            this.duration = duration;
            this.timeType = timeType;
            pointList.Clear();

            List<HowinSplinePointVO> keys = new List<HowinSplinePointVO>();
            for (int i = 0; i < keyArr.Length; i++)
            {
                keys.Add(new HowinSplinePointVO(keyArr[i]));
                keys[i].isControl = false;
            }
            if (isClose && keys.Count > 1)
            {
                HowinSplinePointVO first = new HowinSplinePointVO(keys[0]);
                first.time = duration;
                keys.Add(first);
            }
            int n = keys.Count;
            for (int i = 0; i < n; i++)
            {
                pointList.Add(keys[i]);
                if (i == n - 1)
                    break;
                Vector3 p0 = Key(keys, i - 1).pos;
                Vector3 p1 = keys[i].pos;
                Vector3 p2 = keys[i + 1].pos;
                Vector3 p3 = Key(keys, i + 2).pos;
                HowinSplinePointVO c1 = new HowinSplinePointVO(keys[i]);
                c1.isControl = true;
                c1.pos = p1 + (p2 - p0) / 6f;
                HowinSplinePointVO c2 = new HowinSplinePointVO(keys[i + 1]);
                c2.isControl = true;
                c2.pos = p2 - (p3 - p1) / 6f;
                pointList.Add(c1);
                pointList.Add(c2);
            }

            // 距离：每段按采样累加弧长
            float total = 0f;
            for (int i = 0; i + 3 < pointList.Count; i += 3)
            {
                pointList[i].distance = total;
                pointList[i + 1].distance = total;
                pointList[i + 2].distance = total;
                total += SegmentLength(i);
            }
            pointList[pointList.Count - 1].distance = total;

            int segCount = (pointList.Count - 1) / 3;
            bool allZero = true;
            for (int i = 0; i < pointList.Count; i += 3)
            {
                if (pointList[i].time != 0f)
                    allZero = false;
            }
            for (int i = 0; i < pointList.Count; i += 3)
            {
                if (timeType == HowinSplineTimeType.距离 && total > 0f)
                    pointList[i].time = duration * pointList[i].distance / total;
                else if (timeType == HowinSplineTimeType.点 || allZero)
                    pointList[i].time = segCount > 0 ? duration * (i / 3) / segCount : 0f;
            }
            for (int i = 0; i + 3 < pointList.Count; i += 3)
            {
                pointList[i + 1].time = Mathf.Lerp(pointList[i].time, pointList[i + 3].time, 1f / 3f);
                pointList[i + 2].time = Mathf.Lerp(pointList[i].time, pointList[i + 3].time, 2f / 3f);
            }
        }

        /// <summary> 越界时闭合路径绕回，否则取端点 </summary>
        private HowinSplinePointVO Key(List<HowinSplinePointVO> keys, int i)
        {
            int n = keys.Count;
            if (isClose && n > 2)
            {
                // 最后一个关键点与第一个重合，绕回时跳过它
                if (i < 0) return keys[n - 2];
                if (i >= n) return keys[1];
            }
            return keys[Mathf.Clamp(i, 0, n - 1)];
        }

        private float SegmentLength(int start)
        {
            float length = 0f;
            Vector3 prev = pointList[start].pos;
            for (int s = 1; s <= LENGTH_STEPS; s++)
            {
                Vector3 cur = Bezier(start, (float)s / LENGTH_STEPS);
                length += Vector3.Distance(prev, cur);
                prev = cur;
            }
            return length;
        }

        private Vector3 Bezier(int start, float u)
        {
            float v = 1f - u;
            return v * v * v * pointList[start].pos
                + 3f * v * v * u * pointList[start + 1].pos
                + 3f * v * u * u * pointList[start + 2].pos
                + u * u * u * pointList[start + 3].pos;
        }

        /// <summary>
        /// 时间所在段的起点下标和段内比例；循环时时间按 duration 取余，否则夹在 0..duration
        /// </summary>
        private int FindSegment(float time, out float u)
        {
            u = 0f;
            if (pointList.Count < 4)
                return -1;
            float end = pointList[pointList.Count - 1].time;
            if (isLoop && end > 0f)
            {
                time %= end;
                if (time < 0f)
                    time += end;
            }
            else
            {
                time = Mathf.Clamp(time, pointList[0].time, end);
            }
            for (int i = 0; i + 3 < pointList.Count; i += 3)
            {
                float t0 = pointList[i].time;
                float t1 = pointList[i + 3].time;
                if (time <= t1 || i + 6 >= pointList.Count)
                {
                    u = t1 > t0 ? Mathf.Clamp01((time - t0) / (t1 - t0)) : 1f;
                    return i;
                }
            }
            return -1;
        }

        public Vector3 GetPos(float time)
        {
            float u;
            int i = FindSegment(time, out u);
            if (i < 0)
                return pointList.Count > 0 ? pointList[0].pos : Vector3.zero;
            return Bezier(i, u);
        }

        public Quaternion GetRot(float time)
        {
            float u;
            int i = FindSegment(time, out u);
            if (i < 0)
                return pointList.Count > 0 ? pointList[0].rot : Quaternion.identity;
            return Quaternion.Slerp(pointList[i].rot, pointList[i + 3].rot, u);
        }

        public Vector3 GetScale(float time)
        {
            float u;
            int i = FindSegment(time, out u);
            if (i < 0)
                return pointList.Count > 0 ? pointList[0].scale : Vector3.one;
            return Vector3.Lerp(pointList[i].scale, pointList[i + 3].scale, u);
        }
    }
}
