/*
 * Loads the bullet data table and serves rows keyed by bullet ID and level. SingletonBase
 * publishes one instance per manager type from Awake. SingletonManagerBase loads a config list
 * through FileUtil in Start, indexes each row by getID and answers getItemWithID.
 * BulletDataManager builds keys from BulletID and level and copies a row's stats into a
 * BulletInfo, using the same type and needAddProperty gates that BulletInfo uses.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One table row; it mirrors BulletInfo's stats but has no startWaitTime or movement vectors, so
/// setBulletInfo leaves those as the prefab has them.
/// </summary>
public class BulletData : IConfigContent
{
    public int bulletID = 0;
    public int BulletLevel = 0;
    //基本属性
    public float damage = 1;
    public float speed = 100;

    //额外属性
    public float stunChance = 0;
    public float stunTime = 0;
    public float critChance = 0;
    public float critMulti = 1;
    public float slowChance = 0;
    public float slowPercent = 0;
    public float slowTime = 0;
    public float passChance = 0;
    public float passReduce = 0;
    public float blastRange = 0;
    public float blastDamage = 0;

    //额外属性
    //追踪
    public float startFollowTime = 0.2f;
    //闪电链
    public int flashHitNum = 4;
    public float flashRange = 5;
    public float childChainDamage = 0;
    public float childChainCreateTime = 0;
    //激光
    public float lineStayTime = 0.3f;
    public int lightPrismNum = 0;
    public float lightPrismRange = 0;
    public float lightPrismDamage = 0;
    //曲折移动
    public float turnStayTime = 0;
    public float turnPerTime = 0;
    //分裂
    public int splitNum = 3;
    public float splitRange = 0;
    public float splitDistance = 8;

    public float riseDistance;
    public float riseSpeed = 1;
    public float riseWaitTime = 0;

    public float circlePerTime;
    public float circleR = 1;

    public float multiRange = 0.1f;
    public int multiNum;

    /// <summary>
    /// Key for contentMap: bulletID 3 at level 2 gives "3_2", the same form getBulletData builds.
    /// </summary>
    public string getID()
    {
        return bulletID + "_" + BulletLevel;
    }

    public void init()
    {
    }
}

public abstract class SingletonBase<Manager> : MonoBehaviour
{
    private static Manager _instance;
    public abstract Manager setInstance();
    /// <summary>
    /// Null until a subclass's Awake has run; a subclass that overrides Awake must call base.Awake.
    /// Each Awake overwrites the value, so the last object to wake wins.
    /// </summary>
    public static Manager instance
    {
        get { return _instance; }
    }

    public virtual void Awake()
    {
        _instance = setInstance();
    }
}
public abstract class SingletonManagerBase<Manager,ContentItem> :SingletonBase<Manager> where ContentItem:IConfigContent,new ()                                                                          
{
    public string ConfigFilePath;
    Dictionary<string, ContentItem> contentMap = new Dictionary<string, ContentItem>();
    List<ContentItem> FileContents;
    /// <summary>
    /// Rows are loaded in Start, so lookups made before this Start has run find an empty map and
    /// fail.
    /// </summary>
    public void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        init();
    }

    public ContentItem getItemWithID(string id)
    {
        // A missing key is logged first; the indexer below then throws KeyNotFoundException, so
        // callers never receive null.
        if(!contentMap.ContainsKey(id))
        {
            LogNullRefrenceErrorMsg(id);
        }
        return contentMap[id];
    }
    protected virtual void LogNullRefrenceErrorMsg(string id)
    {
        Debug.LogError(ConfigFilePath +"文件中找不到对应的ID" + id);
    }

    protected virtual void init()
    {
        contentMap.Clear();
        FileContents = new List<ContentItem>();
        LoadFileCfg();

        int len = FileContents.Count;
        for (int i = 0; i < len; i++)
        {
            var q = FileContents[i];
            q.init();
            // Dictionary.Add throws on a duplicate key, so two rows with the same ID and level
            // stop init at the second one.
            contentMap.Add(q.getID(), q);
        }
        // The list is dropped once indexed, leaving contentMap as the only store.
        FileContents.Clear();
        FileContents = null;
    }

    void LoadFileCfg()
    {
        FileUtil.loadConfig<List<ContentItem>>(ConfigFilePath, ref FileContents, new CallBack_Void_S(OnConfigUpdate), false);
    }

    void OnConfigUpdate(string param)
    {
        // Ignores update callbacks for other config paths.
        if (param == ConfigFilePath)
        {
            LoadFileCfg();
        }
    }

    [ContextMenu("创建配置文件")]
    public void createDataFile()
    {
        // Writes a template of two default rows to ConfigFilePath when chosen from the component's
        // context menu.
        var list = new List<ContentItem>();
        list.Add(new ContentItem());
        list.Add(new ContentItem());
        FileUtil.writeConfigToFile<List<ContentItem>>(ConfigFilePath, list, false);
    }
    [ContextMenu("输出配置条数")]
    public void logContentCount()
    {
        Debug.Log("数据条数:" + contentMap.Count);
    }
}
//单例模式
//加载子弹数据表
//按子弹ID与等级为子弹工厂提供子弹属性
public class BulletDataManager : SingletonManagerBase<BulletDataManager, BulletData>
{
    public override BulletDataManager setInstance()
    {
        return this;
    }

    /// <summary>
    /// Level defaults to 0; BulletID 5 with level 2 looks up "5_2".
    /// </summary>
    public BulletData getBulletData(int BulletID,int bulletLevel=0)
    {
        return getItemWithID(BulletID+"_"+bulletLevel);
    }

    //外部调用
    public void setBulletInfo(ref BulletInfo bulletPrefab,int bulletLevel)
    {
        // Writes into the given BulletInfo in place. The factory passes the prefab's own
        // component, so every later SetInfo copy starts from these values.
        BulletData bulletData = getBulletData(bulletPrefab.BulletID, bulletLevel);
        // The row's level equals the requested one, since the level is part of the key it was
        // found under.
        bulletPrefab.BulletLevel = bulletData.BulletLevel;
        bulletPrefab.damage = bulletData.damage;
        bulletPrefab.speed = bulletData.speed;

        if (bulletPrefab.needAddProperty)
        {
            bulletPrefab.stunChance = bulletData.stunChance;
            bulletPrefab.stunTime = bulletData.stunTime;
            bulletPrefab.critChance = bulletData.critChance;
            bulletPrefab.critMulti = bulletData.critMulti;
            bulletPrefab.slowChance = bulletData.slowChance;
            bulletPrefab.slowPercent = bulletData.slowPercent;
            bulletPrefab.slowTime = bulletData.slowTime;
            bulletPrefab.passChance = bulletData.passChance;
            bulletPrefab.passReduce = bulletData.passReduce;
            bulletPrefab.blastRange = bulletData.blastRange;
            bulletPrefab.blastDamage = bulletData.blastDamage;

        }
        if (bulletPrefab.bulletType == BulletType.跟踪子弹)
        {
            bulletPrefab.startFollowTime = bulletData.startFollowTime;
        }
        else if (bulletPrefab.bulletType == BulletType.闪电链)
        {
            bulletPrefab.flashHitNum = bulletData.flashHitNum;
            bulletPrefab.flashRange = bulletData.flashRange;
            bulletPrefab.childChainDamage= bulletData.childChainDamage;
            bulletPrefab.childChainCreateTime = bulletData.childChainCreateTime;
        }
        else if (bulletPrefab.bulletType == BulletType.激光)
        {
            bulletPrefab.lineStayTime = bulletData.lineStayTime;
            bulletPrefab.lightPrismNum = bulletData.lightPrismNum;
            bulletPrefab.lightPrismRange = bulletData.lightPrismRange;
            bulletPrefab.lightPrismDamage = bulletData.lightPrismDamage;
        }
        else if (bulletPrefab.bulletType == BulletType.曲折移动)
        {
            bulletPrefab.turnStayTime = bulletData.turnStayTime;
            bulletPrefab.turnPerTime = bulletData.turnPerTime;
        }
        else if (bulletPrefab.bulletType == BulletType.分裂)
        {
            bulletPrefab.splitNum = bulletData.splitNum;
            bulletPrefab.splitRange = bulletData.splitRange;
            bulletPrefab.splitDistance = bulletData.splitDistance;
        }
        else if (bulletPrefab.bulletType == BulletType.升高再直线)
        {
            bulletPrefab.riseDistance = bulletData.riseDistance;
            bulletPrefab.riseSpeed = bulletData.riseSpeed;
            bulletPrefab.riseWaitTime = bulletData.riseWaitTime; ;
        }
        else if (bulletPrefab.bulletType == BulletType.转圆圈前进)
        {
            bulletPrefab.circlePerTime = bulletData.circlePerTime;
            bulletPrefab.circleR = bulletData.circleR;
        }
        else if (bulletPrefab.bulletType == BulletType.直线散弹)
        {
            bulletPrefab.multiNum = bulletData.multiNum;
            bulletPrefab.multiRange = bulletData.multiRange;
        }
    }

    protected override void LogNullRefrenceErrorMsg(string id)
    {
        // Splits the key at '_' and prints the first part cast to BulletType and the second part
        // as the level: "3_1" prints BulletType value 3 and level 1.
        Debug.LogError(ConfigFilePath + "文件中找不到 [子弹类型:" + ((BulletType)int.Parse(id.Split('_')[0])) + "][等级:" + id.Split('_')[1] + "] 的子弹数据");
    }
}
