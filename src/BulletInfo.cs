/*
 * Holds one bullet's stats, its start and target, and the behaviour component that moves it. The
 * factory calls SetInfo to reset the stats from the prefab, then add for item bonuses, then
 * setInfoFromFactory. setInfoFromFactory stores the trajectory and, on the first call for this
 * object, attaches the LT behaviour chosen by bulletType before calling its Init. Type-specific
 * fields are copied or summed only for the matching bulletType, and the extra-property block only
 * when needAddProperty is set. The audio helpers play through an AudioSource that this component
 * adds itself.
 */
using UnityEngine;

public class BulletInfo : MonoBehaviour
{
    public BulletType bulletType;
    public int BulletID;

    public int BulletLevel = 0;
    LTBaseBullet bullet = null;

    public BulletOwner bulletOwner;
    /// <summary>
    /// 忽略层
    /// </summary>
    public LayerMask mask;
    public float speed = 50;
    public float damage = 1;
    public GameObject objBulletPrefab = null;
    public GameObject objHitEffect = null;
    public float destoryEffectTime = 0.5f;
    /// <summary>
    /// The factory reads this as the raycast range and the default aim distance for player shots.
    /// </summary>
    public float destoryDistance = 50;

    public bool needMusic = false;
    public AudioClip createAudio = null;
    public AudioClip hitAudio = null;
    /// <summary>
    /// 要用额外属性
    /// </summary>
    public bool needAddProperty = false;

    #region addProperty
    //起始等待时间
    public float startWaitTime = 0;
    //眩晕几率
    public float stunChance = 0;
    //眩晕时间
    public float stunTime = 0;
    //暴击概率
    public float critChance = 0;
    //暴击倍数
    public float critMulti = 1;
    //减速概率
    public float slowChance = 0;
    //减速效果
    public float slowPercent = 0;
    //减速持续时间
    public float slowTime = 0;
    //穿透率
    public float passChance = 0;
    //穿透区别
    public float passReduce = 0;
    //爆炸半径
    public float blastRange = 0;
    //爆炸伤害
    public float blastDamage = 0;
    public AudioClip explosionAudio = null;

    //旋转
    public bool rotateWithWord = false;
    public float rotateSpeedX = 0;
    public float rotateSpeedY = 0;
    public float rotateSpeedZ = 0;
    public bool rotateWithSelfDirect = false;
    public float rotateSpeedForward = 0;
    public float rotateSpeedVertical = 0;
    public float rotateSpeedHorizontal = 0;
    #endregion

    /// <summary>
    /// Assigned only by addBulletScript; while it is null, every playAudio method returns without
    /// sound.
    /// </summary>
    [HideInInspector]
    public AudioSource infoAudioSource;
    #region bullet add Property

    //目标追踪子弹
    [HideInInspector]
    public Transform targetTrans=null;
    [HideInInspector]
    public Vector3 targetPos = new Vector3(0,0,0);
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

    //蛇形/曲线
    public Vector3 splineValueMax = new Vector3(0,0,0);
    public Vector3 splineValueMin = new Vector3(0, 0, 0);
    public float splineRation = 0;

    //曲折移动
    public Vector3 turnValueMax = new Vector3(0, 0, 0);
    public Vector3 turnValueMin = new Vector3(0, 0, 0);
    public float turnStayTime = 0;
    public float turnPerTime = 0;

    //分裂
    public int splitNum = 3;
    public float splitRange = 0;
    public BulletInfo splitBullet;
    public float splitDistance = 8;

    //升高再直线
    public float riseDistance;
    public float riseSpeed=1;
    public float riseWaitTime = 0;
    public Vector3 riseValueMax = new Vector3(0, 0, 0);
    public Vector3 riseValueMin = new Vector3(0, 0, 0);

    //转圆圈前进
    /// <summary>
    /// 转1圈的时间
    /// </summary>
    public float circlePerTime;
    //公转的位置距离
    public float circleR=1;

    //散弹枪
    /// <summary>
    /// 子弹打击范围
    /// </summary>
    public float multiRange=0.1f;
    /// <summary>
    /// 子弹打出数量
    /// </summary>
    public int multiNum;
    #endregion


