/*
 * Curving bullet: afterAwake works out the straight-flight time and a random sideways velocity,
 * and positionTick adds that sideways push on top of straight motion. The push's weight falls from
 * 2 to 0 over the first half of the flight and to -2 by its end, so the path bows outward and
 * returns toward the straight line.
 */
using UnityEngine;

public class LTSingleSplineBullet : LTBaseBullet
{
    float hitNeedTime = 0;
    float nowTime = 0;
    Vector3 splinePerMove = Vector3.zero;
    public override void afterAwake()
    {
        base.afterAwake();
        // Time to cover the start-to-target distance at base speed, for example 10 units at speed
        // 5 gives 2.
        hitNeedTime = Vector3.Distance(m_info.startPos, m_info.targetPos) / m_info.speed;
        Vector3 vp = new Vector3(Random.Range(m_info.splineValueMin.x, m_info.splineValueMax.x), Random.Range(m_info.splineValueMin.y, m_info.splineValueMax.y), Random.Range(m_info.splineValueMin.z, m_info.splineValueMax.z));
        Vector3 ov = vp.normalized + m_info.moveDirect.normalized;
        // Distance over hitNeedTime equals m_info.speed, so the sideways speed is speed times
        // splineRation, along a direction that blends the random vector with the launch direction.
        splinePerMove = ov.normalized * (Vector3.Distance(m_info.startPos, m_info.targetPos) / hitNeedTime * m_info.splineRation);
        // Seeded with the current start position so the first follow offset is zero.
        m_targetPos = m_info.startTrans.position;

        //如果目标是敌人了,就自动跟踪,取个差值,因为跟踪敌人时敌人已经移动了
        if (m_info.targetTrans && m_info.targetTrans.GetComponent<BulletReceiver>() && m_info.targetTrans.GetComponent<BulletReceiver>().bulletReceiverOwner == BulletReceiverOwner.玩家可攻击物体)
        {
            needFollow = true;
        }
    }

    Vector3 m_targetPos = new Vector3(0, 0, 0);
    bool needFollow = false;
    public override void positionTick()
    {
        if (needMove)
        {
            transform.position = transform.position + m_info.moveDirect * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.speed;
            if (needFollow)
            {
                // Adds how far startTrans moved since the previous tick, carrying the bullet along
                // with that transform.
                transform.position = transform.position + (m_info.startTrans.position - m_targetPos);
            }
            if (nowTime < hitNeedTime / 2)
            {
                // With hitNeedTime 2 the weight is 2 at nowTime 0 and 1 at 0.5; because it falls
                // linearly to -2 at the end, the outward and returning pushes cancel over the full
                // flight.
                transform.position = transform.position + splinePerMove * Time.deltaTime * ZalviViaManager.bulletSpeedScale * 2 * (hitNeedTime / 2 - nowTime) / (hitNeedTime / 2);
            }
            else
            {
                if (nowTime > hitNeedTime / 2 && nowTime < hitNeedTime)
                {
                    transform.position = transform.position + splinePerMove * Time.deltaTime * ZalviViaManager.bulletSpeedScale * 2 * (hitNeedTime / 2 - nowTime) / (hitNeedTime / 2);
                }
                else
                {
                    // Past hitNeedTime the bullet keeps being pulled back, starting at twice
                    // splinePerMove and growing by one splinePerMove per unit of elapsed time.
                    transform.position = transform.position - (splinePerMove * 2 + splinePerMove * (nowTime - hitNeedTime)) * Time.deltaTime * ZalviViaManager.bulletSpeedScale;
                }
            }
            // nowTime advances on scaled time so the curve stays in step with the scaled movement
            // above.
            nowTime += Time.deltaTime * ZalviViaManager.bulletSpeedScale;
            m_targetPos = m_info.startTrans.position;
        }
    }

    public override void hitTick()
    {
        if (!needMove) return;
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
        Invoke("destorySelf", m_info.destoryEffectTime);
    }

    void destorySelf()
    {
        RecycleBullet();
    }
}
