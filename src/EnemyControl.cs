using UnityEngine;

/// <summary>
/// 关卡里放置的敌人出生点：按配置生成敌人，交给 EnemyManager 登记
/// </summary>
public class EnemyControl : MonoBehaviour
{
    public enum EnemyDirType
    {
        与主角同向,
        与主角反向,
    }

    public enum CrossType
    {
        普通,
        防守,
    }

    /// <summary>
    /// 敌人被回收时通知（isSquare：是否成群的敌人）
    /// </summary>
    public delegate void RemoveEnemyEvent(EnemyBase enemy, bool isSquare);

    public GameObject enemyPrefab;
    public CrossType crossType = CrossType.普通;
    public EnemyDirType dirType = EnemyDirType.与主角反向;
    public DefendEnemyData defendEnemyData = new DefendEnemyData();
    [HowinInspectorLabel("跑道")]
    public int trackId;
    [HowinInspectorLabel("进场速度")]
    public float enterSpeed = 10f;
    [HowinInspectorLabel("奔跑速度")]
    public float runSpeed = 5f;
    [HowinInspectorLabel("等级")]
    public int level = 1;
    [HowinInspectorLabel("生命")]
    public int hp = 1;

    /// <summary>
    /// 在本出生点生成一个敌人；它死亡时调用 onRemove
    /// </summary>
    public EnemyBase CreateEnemy(System.Action<EnemyBase> onRemove)
    {
        if (enemyPrefab == null)
            return null;
        GameObject obj = Instantiate(enemyPrefab, transform.position, transform.rotation);
        obj.SetActive(true);
        EnemyBase enemy = obj.GetComponent<EnemyBase>();
        if (enemy == null)
            return null;
        enemy.groupId = defendEnemyData.groupId;
        enemy.enemyLogic.maxHp = hp;
        enemy.enemyLogic.Reset();
        Enemy normalEnemy = enemy as Enemy;
        Ground ground = GetComponentInParent<Ground>() ?? GroundManager.instance.curGround;
        if (normalEnemy != null && ground != null)
            normalEnemy.SetEnemyControlPos(GetTrackPoint(ground), GetTrackPoint(ground), ground, ground);
        if (normalEnemy != null)
            normalEnemy.Init(null, enterSpeed, runSpeed, trackId, dirType, 0, 0, 0, 0, 0, level, hp, true);
        if (EnemyManager.instance != null)
            EnemyManager.instance.AddEnemy(enemy, onRemove);
        return enemy;
    }

    /// <summary>
    /// 本出生点在地形轨道上的位置：离它最近的一段的起点下标和沿该段的距离
    /// </summary>
    TrackIndexAndOffset GetTrackPoint(Ground ground)
    {
        Transform[] nodes = ground.trackNodes[0].nodes;
        TrackIndexAndOffset best = new TrackIndexAndOffset();
        float bestDis = float.MaxValue;
        for (int i = 0; i + 1 < nodes.Length; i++)
        {
            Vector3 seg = nodes[i + 1].position - nodes[i].position;
            float along = Mathf.Clamp(Vector3.Dot(transform.position - nodes[i].position, seg.normalized), 0f, seg.magnitude);
            float dis = Vector3.Distance(transform.position, nodes[i].position + seg.normalized * along);
            if (dis < bestDis && along < seg.magnitude)
            {
                bestDis = dis;
                best.curIndex = i;
                best.deltaDistance = along;
            }
        }
        return best;
    }
}
