/*
 * Straight-line bullet moving along m_info.moveDirect at speed times the global bulletSpeedScale,
 * checking hits only while it still moves.
 */
using UnityEngine;
public class LTSimpleBullet : LTBaseBullet
{

    public override void positionTick()
    {
        if (!needMove) return;
        transform.position = transform.position + m_info.moveDirect * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.speed;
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
        isPass();
        // needMove false stops movement and hit checks, while the delay leaves destoryEffectTime
        // for the hit effect before recycling.
        Invoke("destorySelf", m_info.destoryEffectTime);
    }

    void destorySelf()
    {
        RecycleBullet();
    }
}
