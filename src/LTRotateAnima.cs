/*
 * Turns the target about direct from angle 0 toward rotateAngle, speeding up by accelerate, then
 * calls stop(). With startSpeed 90, accelerate 0 and rotateAngle 180, the intro takes two seconds.
 * Each phase restarts at angle 0.
 */
using UnityEngine;

/// <summary>
/// 匀速旋转卡牌动画
/// </summary>
public class LTRotateAnima : LTAnimation
{
    public float rotateAngle;
    public float startSpeed;
    public float accelerate;
    private float mDeltaTime;
    private float mCurSpeed;
    private float mCurAngle;
    public Vector3 direct = new Vector3(0, 0, 1);

    protected override void onUpdate(float deltaTime)
    {
        mDeltaTime = Time.deltaTime;

        mCurSpeed += accelerate * mDeltaTime;
        mCurAngle += mCurSpeed * mDeltaTime;
        // The angle snaps to rotateAngle keeping its sign, so a negative speed, as in an
        // outro, ends at a negative rotateAngle.
        if (Mathf.Abs(mCurAngle)> rotateAngle)
        {
            mCurAngle = Mathf.Sign(mCurAngle) * rotateAngle;
        }

        // Assigning the whole euler vector sets to 0 each axis that direct leaves at 0.
        target.transform.localEulerAngles = mCurAngle * direct;
        if (Mathf.Abs(mCurAngle) >= rotateAngle)
        {
            stop();
        }
    }

    protected override void onAnimaStart()
    {
        base.onAnimaStart();
        if (mStatus == AnimaStatus.INTRO)
        {
            mCurSpeed = startSpeed;
        }
        else if (mStatus == AnimaStatus.OUTRO)
        {
            // The outro reuses the intro's final speed with its sign flipped.
            mCurSpeed *= -1;
        }

        mCurAngle = 0;
    }

    public override AnimaType getAnimaType()
    {
        return AnimaType.SCALE;
    }
}
