/*
 * Scales the object from startScale to endScale and moves its local position from startPos, or
 * mTarget, to endPos. onAnimaStart sets the endpoints for the phase and places the object at the
 * start. onUpdate advances the scale in a straight line at an accelerating speed, sets the
 * position to the same fraction of its path, and calls stop() at the end.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
/// <summary>
/// 大小与位置动画
/// </summary>
public class LTPopUpAnimation : LTAnimation
{
    public Transform mTarget;
    public bool useTarget = false;
    public Vector3 startScale = Vector3.zero;
    public Vector3 endScale = Vector3.one;
    public Vector3 startPos = new Vector3(0, -350, 0);
    public Vector3 endPos = Vector3.zero;
    public float speed = 2;
    public float accelerata = 10;
    public bool outroSpeedAtEnd = true;

    protected float mCurSpeed;
    protected Vector3 mCurScale;
    protected Vector3 mCurPos;

    protected Vector3 oriScale;
    protected Vector3 destScale;

    protected Vector3 oriPos;
    protected Vector3 destPos;

    protected Vector3 scaleDirect;
    protected Vector3 posDirect;

    protected float distance;

    protected Vector3 tmpScale;

    protected float posDistance;

    protected override void onAnimaStart()
    {
        base.onAnimaStart();
        if (mStatus == AnimaStatus.INTRO)
        {
            mCurSpeed = speed;
            oriScale = startScale;
            destScale = endScale;
            if (useTarget && mTarget != null)
            {
                // mTarget's world position converted into this object's local space.
                oriPos = targetLocalPos();
            }
            else
            {
                oriPos = startPos;
            }
            destPos = endPos;
        }
        else
        {
            // By default the outro keeps the speed reached at the end of the intro. The direction
            // vectors are recomputed, so no sign change is needed.
            if (!outroSpeedAtEnd)
            {
                mCurSpeed = speed;
            }

            oriScale = endScale;
            destScale = startScale;

            oriPos = endPos;
            if (useTarget && mTarget != null)
            {
                destPos = targetLocalPos();
            }
            else
            {
                destPos = startPos;
            }
        }

        // Speed is in scale units, so distance paces both tweens. If startScale equals endScale,
        // distance is 0 and the first update jumps straight to destScale and destPos.
        distance = Vector3.Distance(oriScale, destScale);
        scaleDirect = (destScale - oriScale).normalized;
        posDirect = (destPos - oriPos).normalized;
        posDistance = Vector3.Distance(oriPos, destPos);

        mTrans.localPosition = oriPos;
        mTrans.localScale = oriScale;
    }

    private Vector3 targetLocalPos()
    {
        // localPosition is relative to the parent, so the world position is converted into the
        // parent's space; without a parent the two spaces match.
        Transform parent = mTrans.parent;
        return parent != null ? parent.InverseTransformPoint(mTarget.position) : mTarget.position;
    }

    private float temp1;

    protected override void onUpdate(float deltaTime)
    {
        mCurSpeed += accelerata * deltaTime;

        mCurScale = mTrans.localScale;

        //计算 s
        tmpScale = mCurScale + scaleDirect * mCurSpeed * deltaTime;
        // temp1 is the distance covered from oriScale. From scale 0 to 1, distance is about 1.732,
        // and at temp1 0.866 a move from (0,-350,0) to 0 sits at (0,-175,0).
        temp1 = Vector3.Distance(tmpScale, oriScale);
        if (temp1 >= distance)
        {
            mCurScale = destScale;
            mCurPos = destPos;

            mTrans.localScale = destScale;
            mTrans.localPosition = destPos;
            stop();
        }
        else
        {
            mCurScale = tmpScale;
            mCurPos = oriPos + posDirect * (temp1 / distance) * posDistance;

            mTrans.localScale = mCurScale;
            mTrans.localPosition = mCurPos;
        }
    }

    public override AnimaType getAnimaType()
    {
        return AnimaType.SCALE;
    }
}
