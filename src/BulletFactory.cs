/*
 * Fires bullets for a player or a monster. The player path turns a screen point into a camera ray
 * and raycasts it against mask. It then takes a pooled bullet, resets its BulletInfo from the
 * prefab's table-driven stats, adds item bonuses on top and hands it start and target points.
 * fireBullet does the same from explicit world points with a newly instantiated bullet.
 * setFactoryBulletInfo swaps the prefab, reloads its stats from BulletDataManager and clears the
 * pool, while Update runs the player cooldown clock that playerCurCanShoot reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BulletFactory:MonoBehaviour
{
    [SerializeField]
    private bool _canFire=true;
    public int bulletNum = int.MaxValue;
    /// <summary>
    /// The setter raises LTCanFireStateChangeEvt on every assignment, even one that leaves the
    /// value unchanged; writing _canFire directly skips the event.
    /// </summary>
    public bool canFire
    {
        get { return _canFire;}
        set
        {
            _canFire=value;
            if(LTCanFireStateChangeEvt!=null)
            {
                LTCanFireStateChangeEvt.Invoke(_canFire);
            }
        }
    }
    /// <summary>
    /// 射击间隔
    /// </summary>
    public float intervalTime = 0;
    /// <summary>
    /// 射击速度倍数
    /// </summary>
    public float shootSpeedMult = 1;
    /// <summary>
    /// bulletNum starts at int.MaxValue, so any positive add from that start wraps to a negative
    /// count under C#'s default unchecked integer arithmetic.
    /// </summary>
    public void addBulletNum(int num)
    {
        bulletNum += num;
    }
    public UnityEvent ShootEvent=new UnityEvent();
    /// <summary>
    /// ShootEvent fires before the decrement, so a listener that reads bulletNum still sees the
    /// count from before the shot.
    /// </summary>
    public void subBulletNum(int num)
    {
        if(ShootEvent!=null)
        {
            ShootEvent.Invoke();
        }
        bulletNum -= num;
    }

    //设置射击附带效果
    #region settingInfo
    //道具增减伤害
    public float damageMult = 1;
    BulletInfo addInfo;
    //用于道具修改子弹参数
    public void setAddInfo(BulletInfo addinfo)
    {
        addInfo = addinfo;
    }
    int addDamage;
    public void setAddDamage(int adddamage)
    {
        addDamage = adddamage;
    }
    #endregion
    //外部调用
    //子弹发射点
    public Transform createTrans=null;

    //修改忽略层
    public LayerMask mask;
    //修改发射对象
    public BulletOwner bulletOwner;
    public float defaultTargetDistance = 0;
    //自身发射子弹
    BulletInfo curBulletPrefabInfo;
    BulletInfo curBulletInfo;
    public GameObject bulletPrefab;

    float destoryDistance=50;
    /// <summary>
    /// Starting far above any normal interval lets the first player shot pass playerCurCanShoot at
    /// once.
    /// </summary>
    float curTime = 10000;
    // Use this for initialization
    public void Start()
    {
        if (createTrans == null)
        {
           createTrans = transform;
        }
        //面板上设的子弹预制体：取它的子弹信息
        if (bulletPrefab != null && curBulletPrefabInfo == null)
        {
            curBulletPrefabInfo = bulletPrefab.GetComponent<BulletInfo>();
        }
    }
    Ray ray;
    RaycastHit hitInfo;
    bool isHitEnemy;
    Transform hitTransform;

    GameObject bullet;
    // Update is called once per frame
    public void Update()
    {
        if(bulletOwner==BulletOwner.玩家)
        {
            // The clock advances only for BulletOwner.玩家, scaled by shootSpeedMult: with
            // intervalTime 0.5 and shootSpeedMult 2 it gains 2 per second, so shooting is ready
            // again after 0.25 s.
            curTime += Time.deltaTime * shootSpeedMult;
        }    
    }
    //按键进行射击
    public bool playerCurCanShoot()
    {
        // Ready once curTime reaches intervalTime; with intervalTime 0 this is true even right
        // after a shot.
        if (curTime < intervalTime)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    public void playerFireOneBullet(BulletReceiver receiver)
    {
        // The receiver's follow point is projected to a screen point through bulletCamera, and the
        // overload below casts its ray from that same camera, so the ray passes back through the
        // receiver.
        playerFireOneBullet(ZalviViaManager.instance.bulletCamera.WorldToScreenPoint(receiver.getFollowTrans().position));
    }
    public void playerFireOneBullet(Vector3 pos)
    {
        // The clock restarts before the canFire check, so a call made while firing is disabled
        // still resets the cooldown but fires nothing.
        curTime = 0;
        if (_canFire == false)
        {
            return;
        }

        destoryDistance = 50;
        if (bulletPrefab)
        {
            destoryDistance = curBulletPrefabInfo.destoryDistance;
        }

        //从屏幕位置进行特定层的射线拦截 
        isHitEnemy = RayCastForBullet(pos, out hitInfo, destoryDistance, out ray);
        bullet = ZalviViaPool.Instance.GetBulletFromPool(bulletPrefab);
        
        bullet.transform.parent = ZalviViaManager.instance.transform;
        bullet.SetActive(true);
        // The component is looked up once per pooled object and cached; its stats are set anew on
        // every shot, so a reused bullet takes the current setAddInfo, setAddDamage and damageMult.
        if (bulletInfoDic.ContainsKey(bullet)==true)
        {
            curBulletInfo = bulletInfoDic[bullet];
        }
        else
        {
            curBulletInfo = bullet.GetComponent<BulletInfo>();
            bulletInfoDic.Add(bullet, curBulletInfo);
        }
        curBulletInfo.SetInfo(curBulletPrefabInfo);
        if (addInfo != null)
        {
            curBulletInfo.add(addInfo);
        }
        // Bonuses apply only after SetInfo has reset the stats: prefab damage 10, addInfo damage
        // 5, addDamage 3 and damageMult 1.5 give (10 + 5 + 3) × 1.5 = 27.
        curBulletInfo.damage += addDamage;
        curBulletInfo.damage *= damageMult;
        if (curBulletInfo == null)
        {
            Debug.LogError("子弹工厂产生的子弹没有挂在子弹信息脚本");
        }

        // A hit aims at the hit point and passes the hit transform as the target. A miss aims
        // along the ray at defaultTargetDistance, or at destoryDistance when that is 0, for
        // example 50 units out with no target.
        if (isHitEnemy)
        {
            hitTransform=hitInfo.transform;
            curBulletInfo.setInfoFromFactory(createTrans.position, hitInfo.point, mask, bulletOwner, hitTransform,createTrans);
        }
        else
        {
            curBulletInfo.setInfoFromFactory(createTrans.position, ray.GetPoint(defaultTargetDistance==0? destoryDistance: defaultTargetDistance), mask, bulletOwner,null,createTrans);
        }
        subBulletNum(1);
    }
    Dictionary<GameObject, BulletInfo> bulletInfoDic = new Dictionary<GameObject, BulletInfo>();
    Ray r;
    /// <summary>
    /// Stores the ray in r for OnDrawGizmos; the cast reports only colliders on layers set in mask
    /// that lie within destoryDistance.
    /// </summary>
    public bool RayCastForBullet(Vector3 pos, out RaycastHit hitInfo, float destoryDistance, out Ray ray)
    {
        ray = ZalviViaManager.instance.bulletCamera.ScreenPointToRay(pos);
        r = ray;
        return Physics.Raycast(ray, out hitInfo, destoryDistance, (int)mask);
    }

    //外部调用
    public void fireBullet(Vector3 startPos,Vector3 endPos,Transform hitTrans=null)
    {
        if (_canFire == false)
        {
            return;
        }

        // This path always instantiates a new object and never uses the pool or its component cache,
        // and it does not call SetInfo, so the prefab's own stats are used.
        GameObject bullet = Instantiate(bulletPrefab);
        bullet.transform.parent = ZalviViaManager.instance.transform;
        bullet.SetActive(true);
        BulletInfo curBulletInfo = bullet.GetComponent<BulletInfo>();
        if (curBulletInfo == null)
        {
            Debug.LogError("子弹工厂产生的子弹没有挂在子弹信息脚本");
        }

        if (addInfo != null)
        {
            curBulletInfo.add(addInfo);
            curBulletInfo.damage *= damageMult;
        }

        // Unlike the player path, no raycast picks the target here: endPos and hitTrans are passed
        // straight through.
        curBulletInfo.setInfoFromFactory(startPos, endPos, mask, bulletOwner,hitTrans,createTrans);

        subBulletNum(1);
    }

    //外部调用
    /// <summary>
    /// 提供工厂的子弹信息
    /// 然后向数据表查找 提供子弹实际参数
    /// </summary>
    public void setFactoryBulletInfo(GameObject _bulletPrefab)
    {
        bulletPrefab = _bulletPrefab;
        curBulletPrefabInfo = bulletPrefab.GetComponent<BulletInfo>();

        // The prefab's own BulletLevel picks the table row. setBulletInfo writes that row into the
        // prefab's BulletInfo component, which SetInfo later copies into each pooled bullet.
        setFactoryBulletInfo(curBulletPrefabInfo.BulletLevel);

        ZalviViaPool.Instance.ClearPool();
    }
    /// <summary>
    /// 设置弹药等级 
    /// </summary>
    /// <param name="bulletLevel"></param>
    public void setFactoryBulletInfo(int bulletLevel)
    {
        BulletDataManager.instance.setBulletInfo(ref curBulletPrefabInfo, bulletLevel);
    }
    //外部调用 AI
    public void setFactoryBulletInfo(GameObject _bulletPrefab, int bulletLevel)
    {
        bulletPrefab = _bulletPrefab;
        curBulletPrefabInfo = bulletPrefab.GetComponent<BulletInfo>();
        setFactoryBulletInfo(bulletLevel);
        ZalviViaPool.Instance.ClearPool();
    }

    public void OnDrawGizmos()
    {
        Gizmos.color=Color.red;
        // Draws the ray of the last playerFireOneBullet call in red, 1000 units long.
        Gizmos.DrawLine(r.GetPoint(0), r.GetPoint(1000));
    }

    /// <summary>
    /// Gives the bool event a non-generic type for the public field below.
    /// </summary>
    public class LTCanFireStateChangeEvent:UnityEvent<bool>
    {
    }
    public LTCanFireStateChangeEvent LTCanFireStateChangeEvt = new LTCanFireStateChangeEvent();
}

public enum BulletOwner {
    玩家,
    怪物
}
public enum BulletType {
    直线,
    跟踪子弹,
    闪电链,
    激光,
    单拐曲线,
    曲折移动,
    分裂,
    升高再直线,
    转圆圈前进,
    直线散弹,
    点射子弹
}
public enum BulletReceiverOwner {
    玩家 = 0,
    玩家可攻击物体 = 1,
    玩家可攻击无效果物体 = 2,
    待定 =3,
}

public enum hitLayerType {
    EnemyLayer,
    Obstaclelayer,
    GroundLayer,
    PlayerLayer,
    CustomLayer
}
