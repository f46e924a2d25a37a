using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地形管理：按 MapRandom（没有时按 mapIds 轮流）一块接一块地载入地形，
/// 跑者越过当前地形的终点时切到下一块，并在前方补上新的地形
/// </summary>
public class GroundManager : MonoBehaviour
{
    public static GroundManager instance;

    /// <summary> 跑者；为空时找 tag 为 Player 的物体 </summary>
    public Transform target;

    public Ground curGround;

    public GroundType groundType = GroundType.Normal;

    /// <summary> 船的类型（FishSpeciesData.fishIds 的下标） </summary>
    public int boatType;

    public int SceneID = 1;

    /// <summary> 路段数据路径，{0} 为地图 ID </summary>
    public string roadDataPath = "Track/Road_{0}";

    /// <summary> 没有 MapRandom 时依次使用的地图 ID 和障碍方案 </summary>
    public int[] mapIds = { 1 };

    public int[] obstacleIds = { 1 };

    /// <summary> 当前地形前方保持的地形数 </summary>
    public int aheadCount = 2;

    public List<Ground> grounds = new List<Ground>();

    private int mapIndex;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (grounds.Count == 0)
            InitGrounds();
    }

    /// <summary>
    /// 载入第一块地形和它前方的 aheadCount 块
    /// </summary>
    public void InitGrounds()
    {
        for (int i = 0; i <= aheadCount; i++)
        {
            if (AppendGround() == null)
                break;
        }
        if (grounds.Count > 0)
            curGround = grounds[0];
    }

    void Update()
    {
        if (curGround == null)
            return;
        if (target == null)
        {
            GameObject player = GameObject.FindWithTag("Player");
            if (player == null)
                return;
            target = player.transform;
        }
        while (curGround.nextGround != null && curGround.IsPassed(target.position))
        {
            curGround = curGround.nextGround;
            GameEventDispatcher.dispatcherEvent(this, new CharacterEnterGroundEvent(curGround));
            // 只留当前地形的前一块，更早的回收
            while (grounds.Count > 0 && grounds[0] != curGround && grounds[0] != curGround.preGround)
            {
                RemoveGround(grounds[0]);
            }
            while (grounds.Count - grounds.IndexOf(curGround) - 1 < aheadCount)
            {
                if (AppendGround() == null)
                    break;
            }
        }
    }

    /// <summary>
    /// 进出彩虹路（RainbowManger 白闪一秒后调用）：当前地形之后已生成的地形丢掉，按新的地形类型重新接上
    /// </summary>
    public void EnterRainbowRoad(bool enter)
    {
        groundType = enter ? GroundType.Rainbow : GroundType.Normal;
        int keep = grounds.IndexOf(curGround) + 1;
        while (grounds.Count > keep)
        {
            RemoveGround(grounds[grounds.Count - 1]);
        }
        if (curGround != null)
            curGround.nextGround = null;
        while (grounds.Count - keep < aheadCount)
        {
            if (AppendGround() == null)
                break;
        }
    }

    /// <summary>
    /// 取下一张地图并把它接在最后一块地形的终点；在彩虹路上取 RainbowManger 的彩虹路地图
    /// </summary>
    public Ground AppendGround()
    {
        int mapId;
        int obstacleId;
        float speed = 0f;
        if (groundType == GroundType.Rainbow && RainbowManger.instance != null && RainbowManger.instance.RainbowRoadID > 0)
        {
            mapId = RainbowManger.instance.RainbowRoadID;
            obstacleId = 1;
        }
        else if (MapRandom.self != null)
        {
            MapConfig config = MapRandom.self.GetNextMapContent();
            if (config == null)
                return null;
            SceneID = config.sceneID;
            mapId = config.mapID;
            obstacleId = config.obstacleID;
            speed = config.speed;
        }
        else
        {
            mapId = mapIds[mapIndex % mapIds.Length];
            obstacleId = obstacleIds[mapIndex % obstacleIds.Length];
            mapIndex++;
        }
        Ground last = grounds.Count > 0 ? grounds[grounds.Count - 1] : null;
        Ground ground = CreateGround(mapId, obstacleId, last);
        if (ground == null)
            return null;
        if (speed > 0f)
            ground.moveSpeed = speed;
        grounds.Add(ground);
        return ground;
    }

    /// <summary>
    /// 由路段数据建一块地形：根物体放在 last 的终点，RoadModelGenerator 建出路点、Ground 和障碍方案，
    /// 再打开 obstacleId 号障碍方案（从 1 开始）
    /// </summary>
    public Ground CreateGround(int mapId, int obstacleId, Ground last)
    {
        GameObject root = new GameObject("Road_" + mapId);
        root.transform.parent = transform;
        if (last != null)
        {
            Transform end = last.trackNode[last.trackNode.Length - 1];
            root.transform.position = end.position;
            root.transform.rotation = end.rotation;
        }
        GameObject generator = new GameObject("SegmentGenerator");
        generator.transform.parent = root.transform;
        generator.transform.localPosition = Vector3.zero;
        generator.transform.localRotation = Quaternion.identity;
        SegmentGeneratorEditorBehavior behavior = generator.AddComponent<SegmentGeneratorEditorBehavior>();
        behavior.dataPath = string.Format(roadDataPath, mapId);
        SegmentSequence segment = behavior.segmentGenerator as SegmentSequence;
        if (segment == null)
        {
            Destroy(root);
            return null;
        }
        root.AddComponent<RoadModelGenerator>().CreateRoadModel();
        Ground ground = root.GetComponent<Ground>();
        if (ground == null)
        {
            Destroy(root);
            return null;
        }
        // 车道宽为车道区的三分之一
        ground.roadWidth = segment.chunks[0].waypoints[0].segmentWidth / 3f;
        ground.StartPoint = ground.trackNode[0];
        ground.EndPoint = ground.trackNode[ground.trackNode.Length - 1];
        ground.preGround = last;
        if (last != null)
            last.nextGround = ground;
        Obstacles obs = root.GetComponent<Obstacles>();
        if (obs != null)
            obs.Show(obstacleId - 1);
        return ground;
    }

    /// <summary>
    /// 回收地形上生成的物体并删除地形
    /// </summary>
    public void RemoveGround(Ground ground)
    {
        grounds.Remove(ground);
        if (ground.nextGround != null)
            ground.nextGround.preGround = null;
        Obstacles obs = ground.GetComponent<Obstacles>();
        if (obs != null)
            obs.Clear();
        Destroy(ground.gameObject);
    }
}
