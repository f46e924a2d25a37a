/*
 * Describes a camera shake trigger placed in a scene and sends each field to the DataSerializer by
 * name. It holds a local transform, a shake duration and intensity, a collider centre and size, a
 * container id, a flag for use with Defend, and an appear time.
 */
using System;
using UnityEngine;
using Data;

[Serializable]
public class ShakeCameraTriggerData : IDataSerializable {


	[DataSerializable] 
	public Vector3 localPosition;

	[DataSerializable] 
	public Quaternion localRotation;

	[DataSerializable] 
	public Vector3 localScale;

    /// <summary>
    ///  The shake time.震动时间长度
    /// </summary>
    [DataSerializable] 
	public float shakeTime;

    /// <summary>
    ///  The shake intensity.震动强度
    /// </summary>
    [DataSerializable] 
	public float shakeIntensity;
   
	/// <summary>
	/// colCenter and colSize give the collider's centre and size, stored apart from the local
	/// transform.
	/// </summary>
	[DataSerializable] 
	public Vector3 colCenter;

	[DataSerializable] 
	public Vector3 colSize;
    [DataSerializable]
    public int containerId;
   
    /// <summary>
    /// 使用的对象是 Defend
    /// </summary>
	[DataSerializable] 
	public bool useForDefend;

    /// <summary>
    /// 消失事件
    /// </summary>
	[DataSerializable] 
	public float appearTime;

	/// <summary>
	/// Every field is written in declaration order. There is no SetData, so copying a trigger means
	/// assigning its fields one by one.
	/// </summary>
	public void Serialize(DataSerializer dataSerializer) {
		 dataSerializer.Serialize("localPosition", ref localPosition);
		 dataSerializer.Serialize("localRotation", ref localRotation);
		 dataSerializer.Serialize("localScale", ref localScale);
		 dataSerializer.Serialize("shakeTime", ref shakeTime);
		 dataSerializer.Serialize("shakeIntensity", ref shakeIntensity);
		 dataSerializer.Serialize("colCenter", ref colCenter);
		 dataSerializer.Serialize("colSize", ref colSize);
		 dataSerializer.Serialize("containerId", ref containerId);
		 dataSerializer.Serialize("useForDefend", ref useForDefend);
		 dataSerializer.Serialize("appearTime", ref appearTime);
	}
}
