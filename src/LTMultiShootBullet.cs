/*
 * Scatter shot: afterAwake clones this whole game object to make the extra pellets and randomizes
 * each clone's direction, after which every pellet flies straight along moveDirect at speed and
 * handles its hit by hiding its body, showing the hit effect and recycling after
 * destoryEffectTime.
 */
using UnityEngine;

public class LTMultiShootBullet : LTBaseBullet
{
    public override void positionTick()
    {
        if (!needMove) return;
        transform.position = transform.position + m_info.moveDirect * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.speed;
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
        Invoke("destorySelf", m_info.destoryEffectTime);
    }

    void destorySelf()
    {
        RecycleBullet();
    }

    public override void afterAwake()
    {
        base.afterAwake();
        //产生子弹
        int nextCount = m_info.multiNum - 1;
        m_info.multiNum = 0;
        for (int i = 0; i < nextCount; i++)
        {
            GameObject go = Instantiate(gameObject);
            go.transform.parent = ZalviViaManager.instance.transform;
            //新子弹的信息对象
            BulletInfo newInfo = go.GetComponent<BulletInfo>();
            // The offsets are from -multiRange to multiRange on each axis, so the scatter spreads
            // around the aim line.
            newInfo.moveDirect = (newInfo.moveDirect + new Vector3(UnityEngine.Random.Range(-newInfo.multiRange, newInfo.multiRange), UnityEngine.Random.Range(-newInfo.multiRange, newInfo.multiRange), UnityEngine.Random.Range(-newInfo.multiRange, newInfo.multiRange))).normalized;
        }
    }
}
