using UnityEngine;
using Data;

/// <summary>
/// 赛道上的一个障碍：保存它的方案数据，处理触发和动画
/// </summary>
public class ObstacleComponent : MonoBehaviour
{
    public int obstacleID;

    public int aiType;

    /// <summary> 躲避方向 </summary>
    public bool up;
    public bool down;
    public bool left;
    public bool right;

    public int totemsAniID = 1;

    public Animation anim;

    public ObstacleData obstacleData = new ObstacleData();

    public ObstacleAnimClipData animClip;

    public ObstacleAnimClipData activeAnimClip;

    public ObstacleMultiAnimData multiAnimDef = new ObstacleMultiAnimData();

    public ObstacleMultiAnimData[] multiAnimList = new ObstacleMultiAnimData[0];

    public ObstacleMultiAnimTriggerData multiAnimTriggerData = new ObstacleMultiAnimTriggerData();

    public ObstacleComponentFieldInfoData fieldInfo;

    /// <summary> 已被触发 </summary>
    public bool isActived;

    /// <summary> 移动障碍已到目标点 </summary>
    public bool reachedTarget;

    public void SetData(ObstacleComponentFieldInfoData info)
    {
        fieldInfo = info;
        obstacleID = info.obstacleID;
        aiType = info.aiType;
        up = info.up;
        down = info.down;
        left = info.left;
        right = info.right;
        totemsAniID = info.totemsAniID;
        obstacleData = info.obstacleData;
        animClip = info.animClip;
        activeAnimClip = info.activeAnimClip;
        multiAnimDef = info.multiAnimDef;
        multiAnimList = info.multiAnimList;
        multiAnimTriggerData = info.multiAnimTriggerData;
    }

    /// <summary>
    /// 回到未触发状态并播放待机动画
    /// </summary>
    public void Init()
    {
        isActived = false;
        reachedTarget = false;
        if (anim == null)
            anim = GetComponentInChildren<Animation>();
        PlayClip(animClip);
    }

    private void PlayClip(ObstacleAnimClipData clip)
    {
        if (anim != null && clip != null && !string.IsNullOrEmpty(clip.clipName))
            anim.Play(clip.clipName);
    }

    public AIType GetAIType()
    {
        return (AIType)aiType;
    }

    /// <summary>
    /// 躲避方向（SwipeDir 的值），没有时为 None
    /// </summary>
    public int GetMoveDir()
    {
        if (up) return (int)SwipeDir.Up;
        if (down) return (int)SwipeDir.Down;
        if (left) return (int)SwipeDir.Left;
        if (right) return (int)SwipeDir.Right;
        return (int)SwipeDir.None;
    }

    /// <summary>
    /// 触发器被碰到：只触发一次，播放触发动画
    /// </summary>
    public void ActiveTriggerResult()
    {
        if (isActived)
            return;
        isActived = true;
        PlayClip(activeAnimClip);
    }

    /// <summary>
    /// 移动障碍到达目标点：回到待机动画
    /// </summary>
    public void onGetTargetPos()
    {
        reachedTarget = true;
        PlayClip(animClip);
    }
}
