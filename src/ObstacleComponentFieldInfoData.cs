/*
 * Gathers the editable settings of one obstacle placement into a single record. These cover
 * identity and container, transform and collider shape, activation, movement paths (points,
 * splines, broken lines, bounce), door mechanisms, flight and direction flags, animation and
 * particle settings, nested data records, and camera and render options. Serialize passes each
 * field by ref under a string key, so one method can serve both writing and reading. Plain values
 * go through the basic overloads. Nested records and arrays of records go through the generic
 * overload, together with the DefaultDataSerializableFactory instance for their type.
 */
using UnityEngine;
using Data;

public class ObstacleComponentFieldInfoData : IDataSerializable
{
    [DataSerializable]
    public bool isSpawned;

    /// <summary> 是否开始隐藏 </summary>
    [DataSerializable]
    public bool isHide;

    /// <summary> 容器ID </summary>
    [DataSerializable]
    public int containerId;

    /// <summary> 障碍物ID </summary>
    [DataSerializable]
    public int obstacleID;

    /// <summary> 移动速度 </summary>
    [DataSerializable]
    public float moveSpeed;

    /// <summary>
    /// Both a radius and a box (colliderCenter plus colliderSize) are kept. A fresh record has
    /// radius 1 and a 3 by 3 by 1 box centred at the origin.
    /// </summary>
    [DataSerializable]
    public float colliderRadius = 1;

    [DataSerializable]
    public Vector3 colliderCenter = Vector3.zero;

    [DataSerializable]
    public Vector3 colliderSize = new Vector3(3, 3, 1);

    /// <summary> 障碍物效果触发距离 </summary>
    [DataSerializable]
    public float activeDistance;

    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Quaternion localRotation;

    [DataSerializable]
    public Vector3 localScale;

    /// <summary> 激活类型 </summary>
    [DataSerializable]
    public int activeType;

    /// <summary>
    /// This starts null. Unlike obstacleCurved and the other nested records further down, no field
    /// initialiser creates it.
    /// </summary>
    [DataSerializable]
    public TriggerTargetData triggerTargetInfo;

	[DataSerializable]
    //碰撞空间类型，0为相对空间，1为绝对空间
    public int spaceType;

	[DataSerializable]
	public Vector3 moveStart;

	[DataSerializable]
	public Vector3 moveEnd;

	[DataSerializable]
	public Vector3 PointB;

	[DataSerializable]
	public float rotationSmooth;

	/// <summary>
	/// isLoop starts false and AutoClose starts true in a fresh record.
	/// </summary>
	[DataSerializable]
	public bool isLoop = false;

	[DataSerializable]
	public bool AutoClose = true;

	[DataSerializable]
	public bool isRot2 = false;

	[DataSerializable]
	public int resurrectionType;
	
	[DataSerializable]
	public Vector3 resurrectPos;

    [DataSerializable]
    public Vector3[] splineNodePos;

    [DataSerializable]
    public Quaternion[] splineNodeRot;

	/// <summary> 开门类型 </summary>
	[DataSerializable]
	public int openType;

	//折线运动
	[DataSerializable]
	public Vector3[] brokenLinePos;

	[DataSerializable]
	public BrokenLineAnimEventData[] brokenLineAnimEvent;

	[DataSerializable]
	public CatchObstacleInfoData catchObsInfo;

	[DataSerializable]
	public int spawnType;

	[DataSerializable]
	public int spawnID;

	[DataSerializable]
	public int catchAnimID;

	[DataSerializable]
	public float startSpeed;

	[DataSerializable]
	public Vector3 bounceTarget;

	[DataSerializable]
	public Vector3 bounceStart;

    /// <summary> 开门机制点1 </summary>
    [DataSerializable]
    public Vector3 openMechanism1;

    /// <summary> 开门机制点2 </summary>
    [DataSerializable]
    public Vector3 openMechanism2;

    /// <summary> 开门机制点3 </summary>
    [DataSerializable]
    public Vector3 openMechanism3;

    /// <summary> 开门机制点4 </summary>
    [DataSerializable]
    public Vector3 openMechanism4;

	/// <summary> 开门机制数量 </summary>
	[DataSerializable]
	public int mechanismCount;

