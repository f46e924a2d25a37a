/*
 * Runs a timed bonus-round state machine driven from Update while Master.GameState is Running. In
 * state 检测 it counts time and watches gold; when an awardTime threshold passes, gold drops below
 * awardGold, or StartAward is called, it moves to 进入逃离, sends existing fish away and stops the
 * player. After inLeaveTime it enters 生成 and either loads a weighted-random formation map from XML
 * and spawns its entries on a repeating timer, or spawns one shark on a spline. When the round
 * time is used up, AwardEnd moves to 离开逃离, and after outLeaveTime it returns to 检测, resumes the
 * player and destroys the spawned children. Inspector buttons also build, save and load formation
 * maps as child objects of this transform.
 */
using UnityEngine;

public class FishAwardLevelManager : MonoBehaviour
{
		/// <summary>
		/// Set in Awake; other scripts reach the manager through this field, and a later Awake
		/// replaces it.
		/// </summary>
		public static FishAwardLevelManager instance;

		/// <summary>
		/// Time spent after the shark's catchTime is reached; zero means that phase has not
		/// started, and LoadShark resets it.
		/// </summary>
		private float curTestTime = 0;

		[HowinInspectorTag("触发")]
		[HowinInspectorLabel("奖励关卡金币最低值")]
		public float awardGold;

		//进入奖励关的时间
		public float[] awardTime;

		/// <summary>
		/// UpdateCheckEnd ends a round only when this is true; LoadData sets it at once, while a
		/// shark round sets it only after its restore step.
		/// </summary>
		private bool isRecycle;

		[HowinInspectorTag("概率")]
		[HowinInspectorButton("计算", "StartProb")]
		public bool blnP;
		//选择奖励关
		[HowinInspectorLabel("奖励关类型")]
		public FishRewardType rewardType = FishRewardType.鱼群;
		public FishAwardProbVO[] probList;

		/// <summary>
		/// Each probability is compared against a 0–99 roll in InitShark, so the values act as
		/// ascending cumulative thresholds.
		/// </summary>
		public FishAwardShark[] sharkList;

		public FishAwardProbVO[] prob2List;

		/// <summary>
		/// Set from the chosen map's time in GetMapName, or from the spline duration in AddShark;
		/// awardCurrTime counts up toward it.
		/// </summary>
		private float awardTotalTime;

		private float awardCurrTime;

		//所有的数据
		private FishAwardSingleData[] dataList;
		//鲨鱼奖励
		private FishAwardShark curAwardShark;
		private FishSplineControl splineControl;

		[HowinInspectorTag("逃离")]
		[HowinInspectorLabel("失败距离")]
		public float loseDistance;
		[HowinInspectorLabel("进入逃离时间")]
		public float inLeaveTime;
		[HowinInspectorLabel("离开逃离时间")]
		public float outLeaveTime;
		[HowinInspectorLabel("清理鱼的距离")]
		public float delFishDistance = 140;
		//当前逃离时间
		private float leaveTimeCurr;

		private float checkTimeCurr = 0;
		private int awardCount = 0;

		[HowinInspectorButton("重命名鱼", "RenameTrans")]
		[HowinInspectorButton("添加鱼", "AddFishMapHandler")]
		public bool blnBtn;

		/// <summary>
		/// Stays 空 until Start calls ResetCheckAward.
		/// </summary>
		private FishAwardState _state = FishAwardState.空;

		/// <summary>
		/// Index into dataList of the next entry to spawn; awardDataTimeCurr is the time since the
		/// last spawn.
		/// </summary>
		private int awardDataInd;

		private float awardDataTimeCurr;

		/// <summary>
		/// Every transition is logged as old --&gt; new through the setter.
		/// </summary>
		private FishAwardState state {
				get {
						return _state;
				}
				set {
						HowinLog.Log (_state, "-->", value);
						_state = value;
				}
		}

		void Awake ()
		{
				instance = this;
		}

		public void OnDestroy ()
		{
		}

		private void OnGameContinue (object sender, GameEvent evt)
		{
				// Clears the wait flag that the shark branch of UpdateCheckEnd sets.
				ShotManager.instance.isWaitPay = false;
		}

