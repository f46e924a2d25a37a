/*
 * Records one pickup spawn group and serializes every field under its own name. The group has a
 * name, a container id and a local transform, a guide type, a list of spawn positions, and the
 * kind and ID of the item spawned. It also has fruit settings (a rate, an all-fruit flag and an
 * index range), a trigger-create flag, spline points and an auto-absorb flag. There is no copy
 * method, so duplicating a group means assigning the fields and arrays by hand.
 */
using UnityEngine;
using Data;

/// <summary>
/// 生成中心怪物的信息
/// </summary>
public class PickupSpawnGroupData : IDataSerializable {
	/// <summary>
	/// name is serialized like the other fields, so it survives a save and load.
	/// </summary>
	[DataSerializable]
	public string  name;

	/// <summary>
    /// 单位的ID
	/// </summary>
	[DataSerializable]
	public int containerId;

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
    /// 生成引导点
    /// </summary>
    [DataSerializable]
    public int spawnGroupType;

    /// <summary>
    /// 生成的位置
    /// </summary>
    [DataSerializable]
    public Vector3[] position;

    /// <summary>
    /// 物品类型
    /// </summary>
    [DataSerializable]
    public int spawnType;

    /// <summary>
    /// 物品ID
    /// </summary>
    [DataSerializable]
    public int spawnID;

    /// <summary>
    /// 水果概率 = 0-1
    /// </summary>
    [DataSerializable]
    public float fruitRate;

    /// <summary>
    ///  The is all fruit.是否都是水果
    /// </summary>
    [DataSerializable] 
	public bool isAllFruit;

	/// <summary>
	/// minFruitIndex and maxFruitIndex bound a fruit index range. Nothing here checks that min is
	/// not above max.
	/// </summary>
	[DataSerializable] 
	public int minFruitIndex;

	[DataSerializable] 
	public int maxFruitIndex;

    /// <summary>
    /// 是否触发生成
    /// </summary>
    [DataSerializable]
    public bool isTriggerCreate;

    /// <summary>
    /// 保存点位 + 移动物体的Transform
    /// </summary>
    [DataSerializable]
    public Vector3[] splinePointsPos;

    /// <summary>
    /// 自动吸收
    /// </summary>
    [DataSerializable]
	public bool isAutoAbsorb;

	/// <summary>
	/// Fields are written in declaration order. position and splinePointsPos are plain Vector3
	/// arrays and go through the overload without a factory.
	/// </summary>
	public void Serialize(DataSerializer dataSerializer) {
		 dataSerializer.Serialize("name", ref name);
		 dataSerializer.Serialize("containerId", ref containerId);
		 dataSerializer.Serialize("localPosition", ref localPosition);
		 dataSerializer.Serialize("localRotation", ref localRotation);
		 dataSerializer.Serialize("localScale", ref localScale);
		 dataSerializer.Serialize("spawnGroupType", ref spawnGroupType);
		 dataSerializer.Serialize("position", ref position);
		 dataSerializer.Serialize("spawnType", ref spawnType);
		 dataSerializer.Serialize("spawnID", ref spawnID);
		 dataSerializer.Serialize("fruitRate", ref fruitRate);
		 dataSerializer.Serialize("isAllFruit", ref isAllFruit);
		 dataSerializer.Serialize("minFruitIndex", ref minFruitIndex);
		 dataSerializer.Serialize("maxFruitIndex", ref maxFruitIndex);
		 dataSerializer.Serialize("isTriggerCreate", ref isTriggerCreate);
		 dataSerializer.Serialize("splinePointsPos", ref splinePointsPos);
		 dataSerializer.Serialize("isAutoAbsorb", ref isAutoAbsorb);
	}
}