	/// <summary>
	/// upSpeed, flySpeed and gravity each default to 15, and accTime defaults to 0.7.
	/// </summary>
	[DataSerializable]
	public float upSpeed = 15;

	[DataSerializable]
	public float flySpeed = 15;

	[DataSerializable]
	public float gravity = 15;

	[DataSerializable]
	public float accTime = 0.7f;

	/// <summary>
	/// These are four independent flags, so any combination can be stored, including none or all
	/// four.
	/// </summary>
	[DataSerializable]
	public bool up;

	[DataSerializable]
	public bool down;

	[DataSerializable]
	public bool left;

	[DataSerializable]
	public bool right;

	[DataSerializable]
	public int aiType;

	[DataSerializable]
	public bool random;

	[DataSerializable]
	public float randomRate;

	[DataSerializable]
	public int animType;

	/// <summary>
	/// Both clip fields start null and are serialized with a factory for ObstacleAnimClipData.
	/// </summary>
	[DataSerializable]
	public ObstacleAnimClipData animClip;

	[DataSerializable]
	public ObstacleAnimClipData activeAnimClip;

    [DataSerializable]
    public string[] idleAnimNames;

    /// <summary> 图腾动画ID  </summary>
    [DataSerializable]
	public int totemsAniID = 1;

	[DataSerializable]
	public float minRandomTime;

	[DataSerializable]
	public float maxRandomTime;

	[DataSerializable]
	public int particleType;

	[DataSerializable]
	public float activeParticleDis;

	/// <summary>
	/// activeAnimDis defaults to 1, while activeParticleDis defaults to 0.
	/// </summary>
	[DataSerializable]
	public float activeAnimDis = 1;

	[DataSerializable]
	public bool isFowardPlay = true;

	[DataSerializable]
	public bool isActiveTargetEffect = true;

    [DataSerializable]
    public bool openDistanceMode;

	/// <summary>
	/// This starts as an empty array, so a fresh record holds zero entries rather than null.
	/// </summary>
	[DataSerializable]
	public ObstacleMoreData[] moreDataList = new ObstacleMoreData[0];

	[DataSerializable]
	public KeyframeAnimAttributeData keyframeAttribute;

	/// <summary>
	/// These nested records are created at construction, so a freshly built record holds no null
	/// here. Each one is serialized with its own factory.
	/// </summary>
	[DataSerializable]
	public ObstacleComponentCurvedVO obstacleCurved = new ObstacleComponentCurvedVO();

	[DataSerializable]
	public ObstacleData obstacleData = new ObstacleData();

	[DataSerializable]
	public ObstacleComponentDebuffVO obstacleDebuff = new ObstacleComponentDebuffVO();

	[DataSerializable]
	public ObstacleMultiAnimData multiAnimDef = new ObstacleMultiAnimData();

	/// <summary>
	/// This is an empty array by default, kept apart from the single multiAnimDef record above.
	/// </summary>
	[DataSerializable]
	public ObstacleMultiAnimData[] multiAnimList = new ObstacleMultiAnimData[0];

	[DataSerializable]
	public ObstacleMultiAnimTriggerData multiAnimTriggerData = new ObstacleMultiAnimTriggerData();

	[DataSerializable]
	public bool isRender = true;

	[DataSerializable]
	public bool isDisableOnLow = false;

	[DataSerializable]
	public int cameraParamType;

    /// <summary>
    /// This starts null and is serialized with a factory for CameraParameterRecorderData, right
    /// after cameraParamType.
    /// </summary>
    [DataSerializable]
    public CameraParameterRecorderData cameraParameterRecorderData;

    [DataSerializable]
    public bool skillProtected;

    [DataSerializable]
    public float rideSpeed = 0f;