		void Start ()
		{
				ResetCheckAward ();				
		}

		private float testTime = 5;

		// Update is called once per frame
		void Update ()
		{
				if (Master.GameState != GameState.Running) {
						return;	
				}			
				float dt = Time.deltaTime;				
				// Each step checks its own state, so a transition made by one step lets the later
				// steps act in the same frame; UpdateLeave entering 生成 lets UpdateAwardData spawn
				// at once.
				UpdateCheckAward (dt);
				UpdateLeave (dt);

				if (rewardType == FishRewardType.鱼群) {
						UpdateAwardData (dt);
				} else if (rewardType == FishRewardType.鲨鱼) {
						UpdateShark (dt);
				} else if (rewardType == FishRewardType.鱼群2) {
						UpdateAwardData (dt);
				}
				UpdateCheckEnd (dt);
		}

		//是否处于奖励场景中
		public bool isAward ()
		{
				return state == FishAwardState.生成;		
		}

		private void UpdateCheckAward (float dt)
		{
				if (state != FishAwardState.检测) {
						return;
				}
				checkTimeCurr += dt;
				// A round starts when the elapsed time exceeds the current threshold, or else when
				// gold falls below awardGold.
				if (checkTimeCurr > awardTime [Mathf.Clamp (awardCount, 0, awardTime.Length - 1)]) {
						state = FishAwardState.进入逃离;
				} else if (GameDataManager.getVali (G_DataType.GOLD, false) < awardGold) {
						state = FishAwardState.进入逃离;
				}
				// This block runs once per trigger because the state has left 检测. A shark round
				// passes -1, which sends every fish away; other rounds clear only fish closer than
				// delFishDistance ahead.
				if (state == FishAwardState.进入逃离) {
						awardCount++;
						checkTimeCurr = 0;
						leaveTimeCurr = 0;
						InitRewardType ();
						float dis = rewardType == FishRewardType.鲨鱼 ? -1 : delFishDistance;
						FishGameManager.instance.AllFishLeave (PlayerControl.Instance.trans.position, dis);
						PlayerControl.Instance.StopRun ();
				}
		}

		/// <summary>
		/// Works like the timed trigger but with a caller-chosen type and no InitRewardType call;
		/// returns false unless the state is 检测.
		/// </summary>
		public bool StartAward (FishRewardType type)
		{
				if (state != FishAwardState.检测) {
						return false;
				}
				rewardType = type;
				awardCount++;
				checkTimeCurr = 0;
				leaveTimeCurr = 0;
				state = FishAwardState.进入逃离;
				float dis = rewardType == FishRewardType.鲨鱼 ? -1 : delFishDistance;
				FishGameManager.instance.AllFishLeave (PlayerControl.Instance.trans.position, dis);
				PlayerControl.Instance.StopRun ();
				return true;
		}

		//检测是否在奖励关中
		public bool CheckAward ()
		{
				// True in every state except 检测, including both leave phases, whereas isAward is
				// true only in 生成.
				return state != FishAwardState.检测;
		}
		
		//给定一个奖励关的类型
		public void InitRewardType ()
		{
		}

		//是否当前是奖励关的时间
		public bool IsRewardShark ()
		{
				return rewardType == FishRewardType.鲨鱼 && state == FishAwardState.生成;
		}

		public bool IsRewardSharkRestore (bool isRecycle)
		{
				return IsRewardShark () && this.isRecycle == isRecycle;
		}

		public bool IsRewardProb2 ()
		{
				return rewardType == FishRewardType.鱼群2;
		}

		private void ResetCheckAward ()
		{
				// Gold is set to 20000 on every reset, so the gold trigger cannot fire at the
				// start of a cycle while awardGold is at most 20000.
				GameDataManager.setVal (G_DataType.GOLD, 20000);
				state = FishAwardState.检测;
				checkTimeCurr = 0;
		}

