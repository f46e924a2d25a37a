/*
 * Splitting bullet: it flies straight, and either a hit or passing splitDistance from startPos
 * triggers hitSomething. That method hides the body, shows the hit effect and spawns splitNum
 * child bullets from m_info.splitBullet at the current position with scattered directions, then
 * recycles this bullet after destoryEffectTime.
 */
using UnityEngine;

public class LTSplitBullet : LTBaseBullet
{
    public override void positionTick()
    {
        if (!needMove) return;
        //自己先飞,到达指定距离后需要拆分自己成多个子弹
        transform.position = transform.position + m_info.moveDirect * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.speed;
        if (Vector3.Distance(transform.position, m_info.startPos) > m_info.splitDistance)
        {
            // Reaching the split distance reuses the hit path, so splitting behaves the same
            // whether or not something was struck.
            hitSomething();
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
        // needMove false also keeps positionTick from reaching the split distance check and
        // calling hitSomething again on later ticks.
        needMove = false;

        //自身子弹消失,剩余特效播放结束
        if (m_info.objBulletPrefab)
            m_info.objBulletPrefab.SetActive(false);

        //播放击中时特效
        if (m_info.objHitEffect)
            m_info.objHitEffect.SetActive(true);
        splitSelf();
        Invoke("destorySelf", m_info.destoryEffectTime);
    }

    void destorySelf()
    {
        RecycleBullet();
    }
    //拆分自己
    void splitSelf()
    {
        int num = m_info.splitNum;
        if (m_info.splitBullet == null)
        {
            Debug.LogError("分裂子弹没有挂分裂出的子弹");
        }
        for (int i = 0; i < num; i++)
        {
            GameObject go = Instantiate(m_info.splitBullet.gameObject);
            go.transform.parent = ZalviViaManager.instance.transform;
            go.SetActive(true);
            BulletInfo newInfo = go.GetComponent<BulletInfo>();

            // DestroyImmediate removes the prefab's bullet script now rather than at frame end as
            // Destroy would, so addBulletScript attaches a fresh one to an object that no longer
            // has the old one.
            DestroyImmediate(go.GetComponent<LTBaseBullet>());

            newInfo.startPos = transform.position;
            newInfo.mask = m_info.mask;
            newInfo.targetPos = m_info.targetPos;
            newInfo.targetTrans = m_info.targetTrans;
            // Each axis gets an offset between -splitRange and splitRange, so with splitRange 0.2
            // and a direction of (1,0,0) the children spread within a narrow cone around it.
            newInfo.moveDirect = (m_info.moveDirect + new Vector3(Random.Range(-m_info.splitRange, m_info.splitRange), Random.Range(-m_info.splitRange, m_info.splitRange), Random.Range(-m_info.splitRange, m_info.splitRange))).normalized;
            newInfo.addBulletScript();
            newInfo.bulletLogic.Init();
        }
    }
}