    [HideInInspector]
    public Vector3 startPos;
    [HideInInspector]
    public Transform startTrans;
    [HideInInspector]
    public Vector3 moveDirect;
    /// <summary>
    /// Runs from setInfoFromFactory while bulletLogic is null. The create sound plays before the
    /// behaviour is chosen and only when no LTBaseBullet exists yet, so a reused pooled bullet does
    /// not play it again through this path.
    /// </summary>
    public void addBulletScript()
    {
        // An AudioSource is added only when needMusic is set and the object has none; a source
        // that already exists is not stored in infoAudioSource.
        if (needMusic == true && this.GetComponent<AudioSource>() == null)
        {
            infoAudioSource = this.gameObject.AddComponent<AudioSource>();
        }
        if (this.GetComponent<LTBaseBullet>() == null)
        {
            playAudioCreate();
            // Each BulletType value has its own case, so every enum value gets a behaviour; a
            // value outside the enum leaves bulletLogic null.
            switch (bulletType)
            {
                case BulletType.直线:
                    bulletLogic = this.gameObject.AddComponent<LTSimpleBullet>();
                    break;

                case BulletType.单拐曲线:
                    bulletLogic = this.gameObject.AddComponent<LTSingleSplineBullet>();
                    break;
                case BulletType.分裂:
                    bulletLogic = this.gameObject.AddComponent<LTSplitBullet>();
                    break;
                case BulletType.跟踪子弹:
                    bulletLogic = this.gameObject.AddComponent<LTFollowBullet>();
                    break;
                case BulletType.激光:
                    bulletLogic = this.gameObject.AddComponent<LTLightBullet>();
                    break;
                case BulletType.曲折移动:
                    bulletLogic = this.gameObject.AddComponent<LTTurnBullet>();
                    break;
                case BulletType.闪电链:
                    bulletLogic = this.gameObject.AddComponent<LTFlashChainBullet>();
                    break;
                case BulletType.升高再直线:
                    bulletLogic = this.gameObject.AddComponent<LTRiseBullet>();
                    break;
                case BulletType.直线散弹:
                    bulletLogic = this.gameObject.AddComponent<LTMultiShootBullet>();
                    break;
                case BulletType.转圆圈前进:
                    bulletLogic = this.gameObject.AddComponent<LTCircleMoveBullet>();
                    break;
                case BulletType.点射子弹:
                    bulletLogic = this.gameObject.AddComponent<LTPointBullet>();
                    break;
            }
        }
    }

    /// <summary>
    /// Stays set when a pooled object is reused, so addBulletScript runs once per object.
    /// </summary>
    [HideInInspector]
    public LTBaseBullet bulletLogic;
    /// <summary>
    /// Called for every shot: the trajectory fields are overwritten each time, while the behaviour
    /// is attached only once.
    /// </summary>
    public void setInfoFromFactory(Vector3 fStartPos, Vector3 fEndPos, LayerMask fMask, BulletOwner fOwner,Transform fTarget=null,Transform fStart=null)
    {
        startPos = fStartPos;
        targetPos = fEndPos;
        mask = fMask;
        bulletOwner = fOwner;
        targetTrans = fTarget;
        // Unit vector from start to target: start (0,0,0) and target (0,0,10) give (0,0,1); equal
        // points give the zero vector.
        moveDirect = (targetPos - startPos).normalized;
        startTrans = fStart;

        if (bulletLogic == null)
        {
            addBulletScript();
        }
        // Init runs on every call after the fields above are set, so it sees this shot's start,
        // target, mask and owner.
        if (bulletLogic != null)
            bulletLogic.Init();
    }