		private void UpdateLeave (float dt)
		{
				if (state == FishAwardState.进入逃离 || state == FishAwardState.离开逃离) {
						leaveTimeCurr += dt;
						if (state == FishAwardState.进入逃离) {
								// After inLeaveTime, the round type picks which loader fills the
								// scene.
								if (leaveTimeCurr >= inLeaveTime) {
										leaveTimeCurr = 0;
										state = FishAwardState.生成;
										if (rewardType == FishRewardType.鱼群) {
												LoadData (probList);
										} else if (rewardType == FishRewardType.鲨鱼) {
												LoadShark ();
										} else if (rewardType == FishRewardType.鱼群2) {
												LoadData (prob2List);
										}
								}
						} else if (state == FishAwardState.离开逃离) {
								if (leaveTimeCurr >= outLeaveTime) {
										leaveTimeCurr = 0;
										// Spawned formation objects are parented under this
										// transform, so destroying the children removes them.
										ResetCheckAward ();
										PlayerControl.Instance.RestRun ();
										foreach (Transform child in transform) {
												Destroy (child.gameObject);
										}
								}
						}
				}
		}

		public void AwardEnd ()
		{				
				if (state == FishAwardState.生成) {
						state = FishAwardState.离开逃离;
						// Only fish registered with creation type 奖励关 are sent away.
						FishGameManager.instance.AllFishLeave (FishCreatType.奖励关);
				}
		}

		//随机地图名字！
		private string GetMapName (FishAwardProbVO[] probList)
		{
				// Does a weighted random pick. With weights 1 and 3, the total is 4 and the
				// cumulative fractions are 0.25 and 1.0, so rand 0.6 selects index 1.
				float total = 0;
				int len = 0;
				for (len=0; len<probList.Length; len++) {
						total += probList [len].weight;
				}

				float startProb = 0;
				float weight = 0;
				float weightProb = 0;
				float rand = Random.value;
				int hitInd = -1;
				for (len=0; len<probList.Length; len++) {
						weight = probList [len].weight;
						
						weightProb = weight / total;
						// Stored as a percent (25 and 75 in that example) for every entry, because
						// the loop keeps running after a hit.
						probList [len].prob = weightProb * 100;
						if (hitInd < 0) {
								startProb += weightProb;
								if (rand <= startProb) {
										hitInd = len;
								}	
						}
				}
				// A fallback for when rand exceeds the final cumulative sum through float
				// rounding.
				if (hitInd < 0) {
						hitInd = probList.Length - 1;
				}
				awardCurrTime = 0;
				// The picked map's total time is the formation round's length.
				awardTotalTime = probList [hitInd].time;
				return probList [hitInd].mapName;
		}

		private void UpdateCheckEnd (float dt)
		{
				if (state != FishAwardState.生成) {
						return;
				}
				// In a shark round not yet restored, this branch takes over once catchTime is
				// reached. If isRunFromGame is set, the time is pinned at catchTime and the player
				// resumes; after testTime seconds it rewinds the spline to restoreTime and sets
				// isRecycle, so the else branch then counts on to awardTotalTime. Otherwise it
				// runs once, guarded by curTestTime = 1, and waits with isWaitPay set.
				if (IsRewardSharkRestore (false) && awardCurrTime >= curAwardShark.catchTime) {
						if (GameControl.instance.isRunFromGame) {
								if (curTestTime == 0) {
										awardCurrTime = curAwardShark.catchTime;
										PlayerControl.Instance.RestRun ();
								}
								curTestTime += dt;
								if (curTestTime >= testTime) {
										isRecycle = true;
										PlayerControl.Instance.StopRun ();
										awardCurrTime = curAwardShark.restoreTime;
										splineControl.RestoreTime (curAwardShark.restoreTime);
								}
						} else {
								if (curTestTime == 0) {
										curTestTime = 1;
										awardCurrTime = curAwardShark.catchTime;
										PlayerControl.Instance.RestRun ();
										ShotManager.instance.isWaitPay = true;
								}
						}
				} else {
						awardCurrTime += dt;
						//检测奖励状态结束
						if (awardCurrTime >= awardTotalTime) {
								// Formation rounds always pass this check, because LoadData set
								// isRecycle.
								if (isRecycle) {
										AwardEnd ();
								}
						}
				}
		}

