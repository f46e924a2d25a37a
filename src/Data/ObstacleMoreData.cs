/*
 * Holds a state and an item type for a repeatable obstacle action, a target GameObject, a retry
 * delay, and free-form vector, time and string slots, and can serialize or copy them.
 */
using System;
using UnityEngine;
using Data;

namespace Data
{
    [Serializable]
    public class ObstacleMoreData : IDataSerializable
    {

        [DataSerializable]
        public ObstacleMoreState state = ObstacleMoreState.初始化;	//状态

        /// <summary>
        /// target is neither serialized nor copied by SetData, so it is null again after a load or
        /// a copy.
        /// </summary>
        public GameObject target;		// 对象
        public float gapTime;		// 再来一次延时时间
        [DataSerializable]
        public ObstacleMoreItemType type = ObstacleMoreItemType.显示;		// 类型

        public Vector3 Vec;
        public float time;
        public string str;
        public Vector3 Vec1;

        public void Serialize(DataSerializer dataSerializer)
        {
            // The enum fields go through the generic overload with their enum type.
            dataSerializer.Serialize<ObstacleMoreState>("state", ref state);
            // gapTime, Vec, time, str and Vec1 have no [DataSerializable] attribute but are still
            // written here.
            dataSerializer.Serialize("gapTime", ref gapTime);
            dataSerializer.Serialize<ObstacleMoreItemType>("type", ref type);
            dataSerializer.Serialize("Vec", ref Vec);
            dataSerializer.Serialize("time", ref time);
            dataSerializer.Serialize("str", ref str);
            dataSerializer.Serialize("Vec1", ref Vec1);
        }

        public void SetData(ObstacleMoreData other)
        {
            state = other.state;
            gapTime = other.gapTime;
            type = other.type;
            Vec = other.Vec;
            time = other.time;
            str = other.str;
            Vec1 = other.Vec1;
        }
    }
}
