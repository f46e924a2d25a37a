/*
 * Zigzag bullet: each tick it moves along moveDirect plus a random sideways vector turnValue, and
 * Tick flips turnValue after a set moving time and pauses movement for turnStayTime through
 * setMoveTrue, so the path swings back and forth across the aim line.
 */
using UnityEngine;

public class LTTurnBullet : LTBaseBullet
{
    public float curTime = 0;
    public int turnTimes = 0;
    public Vector3 turnValue = Vector3.zero;

    public override void afterAwake()
    {
        base.afterAwake();
        turnValue = new Vector3(Random.Range(m_info.turnValueMin.x, m_info.turnValueMax.x), Random.Range(m_info.turnValueMin.y, m_info.turnValueMax.y), Random.Range(m_info.turnValueMin.z, m_info.turnValueMax.z));
    }

    public override void positionTick()
    {
        if (!needMove) return;
        transform.position = transform.position + m_info.moveDirect * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.speed;
        // turnValue is scaled by speed like the forward motion, so a sideways component of 0.5
        // moves half as fast as the unit forward direction.
        transform.position = transform.position + turnValue * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.speed;
    }

    public override void hitTick()
    {
        if (!needMove) return;
        hitCheck();
    }

    public override void Tick()
    {
        if (!needMove) return;

        // curTime only grows while moving, because Tick returns early during pauses.
        curTime += Time.deltaTime;
        // The first leg lasts half of turnPerTime so the bullet ends it off to one side, and later
        // full legs cross the aim line evenly; with turnPerTime 1 the first flip comes after 0.5
        // seconds and each later one after 1 second of movement.
        if (curTime > m_info.turnPerTime / (turnTimes < 1 ? 2 : 1))
        {
            needMove = false;
            turnValue = -turnValue;
            turnTimes++;
            curTime = 0;
            Invoke("setMoveTrue", m_info.turnStayTime);
        }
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

    void setMoveTrue()
    {
        needMove = true;
    }

}