		private void LoadData (FishAwardProbVO[] probList)
		{
				string mapName = GetMapName (probList);
				// Loads the entries from pathStr plus the picked name and restarts spawning from
				// the first entry.
				dataList = DortanorInstanceEasy<DortanorXMLLoader>.Instance.Load<FishAwardSingleData> (pathStr + mapName);
				awardDataInd = 0;
				awardDataTimeCurr = 0;
				isRecycle = true;
		}

		private void UpdateAwardData (float dt)
		{
				if (state != FishAwardState.生成) {
						return;
				}
				awardDataTimeCurr += dt;
				CheckDataTime (true);
		}

		private void LoadShark ()
		{			
				awardCurrTime = 0;
				curTestTime = 0;
				isRecycle = false;
				curAwardShark = InitShark ();
				AddShark (curAwardShark);
		}

		private FishAwardShark InitShark ()
		{
				// The roll is 0–99, and the first entry whose probability exceeds it is chosen.
				// With {30, 100}, rolls 0–29 give the first entry and 30–99 the second. If none
				// matches, the last entry is used.
				int rand = Random.Range (0, 100);
				for (int i = 0; i < sharkList.Length; i++) {
						if (rand < sharkList [i].probability) {
								return sharkList [i];
						}
				}
				return sharkList [sharkList.Length - 1];
		}

		private void UpdateShark (float dt)
		{
				
		}

		private void CheckDataTime (bool isUpdate)
		{
				// dataList must be non-empty, or the clamp yields -1.
				awardDataInd = Mathf.Clamp (awardDataInd, 0, dataList.Length - 1);
				// When an entry's gap has elapsed, it spawns, the timer resets, and the next entry
				// is checked at once, so entries with a gap of zero or less spawn in the same
				// frame. The index wraps, so the map repeats until the round ends.
				if (dataList [awardDataInd].showGapTime <= awardDataTimeCurr) {
						AddFish ();
						awardDataTimeCurr = 0;
						awardDataInd++;
						if (awardDataInd >= dataList.Length) {
								awardDataInd = 0;	
						}
						CheckDataTime (false);
				}
		}

		private void AddFish ()
		{
				FishAwardSingleData dataSingle = dataList [awardDataInd];
				// The child is named by its index and placed relative to the player's current
				// position; parenting it under the manager lets the end-of-round cleanup destroy
				// it.
				GameObject mapObj = new GameObject (awardDataInd + "");
				Transform mapTran = mapObj.transform;
				mapTran.parent = transform;
				mapTran.position = dataSingle.pos + PlayerControl.Instance.trans.position;

				FishAwardSingle single = mapObj.AddComponent<FishAwardSingle> ();
				single.SetData (dataSingle);

				FishSpeciesControl fishSpeciesControl = mapObj.AddComponent<FishSpeciesControl> ();
				fishSpeciesControl.fishSpeciesData = dataSingle.fishData;
				fishSpeciesControl.Show (FishCreatType.奖励关);
		}

		private void AddShark (FishAwardShark shark)
		{
				GameObject child = SpawnManager.Instance.GetSpawnObject (SpawnType.Fish, shark.fishId);
				child.transform.position = PlayerControl.Instance.trans.position + shark.offset;
				// The shark is taken from the spawn pool and turned 180 degrees about the y axis;
				// awardTotalTime becomes 0 if the spline is missing.
				child.transform.rotation = Quaternion.Euler (0, 180, 0);
				child.transform.localScale = Vector3.one;
				child.SetActive (true);
				HowinSpline curve = FishSplineManager.instance.GetSplinePointList (shark.curveId);
				awardTotalTime = curve != null ? curve.duration : 0;


				Animation ani = child.GetComponentInChildren<Animation> ();				
				if (ani != null)
						ani.Play (ani.clip.name);

				splineControl = child.GetComponentInChildren<FishSplineControl> ();				
				if (splineControl != null) {
						splineControl.splineInd = shark.curveId;
						splineControl.posGap = Vector3.zero;							
						splineControl.timeGap = 0;				
						splineControl.delayTimeMin = 0;				
						splineControl.delayTimeMax = 0;		
						splineControl.curveSpeed = 0;				
						// The run distance is the shark's forward offset plus 20.
						splineControl.runDistanc = shark.offset.z + 20; 
						splineControl.leaveDistanc = 0;				

						splineControl.Show ();
						splineControl.SetCatchTime (shark.catchTime);	
				}

				// The shark needs a Collider; a FishTrigger is added if absent and bound to the
				// spline control.
				Collider coll = child.GetComponentInChildren<Collider> ();
				FishTrigger trigger = coll.GetComponent<FishTrigger> ();
				if (trigger == null) {
						trigger = coll.gameObject.AddComponent<FishTrigger> ();
				}
				trigger.SetFishSpineControl (splineControl, true);

				// Registration lets AllFishLeave reach the shark, and creatType 奖励关 makes
				// AwardEnd's call include it.
				FishGameManager.instance.AddFish (splineControl);
				
				splineControl.creatType = FishCreatType.奖励关;
		}

