/*
 * Tweens a transform's local position or rotation over a fixed time, driven by calls to
 * Update(dt). Each constructor records the start and end, or jumps straight to the end and counts
 * as complete when the time is zero or less. OnUpdate adds dt to an elapsed counter and
 * interpolates. Once the time is used up it calls SetComplete, which snaps to the end value.
 * IsComplete is the inverse of isUpdate.
 */
using UnityEngine;

[System.Serializable]
public abstract class ObstacleMoreMoveVO
{
    protected Transform trans;
    private ObstacleMoreMoveType moveType;

    protected void SetTrans(Transform transVal,ObstacleMoreMoveType moveTypeVal)
    {
        trans = transVal;
        moveType = moveTypeVal;
    }

    protected bool isUpdate = false;
    /// <summary>
    /// 外部更新传入时间
    /// </summary>
    /// <param name="dt"></param>
    public void Update(float dt)
    {
        // A missing transform or a finished tween makes Update do nothing.
        if (trans == null || isUpdate == false)
            return;

        if (isUpdate)
        {
            OnUpdate(dt);
        }
    }
    /// <summary>
    /// 更新逻辑
    /// </summary>
    /// <param name="dt"></param>
    protected virtual void OnUpdate(float dt)
    {
    }
    /// <summary>
    /// 设置为完成，转到完成点
    /// </summary>
    public virtual void SetComplete()
    {
        isUpdate = false;
    }
    /// <summary>
    /// 是否完成
    /// </summary>
    /// <returns></returns>
    public bool IsComplete()
    {
        return !isUpdate;
    }
}

public class ObstacleMoreMovePos3VO : ObstacleMoreMoveVO
{
    private Vector3 posstart;
    private Vector3 possCenter;
    private Vector3 posEnd;

    private float posTime;
    private float posTimeCurr = 0f;

    public ObstacleMoreMovePos3VO(Transform transVal, Vector3 possCenterVal, Vector3 endVec, float totalTime)
    {
		SetTrans(transVal, ObstacleMoreMoveType.移动);
        if (totalTime <= 0f)
        {
            trans.localPosition = endVec;
            isUpdate = false;
        }
        else
        {
            posstart = trans.localPosition;
            possCenter = possCenterVal;
            posEnd = endVec;

            posTime = totalTime;

            posTimeCurr = 0f;
            isUpdate = true;
        }
    }

    protected override void OnUpdate(float dt)
    {
        base.OnUpdate(dt);

        posTimeCurr += dt;
        // time can exceed 1 on the last frame; Vector3.Lerp clamps it, and SetComplete then snaps
        // to the end.
        float time = posTimeCurr / posTime;

        // The nested lerps trace a quadratic Bézier curve with possCenter as the control point; at
        // time 0.5 the result is 0.25 start + 0.5 center + 0.25 end.
        trans.localPosition = Vector3.Lerp(Vector3.Lerp(posstart, possCenter, time), Vector3.Lerp(possCenter, posEnd, time), time);

        if (posTimeCurr >= posTime)
        {
            SetComplete();
        }
    }

    /// <summary>
    /// Calling this early jumps straight to posEnd and stops updates.
    /// </summary>
    public override void SetComplete()
    {
        base.SetComplete();
        trans.localPosition = posEnd;
    }
}

public class ObstacleMoreMovePosVO : ObstacleMoreMoveVO
{
    private Vector3 posstart;
    private Vector3 posEnd;
    private float posTime;
    private float posTimeCurr = 0f;
    public ObstacleMoreMovePosVO(Transform transVal, Vector3 endVec, float totalTime)
    {
        SetTrans(transVal, ObstacleMoreMoveType.移动);
        if (totalTime <= 0)
        {
            trans.localPosition = endVec;
            isUpdate = false;
        }
        else
        {
            posstart = trans.localPosition;
            posEnd = endVec;

            posTime = totalTime;

            posTimeCurr = 0f;
            isUpdate = true;
        }
    }

    protected override void OnUpdate(float dt)
    {
        base.OnUpdate(dt);

        posTimeCurr += dt;
        // Straight-line move; the lerp clamps the ratio to 1.
        trans.localPosition = Vector3.Lerp(posstart, posEnd, posTimeCurr / posTime);

        if (posTimeCurr >= posTime)
        {
            SetComplete();
        }
    }

    public override void SetComplete()
    {
        base.SetComplete();
        trans.localPosition = posEnd;
    }
}

public class ObstacleMoreMoveRotVO : ObstacleMoreMoveVO
{
    private Vector3 posstart;
    private Vector3 posEnd;

    private float posTime;
    private float posTimeCurr = 0f;

    public ObstacleMoreMoveRotVO(Transform transVal,Vector3 endVec, float totalTime)
    {
        SetTrans(transVal, ObstacleMoreMoveType.旋转);
        if (totalTime <= 0)
        {
            isUpdate = false;
            trans.localRotation = Quaternion.Euler(endVec);
        }
        else
        {
            posstart = trans.localRotation.eulerAngles;
            posEnd = endVec;

            posTime = totalTime;

            posTimeCurr = 0f;
            isUpdate = true;
        }
    }

    protected override void OnUpdate(float dt)
    {
        base.OnUpdate(dt);

        posTimeCurr += dt;
        // Euler angles are interpolated per component, so going from 350 to 10 degrees turns
        // through 340 degrees rather than 20.
        trans.localRotation = Quaternion.Euler(Vector3.Lerp(posstart, posEnd, posTimeCurr / posTime));

        if (posTimeCurr >= posTime)
        {
            SetComplete();
        }
    }

    public override void SetComplete()
    {
        base.SetComplete();
        // Snaps to the end angle and stops updates.
        trans.localRotation = Quaternion.Euler(posEnd);
    }
}
