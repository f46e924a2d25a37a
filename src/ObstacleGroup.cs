using System.Collections.Generic;
using UnityEngine;
using Data;

/// <summary>
/// 一套障碍方案。记下数据里每个障碍、拾取物和道具的摆放；跑者走到 HideDistance 以内时
/// 从 SpawnManager 取出物体放到位，越过并离开 HideDistance 后还回去
/// </summary>
public class ObstacleGroup : MonoBehaviour
{
    /// <summary> 生成和回收的距离 </summary>
    public static float HideDistance = 60f;

    /// <summary> 跑者离物体这么近（半条车道）时算碰上 </summary>
    public static float MeetDistance = 1f;

    public ObstacleComponentFieldInfoData[] obstacleInfoList = new ObstacleComponentFieldInfoData[0];

    public ObstacleGroupData groupData;

    /// <summary> 一个要放到赛道上的物体 </summary>
    public class Placement
    {
        public SpawnType spawnType;
        public int spawnId;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public ObstacleComponentFieldInfoData obstacleInfo;
        /// <summary> 敌人出生点（EnemyControl）或 Boss（BossSpawn）的数据 </summary>
        public EnemyControlData enemy;
        public BossData boss;
        public PropSpawnInfoData propInfo;
        public GameObject spawned;
        /// <summary> 已回收，不再生成 </summary>
        public bool done;
    }

    public List<Placement> placements = new List<Placement>();

    /// <summary> 外面加进来的拾取物（随方案回收） </summary>
    private List<GameObject> extraPickups = new List<GameObject>();

    /// <summary>
    /// 读入方案数据。delaySpawn 为真时等跑者接近再生成，否则立即全部生成
    /// </summary>
    public void CreateObstacleGroup(ObstacleGroupData data, bool delaySpawn)
    {
        groupData = data;
        placements.Clear();
        if (data.obstacleInfoList != null)
        {
            obstacleInfoList = data.obstacleInfoList;
            for (int i = 0; i < obstacleInfoList.Length; i++)
            {
                ObstacleComponentFieldInfoData info = obstacleInfoList[i];
                Placement p = Add(SpawnType.障碍物, info.obstacleID, info.localPosition, info.localRotation, info.localScale);
                p.obstacleInfo = info;
            }
        }
        if (data.pickupGroups != null)
        {
            for (int i = 0; i < data.pickupGroups.Length; i++)
            {
                PickupSpawnGroupData g = data.pickupGroups[i];
                // 收集物 1 是金币，其他 id 是关卡的收集品（ItemID 通用收集品段），只放在收集它的关卡
                if ((SpawnType)g.spawnType == SpawnType.收集物 && g.spawnID != 1 && !LevelNames(1, g.spawnID))
                    continue;
                // 一组拾取物：每个 position 是相对组位置的偏移
                Vector3[] offsets = g.position != null && g.position.Length > 0 ? g.position : new Vector3[] { Vector3.zero };
                for (int j = 0; j < offsets.Length; j++)
                {
                    Add((SpawnType)g.spawnType, g.spawnID, g.localPosition + g.localRotation * offsets[j], g.localRotation, Vector3.one);
                }
            }
        }
        if (data.propSpawnInfos != null)
        {
            for (int i = 0; i < data.propSpawnInfos.Length; i++)
            {
                PropSpawnInfoData prop = data.propSpawnInfos[i];
                // 道具只放在用它的关卡
                if (prop.isShow && LevelNames(2, prop.spawnID))
                    Add(SpawnType.道具, prop.spawnID, prop.localPosition, prop.localRotation, prop.localScale).propInfo = prop;
            }
        }
        if (data.enemys != null)
        {
            for (int i = 0; i < data.enemys.Length; i++)
                Add(SpawnType.NPC小人, 1, data.enemys[i].localPosition, data.enemys[i].localRotation, data.enemys[i].localScale).enemy = data.enemys[i];
        }
        // Boss 只在关卡要 Boss 时出场（bossModelId 即 Boss 预制体编号），跑者到这块地形时放出
        ModelLevelMessage level = ModelLevelManager.instance.getModelLevelMessage();
        if (data.bossList != null && level != null && level.bossModelId >= 0)
        {
            for (int i = 0; i < data.bossList.Length; i++)
                Add(SpawnType.NPC小人, level.bossModelId, Vector3.zero, Quaternion.identity, Vector3.one).boss = data.bossList[i];
        }
        if (!delaySpawn)
        {
            for (int i = 0; i < placements.Count; i++)
            {
                Spawn(placements[i]);
            }
        }
    }

