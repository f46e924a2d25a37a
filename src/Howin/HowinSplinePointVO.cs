using UnityEngine;

namespace Howin
{
    /// <summary>
    /// 路径上的一个点：关键点或控制点，带时间和从起点算起的距离
    /// </summary>
    public class HowinSplinePointVO
    {
        public Vector3 pos;

        public Quaternion rot = Quaternion.identity;

        public Vector3 scale = Vector3.one;

        public float time;

        /// <summary> 从起点沿曲线的距离 </summary>
        public float distance;

        /// <summary> 是否 Bezier 控制点 </summary>
        public bool isControl;

        public HowinSplinePointVO()
        {
        }

        public HowinSplinePointVO(HowinSplinePointVO other)
        {
            pos = other.pos;
            rot = other.rot;
            scale = other.scale;
            time = other.time;
            distance = other.distance;
            isControl = other.isControl;
        }
    }
}
