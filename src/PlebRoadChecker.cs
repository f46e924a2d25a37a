/*
 * Each frame, this casts one ray forward along each of three lanes ahead of an NPC, sorts what it
 * hits into enemies, obstacles, pickups or buff props, and steers the NPC through
 * npcCtrl.HandleControl. Before checkRoadObstacle does anything, npcCtrl must be assigned from
 * outside and Init must run. roadObsInfo keeps per-lane records across frames, and curRoadObsInfo
 * holds the blocking record for the NPC's own lane. Each steering command starts startAction,
 * which skips checks for 0.1 s. Dodging and prop-seeking each must also pass a random roll first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


/// <summary>
/// 主要用于新手小怪道路障碍检测,与PlebAi一起使用
/// </summary>
public class PlebRoadChecker : MonoBehaviour
{
	[HideInInspector]
	public CharacterControl npcCtrl = null;

	/// <summary>
	/// Scales the ray length: rayDis = max(1, currentSpeed * AIWatchDistance), so speed 10 gives 7
	/// and speed 1 gives 1, not 0.7.
	/// </summary>
	public float AIWatchDistance = 0.7f;		// 侦查距离
	/// <summary>
	/// isPassThisObs rolls 0..99 and fails only above this value, so 80 dodges on 81 of 100 rolls.
	/// </summary>
	public int AIHideObsProbably = 80;			// 躲避障碍物概率
	public bool autoFindProp = true;			// 是否自动找道具
	/// <summary>
	/// Rolled the same way as AIHideObsProbably in isFindThisProp.
	/// </summary>
	public int AIFindPropProbably = 80;			// 寻找道具概率
	public bool showRayLine = false;			// 是否显示射线
	
	/// <summary>
	/// Slot i starts as lane trackId i-1, but a reward swap can reorder slots, so read trackId, not
	/// the index.
	/// </summary>
	public CheckObstacleInfo[] roadObsInfo = null;

	CheckObstacleInfo  curRoadObsInfo;

	private bool isStart = false;
	private bool isMoving = false;

	private int targetPath;
	private int nextPath;

	// 用于储存实例对象的变量
	private Transform mTrans;
	/// <summary>
	/// Raycasts see only the Obstacle, Item and Enemy layers.
	/// </summary>
	private int obstacleLayerMask;
	private int itemLayerInd;

	// 以下为局部变量
	private bool isHaveObs;
	private bool isNeedChangeRoad;
	private RaycastHit hit;
	float rayDis;

	/// <summary>
	/// 初始化道路信息
	/// </summary>
	void initRoadInfos()
	{
		roadObsInfo = new CheckObstacleInfo[3];

		CheckObstacleInfo robInf = null;

		for (int i = 0; i < 3; i++)
		{
			robInf = new CheckObstacleInfo();
			robInf.trackId = i - 1;
			roadObsInfo[i] = robInf;
		}
	}

	/// <summary>
	/// 释放变量
	/// </summary>
	public void destroyThis()
	{
		// Once this runs, checkRoadObstacle returns at once until Init is called again.
		isStart = false ;
		npcCtrl = null;
		mTrans = null ;
		roadObsInfo = null;
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		mTrans = transform;
		itemLayerInd = LayerMask.NameToLayer("Item");
		obstacleLayerMask = 1 << LayerMask.NameToLayer("Obstacle") | 1 << itemLayerInd
			 | 1 <<	LayerMask.NameToLayer("Enemy");
		initRoadInfos();

		isStart = true;
	}
	
	/// <summary>
	/// 只提供外部方法调用用,用于每帧检测当前道路信息
	/// </summary>
	public void checkRoadObstacle()
	{
		if (!isStart)
			return;
		if (isMoving)
			return;

		isHaveObs = false;
		isNeedChangeRoad = false;

		for (int i = 0; i < roadObsInfo.Length; i++)
		{
			rayDis = Mathf.Max(1,npcCtrl.currentSpeed * AIWatchDistance);
			if(showRayLine)
				Debug.DrawRay(mTrans.position - mTrans.right *
					npcCtrl.character.trackId * npcCtrl.roadWidth +
					(i-1) * npcCtrl.roadWidth * mTrans.right + mTrans.up * 0.5f, mTrans.forward * rayDis, Color.yellow);

			// The origin moves left by trackId*roadWidth to the centre lane, then (i-1)*roadWidth
			// to the lane under test. For example, trackId 1, width 2 and i=0 gives -4, which is
			// lane -1.
			if (Physics.Raycast(mTrans.position - mTrans.right *
				npcCtrl.character.trackId * npcCtrl.roadWidth +
				(i-1) * npcCtrl.roadWidth * mTrans.right + mTrans.up * 0.5f, mTrans.forward, out hit, rayDis, obstacleLayerMask))
			{
				if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Enemy"))
				{
					EnemyBase eb = hit.collider.GetComponent<EnemyBase>();
					// An enemy only counts in the NPC's own lane; that record is new and never
					// stored in roadObsInfo.
					if (eb != null && npcCtrl.character.trackId == i - 1)
					{
						isHaveObs = true;
						curRoadObsInfo = new CheckObstacleInfo();
						curRoadObsInfo.trackId = i - 1;
						curRoadObsInfo.isHaveObstacle = true;
						curRoadObsInfo.dir = eb.GetNpcPassDir();
						continue;
					}
				}
				else if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Obstacle"))
				{
					ObstacleComponent oc = null;
					Transform curT = hit.collider.transform;
					// Walks up at most 8 parents to find the ObstacleComponent.
					for (int j = 0; j < 8; j++)
					{
						oc = curT.GetComponent<ObstacleComponent>();
						if (oc != null)
						{
							break;
						}
						curT = curT.parent;
						if (curT == null)
						{
							break;
						}
					}

					// Skipping here leaves the lane record as it was last frame.
					if (oc == null)
						continue;

					// Same obstacle already recorded for this lane: this lane is skipped and the
					// other lanes are still checked.
					if (roadObsInfo[i].roadObjInfo != null && roadObsInfo[i].roadObjInfo == oc )
						continue ;

					roadObsInfo[i].roadObjInfo = oc;
					
					if (roadObsInfo[i].roadObjInfo.GetAIType() == AIType.普通)
					{
						roadObsInfo[i].dir = (SwipeDir)roadObsInfo[i].roadObjInfo.GetMoveDir();
						roadObsInfo[i].isHaveObstacle = true;
						if (i - 1 == npcCtrl.character.trackId)
						{
							isHaveObs = true;
							// Here curRoadObsInfo refers to the stored lane record itself.
							curRoadObsInfo = roadObsInfo[i];
							curRoadObsInfo.trackId = i - 1;
							curRoadObsInfo.isHaveObstacle = true;
							continue;
						}
					}
					else if (autoFindProp && roadObsInfo[i].roadObjInfo.GetAIType() == AIType.道具)
					{
						// The record keeps roadObjInfo, which lets the selection loop below find
						// this prop.
						isNeedChangeRoad = true;
						continue;
					}
				}
				else if (hit.transform.gameObject.layer == itemLayerInd )
				{
					PickupSpawn ps = hit.transform.GetComponent<PickupSpawn>();
					if (ps == null)
						continue;
					isNeedChangeRoad = true;
					roadObsInfo[i].isProp = true;
					roadObsInfo[i].trackId = i - 1;
				}
				else if (hit.collider.gameObject.GetComponent<BaseBuffProp>() != null)
				{
					isNeedChangeRoad = true;
					roadObsInfo[i].isProp = true;
					roadObsInfo[i].trackId = i - 1;

					BaseBuffProp bp = hit.collider.gameObject.GetComponent<BaseBuffProp>();
					
					//战利品要挑选优先级最大的
					if (bp.isReward && i != 0  && bp.isRandomRate)
					{
						CheckObstacleInfo cob = roadObsInfo[0];
						roadObsInfo[0] = roadObsInfo[i];
						roadObsInfo[i] = cob;
					}

					continue;
				}
			}

			// Reached on no hit or on an unhandled hit; isProp is left set.
			roadObsInfo[i].dir = SwipeDir.None;
			roadObsInfo[i].isHaveObstacle = false;
			roadObsInfo[i].roadObjInfo = null;
		}

		// A blocker in the NPC's own lane takes priority over seeking props.
		if (isHaveObs)
		{
			if(!isPassThisObs())
				return ;

			handleControl(curRoadObsInfo.dir);
		}
		else
		{
			if (isNeedChangeRoad)
			{
				if (!isFindThisProp())
					return;

				CheckObstacleInfo cob = null;

				for (int i = 0; i < roadObsInfo.Length; i++)
				{
					if (roadObsInfo[i].isProp ||
						(roadObsInfo[i].roadObjInfo != null && roadObsInfo[i].roadObjInfo.GetAIType() == AIType.道具)
						)
					{
						cob = roadObsInfo[i];
						break;
					}
				}

				if (cob != null)
				{
					targetPath = cob.trackId;
					// isProp is cleared so that the next frame's pick doesn't reuse this record.
					cob.isProp = false;
					getNextPath();
				}
			}
		}
	}

	/// <summary>
	/// 朝指定方向移动
	/// </summary>
	void handleControl(SwipeDir swipeType)
	{
		// Restarting resets the 0.1 s isMoving window.
		StopCoroutine("startAction");
		StartCoroutine("startAction");
		npcCtrl.HandleControl(swipeType);
	}

	/// <summary>
	/// 获得下一个路径,用于再使用换道的时候
	/// </summary>
	void getNextPath()
	{
		if (Mathf.FloorToInt(npcCtrl.character.trackId) == targetPath)
			return;
		// This moves one lane per command, e.g. trackId 1 with target -1 gives next 0, which
		// steers Left.
		nextPath =
			targetPath > Mathf.FloorToInt(npcCtrl.character.trackId) ?
			Mathf.FloorToInt(npcCtrl.character.trackId) + 1 : Mathf.FloorToInt(npcCtrl.character.trackId) - 1;

		if (nextPath > npcCtrl.character.trackId)
		{
			handleControl(SwipeDir.Right);
		}
		else
		{
			handleControl(SwipeDir.Left);
		}
	}

	/// <summary>
	/// 侦查障碍后的动作处理
	/// </summary>
	IEnumerator startAction()
	{
		isMoving = true;
		yield return new WaitForSeconds(.1f);
		isMoving = false;
	}
	
	/// <summary>
	/// 寻找道具的概率
	/// </summary>
	bool isFindThisProp()
	{
		int p = Random.Range(0, 100);
		if (p > AIFindPropProbably)
		{
			return false ;
		}
		return true ;
	}

	/// <summary>
	///  躲避障碍物碰撞的概率
	/// </summary>
	/// <returns></returns>
	bool isPassThisObs()
	{
		int p = Random.Range(0, 100);
		if (p > AIHideObsProbably)
		{
			return false ;
		}
		return true ;
	}
}
