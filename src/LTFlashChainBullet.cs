/*
 * Builds chain lightning out of a series of bullet objects, one link each. On afterAwake a link
 * plays its sound and damages the receiver at targetTrans. It shows a chain segment from startPos
 * to targetPos and, after childChainCreateTime, spawns the next link. The next link starts at this
 * target, aims at the nearest in-view enemy within flashRange that is not in fatherReceicers, and
 * carries one less flashHitNum. Every link recycles itself after destoryEffectTime.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 可以出现闪电链的子弹脚本
/// 相关发生子弹脚本
/// </summary>
public class LTFlashChainBullet : LTBaseBullet
{

    public List<BulletReceiver> fatherReceicers = new List<BulletReceiver>();

    FlashChainItem chainItem = null;
    /// <summary>
    /// When false, afterAwake does nothing; chainNearEnemy clears it on this link before cloning.
    /// </summary>
    public bool needCheckAwake = true;
    public override void afterAwake()
    {
        if (!needCheckAwake) return;
        base.afterAwake();
        // The bullet model must carry a FlashChainItem; if not, an error is logged and the chain
        // segment is skipped.
        chainItem = m_info.objBulletPrefab.GetComponent<FlashChainItem>();
        if (chainItem == null)
        {
            Debug.LogError("这闪电链子弹不是用FlashChainItem做的,没留这个扩展");
        }
        chainSometing();
    }

    private void chainSometing()
    {
        m_info.playAudioHit();

        // With no target, or a target that has no BulletReceiver, no further link is spawned; the
        // bullet only recycles after the effect time.
        if (m_info.targetTrans)
        {
            var rec = m_info.targetTrans.GetComponent<BulletReceiver>();
            if (rec)
            {
                // Recording the receiver keeps later links' searches from choosing it again.
                if (!fatherReceicers.Contains(rec))
                {
                    fatherReceicers.Add(rec);
                }
                rec.doHitBullet(m_info);
                // Invoked by name, so the next link appears childChainCreateTime seconds after
                // this hit.
                Invoke("chainNearEnemy", m_info.childChainCreateTime);
            }
            else
            {
                Invoke("destorySelf", m_info.destoryEffectTime);
            }
        }
        else
        {
            Invoke("destorySelf", m_info.destoryEffectTime);
        }

        if (chainItem)
        {
            chainItem.gameObject.SetActive(true);
            chainItem.setPosition(m_info.startPos, m_info.targetPos);
        }

        // The hit effect is moved to targetPos only when there is a target.
        if (m_info.objHitEffect && m_info.targetTrans!=null)
        {
            m_info.objHitEffect.SetActive(true);
            m_info.objHitEffect.transform.position = m_info.targetPos;
        }
    }

    public override void positionTick()
    {
        base.positionTick();
        // A link with a startTrans re-anchors its chain start every frame; spawned links set
        // startTrans to null, so their start stays at the earlier target.
        if (m_info.startTrans)
        {
            chainItem.setPosition(m_info.startTrans.position, m_info.targetPos);
        }
    }

    void destorySelf()
    {
        RecycleBullet();
    }

    void chainNearEnemy()
    {

        // flashHitNum counts the jumps left; a first link with 3 spawns links carrying 2, 1 and 0,
        // and the one with 0 only recycles.
        if (m_info.flashHitNum <= 0)
        {
            Invoke("destorySelf", m_info.destoryEffectTime);
        }
        else
        {
            needCheckAwake = false;

            // Searches around this link's target position and excludes every receiver already in
            // the shared list.
            var targetRec = ZalviViaManager.instance.getNearOneEnmemyInRange(m_info.targetPos, m_info.flashRange, fatherReceicers);
            if (targetRec == null)
            {
                Invoke("destorySelf", m_info.destoryEffectTime);
            }
            else
            {
                var newBullet = GameObject.Instantiate(gameObject);
                if (newBullet.GetComponent<LTBaseBullet>())
                {
                    // The copied bullet logic, which this class is, is removed immediately so the
                    // lookup no longer finds it before addBulletScript runs.
                    GameObject.DestroyImmediate(newBullet.GetComponent<LTBaseBullet>());
                }
                newBullet.transform.parent = ZalviViaManager.instance.transform;
                newBullet.SetActive(true);
                var info = newBullet.GetComponent<BulletInfo>();
                info.startPos = m_info.targetPos;
                info.targetPos = targetRec.getFollowTrans().position;
                info.targetTrans = targetRec.transform;
                // The new link travels from the previous target toward the new one.
                info.moveDirect = (info.targetPos - info.startPos).normalized;
                info.startTrans = null;
                // Later links deal childChainDamage rather than the first link's damage.
                info.damage = m_info.childChainDamage;
                info.flashHitNum = m_info.flashHitNum - 1;
                // The clone stays inactive while its info and logic are set up, then is activated.
                info.gameObject.SetActive(false);
                info.addBulletScript();
                info.bulletLogic.Init();
                // Assigned after Init, so the same list object is passed on to every later link.
                newBullet.GetComponent<LTFlashChainBullet>().fatherReceicers = fatherReceicers;
                info.gameObject.SetActive(true);
                Invoke("destorySelf", m_info.destoryEffectTime);
            }
        }
    }

}
