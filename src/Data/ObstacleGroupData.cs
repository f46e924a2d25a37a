/*
 * Gathers into one serializable record everything placed for a group of scene objects: a
 * canUseDriver flag and one array for each kind of placed data. The kinds are obstacle components,
 * containers, prop spawns, buff props, pickup groups, camera records, enemies, road modes, story
 * and tutorial entries, bosses, base obstacle data, pedestrians, and shake, defend, roll and
 * fly-spline triggers. Serialize hands the flag and then each array to the DataSerializer, giving
 * each array a factory for its element type. Clone copies only some of these fields, by reference.
 */
using UnityEngine;

namespace Data {
	/// <summary>
	/// 记录场景上面物品的信息
	/// 注意：目前只支持Obstacle的子类
	/// </summary>
	public class ObstacleGroupData:IDataSerializable {
		/// <summary>
		/// Writes canUseDriver first, then each array in a fixed order under a string key equal to
		/// its field name.
		/// </summary>
		public void Serialize(DataSerializer dataSerializer) {
			dataSerializer.Serialize("canUseDriver", ref canUseDriver);
			dataSerializer.Serialize<ObstacleComponentFieldInfoData>("obstacleInfoList",ref obstacleInfoList,DefaultDataSerializableFactory<ObstacleComponentFieldInfoData>.Instance);
			dataSerializer.Serialize<ObstacleContainerFieldInfoData>("obstacleContainerList",ref obstacleContainerList,DefaultDataSerializableFactory<ObstacleContainerFieldInfoData>.Instance);
			dataSerializer.Serialize<PropSpawnInfoData>("propSpawnInfos",ref propSpawnInfos,DefaultDataSerializableFactory<PropSpawnInfoData>.Instance);
			dataSerializer.Serialize<BuffPropInfoData>("buffPropInfos",ref buffPropInfos,DefaultDataSerializableFactory<BuffPropInfoData>.Instance);
			dataSerializer.Serialize<PickupSpawnGroupData>("pickupGroups",ref pickupGroups,DefaultDataSerializableFactory<PickupSpawnGroupData>.Instance);
			dataSerializer.Serialize<CameraParameterRecorderData>("cameraParameterRecord",ref cameraParameterRecord,DefaultDataSerializableFactory<CameraParameterRecorderData>.Instance);
			dataSerializer.Serialize<EnemyControlData>("enemys",ref enemys,DefaultDataSerializableFactory<EnemyControlData>.Instance);
			dataSerializer.Serialize<SwitchRoadModeData>("roadModes",ref roadModes,DefaultDataSerializableFactory<SwitchRoadModeData>.Instance);
			dataSerializer.Serialize<StoryControlData>("storyControl",ref storyControl,DefaultDataSerializableFactory<StoryControlData>.Instance);
			dataSerializer.Serialize<TutorialShowData>("tutorialShow",ref tutorialShow,DefaultDataSerializableFactory<TutorialShowData>.Instance);
			dataSerializer.Serialize<BossData>("bossList",ref bossList,DefaultDataSerializableFactory<BossData>.Instance);
			// This is the only array given a factory other than DefaultDataSerializableFactory.
			// The element type ObstaclesBaseData has subclasses such as FishBossData that override
			// Serialize and SetData.
			dataSerializer.Serialize<ObstaclesBaseData>("ObstaclesBaseDataList",ref ObstaclesBaseDataList,ObstaclesBaseDataFactory.Instance);
			dataSerializer.Serialize<PlebData>("plebs",ref plebs,DefaultDataSerializableFactory<PlebData>.Instance);
			dataSerializer.Serialize<ShakeCameraTriggerData>("shakeCameraTriggers",ref shakeCameraTriggers,DefaultDataSerializableFactory<ShakeCameraTriggerData>.Instance);
			dataSerializer.Serialize<DefendEnemyStopData>("defendEnemyStop",ref defendEnemyStop,DefaultDataSerializableFactory<DefendEnemyStopData>.Instance);
			dataSerializer.Serialize<DefendEnemyObstacleData>("defendEnemyObstacle",ref defendEnemyObstacle,DefaultDataSerializableFactory<DefendEnemyObstacleData>.Instance);
			dataSerializer.Serialize<ForceRollTriggerData>("forceRollTriggers",ref forceRollTriggers,DefaultDataSerializableFactory<ForceRollTriggerData>.Instance);
			dataSerializer.Serialize<FlySplineTriggerData>("flySplineTriggers",ref flySplineTriggers,DefaultDataSerializableFactory<FlySplineTriggerData>.Instance);
		}
		/// <summary>
		/// Copies only canUseDriver, obstacleInfoList, propSpawnInfos and buffPropInfos. The arrays
		/// are assigned by reference, so both groups share the same arrays and elements, and every
		/// other array on this object keeps its current value.
		/// </summary>
		public void Clone(ObstacleGroupData data) {
			canUseDriver = data.canUseDriver;
			obstacleInfoList = data.obstacleInfoList;
			propSpawnInfos = data.propSpawnInfos;
			buffPropInfos = data.buffPropInfos;
		}

