/*
 * Runs the per-frame life of a pooled bullet, using the BulletInfo on the same object. Init must
 * be called once the info is filled in. It places the bullet at startPos, aims it at targetPos,
 * resets the flags and clears the trails for one frame. Each Update first waits out startWaitTime
 * when needAddProperty is set, then applies the optional rotations. Once the bullet is beyond
 * destoryDistance from its start, it is sent back to the pool. Otherwise Update runs the
 * positionTick, hitTick and Tick overrides and stores the position. hitCheck raycasts the segment
 * moved since the last frame, isPass clones the bullet so it can continue through a target, and
 * bulletExplode hits every receiver within blastRange.
 */
using UnityEngine;

/// <summary>
/// 子弹逻辑基类，可以在Update,Start,Awake中实现对应
/// 辅助方法，用来在第一次检查生成的常用参数时使用,该东西挂在prefab上面
/// </summary>
[RequireComponent(typeof(BulletInfo))]
public class LTBaseBullet : MonoBehaviour
{

    /// <summary>
    /// Trail durations saved in Awake, so ResetTrailRenderers can restore them after setting them
    /// to zero.
    /// </summary>
    TrailRenderer[] trailRenderers;
    float[] trailTimes;

    [HideInInspector]
    public BulletInfo m_info = null;

    private Transform self;
    /// <summary>
    /// Squared, so it can be compared with sqrMagnitude directly; for example, a destoryDistance of
    /// 50 is stored as 2500.
    /// </summary>
    float sqrtdestoryDistance;

    [HideInInspector]
    public bool needHitCheck = true;
    [HideInInspector]
    public bool needMove = true;

    /// <summary>
    /// 等待时间
    /// </summary>
    float waitTime = 0;

    /// <summary>
    /// 给子弹用的法线
    /// </summary>
    public Vector3 rotateFaxian1 = new Vector3(1, 0, 0);
    public Vector3 rotateFaxian2 = new Vector3(1, 0, 0);

    RaycastHit hitInfo;
    /// <summary>
    /// A marker value below any real position; hitCheck skips while x is under -99999, and Init
    /// replaces it with startPos.
    /// </summary>
    Vector3 prePosition = new Vector3(-100000, -100000, -100000);
    /// <summary>
    /// The receiver hit last, so the same receiver is not hit again on consecutive frames.
    /// </summary>
    public BulletReceiver preReceiver = null;
    Vector3 nowPosition;

    private void Awake()
    {
        self = transform;
        m_info = GetComponent<BulletInfo>();
        trailRenderers = gameObject.GetComponentsInChildren<TrailRenderer>();
        InitTrailTimes();
    }

    public void Init()
    {
        self.position = m_info.startPos;
        prePosition = m_info.startPos;
        self.LookAt(m_info.targetPos);
        afterAwake();
        needHitCheck = true;
        needMove = true;
        waitTime = 0;
        preReceiver = null;
        // Trails are set to a time of zero for one frame and then restored, so a reused bullet
        // starts its trail fresh at the new start position.
        StartCoroutine("ResetTrailRenderers");
        sqrtdestoryDistance = m_info.destoryDistance * m_info.destoryDistance;
    }

    void InitTrailTimes()
    {
        trailTimes = new float[trailRenderers.Length];
        for (int i = 0; i < trailRenderers.Length; i++)
        {
            if (trailRenderers[i] != null)
                trailTimes[i] = trailRenderers[i].time;
        }
    }

    System.Collections.IEnumerator ResetTrailRenderers()
    {
        for (int i = 0; i < trailRenderers.Length; i++)
        {
            if (trailRenderers[i] != null)
            {
                trailRenderers[i].time = 0;
            }
        }
        // Yielding a non-null value resumes on the next frame.
        yield return 1;
        for (int i = 0; i < trailRenderers.Length; i++)
        {
            if (trailRenderers[i] != null)
            {
                trailRenderers[i].time = trailTimes[i];
            }
        }
    }

    public virtual void afterAwake()
    {
        if (m_info.objBulletPrefab) m_info.objBulletPrefab.SetActive(true);
        if (m_info.objHitEffect) m_info.objHitEffect.SetActive(false);
    }

    private void Update()
    {
        if (m_info.needAddProperty)
        {
            // Scaled time builds up only when needAddProperty is set; with startWaitTime 0.5 and a
            // scale of 1, the bullet stays idle for 0.5 s.
            waitTime += Time.deltaTime * ZalviViaManager.bulletSpeedScale;
            if (waitTime <= m_info.startWaitTime)
            {
                return;
            }
        }


        rotateWorldUpdate();
        rotateDirectUpdate();

        // Distance is measured in a straight line from startPos, not along the path flown.
        if ((self.position - m_info.startPos).sqrMagnitude > sqrtdestoryDistance)
        {
            RecycleBullet();
        }
        else
        {
            positionTick();
            hitTick();
            Tick();
            // Stored after the hooks, so the next hitCheck ray covers exactly this frame's
            // movement.
            prePosition = self.position;
        }
    }

    public void RecycleBullet()
    {
        // The object goes back to the pool rather than being destroyed, so Init must reset all
        // per-shot state.
        ZalviViaPool.Instance.AddBulletToPool(gameObject);
    }

