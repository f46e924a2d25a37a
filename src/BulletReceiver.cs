/*
 * Makes an object hittable by bullets and tracks the lock-on marks placed on it. While active, a
 * receiver whose owner is the player-attackable kind is kept in the manager's static enemy list,
 * which the bullet target searches read. A hit is passed to the receiver's own hitEvent and to the
 * manager's global EnemyHurtEvent. Lock entries added by OnLock live both in a local oldest-first
 * queue and in the manager's LockedEnemy list, and are removed together. Removal happens one at a
 * time on a hit, all at once on any active-state change, or in Update once an entry's lock time
 * has run out.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单个子弹接受体
/// 如果你希望游戏对象能够被子弹杀死，就需要将这个东西挂在对象上
/// </summary>
public class BulletReceiver : MonoBehaviour
{

    //额外的跟踪参数，假如对象的校正点不在脚下就没用了
    [Header("跟踪校正点")]
    public Transform followTrans = null;

    [Header("被击中时事件")]
    [SerializeField]
    public BulletHitEvent hitEvent = new BulletHitEvent();
    [SerializeField]
    [Header("接受者归属")]
    public BulletReceiverOwner bulletReceiverOwner;

    /// <summary>
    /// Records whether this receiver is in the manager's list; Start and OnEnable both set the
    /// state to true, and this flag stops a second add.
    /// </summary>
    bool isAdded = false;
    private bool _receiverActiveState = true;
    public bool ReceiverActiveState
    {
        get { return _receiverActiveState; }
        set
        {
            _receiverActiveState = value;
            // Other owner kinds never enter the enemy list, but they still have their locks
            // cleared below.
            if (bulletReceiverOwner == BulletReceiverOwner.玩家可攻击物体)
            {
                if (_receiverActiveState)
                {
                    if (!isAdded)
                    {
                        ZalviViaManager.addEnemyToList(this);
                        isAdded = true;
                    }
                }
                else
                {
                    if (isAdded)
                    {
                        ZalviViaManager.removeEnemyFromList(this);
                        isAdded = false;
                    }
                }
            }
            // This runs on every assignment, true or false, so enabling a receiver also drops
            // every lock still on it.
            RemoveAllLockItem();
        }
    }

    /// <summary>
    /// Falls back to the receiver's own transform when no followTrans is set.
    /// </summary>
    public Transform getFollowTrans()
    {
        if (followTrans) return followTrans;
        return transform;
    }

    // Use this for initialization
    public void Start()
    {
        ReceiverActiveState = true;
    }

    private void OnEnable()
    {
        ReceiverActiveState = true;
    }

    public void OnDisable()
    {
        ReceiverActiveState = false;
    }

    /// <summary>
    /// Created lazily by the first OnLock and null until then; index 0 is always the oldest lock.
    /// </summary>
    List<LockedEnemyItem> lockSequence;

    private void RemoveAllLockItem()
    {
        while (lockSequence != null && lockSequence.Count > 0)
        {
            RemoveLockUIItem();
        }
    }

    public void doHitBullet(BulletInfo info)
    {
        // A hit consumes only the oldest lock, so three locks leave two after one hit.
        if (lockSequence != null && lockSequence.Count > 0)
        {
            RemoveLockUIItem();
        }
        if (hitEvent != null)
        {
            hitEvent.Invoke(info);
        }
        if (ZalviViaManager.instance.EnemyHurtEvent != null)
        {
            ZalviViaManager.instance.EnemyHurtEvent.Invoke(this, info);
        }
    }

    /// <summary>
    /// Removes index 0 from the manager list, tells that input's lock UI to unlock it, then drops
    /// it locally; callers make sure the queue is not empty first.
    /// </summary>
    void RemoveLockUIItem()
    {
        ZalviViaManager.instance.LockedEnemy.Remove(lockSequence[0]);
        if (lockSequence[0].input.lockEnemyUIInf != null)
        {
            lockSequence[0].input.lockEnemyUIInf.UnLockEnemy(lockSequence[0]);
        }
        lockSequence.RemoveAt(0);
    }

    /// <summary>
    /// Each call adds a new entry, so the same input can lock this receiver several times and build
    /// up several entries.
    /// </summary>
    public void OnLock(ShootInputManager inputTarget)
    {
        if (lockSequence == null)
        {
            lockSequence = new List<LockedEnemyItem>();
        }
        var opic = new LockedEnemyItem(this, inputTarget);
        lockSequence.Add(opic);
        ZalviViaManager.instance.LockedEnemy.Add(opic);

        if (inputTarget.lockEnemyUIInf != null)
        {
            inputTarget.lockEnemyUIInf.LockEnemy(opic);
        }
    }

    public void Update()
    {
        if (lockSequence != null)
        {
            // When an entry is found past its lock time, the oldest entry is removed and i is
            // stepped back so the shifted list is examined again.
            for (int i = 0; i < lockSequence.Count; i++)
            {
                if (lockSequence[i].isMaxLockTime())
                {
                    i--;
                    RemoveLockUIItem();
                }
            }
        }

    }
}
