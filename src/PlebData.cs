/*
 * Configures one pedestrian (路人). It holds a hidden local transform, an NPC id and walk state,
 * trigger flags and distance, leave and enter flags, a speed change, an animation, a guide-line
 * path, dropped items, its own pickups and the spawn points it can absorb. The Howin attributes
 * group fields into labelled inspector boxes, each opened by BoxStart and closed by BoxEnd.
 * Serialize writes each stored field by name. SetData copies another PlebData and rebuilds two of
 * its arrays. PlebDataPickupVO, a pickup type with a count, is the element type of
 * selfSpawnDataList.
 */
using UnityEngine;
using System;
using Data;

/// <summary>
/// 路人
/// </summary>
[Serializable]
public class PlebData : IDataSerializable
{
    #region 基础设置
    /// <summary>
    /// 坐标
    /// </summary>
    [DataSerializable]
    [HowinInspectorHide]
    public Vector3 localPosition;
    /// <summary>
    /// 旋转
    /// </summary>
    [DataSerializable]
    [HowinInspectorHide]
    public Quaternion localRotation;
    /// <summary>
    /// 缩放
    /// </summary>
    [DataSerializable]
    [HowinInspectorHide]
    public Vector3 localScale;

    /// <summary>
    /// 唯一ID
    /// </summary>
    [DataSerializable]
    [HowinInspectorBoxStart(true)]
    [HowinInspectorTag("NPC")]
    [HowinInspectorLabel("NPC ID")]
    public int plebId = 1;

    /// <summary>
    ///  行走状态
    /// </summary>
    [HowinInspectorLabel("行走状态")]
    [HowinInspectorBoxEnd]
    public PlebRunState runState = PlebRunState.正常行走;
    #endregion