    /// <summary>
    /// 持续绕轴旋转的更新方法
    /// </summary>
    public void rotateWorldUpdate()
    {
        if (!m_info.rotateWithWord) return;
        self.Rotate(Vector3.right * Time.deltaTime * m_info.rotateSpeedX * ZalviViaManager.bulletSpeedScale);
        self.Rotate(Vector3.up * Time.deltaTime * m_info.rotateSpeedY * ZalviViaManager.bulletSpeedScale);
        self.Rotate(Vector3.forward * Time.deltaTime * m_info.rotateSpeedZ * ZalviViaManager.bulletSpeedScale);
    }

    /// <summary>
    /// 持续相对于每帧方向当前位置旋转的更新方法
    /// </summary>
    public void rotateDirectUpdate()
    {
        if (!m_info.rotateWithSelfDirect) return;
        // OrthoNormalize normalizes m_info.moveDirect in place and makes both axes perpendicular
        // to it and to each other.
        Vector3.OrthoNormalize(ref m_info.moveDirect, ref rotateFaxian1, ref rotateFaxian2);
        self.RotateAround(self.position, m_info.moveDirect, m_info.rotateSpeedForward * Time.deltaTime * ZalviViaManager.bulletSpeedScale);
        self.RotateAround(self.position, rotateFaxian1, m_info.rotateSpeedHorizontal * Time.deltaTime * ZalviViaManager.bulletSpeedScale);
        self.RotateAround(self.position, rotateFaxian2, m_info.rotateSpeedVertical * Time.deltaTime * ZalviViaManager.bulletSpeedScale);
    }

    /// <summary>
    /// 子弹自己移动的相关逻辑，这里以func形式引出
    /// </summary>
    public virtual void positionTick()
    {

    }

    /// <summary>
    /// 命中检查的相关方法，这里以func形式引出
    /// </summary>
    public virtual void hitTick()
    {

    }

    /// <summary>
    /// 相关逻辑触发，允许出现的一些需要持续更新的东西,这些东西会移动到bullet脚本中
    /// </summary>
    public virtual void Tick()
    {

    }

    public virtual void hitCheck()
    {
        if (!needHitCheck) return;
        // There is no previous position yet, so there is no segment to test.
        if (prePosition.x < -99999) return;
        nowPosition = self.position;

        if (m_info == null) return;
        // The ray runs from last frame's position along this frame's movement and is exactly that
        // long, so fast bullets cannot skip a thin collider.
        if (Physics.Raycast(prePosition, nowPosition - prePosition
                                        , out hitInfo
                                        , Vector3.Distance(prePosition, nowPosition)
                                        , (int)m_info.mask))
        {
            var newReceiver = hitInfo.transform.GetComponent<BulletReceiver>();
            // Acts only on a change of receiver. A collider without a BulletReceiver gives null,
            // which matches a null preReceiver and is ignored. It still triggers hitSomething
            // right after a receiver was hit.
            if (preReceiver != newReceiver)
            {
                preReceiver = newReceiver;
                if (preReceiver != null)
                {
                    preReceiver.doHitBullet(m_info);
                }
                hitSomething();
            }
        }
    }

    public virtual void hitSomething()
    {

    }

    /// <summary>
    /// 如果需要pass的话，会试着pass
    /// </summary>
    public bool isPass()
    {
        // Passing applies only when extra properties are on, there is no blast, and the chance is
        // positive.
        if (m_info.needAddProperty && m_info.blastRange <= 0 && m_info.passChance > 0)
        {
            // With a passChance of 0.3, the bullet passes when the roll is at most 0.3.
            float pass = UnityEngine.Random.Range(0, 1f);
            if (m_info.passChance >= pass)
            {
                // Instantiate copies serialized fields only, so the private squared distance is
                // set by hand. preReceiver is also carried over, so the clone does not hit the
                // receiver it starts inside.
                var newBullet = GameObject.Instantiate(gameObject);
                newBullet.transform.parent = ZalviViaManager.instance.transform;
                newBullet.SetActive(true);
                var bulletLogic = newBullet.GetComponent<LTBaseBullet>();
                bulletLogic.preReceiver = preReceiver;
                bulletLogic.needMove = true;
                bulletLogic.sqrtdestoryDistance = sqrtdestoryDistance;

                var circleBullet = newBullet.GetComponent<LTCircleMoveBullet>();
                if (circleBullet)
                {
                    // A circling clone continues its path from the current point rather than from
                    // the path centre.
                    circleBullet.tempVec = transform.position;
                }

                var tmpInfo = newBullet.GetComponent<BulletInfo>();
                // The chance drops on each pass; for example 0.8 with a passReduce of 0.3 gives
                // 0.5, then 0.2, then -0.1, which stops further passes.
                tmpInfo.passChance = m_info.passChance - m_info.passReduce;
                newBullet.transform.position = transform.position;
                newBullet.transform.rotation = transform.rotation;
                return true;
            }
        }
        return false;
    }

    public void bulletExplode()
    {
        // Runs only with extra properties on and a positive blastRange, the reverse of the isPass
        // condition.
        if (!m_info.needAddProperty || m_info.blastRange <= 0) return;

        m_info.playAudioExplosion();

        // OverlapSphere returns colliders, so a receiver with several colliders in range is hit
        // once per collider.
        var allHits = Physics.OverlapSphere(transform.position, m_info.blastRange, m_info.mask.value);
        for (int i = 0; i < allHits.Length; i++)
        {
            var rec = allHits[i].transform.GetComponent<BulletReceiver>();
            if (rec)
            {
                var newInfo = new BulletInfo();
                // The clone keeps the shot's other data, but its damage is replaced with
                // blastDamage.
                newInfo = m_info.infoClone();
                newInfo.damage = m_info.blastDamage;
                rec.doHitBullet(newInfo);
            }
        }
    }
}