    /// <summary>
    /// The last BulletInfo to run Awake, shared by all instances; only that one draws gizmos.
    /// </summary>
    public static BulletInfo curLatestBullet;
    public void Awake()
    {
        // Awake runs once per object, so a pooled bullet fired again does not become the latest;
        // only newly created bullets do.
        curLatestBullet = this;
    }
    public void OnDrawGizmos()
    {
        if (curLatestBullet == this)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(startPos, targetPos);
            Gizmos.DrawSphere(startPos,0.2f);
            Gizmos.DrawSphere(targetPos,0.2f);
        }
    }

    /// <summary>
    /// MemberwiseClone makes a shallow copy, so references such as splitBullet, targetTrans, the
    /// audio clips, bulletLogic and infoAudioSource are shared with this object.
    /// </summary>
    public BulletInfo infoClone()
    {
        return this.MemberwiseClone() as BulletInfo;
    }

    /// <summary>
    /// Sums bonuses into this bullet and never resets, so calling it twice with no SetInfo in
    /// between doubles the bonus. An addInfo left at field defaults still adds 50 to speed, 1 to
    /// damage and, when needAddProperty is set, 1 to critMulti.
    /// </summary>
    public void add(BulletInfo addInfo)
    {
        speed += addInfo.speed;
        damage += addInfo.damage;
        // Gated on this bullet's needAddProperty, not on the addInfo's.
        if (needAddProperty)
        {
            startWaitTime += addInfo.startWaitTime;
            stunChance += addInfo.stunChance;
            stunTime += addInfo.stunTime;
            critChance += addInfo.critChance;
            critMulti += addInfo.critMulti;
            slowChance += addInfo.slowChance;
            slowPercent += addInfo.slowPercent;
            slowTime += addInfo.slowTime;
            passChance += addInfo.passChance;
            passReduce += addInfo.passReduce;
            blastRange += addInfo.blastRange;
            blastDamage += addInfo.blastDamage;

        }
        // Only one branch runs, chosen by this bullet's type; for types not listed, speed, damage
        // and the extra block are all that change.
        if (bulletType == BulletType.闪电链)
        {
            flashHitNum += addInfo.flashHitNum;
            flashRange += addInfo.flashRange;
            childChainDamage += addInfo.childChainDamage;
        }
        else if (bulletType == BulletType.激光)
        {
            lightPrismNum += addInfo.lightPrismNum;
            lightPrismRange += addInfo.lightPrismRange;
            lightPrismDamage += addInfo.lightPrismDamage;
        }
        else if(bulletType == BulletType.分裂)
        {
            splitNum += addInfo.splitNum;
        }
        else if (bulletType == BulletType.直线散弹)
        {
            multiNum += addInfo.multiNum;
        }
    }

    public void playAudioCreate()
    {
        // Returns silently when there is no source or ZalviViaManager.enableMusic is false;
        // otherwise anything still playing on the source stops before the create clip starts.
        if (infoAudioSource == null || ZalviViaManager.enableMusic==false) return;
        {
            infoAudioSource.Stop();
            infoAudioSource.PlayOneShot(createAudio);
        }
    }
    public void playAudioHit()
    {
        // Same guard and stop-then-play order as playAudioCreate, here with hitAudio.
        if (infoAudioSource == null || ZalviViaManager.enableMusic == false) return;
        {
            infoAudioSource.Stop();
            infoAudioSource.PlayOneShot(hitAudio);
        }
    }
    public void playAudioExplosion()
    {
        // Same guard and order again, with explosionAudio.
        if (infoAudioSource == null || ZalviViaManager.enableMusic == false) return;
        {
            infoAudioSource.Stop();
            infoAudioSource.PlayOneShot(explosionAudio);
        }
    }

    /// <summary>
    /// Copies the fields that BulletDataManager.setBulletInfo fills, the type-gated ones and
    /// startWaitTime, so a reused bullet drops the bonuses that add gave it before; positions and
    /// rotation keep this object's values. A null info leaves everything unchanged.
    /// </summary>
    public void SetInfo(BulletInfo info)
    {
        if (info == null) return;
        BulletLevel = info.BulletLevel;
        damage = info.damage;
        speed = info.speed;
        // Uses the same needAddProperty and type gates as add, so every field add can raise, speed
        // and damage included, is restored here for the same type.
        if (needAddProperty)
        {
            startWaitTime = info.startWaitTime;
            stunChance = info.stunChance;
            stunTime = info.stunTime;
            critChance = info.critChance;
            critMulti = info.critMulti;
            slowChance = info.slowChance;
            slowPercent = info.slowPercent;
            slowTime = info.slowTime;
            passChance = info.passChance;
            passReduce = info.passReduce;
            blastRange = info.blastRange;
            blastDamage = info.blastDamage;
        }
        // The branch follows this object's bulletType; info is read under the same field names
        // whatever its own type is.
        if (bulletType == BulletType.跟踪子弹)
        {
           startFollowTime=info.startFollowTime  ;
        }
        else if (bulletType == BulletType.闪电链)
        {
            flashHitNum = info.flashHitNum;
            flashRange = info.flashRange;
            childChainDamage = info.childChainDamage;
            childChainCreateTime = info.childChainCreateTime;
        }
        else if (bulletType == BulletType.激光)
        {
            lineStayTime = info.lineStayTime;
            lightPrismNum = info.lightPrismNum;
            lightPrismRange = info.lightPrismRange;
            lightPrismDamage = info.lightPrismDamage;
        }
        else if (bulletType == BulletType.曲折移动)
        {
            turnStayTime = info.turnStayTime;
            turnPerTime = info.turnPerTime;
        }
        else if (bulletType == BulletType.分裂)
        {
            splitNum = info.splitNum;
            splitRange = info.splitRange;
            splitDistance = info.splitDistance;
        }
        else if (bulletType == BulletType.升高再直线)
        {
            riseDistance = info.riseDistance;
            riseSpeed = info.riseSpeed;
            riseWaitTime = info.riseWaitTime; ;
        }
        else if (bulletType == BulletType.转圆圈前进)
        {
            circlePerTime=info.circlePerTime;
            circleR = info.circleR;
        }
        else if (bulletType == BulletType.直线散弹)
        {
            multiNum = info.multiNum;
            multiRange = info.multiRange;
        }
    }
 }