    /// <summary>
    /// 当前关卡是 levelType 为 type 的关，且它的 collectItems 里有 id
    /// </summary>
    private static bool LevelNames(int type, int id)
    {
        ModelLevelMessage level = ModelLevelManager.instance.getModelLevelMessage();
        return level != null && level.levelType == type && level.isCanGetItem(new List<int> { id });
    }

    private Placement Add(SpawnType type, int id, Vector3 pos, Quaternion rot, Vector3 scale)
    {
        Placement p = new Placement();
        p.spawnType = type;
        p.spawnId = id;
        p.localPosition = pos;
        p.localRotation = rot;
        p.localScale = scale == Vector3.zero ? Vector3.one : scale;
        placements.Add(p);
        return p;
    }

    /// <summary>
    /// 从 SpawnManager 取出物体放到它在方案里的位置；障碍带上 ObstacleComponent 和它的数据
    /// </summary>
    public GameObject Spawn(Placement p)
    {
        if (p.spawned != null || p.done)
            return p.spawned;
        if (p.enemy != null || p.boss != null)
            return p.spawned = SpawnEnemy(p);
        GameObject go = SpawnManager.Instance.GetSpawnObject(p.spawnType, p.spawnId);
        go.transform.parent = transform;
        go.transform.localPosition = p.localPosition;
        go.transform.localRotation = p.localRotation;
        go.transform.localScale = p.localScale;
        if (p.obstacleInfo != null)
        {
            ObstacleComponent oc = go.GetComponent<ObstacleComponent>();
            if (oc == null)
                oc = go.AddComponent<ObstacleComponent>();
            oc.SetData(p.obstacleInfo);
            oc.Init();
        }
        else if (p.spawnType == SpawnType.收集物)
        {
            PickupSpawn ps = go.GetComponent<PickupSpawn>();
            if (ps == null)
                ps = go.AddComponent<PickupSpawn>();
            ps.Init(false);
        }
        p.spawned = go;
        return go;
    }

    /// <summary>
    /// 在放置处建敌人出生点，由 EnemyControl 放出敌人；Boss 由 BossSpawn 放出（场上已有 Boss 时不放）
    /// </summary>
    private GameObject SpawnEnemy(Placement p)
    {
        GameObject go = new GameObject(p.boss != null ? "BossSpawn" : "EnemyControl");
        go.transform.parent = transform;
        go.transform.localPosition = p.localPosition;
        go.transform.localRotation = p.localRotation;
        if (p.boss != null)
        {
            if (BossControl.instance == null)
            {
                BossSpawn spawn = go.AddComponent<BossSpawn>();
                spawn.ID = p.spawnId;
                spawn.bossData = p.boss;
            }
            return go;
        }
        EnemyControl control = go.AddComponent<EnemyControl>();
        control.enemyPrefab = Resources.Load<GameObject>(SpawnManager.Instance.prefabRoot + "/" + p.spawnType + "/" + p.spawnId);
        control.crossType = (EnemyControl.CrossType)p.enemy.crossType;
        control.dirType = (EnemyControl.EnemyDirType)p.enemy.dirType;
        control.trackId = p.enemy.trackId;
        control.enterSpeed = p.enemy.enterSpeed;
        control.runSpeed = p.enemy.runSpeed;
        control.level = p.enemy.level;
        control.hp = p.enemy.hp;
        control.CreateEnemy(null);
        return go;
    }