    /// <summary>
    /// 是否接收碰撞
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("NPC触发")]
    [HowinInspectorTag("触发")]
    [HowinInspectorBoxStart(false)]
    public bool isHitNpc;

    /// <summary>
    /// 是否接受碰撞
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("玩家触发")]

    public bool isHitPlayer;

    /// <summary>
    /// 触碰的距离
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("触发距离")]
    [HowinInspectorBoxEnd]
    public float hitDistance = 10;

    #region 进出
    /// <summary>
    /// 是否出去
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("是否离开")]
    [HowinInspectorTag("状态")]
    [HowinInspectorBoxStart(false)]
    public bool isOut;

    /// <summary>
    /// isIn has a label but no summary, and it closes the box that isOut opened.
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("是否进入")]
    [HowinInspectorBoxEnd]
    public bool isIn;
    /// <summary>
    /// 是否改变速度
    /// </summary>
    [DataSerializable]
    [HowinInspectorTag("速度")]
    [HowinInspectorLabel("是否改变速度")]
    [HowinInspectorBoxStart(false)]
    public bool isChangeSpeed = false;
    /// <summary>
    /// 相对于LastParent速度的变化
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("相对于玩家的速度")]
    [HowinInspectorBoxEnd]
    
    public float speedScale = 1;
    /// <summary>
    /// 播放动画
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("是否播放动画")]
    [HowinInspectorTag("动画")]
    [HowinInspectorBoxStart(false)]
    public bool isPlayAnim = false;
    /// <summary>
    /// 动画名字
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("动画名字")]
    [HowinInspectorBoxEnd]
    public string animName = "";
    /// <summary>
    /// 转移行动规则
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("是否走引导线")]
    [HowinInspectorTag("引导线")]
    [HowinInspectorBoxStart(false)]
    public bool isSpline = false;

    /// <summary>
    /// points defaults to an empty array, so a new pedestrian has zero guide points. It carries no
    /// inspector label.
    /// </summary>
    [DataSerializable]
    public Vector3[] points = new Vector3[0];

    /// <summary>
    /// splineTime defaults to 2 and closes the guide-line box.
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("引导线时间")]
    [HowinInspectorBoxEnd]
    public float splineTime = 2;
    #endregion

    /// <summary>
    /// 是否投掷物品
    /// </summary>
    [DataSerializable]
    [HowinInspectorTag("掉落物品")]
    [HowinInspectorLabel("是否掉落物品")]
    [HowinInspectorBoxStart(false)]
    public bool isDropProp = false;
	/// <summary>
	/// 物品的Id
	/// </summary>
	[DataSerializable]
    [HowinInspectorLabel("掉落物品ID")]
	public int[] dropPropId;

	/// <summary>
	/// 物品延时
	/// </summary>
	[DataSerializable]
    [HowinInspectorLabel("掉落物品延时时间")]
	public float dropPropDelayTime;

	/// <summary>
	/// 物品间隔
	/// </summary>
	[DataSerializable]
    [HowinInspectorLabel("掉落物品间隔时间")]
	public float dropPropGapTime;

	/// <summary>
	/// The drop total is stored as a float, and this field closes the dropped-items box.
	/// </summary>
	[DataSerializable]
    [HowinInspectorLabel("掉落物品总量")]
    [HowinInspectorBoxEnd]
	public float dropPropCountTotal;

    #region 自己道具
    /// <summary>
    /// 自己道具
    /// </summary>
    [DataSerializable]
    [HowinInspectorTag("自身道具")]
    [HowinInspectorLabel("是否改变自身道具属性")]
    [HowinInspectorBoxStart(false)]
    public bool isSelfProp = false;
    /// <summary>
    /// selfSpawnDataList starts as an empty array. SetData reads the length of the source list, so
    /// that list must not be null.
    /// </summary>
    [DataSerializable(factory = typeof(PlebDataPickupVOFactory), visible = false)]
    public PlebDataPickupVO[] selfSpawnDataList = new PlebDataPickupVO[0];
    /// <summary>
    /// 自己道具
    /// </summary>
    [DataSerializable]
    [HowinInspectorLabel("自身道具ID")]
    [HowinInspectorBoxEnd]
    public int selfSpawnId = 1;
    #endregion
    /// <summary>
    /// 碰撞道具
    /// </summary>
    [HowinInspectorTag("可收集道具")]
    [DataSerializable]
    [HowinInspectorLabel("是否改变可收集道具")]
    [HowinInspectorBoxStart(false)]
    public bool isHitSpawn = false;
	/// <summary>
	/// 可以吸收道具的制造点
	/// </summary>
	[DataSerializable]
	public int[] hitSpawnIdList = new int[0];

    /// <summary>
    /// isHitSpawnTest has no DataSerializable attribute and appears in neither Serialize nor
    /// SetData, so it lives only on the in-memory object. Its BoxEnd closes the collectible box.
    /// </summary>
    [HowinInspectorBoxEnd]
    public bool isHitSpawnTest = false;

	/// <summary>
	/// Fields are written in declaration order, and isHitSpawnTest is the only field left out.
	/// </summary>
	public void Serialize(DataSerializer dataSerializer) {
		 dataSerializer.Serialize("localPosition", ref localPosition);
		 dataSerializer.Serialize("localRotation", ref localRotation);
		 dataSerializer.Serialize("localScale", ref localScale);
		 dataSerializer.Serialize("plebId", ref plebId);
		 // runState has no [DataSerializable] attribute, yet it is written here through the enum
		 // overload.
		 dataSerializer.Serialize<PlebRunState>("runState", ref runState);
		 dataSerializer.Serialize("isHitNpc", ref isHitNpc);
		 dataSerializer.Serialize("isHitPlayer", ref isHitPlayer);
		 dataSerializer.Serialize("hitDistance", ref hitDistance);
		 dataSerializer.Serialize("isOut", ref isOut);
		 dataSerializer.Serialize("isIn", ref isIn);
		 dataSerializer.Serialize("isChangeSpeed", ref isChangeSpeed);
		 dataSerializer.Serialize("speedScale", ref speedScale);
		 dataSerializer.Serialize("isPlayAnim", ref isPlayAnim);
		 dataSerializer.Serialize("animName", ref animName);
		 dataSerializer.Serialize("isSpline", ref isSpline);
		 dataSerializer.Serialize("points", ref points);
		 dataSerializer.Serialize("splineTime", ref splineTime);
		 dataSerializer.Serialize("isDropProp", ref isDropProp);
		 dataSerializer.Serialize("dropPropId", ref dropPropId);
		 dataSerializer.Serialize("dropPropDelayTime", ref dropPropDelayTime);
		 dataSerializer.Serialize("dropPropGapTime", ref dropPropGapTime);
		 dataSerializer.Serialize("dropPropCountTotal", ref dropPropCountTotal);
		 dataSerializer.Serialize("isSelfProp", ref isSelfProp);
		 dataSerializer.Serialize<PlebDataPickupVO>("selfSpawnDataList", ref selfSpawnDataList, DefaultDataSerializableFactory<PlebDataPickupVO>.Instance);
		 dataSerializer.Serialize("selfSpawnId", ref selfSpawnId);
		 dataSerializer.Serialize("isHitSpawn", ref isHitSpawn);
		 dataSerializer.Serialize("hitSpawnIdList", ref hitSpawnIdList);
	}

	/// <summary>
	/// Copies every serialized field. Values and strings are copied directly. points and dropPropId
	/// are assigned by reference, so the two PlebData objects share those arrays.
	/// </summary>
	public void SetData(PlebData other)
	{
	    localPosition = other.localPosition;
	    localRotation = other.localRotation ;
	    localScale = other.localScale;
	    
	    plebId = other.plebId;
	    runState = other.runState;  
	    isHitNpc = other.isHitNpc;
	    isHitPlayer = other.isHitPlayer;
	    hitDistance = other.hitDistance;

	    isIn = other.isIn;
	    isOut = other.isOut;
	    isChangeSpeed = other.isChangeSpeed;
	    speedScale = other.speedScale;
	    isPlayAnim = other.isPlayAnim;
	    animName = other.animName;
	    isSpline = other.isSpline;
	    points = other.points;
	    splineTime = other.splineTime;
	    isDropProp = other.isDropProp;
	    dropPropId = other.dropPropId;
	    dropPropDelayTime = other.dropPropDelayTime;

	    dropPropGapTime = other.dropPropGapTime;
	    dropPropCountTotal = other.dropPropCountTotal;

	    isSelfProp = other.isSelfProp;
	    // Each pickup entry is rebuilt through the copy constructor. For example, 2 source entries
	    // give 2 new PlebDataPickupVO objects, so changing one object's num leaves the other
	    // alone. A null source list or null entry throws NullReferenceException.
	    selfSpawnDataList = new PlebDataPickupVO[other.selfSpawnDataList.Length];
	    for (int i = 0; i < selfSpawnDataList.Length; i++) {
		    selfSpawnDataList[i] = new PlebDataPickupVO(other.selfSpawnDataList[i]);
	    }
	    selfSpawnId = other.selfSpawnId;

	    isHitSpawn = other.isHitSpawn;

	    // Copies the ids element by element into a new int array, so hitSpawnIdList is not shared.
	    // The source list must not be null.
	    hitSpawnIdList = new int[other.hitSpawnIdList.Length];
	    for (int i = 0; i < other.hitSpawnIdList.Length; i++) {
		    hitSpawnIdList[i] = other.hitSpawnIdList[i];
	    }
	}
}


/// <summary>
/// One pickup entry, made of a type that defaults to 积分 and a count num that defaults to 0.
/// </summary>
[System.Serializable]
public class PlebDataPickupVO:IDataSerializable {
	public PlebDataPickupVO() { }

	/// <summary>
	/// Copy constructor used by PlebData.SetData. other must not be null.
	/// </summary>
	public PlebDataPickupVO(PlebDataPickupVO other) {
		SetData(other);
	}

    /// <summary>
    /// type and num have no DataSerializable attribute, but Serialize still writes them.
    /// </summary>
    [HowinInspectorLabel("道具类型")]
    public PlebDataPickupType type = PlebDataPickupType.积分;

    [HowinInspectorLabel("道具数量")]
    public int num;

	public void Serialize(DataSerializer dataSerializer) {
		 dataSerializer.Serialize<PlebDataPickupType>("type", ref type);
		 dataSerializer.Serialize("num", ref num);
	}

	public void SetData(PlebDataPickupVO other) {
		type = other.type;
		num = other.num;
	}
}
