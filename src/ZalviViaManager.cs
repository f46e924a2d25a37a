/*
 * Scene-wide hub of the bullet system. It holds a static list of active receivers fed by
 * BulletReceiver and a global speed scale that bullets multiply into their timing. It also keeps
 * the camera used for on-screen tests, the list of active lock entries, a hurt event raised on
 * each receiver hit, and a name-keyed registry of ShootInputManagers. The three target queries
 * scan the enemy list, skip null, inactive and off-screen entries, and choose by distance.
 * LockedEnemyItem pairs a receiver with the input that locked it, and reports itself expired 3 s
 * after its timer is started.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 子弹管理系统,完全分离VEC包
/// 敌人之类的东西的攻击目标是VEC包中的控制器提供的
/// 敌人隶属于ZalviVia命名空间,和VEC无关
/// </summary>
public class ZalviViaManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so the last manager to wake wins; receivers and bullets reach it through this
    /// field.
    /// </summary>
    public static ZalviViaManager instance = null;
    /// <summary>
    /// Multiplies the deltaTime-based movement, rotation and wait timers of every bullet; 0.5 runs
    /// them at half speed.
    /// </summary>
    public static float bulletSpeedScale = 1f;
    public static bool enableMusic = true;

    [Header("生成子弹的相机")]
    [SerializeField]
    public Camera bulletCamera;

    /// <summary>
    /// Static, so it is shared by all manager objects and outlives any one of them.
    /// </summary>
    private static List<BulletReceiver> enemyObjs = new List<BulletReceiver>();

    static List<ShootInputManager> inputs;
    private void Awake()
    {
        instance = this;
        // The screen size is taken once in Awake; a later resolution change is not picked up.
        screenRect = new Rect(0, 0, Screen.width, Screen.height);
    }

    /// <summary>
    /// 向系统中添加敌人
    /// </summary>
    /// <param name="objPet"></param>
    public static void addEnemyToList(BulletReceiver objPet)
    {
        // Null entries are purged before adding; duplicates are not checked here, because
        // BulletReceiver's isAdded flag handles that.
        cleanNullInList();
        enemyObjs.Add(objPet);
    }

    /// <summary>
    /// 从系统中移除敌人（当敌人死亡时）
    /// </summary>
    /// <param name="objPet"></param>
    public static void removeEnemyFromList(BulletReceiver objPet)
    {
        enemyObjs.Remove(objPet);
        cleanNullInList();
    }

    public static void cleanNullInList()
    {
        // Iterates backward so that RemoveAt does not shift an unchecked entry into an index
        // already passed.
        for (int i = enemyObjs.Count - 1; i >= 0; i--)
        {
            if (enemyObjs[i] == null)
            {
                enemyObjs.RemoveAt(i);
            }
        }
    }

    public bool isInView(Transform trans)
    {
        // Rect.Contains with a Vector3 tests only x and y, so screen depth plays no part.
        Vector3 pos = bulletCamera.WorldToScreenPoint(trans.position);
        if (screenRect.Contains(pos))
        {
            return true;
        }
        return false;
    }

    //GUI相关的东西
    #region 特效显示相关协议
    Rect screenRect = new Rect();

    public EnemyHurtEventHander EnemyHurtEvent = new EnemyHurtEventHander();
    public List<LockedEnemyItem> LockedEnemy = new List<LockedEnemyItem>();
    #endregion


    public List<BulletReceiver> getAllEnemy()
    {
        // Returns the live static list, not a copy.
        return enemyObjs;
    }

    public Transform getNearestEnemy(Transform bulletTrans)
    {
        float minDis = float.MaxValue;
        BulletReceiver minReceiver = null;
        for (int i = 0; i < enemyObjs.Count; i++)
        {
            // After a removal, the entry that shifts into index i is checked by the lines below,
            // and the bounds check covers removing the last entry.
            if (enemyObjs[i] == null)
            {
                enemyObjs.RemoveAt(i);
            }
            if (i >= enemyObjs.Count) continue;
            if (enemyObjs[i] == null || !enemyObjs[i].gameObject.activeSelf) continue;
            //增加裁剪功能
            if (isInView(enemyObjs[i].transform))
            {
                float newDis = Vector3.Distance(enemyObjs[i].transform.position, bulletTrans.position);
                if (minDis > newDis)
                {
                    minDis = newDis;
                    minReceiver = enemyObjs[i];
                }
            }
        }

        if (minReceiver)
        {
            // Returns the follow transform, the point bullets should aim at, rather than the
            // receiver.
            return minReceiver.getFollowTrans();
        }
        return null;
    }

    public BulletReceiver getNearOneEnmemyInRange(Vector3 pos, float range, List<BulletReceiver> notThisReceivers)
    {
        float minDis = float.MaxValue;
        BulletReceiver minReceiver = null;
        for (int i = 0; i < enemyObjs.Count; i++)
        {
            if (enemyObjs[i] == null)
            {
                enemyObjs.RemoveAt(i);
            }
            // Receivers already in notThisReceivers are skipped, which is how chain lightning
            // avoids repeat targets.
            if (i >= enemyObjs.Count || enemyObjs[i] == null || notThisReceivers.Contains(enemyObjs[i]) || !enemyObjs[i].gameObject.activeSelf) continue;
            //增加裁剪功能
            if (isInView(enemyObjs[i].transform))
            {
                float newDis = Vector3.Distance(enemyObjs[i].transform.position, pos);
                if (minDis > newDis)
                {
                    minDis = newDis;
                    minReceiver = enemyObjs[i];
                }
            }
        }

        // Range is checked only against the chosen nearest; for example, a nearest enemy at 12
        // with a range of 10 returns null.
        if (minReceiver != null && Vector3.Distance(minReceiver.transform.position, pos) <= range)
        {
            return minReceiver;
        }
        return null;
    }

    public List<BulletReceiver> getEnmemysInRange(Vector3 pos, int getNum, float range, BulletReceiver notThisReceiver)
    {
        var receivers = new List<BulletReceiver>();
        for (int i = 0; i < enemyObjs.Count; i++)
        {
            if (enemyObjs[i] == null)
            {
                enemyObjs.RemoveAt(i);
            }
            if (i >= enemyObjs.Count || enemyObjs[i] == null || !enemyObjs[i].gameObject.activeSelf) continue;
            if (isInView(enemyObjs[i].transform))
            {
                float dis = Vector3.Distance(enemyObjs[i].transform.position, pos);
                // Takes the first getNum matches in list order, not the nearest ones.
                if (dis <= range && receivers.Count < getNum && notThisReceiver != enemyObjs[i])
                {
                    receivers.Add(enemyObjs[i]);
                }
            }
        }
        return receivers;
    }

    public static void regInputManager(ShootInputManager input)
    {
        if (inputs == null)
        {
            // Created on the first registration; the same input can be registered twice.
            inputs = new List<ShootInputManager>();
        }
        inputs.Add(input);
    }
    public static void unRegInputManager(ShootInputManager input)
    {
        inputs.Remove(input);
    }
    public static ShootInputManager getInputManager(string name)
    {
        if (inputs != null)
        {
            foreach (var item in inputs)
            {
                // The first registered input with a matching name is returned.
                if (item.InputManagerName == name)
                {
                    return item;
                }
            }
        }
        return null;
    }
}

public class LockedEnemyItem
{
    public BulletReceiver enemy;
    public ShootInputManager input;
    /// <summary>
    /// Set at construction, but expiry counts only from TrySetLockTime, which resets it.
    /// </summary>
    internal System.DateTime lockTime;
    bool isSetLockTime;
    public LockedEnemyItem(BulletReceiver rec, ShootInputManager _input)
    {
        enemy = rec;
        input = _input;
        lockTime = System.DateTime.Now;
        isSetLockTime = false;
    }

    public Vector2 ViewPort
    {
        get
        {
            // Converting to Vector2 drops the depth component of the viewport point.
            return ZalviViaManager.instance.bulletCamera.WorldToViewportPoint(enemy.getFollowTrans().position);
        }
    }

    public Vector2 PosInCanvas
    {
        get
        {
            return ShootInputManager.getPosInCanvas(ViewPort);
        }
    }

    internal bool isMaxLockTime()
    {
        if (!isSetLockTime)
        {
            return false;
        }
        // Uses wall-clock DateTime, so neither bulletSpeedScale nor a paused game stops the 3 s
        // countdown.
        return (System.DateTime.Now - lockTime).TotalSeconds > 3;
    }

    internal void TrySetLockTime()
    {
        if (isSetLockTime)
        {
            return;
        }
        // Only the first call starts the timer; later calls leave it running.
        isSetLockTime = true;
        lockTime = System.DateTime.Now;
    }
}

/// <summary>
/// Raised by every BulletReceiver.doHitBullet, with the receiver hit and that bullet's info.
/// </summary>
public class EnemyHurtEventHander : UnityEngine.Events.UnityEvent<BulletReceiver, BulletInfo>
{
}