    /// <summary>
    /// The writing order differs from the declaration order. Collider fields follow the transform,
    /// resurrection fields come late, and the nested records sit between the AI and animation
    /// settings. Every field marked DataSerializable above has a matching call here, and a new
    /// field is only written if a call for it is added.
    /// </summary>
    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("isSpawned", ref this.isSpawned);
        dataSerializer.Serialize("isHide", ref this.isHide);
        dataSerializer.Serialize("containerId", ref this.containerId);
        dataSerializer.Serialize("obstacleID", ref this.obstacleID);
        dataSerializer.Serialize("moveSpeed", ref this.moveSpeed);
        dataSerializer.Serialize("activeDistance", ref this.activeDistance);
        dataSerializer.Serialize("localPosition", ref this.localPosition);
        dataSerializer.Serialize("localRotation", ref this.localRotation);
        dataSerializer.Serialize("localScale", ref this.localScale);
        dataSerializer.Serialize("colliderRadius", ref this.colliderRadius);
        dataSerializer.Serialize("colliderCenter", ref this.colliderCenter);
        dataSerializer.Serialize("colliderSize", ref this.colliderSize);
        dataSerializer.Serialize("activeType", ref this.activeType);
        // The generic overload gets DefaultDataSerializableFactory<TriggerTargetData>.Instance as
        // a third argument. Every nested record and record array below follows this pattern.
        dataSerializer.Serialize<TriggerTargetData>("triggerTargetInfo", ref this.triggerTargetInfo, DefaultDataSerializableFactory<TriggerTargetData>.Instance );
        dataSerializer.Serialize("spaceType", ref spaceType);
        dataSerializer.Serialize("moveStart", ref moveStart);
        dataSerializer.Serialize("moveEnd", ref moveEnd);
        dataSerializer.Serialize("PointB", ref PointB);
        dataSerializer.Serialize("rotationSmooth", ref rotationSmooth);
        dataSerializer.Serialize("isLoop", ref isLoop);
        dataSerializer.Serialize("AutoClose", ref AutoClose);
        dataSerializer.Serialize("isRot2", ref isRot2);

        // Spline positions and rotations are stored as two separate arrays, and nothing here ties
        // their lengths together.
        dataSerializer.Serialize("splineNodePos", ref splineNodePos);
        dataSerializer.Serialize("splineNodeRot", ref splineNodeRot);

        dataSerializer.Serialize("openType", ref openType);

        dataSerializer.Serialize("brokenLinePos", ref brokenLinePos);
        dataSerializer.Serialize<BrokenLineAnimEventData>("brokenLineAnimEvent", ref brokenLineAnimEvent, DefaultDataSerializableFactory<BrokenLineAnimEventData>.Instance);
        dataSerializer.Serialize<CatchObstacleInfoData>("catchObsInfo", ref catchObsInfo, DefaultDataSerializableFactory<CatchObstacleInfoData>.Instance);
        dataSerializer.Serialize("spawnType", ref this.spawnType);
        dataSerializer.Serialize("spawnID", ref this.spawnID);
        dataSerializer.Serialize("catchAnimID", ref this.catchAnimID);
        dataSerializer.Serialize("startSpeed", ref this.startSpeed);
        dataSerializer.Serialize("bounceTarget",ref this.bounceTarget);
        dataSerializer.Serialize("bounceStart", ref this.bounceStart);

        // All four mechanism points are written whatever mechanismCount holds. With mechanismCount
        // 2, the third and fourth points are still stored with their current values.
        dataSerializer.Serialize("openMechanism1", ref this.openMechanism1);
        dataSerializer.Serialize("openMechanism2", ref this.openMechanism2);
        dataSerializer.Serialize("openMechanism3", ref this.openMechanism3);
        dataSerializer.Serialize("openMechanism4", ref this.openMechanism4);
        dataSerializer.Serialize("mechanismCount", ref this.mechanismCount);
        dataSerializer.Serialize("upSpeed", ref this.upSpeed);
        dataSerializer.Serialize("flySpeed", ref this.flySpeed);
        dataSerializer.Serialize("gravity", ref this.gravity);
        dataSerializer.Serialize("accTime", ref this.accTime);

        dataSerializer.Serialize("up", ref this.up);
        dataSerializer.Serialize("down", ref this.down);
        dataSerializer.Serialize("left", ref this.left);
        dataSerializer.Serialize("right", ref this.right);
        dataSerializer.Serialize("aiType", ref this.aiType);

        dataSerializer.Serialize("random", ref this.random);
        dataSerializer.Serialize("randomRate", ref this.randomRate);