		[HowinInspectorButton("清除地图", "ClearChildTrans")]
		[HowinInspectorLabel("地图名字")]
		[HowinInspectorTag("编辑")]
		[HowinInspectorButton("保存地图", "SaveMapHandler", isRefresh = true)]
		[HowinInspectorButton("打开地图", "LoadMapHandler")]
		public string mapName = "";

		private string pathStr = "fishAward/";

		//加载地图
		private void LoadMapHandler ()
		{
				// Entries are placed at their stored positions as-is, unlike AddFish, which
				// offsets them by the player.
				ClearChildTrans ();
				FishAwardSingleData[] list = DortanorInstanceEasy<DortanorXMLLoader>.Instance.Load<FishAwardSingleData> (pathStr + mapName);
				for (int i = 0; i < list.Length; i++) {
						Transform mapTran = new GameObject (i.ToString ()).transform;
						mapTran.parent = transform;
						mapTran.position = list [i].pos;

						FishAwardSingle single = mapTran.gameObject.AddComponent<FishAwardSingle> ();
						single.SetData (list [i]);
				}
		}

		private void ShowFishSingle (FishAwardSingleData[] dataList)
		{
				
		}

		//保存地图信息
		private void SaveMapHandler ()
		{
				// Children are renamed 0..n-1 first, so int.Parse of each name gives a unique slot
				// in list that follows hierarchy order.
				if (transform.childCount == 0) {
						return;
				}				
				transform.position = Vector3.zero;
				RenameTrans ();
				HowinXMLListInfo<FishAwardSingleData> listInfo = new HowinXMLListInfo<FishAwardSingleData> ();
				FishAwardSingleData[] list = new FishAwardSingleData[transform.childCount];				
				foreach (Transform child in transform) {
						FishAwardSingle single = child.GetComponent<FishAwardSingle> ();
						list [int.Parse (child.name)] = single.GetData ();
				}
				listInfo.Items = list;
				DortanorInstanceEasy<DortanorXMLLoader>.Instance.Save (listInfo, pathStr + mapName);	
				ClearChildTrans ();
		}

		private void RenameTrans ()
		{
				// All children are collected before any is renamed.
				Transform[] allChild = new Transform[transform.childCount];
				for (int i = 0; i < transform.childCount; i++) {
						allChild [i] = transform.GetChild (i);
				}
				for (int i = 0; i < allChild.Length; i++) {
						allChild [i].name = i + "";
				}
		}

		private void AddFishMapHandler ()
		{
				// The name uses the current child count; RenameTrans restores a clean sequence
				// when saving.
				Transform mapTran = new GameObject (transform.childCount + "").transform;
				mapTran.parent = transform;
				mapTran.localPosition = Vector3.zero;
				mapTran.localRotation = Quaternion.identity;
				mapTran.localScale = Vector3.one;
				mapTran.gameObject.AddComponent<FishAwardSingle> ();
		}

		//清空所有子物体
		private void ClearChildTrans ()
		{
				transform.position = Vector3.zero;
				// Children are copied out first because DestroyImmediate removes them from the
				// transform during enumeration.
				Transform[] allChild = new Transform[transform.childCount];
				int index = 0;
				foreach (Transform child in transform) {
						allChild [index] = child;
						index++;
				}
				for (int i = 0; i < allChild.Length; i++) {
						DestroyImmediate (allChild [i].gameObject);
				}
		}
}