    public void addPickupSpawnToList(GameObject pickup, bool attach)
    {
        if (attach)
            pickup.transform.parent = transform;
        extraPickups.Add(pickup);
    }

    void Update()
    {
        if (GroundManager.instance == null || GroundManager.instance.target == null)
            return;
        UpdateSpawn(GroundManager.instance.target);
    }

    /// <summary>
    /// 生成 HideDistance 以内的物体，回收在跑者身后且超出 HideDistance 的物体
    /// </summary>
    public void UpdateSpawn(Transform runner)
    {
        for (int i = 0; i < placements.Count; i++)
        {
            Placement p = placements[i];
            if (p.done)
                continue;
            Vector3 pos = transform.TransformPoint(p.localPosition);
            float distance = Vector3.Distance(pos, runner.position);
            if (p.spawned == null)
            {
                if (distance <= HideDistance)
                    Spawn(p);
            }
            else if (distance > HideDistance && Vector3.Dot(pos - runner.position, runner.forward) < 0f)
            {
                Recycle(p);
            }
            else if (distance < MeetDistance)
            {
                Meet(p);
            }
        }
    }

    /// <summary>
    /// 主角碰上物体：收集物收走并加金币，是关卡的收集品时飞向进度条并计数；道具捡起当场用掉；
    /// 障碍物除非跳过（up）或滚过（down），发碰撞事件（扣血）
    /// </summary>
    private void Meet(Placement p)
    {
        PlayerControl player = PlayerControl.Instance;
        if (player == null || Master.GameState != GameState.Running)
            return;
        p.done = true;
        if (p.spawnType == SpawnType.收集物)
        {
            Vector3 pos = p.spawned.transform.position;
            p.spawned.GetComponent<PickupSpawn>().Collect();
            p.spawned = null;
            if (p.spawnId != 1)
            {
                BRAREDORInterface.instance.playPickCollection(p.spawnId, pos);
                if (GameUI.instance != null)
                    GameUI.instance.RefreshTargetPoint(GameUI.TargetPoint + 1);
            }
            else
            {
                BRAREDORInterface.instance.AddPlayerSingleRoundCurrency();
                GameEventDispatcher.dispatcherEvent(this, new GameEvent("G_CollectionCoinEvent"));
            }
        }
        else if (p.propInfo != null)
        {
            SpawnManager.Instance.PutbackSpawnObject(p.spawned);
            p.spawned = null;
            // 和局中买道具一样先加进背包再用（UseProp 扣掉它）
            ItemManager.instance.AddItem(p.spawnId, 1);
            float duration = p.propInfo.duration;
            BRAREDORInterface.instance.mInf.UseProp((PropType)p.spawnId, ref duration);
        }
        else if (p.obstacleInfo != null)
        {
            ObstacleComponent oc = p.spawned.GetComponent<ObstacleComponent>();
            if ((oc.up && player.character.isJump) || (oc.down && player.character.isRoll))
                return;
            GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(null, player, p.spawnId, player.character.trackId));
        }
    }

    private void Recycle(Placement p)
    {
        // 已被收走（父物体换了）的不再还，它可能已被别处取出
        if (p.spawned != null && p.spawned.transform.parent == transform)
            SpawnManager.Instance.PutbackSpawnObject(p.spawned);
        p.spawned = null;
        p.done = true;
    }

    /// <summary>
    /// 还回全部生成的物体
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < placements.Count; i++)
        {
            Recycle(placements[i]);
        }
        for (int i = 0; i < extraPickups.Count; i++)
        {
            if (extraPickups[i] != null)
                SpawnManager.Instance.PutbackSpawnObject(extraPickups[i]);
        }
        extraPickups.Clear();
    }
}
