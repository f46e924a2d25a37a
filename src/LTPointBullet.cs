/*
 * Hitscan bullet with no flight: afterAwake immediately damages the target's BulletReceiver if it
 * has one, hides the bullet body, places the hit effect at m_info.targetPos, explodes and recycles
 * after destoryEffectTime.
 */
using UnityEngine;

public class LTPointBullet : LTBaseBullet
{
    public override void afterAwake()
    {
        base.afterAwake();
        PointBulletHit();
    }

    void PointBulletHit()
    {
        //普通子弹点中敌人
        m_info.playAudioHit();

        //如果打到的是可接受子弹的,就减血
        if (m_info.targetTrans)
        {
            BulletReceiver br = m_info.targetTrans.GetComponent<BulletReceiver>();
            if (br)
            {
                br.doHitBullet(m_info);
            }
        }

        //自身子弹消失,剩余特效播放结束
        if (m_info.objBulletPrefab)
            m_info.objBulletPrefab.SetActive(false);

        //播放击中时特效
        if (m_info.objHitEffect)
        {
            m_info.objHitEffect.SetActive(true);
            // Moving the effect to targetPos makes it show at the impact point rather than where
            // the bullet spawned.
            m_info.objHitEffect.transform.position = m_info.targetPos;
        }
        bulletExplode();
        Invoke("destorySelf", m_info.destoryEffectTime);
    }

    void destorySelf()
    {
        RecycleBullet();
    }
}