        dataSerializer.Serialize("totemsAniID", ref this.totemsAniID);
        dataSerializer.Serialize("activeAnimDis", ref this.activeAnimDis);
        dataSerializer.Serialize("isFowardPlay", ref this.isFowardPlay);
        dataSerializer.Serialize("isActiveTargetEffect", ref this.isActiveTargetEffect);
		// The resurrection settings are written here, after the target-effect flag, rather than
		// next to their declarations.
		dataSerializer.Serialize("resurrectionType", ref this.resurrectionType);

		dataSerializer.Serialize("resurrectPos", ref this.resurrectPos);

        // moreDataList is an array of records. With its default it is passed as a zero-length
        // array, not null.
        dataSerializer.Serialize<ObstacleMoreData>("moreDataList", ref this.moreDataList, DefaultDataSerializableFactory<ObstacleMoreData>.Instance);
        dataSerializer.Serialize<ObstacleComponentCurvedVO>("obstacleCurved", ref this.obstacleCurved, DefaultDataSerializableFactory<ObstacleComponentCurvedVO>.Instance);
        dataSerializer.Serialize<ObstacleData>("obstacleData", ref this.obstacleData, DefaultDataSerializableFactory<ObstacleData>.Instance);
        // obstacleDebuff is an ObstacleComponentDebuffVO, whose own Serialize lists its eleven
        // keys.
        dataSerializer.Serialize<ObstacleComponentDebuffVO>("obstacleDebuff", ref this.obstacleDebuff, DefaultDataSerializableFactory<ObstacleComponentDebuffVO>.Instance);

        dataSerializer.Serialize("animType", ref this.animType);
		dataSerializer.Serialize<ObstacleAnimClipData>("animClip", ref this.animClip, DefaultDataSerializableFactory<ObstacleAnimClipData>.Instance);
		dataSerializer.Serialize<ObstacleAnimClipData>("activeAnimClip", ref this.activeAnimClip, DefaultDataSerializableFactory<ObstacleAnimClipData>.Instance);
        // idleAnimNames is a plain string array, and unlike the record arrays around it, it is
        // passed with no factory.
        dataSerializer.Serialize("idleAnimNames", ref idleAnimNames);
		dataSerializer.Serialize<ObstacleMultiAnimData>("multiAnimDef", ref this.multiAnimDef, DefaultDataSerializableFactory<ObstacleMultiAnimData>.Instance);
		dataSerializer.Serialize<ObstacleMultiAnimData>("multiAnimList", ref this.multiAnimList, DefaultDataSerializableFactory<ObstacleMultiAnimData>.Instance);
		dataSerializer.Serialize<ObstacleMultiAnimTriggerData>("multiAnimTriggerData", ref this.multiAnimTriggerData, DefaultDataSerializableFactory<ObstacleMultiAnimTriggerData>.Instance);

        // The two random time bounds are stored as given; their relative order is not checked
        // here.
        dataSerializer.Serialize("minRandomTime", ref this.minRandomTime);
        dataSerializer.Serialize("maxRandomTime", ref this.maxRandomTime);

        dataSerializer.Serialize("particleType", ref this.particleType);
        dataSerializer.Serialize("activeParticleDis", ref this.activeParticleDis);
        dataSerializer.Serialize("isRender", ref isRender);
        dataSerializer.Serialize("isDisableOnLow", ref this.isDisableOnLow);
        dataSerializer.Serialize("openDistanceMode", ref this.openDistanceMode);
		dataSerializer.Serialize<KeyframeAnimAttributeData>("keyframeAttribute", ref this.keyframeAttribute, DefaultDataSerializableFactory<KeyframeAnimAttributeData>.Instance);
		dataSerializer.Serialize("cameraParamType", ref cameraParamType);
        dataSerializer.Serialize("cameraParameterRecorderData", ref cameraParameterRecorderData, DefaultDataSerializableFactory<CameraParameterRecorderData>.Instance);
        dataSerializer.Serialize("skillProtected", ref this.skillProtected);
        // rideSpeed is the last key written, and it defaults to 0 in a fresh record.
        dataSerializer.Serialize("rideSpeed", ref this.rideSpeed);
    }
}
