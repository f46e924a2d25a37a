/*
 * Homing projectile: afterAwake picks an initial target or a fallback end point, positionTick
 * turns the current direction a random fraction toward whichever applies each tick, and Tick waits
 * m_info.startFollowTime before asking the manager for the nearest enemy every half second until
 * one is held. hitSomething stops motion, swaps the bullet body for its hit effect and schedules
 * recycling.
 */
using UnityEngine;

public class LTFollowBullet : LTBaseBullet
{
    /// <summary>
    /// Set by afterAwake or Tick; while it is null or its object is inactive, positionTick steers
    /// toward endPos instead.
    /// </summary>
    private Transform followTransform = null;

    //当前方向
    Vector3 currentDirect = Vector3.zero;

    //结束点
    Vector3 endPos = new Vector3(0, 0, 0);

    //开始跟踪时间
    float startFollowTime = 0;

    //刷新最近敌人时间
    float time = 0.5f;
    public override void afterAwake()
    {
        base.afterAwake();
        // Seeding currentDirect with the launch direction makes the first steering step blend from
        // the aim line rather than from a zero vector.
        currentDirect = m_info.moveDirect;
        //如果有攻击对象,就设置为攻击对象的目标
        if (m_info.targetTrans != null && m_info.targetTrans.GetComponent<BulletReceiver>() != null
            && m_info.targetTrans.GetComponent<BulletReceiver>().bulletReceiverOwner == BulletReceiverOwner.玩家可攻击物体)
        {
            followTransform = m_info.targetTrans.GetComponent<BulletReceiver>().getFollowTrans();
        }
        //设置结束飞行点，如果子弹后面没敌人，这个子弹会朝这个点飞行
        endPos = new Ray(m_info.startPos, m_info.moveDirect).GetPoint(m_info.destoryDistance * 2);
    }

    public override void positionTick()
    {
        if (!needMove) return;
        //有跟踪目标就朝目标飞行,否则朝结束点飞行
        if (followTransform != null
            && followTransform.gameObject.activeSelf)
        {
            // Each step moves the heading a random 1/2 to 1/20 of the way toward the target and
            // renormalizes: from (1,0,0) with the target straight along (0,1,0) and a divisor of
            // 2, the blend is (0.5,0.5,0), a 45 degree turn in one tick, while larger divisors
            // give wider arcs.
            currentDirect = (((followTransform.position - transform.position).normalized - currentDirect) / UnityEngine.Random.Range(2f, 20f) + currentDirect).normalized;
            transform.position = transform.position + currentDirect * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.speed;
        }
        else
        {
            currentDirect = (((endPos - transform.position).normalized - currentDirect) / UnityEngine.Random.Range(2f, 20f) + currentDirect).normalized;
            transform.position = transform.position + currentDirect * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.speed;
        }
    }

    public override void hitTick()
    {
        if (!needMove) return;
        hitCheck();
    }

    public override void Tick()
    {
        //开始跟踪时间没到就累计时间
        startFollowTime += Time.deltaTime;
        if (startFollowTime < m_info.startFollowTime) return;
        if (followTransform != null)
            return;
        //寻找最近敌人
        time += Time.deltaTime;
        // time starts at 0.5, so the first search runs on the first tick past the start delay and
        // later ones about 0.5 seconds apart; once a target is held no search runs again, even if
        // that target goes inactive.
        if (time > 0.5f)
        {
            followTransform = ZalviViaManager.instance.getNearestEnemy(transform);
            time = 0;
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
        // Recycling waits destoryEffectTime so the hit effect can play, while needMove false keeps
        // positionTick and hitTick idle.
        Invoke("destorySelf", m_info.destoryEffectTime);
    }

    void destorySelf()
    {
        RecycleBullet();
    }
}
