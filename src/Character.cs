using UnityEngine;

/// <summary>
/// 角色一局内的状态：所在跑道、动作标记、加速参数、生命与技能
/// </summary>
public class Character
{
    public const int MIN_TRACK = -1;
    public const int MAX_TRACK = 1;

    public int trackId = 0;
    public TurnDir turnInput = TurnDir.None;

    public bool isCanControl = true;
    public bool isCanShift = true;
    public bool isJump;
    public bool isRoll;
    public bool isRollLoop;
    public bool isFall;
    public bool isFly;
    public bool isFlyFall;
    public bool isBounce;
    public bool isShot;
    public bool isRide;
    public bool isClimp;
    public bool isDriverTiger;
    public bool isDriverAttack;
    public bool isShipEat;
    public bool isShipFire;
    public bool isSpoutWater;
    public bool isSkillEquip;
    public bool disableJump;

    public bool isAcc;
    public bool isAccUp;
    public float acceleratorTime;
    public float MaxAccTime;
    public float warpTime;
    public float MaxSpeed = 40f;
    public float MinSpeed = 10f;
    public float AccSpeedDamp = 2f;
    public float DecSpeedDamp = 2f;
    public float flySpeed = 30f;

    public float jumpTime;
    public float rollTime;
    public float MaxRollTime = 0.8f;
    public float jump_y;
    public float cur_y;

    public Healthy healthy = new Healthy();
    public SkillControl skillCtrl;

    public Character()
    {
        skillCtrl = new SkillControl(this);
    }

    /// <summary>
    /// 向左（-1）或向右（1）换道，跑道限制在 -1..1
    /// </summary>
    public void ChangeTrack(int dir)
    {
        trackId = Mathf.Clamp(trackId + dir, MIN_TRACK, MAX_TRACK);
    }

    public void SetTurnInput(TurnDir dir)
    {
        turnInput = dir;
    }

    public float GetFlyHeight()
    {
        return isFly ? skillCtrl.targetFlyHeight : 0f;
    }

    /// <summary>
    /// 当前地面上离 pos 最近的一段路：起止点、方向、在这一段上的比例和下一段的方向
    /// </summary>
    public TrackInfo GetMoveDirection(Vector3 pos)
    {
        TrackInfo info = new TrackInfo();
        if (GroundManager.instance == null || GroundManager.instance.curGround == null)
            return info;
        Ground ground = GroundManager.instance.curGround;
        Transform[] nodes = ground.trackNode;
        if (nodes == null || nodes.Length < 2)
            return info;
        int best = 0;
        float bestDis = float.MaxValue;
        for (int i = 0; i < nodes.Length - 1; i++)
        {
            Vector3 a = nodes[i].position;
            Vector3 b = nodes[i + 1].position;
            float t = Mathf.Clamp01(HowinMathUtil.PointToLine(a, b, pos));
            float dis = (a + (b - a) * t - pos).sqrMagnitude;
            if (dis < bestDis)
            {
                bestDis = dis;
                best = i;
            }
        }
        info.id = best;
        info.start = nodes[best].position;
        info.end = nodes[best + 1].position;
        info.percent = Mathf.Clamp01(HowinMathUtil.PointToLine(info.start, info.end, pos));
        info.direct = (info.end - info.start).normalized;
        if (best + 2 < nodes.Length)
            info.nextDirect = (nodes[best + 2].position - info.end).normalized;
        else if (ground.nextGround != null && ground.nextGround.trackNode != null && ground.nextGround.trackNode.Length > 1)
            info.nextDirect = (ground.nextGround.trackNode[1].position - ground.nextGround.trackNode[0].position).normalized;
        else
            info.nextDirect = info.direct;
        return info;
    }
}
