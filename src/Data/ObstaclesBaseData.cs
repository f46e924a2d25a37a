/*
 * Defines a base record for placed obstacles that holds a local transform and a classType integer,
 * with virtual Serialize and SetData. FishBossData extends it with a prefab path, a life total and
 * an attack value. Subclass overrides call the base method first, so the transform and classType
 * are always handled before the subclass's own fields.
 */
using System;
using UnityEngine;
namespace Data
{
    #region Base
	/// <summary>
	/// 基础
	/// </summary>
	[Serializable]
	public class ObstaclesBaseData :IDataSerializable
	{
        [HowinInspectorHide]
        [DataSerializable]
        public Vector3 localPosition;

        [HowinInspectorHide]
        [DataSerializable]
        public Quaternion localRotation;

        [HowinInspectorHide]
        [DataSerializable]
        public Vector3 localScale;

        /// <summary>
        /// classType is stored and copied along with the transform. Nothing in this code reads its
        /// value.
        /// </summary>
        [DataSerializable]
        [HowinInspectorHide]
        public int classType;
		



        public virtual void Serialize(DataSerializer dataSerializer)
        {
            dataSerializer.Serialize("localPosition", ref localPosition);
            dataSerializer.Serialize("localRotation", ref localRotation);
            dataSerializer.Serialize("localScale", ref localScale);
            dataSerializer.Serialize("classType", ref classType);
            
        }

	    public virtual void SetData(ObstaclesBaseData other)
	    {
	        localPosition = other.localPosition;
	        localRotation = other.localRotation;
	        localScale = other.localScale;
	        classType = other.classType;
        }
    }
    #endregion



    #region 鱼船
    [Serializable]
    public class FishBossData : ObstaclesBaseData
    {
        [HowinInspectorLabel("预制体路径")]
        [DataSerializable]
        public string prefabPath;

        /// <summary>
        /// 血量
        /// </summary>
        [DataSerializable]
        [HowinInspectorLabel("血量")]
        public int lifeTotal;

        /// <summary>
        /// 攻击力
        /// </summary>
        [DataSerializable]
        [HowinInspectorLabel("攻击力")]
        public int attack;

        public override void Serialize(DataSerializer dataSerializer)
        {
            // Base keys go first, followed by prefabPath, lifeTotal and attack, so a FishBossData
            // record holds the four base keys plus three of its own.
            base.Serialize(dataSerializer);
            dataSerializer.Serialize("prefabPath", ref prefabPath);
            dataSerializer.Serialize("lifeTotal", ref lifeTotal);
            dataSerializer.Serialize("attack", ref attack);
        }

        /// <summary>
        /// other must really be a FishBossData, or the cast throws InvalidCastException. By then
        /// base.SetData has already copied the transform and classType.
        /// </summary>
        public override void SetData(ObstaclesBaseData other)
        {
            base.SetData(other);
            var obd =(FishBossData)other;
            prefabPath = obd.prefabPath;
            lifeTotal = obd.lifeTotal;
            attack = obd.attack;
        }
    }
    #endregion




}
