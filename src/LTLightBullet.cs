/*
 * Instant laser: afterAwake resolves the whole hit at once, damaging the target's BulletReceiver,
 * drawing a two-point world-space line from m_info.startPos to m_info.targetPos and, for
 * player-attackable receivers, chaining extra beams to nearby enemies. positionTick then keeps the
 * beam's start on m_info.startTrans until the bullet recycles after destoryEffectTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class LTLightBullet : LTBaseBullet
{
    LineRenderer bulletRender = null;
    public override void afterAwake()
    {
        base.afterAwake();
        bulletRender = m_info.objBulletPrefab.GetComponent<LineRenderer>();
        if (bulletRender == null)
        {
            Debug.LogError("这个激光子弹不是用LinerRender做的,没留这个扩展");
        }
        PointBulletHit();
    }

    void PointBulletHit()
    {
        //激光点中敌人
        //普通子弹点中敌人
        m_info.playAudioHit();

        //如果打到的是可接受子弹的,就减血
        if (m_info.targetTrans)
        {
            BulletReceiver br = m_info.targetTrans.GetComponent<BulletReceiver>();
            if (br)
            {
                br.doHitBullet(m_info);
                // The first receiver is kept so it can be handed to getEnmemysInRange for the
                // chain search.
                preReceiver = br;
                //如果是对敌人生效的,拥有棱镜效果
                if (br.bulletReceiverOwner == BulletReceiverOwner.玩家可攻击物体)
                {
                    prismNearEnemy();
                }
            }
        }

        //激光自身
        if (m_info.objBulletPrefab)
        {
            m_info.objBulletPrefab.SetActive(true);
            bulletRender.useWorldSpace = true;
            bulletRender.SetVertexCount(2);
            bulletRender.SetPosition(0, m_info.startPos);
            bulletRender.SetPosition(1, m_info.targetPos);
        }

        //播放击中时特效
        if (m_info.objHitEffect && m_info.targetTrans != null)
        {
            m_info.objHitEffect.SetActive(true);
            m_info.objHitEffect.transform.position = m_info.targetPos;
        }
        
        Invoke("destorySelf", m_info.destoryEffectTime);
    }

    public override void positionTick()
    {
        base.positionTick();
        if(m_info.startTrans)
        {
            // Only vertex 0 is refreshed, so the beam end stays fixed at targetPos while the start
            // follows the muzzle.
            bulletRender.SetPosition(0, m_info.startTrans.position);
        }
    }

    void prismNearEnemy()
    {
        // The chain search is centred on the main impact point, with lightPrismNum and
        // lightPrismRange passed as its count and range arguments.
        List<BulletReceiver> brs = ZalviViaManager.instance.getEnmemysInRange(m_info.targetPos, m_info.lightPrismNum, m_info.lightPrismRange, preReceiver);
        for(int i = 0;i<brs.Count;i++)
        {
            // Each chained target gets its own clone of the beam object and of the hit effect,
            // parented under this bullet, with the beam drawn from the main impact point to that
            // target's follow transform.
            GameObject go = Instantiate(bulletRender.gameObject);
            GameObject goEffect = Instantiate(m_info.objHitEffect);
            go.transform.parent = transform;
            goEffect.transform.parent = transform;
            go.SetActive(true);
            goEffect.SetActive(true);
            //激光自身
            LineRenderer lr = go.GetComponent<LineRenderer>();
           
            lr.SetPosition(0, m_info.targetPos);
            lr.SetPosition(1, brs[i].getFollowTrans().position);

            goEffect.transform.position = brs[i].getFollowTrans().position;

            // Chain damage goes through a copy of the info with only damage replaced by
            // lightPrismDamage, so m_info keeps the main bullet's damage.
            BulletInfo bi = m_info.infoClone();
            bi.damage = m_info.lightPrismDamage;
            brs[i].doHitBullet(bi);
        }
    }

    void destorySelf()
    {
        RecycleBullet();
    }
}
