/*
 * Two-phase bullet: it first climbs along a randomized rise direction at riseSpeed until its
 * straight-line distance from startPos exceeds riseDistance, then re-aims at targetPos, hangs in
 * place for riseWaitTime through isStay and a delayed moveOn, and finally flies straight at speed
 * until hitSomething runs.
 */
using UnityEngine;

public class LTRiseBullet : LTBaseBullet
{
    public float nowRiseDistance = 0;
    public Vector3 riseDirec = Vector3.zero;
    public bool isStay = false;

    public override void afterAwake()
    {   
        base.afterAwake();
        // Each axis of the offset is drawn between riseValueMin and riseValueMax and added to the
        // launch direction before normalizing; an offset of (0,1,0) on a direction of (1,0,0)
        // gives a rise about 45 degrees upward.
        riseDirec =(new Vector3(Random.Range(m_info.riseValueMin.x, m_info.riseValueMax.x), Random.Range(m_info.riseValueMin.y, m_info.riseValueMax.y), Random.Range(m_info.riseValueMin.z, m_info.riseValueMax.z)) + m_info.moveDirect).normalized;
    }

    public override void positionTick()
    {
        if (!needMove) return;
        if (isStay) return;
        if (nowRiseDistance < m_info.riseDistance)
        {
            //如果还未达到特殊运动距离的话就只升高
            transform.position = transform.position + riseDirec * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.riseSpeed;
            // Distance is measured in a straight line from startPos, not summed along the path.
            nowRiseDistance = Vector3.Distance(transform.position, m_info.startPos);
            if (nowRiseDistance > m_info.riseDistance)
            {
                //当达到时,就运动过去,飞一半停顿一会在继续
                m_info.moveDirect = (m_info.targetPos - transform.position).normalized;
                isStay = true;
                Invoke("moveOn", m_info.riseWaitTime);
            }
        }
        else
        {
            transform.position = transform.position + m_info.moveDirect * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.speed;
        }
    }

    public override void hitTick()
    {
        hitCheck();
    }

    public override void Tick()
    {

    }
    public override void hitSomething()
    {
        //普通子弹点中敌人
        m_info.playAudioHit();
        needMove = false;

        //自身子弹消失,剩余特效播放结束
        if (m_info.objBulletPrefab)
            m_info.objBulletPrefab.SetActive(false);

        //播放击中时特效
        if (m_info.objHitEffect)
            m_info.objHitEffect.SetActive(true);
        bulletExplode();
        isPass();
        Invoke("destorySelf", m_info.destoryEffectTime);
    }

    void destorySelf()
    {
        RecycleBullet();
    }

    void moveOn()
    {
        isStay = false;
    }
}
