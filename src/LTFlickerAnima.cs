/*
 * Repeats the alpha fade as a blink by starting the opposite phase from onAnimationEnd, which runs
 * inside stop(). curTimes counts finished cycles and resets to 0 after times of them. LTAlphaAnima
 * calls stop() only when revert is false, so blinking needs revert off.
 */
using UnityEngine;

//闪烁动画
public class LTFlickerAnima : LTAlphaAnima
{

    public int times = 3;//闪烁次数
    private int curTimes = 0;//当前次数 

    public bool startAtIntro = false;

    protected override void onAnimaStart()
    {
        base.onAnimaStart();
    }

    protected override void onUpdate(float deltaTime)
    {
        base.onUpdate(deltaTime);
    }

    protected override void onAnimationEnd()
    {
        
        base.onAnimationEnd();

        //intro => outro
        if (startAtIntro)//出现-隐藏
        {
            if (mStatus == AnimaStatus.HIDE)
            {
                // With times 3 the object goes shown then hidden three times and ends hidden.
                curTimes++;
                if(curTimes < times)
                {
                    startIntro();
                }
                else
                {
                    curTimes = 0;
                }
            }
            else if (mStatus == AnimaStatus.SHOW)
            {
                startOutro();
            }
        }
        else//隐藏-出现
        {
            if (mStatus == AnimaStatus.SHOW)
            {
                // The count rises on SHOW here, so the sequence ends shown.
                curTimes++;
                if (curTimes < times)
                {
                    startOutro();
                }
                else
                {
                    curTimes = 0;
                }
            }
            else if (mStatus == AnimaStatus.HIDE)
            {
                startIntro();
            }
        }
        
    }
}
