/*
 * Describes one custom placed item and passes every field to the DataSerializer under its own
 * name. It holds a container id and type, a local transform, an optional distance-activation box
 * with a rule and distance, and a back-and-forth move between a start and an end point at a set
 * speed. It also holds a point B, rotation smoothing, loop, auto-close and second-rotation flags,
 * and spline node positions and rotations. The class has no copy method.
 */
using UnityEngine;
using Data;

/// <summary>
/// 自定义物品的基础信息
/// </summary>
public class ObstacleContainerFieldInfoData:IDataSerializable {
	[DataSerializable]
	public int containerId;
	
	/// <summary>
	/// 类型
	/// </summary>
	[DataSerializable]
	public int type;

	/// <summary>
	/// 坐标
	/// </summary>
	[DataSerializable]
	public Vector3 localPosition;

	/// <summary>
	/// 旋转
	/// </summary>
	[DataSerializable]
	public Quaternion localRotation;
	/// <summary>
	/// 缩放
	/// </summary>
	[DataSerializable]
	public Vector3 localScale;
	/// <summary>
	/// 开启距离模式
	/// </summary>
	[DataSerializable]
	public bool openDistanceMode;
	/// <summary>
	/// 中心点位
	/// </summary>
	[DataSerializable]
	public Vector3 center;
	/// <summary>
	/// 大小尺寸
	/// </summary>
	[DataSerializable]
	public Vector3 size;
	/// <summary>
	/// 激活规则
	/// </summary>
	[DataSerializable]
	public int activeType;

	/// <summary>
	/// 激活距离
	/// </summary>
	[DataSerializable]
	public float activeDistance;

	/// <summary>
	/// 来回移动的移动配速
	/// </summary>
	[DataSerializable]
	public float moveSpeed;

	/// <summary>
	/// 来回移动的 移动起点
	/// </summary>
	[DataSerializable]
	public Vector3 moveStart;

	/// <summary>
	/// 来回移动的 移动终点
	/// </summary>
	[DataSerializable]
	public Vector3 moveEnd;

	/// <summary>
	/// B点信息会根据类型的差异进行处理 暂时只有AmbulantFlower 机器人引用
	/// </summary>
	[DataSerializable]
	public Vector3 PointB;

	[DataSerializable]
	public float rotationSmooth;

	[DataSerializable]
	public bool isLoop;

	[DataSerializable]
	public bool AutoClose;

	[DataSerializable]
	public bool isRot2;

	/// <summary>
	/// Spline node positions and rotations are kept in two parallel arrays. Nothing here checks
	/// that their lengths match.
	/// </summary>
	[DataSerializable]
	public Vector3[] splineNodePos;

	[DataSerializable]
	public Quaternion[] splineNodeRot;

	/// <summary>
	/// The keys match the field names exactly, including case such as PointB and AutoClose. The two
	/// spline arrays hold Unity structs and use the overload without a factory.
	/// </summary>
	public void Serialize(DataSerializer dataSerializer) {
		 dataSerializer.Serialize("containerId", ref containerId);
		 dataSerializer.Serialize("type", ref type);
		 dataSerializer.Serialize("localPosition", ref localPosition);
		 dataSerializer.Serialize("localRotation", ref localRotation);
		 dataSerializer.Serialize("localScale", ref localScale);
		 dataSerializer.Serialize("openDistanceMode", ref openDistanceMode);
		 dataSerializer.Serialize("center", ref center);
		 dataSerializer.Serialize("size", ref size);
		 dataSerializer.Serialize("activeType", ref activeType);
		 dataSerializer.Serialize("activeDistance", ref activeDistance);
		 dataSerializer.Serialize("moveSpeed", ref moveSpeed);
		 dataSerializer.Serialize("moveStart", ref moveStart);
		 dataSerializer.Serialize("moveEnd", ref moveEnd);
		 dataSerializer.Serialize("PointB", ref PointB);
		 dataSerializer.Serialize("rotationSmooth", ref rotationSmooth);
		 dataSerializer.Serialize("isLoop", ref isLoop);
		 dataSerializer.Serialize("AutoClose", ref AutoClose);
		 dataSerializer.Serialize("isRot2", ref isRot2);
		 dataSerializer.Serialize("splineNodePos", ref splineNodePos);
		 dataSerializer.Serialize("splineNodeRot", ref splineNodeRot);
	}
}