		/// <summary>
		/// Defaults to true for a group created in code. It is hidden from the Unity inspector and
		/// flagged visible = false.
		/// </summary>
		[UnityEngine.HideInInspector]
		[DataSerializable(visible = false)]
		public bool canUseDriver = true;

		/// <summary>
		/// No array here has an initializer, so each one is null on a new instance until it is
		/// assigned. Most arrays carry visible = false and name a factory type. The five marked
		/// with a plain [DataSerializable] (containers, story, tutorial, defend obstacle and
		/// force-roll triggers) name none.
		/// </summary>
		[DataSerializable(factory = typeof(ObstacleComponentFieldInfoFactory), visible = false)]
		public ObstacleComponentFieldInfoData[] obstacleInfoList;

		[DataSerializable]
		public ObstacleContainerFieldInfoData[] obstacleContainerList;

		[DataSerializable(factory = typeof(PropSpawnInfoFactory), visible = false)]
		public PropSpawnInfoData[] propSpawnInfos;

		[DataSerializable(factory = typeof(BuffPropInfoFactory), visible = false)]
		public BuffPropInfoData[] buffPropInfos;

		[DataSerializable(factory = typeof(PickupSpawnGroupFactory), visible = false)]
		public PickupSpawnGroupData[] pickupGroups;

		[DataSerializable(factory = typeof(CameraParameterRecorderFactory), visible = false)]
		public CameraParameterRecorderData[] cameraParameterRecord;

		[DataSerializable(factory = typeof(EnemyControlFactory), visible = false)]
		public EnemyControlData[] enemys;

		[DataSerializable(factory = typeof(SwicthRoadModeFactory), visible = false)]
		public SwitchRoadModeData[] roadModes;

		[DataSerializable]
		public StoryControlData[] storyControl;

		[DataSerializable]
		public TutorialShowData[] tutorialShow;

		[DataSerializable(factory = typeof(BossDataFactory), visible = false)]
		public BossData[] bossList;

		/// <summary>
		/// The name starts with a capital letter and matches its serializer key
		/// "ObstaclesBaseDataList" exactly.
		/// </summary>
		[DataSerializable(factory = typeof(ObstaclesBaseDataFactory), visible = false)]
		public ObstaclesBaseData[] ObstaclesBaseDataList;

		[DataSerializable(factory = typeof(PlebDataFactory), visible = false)]
		public PlebData[] plebs;

		[DataSerializable(factory = typeof(ShakeCameraTriggerDataFactory), visible = false)]
		public ShakeCameraTriggerData[] shakeCameraTriggers;

		[DataSerializable(factory = typeof(DefendEnemyStopFactory), visible = false)]
		public DefendEnemyStopData[] defendEnemyStop;

		[DataSerializable]
		public DefendEnemyObstacleData[] defendEnemyObstacle;

		[DataSerializable]
		public ForceRollTriggerData[] forceRollTriggers;

		[DataSerializable(factory = typeof(FlySplineTriggerDataFactory), visible = false)]
		public FlySplineTriggerData[] flySplineTriggers;


	}
}
