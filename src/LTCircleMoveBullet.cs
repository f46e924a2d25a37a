/*
 * Moves a centre point straight along moveDirect and offsets the bullet from it. The offset radius
 * grows to circleR while its direction turns around moveDirect, which traces a spiral. On a hit,
 * the bullet stops moving and swaps its model for the hit effect. It then may explode or spawn a
 * pass clone, and it returns to the pool after destoryEffectTime.
 */
using UnityEngine;

/// <summary>
/// 标准的可以出现命中溅射的子弹，会自己生成分裂
/// 最常用的
/// </summary>
public class LTCircleMoveBullet : LTBaseBullet
{

    public Vector3 faxian1 = new Vector3(1, 0, 0);
    public Vector3 faxian2 = new Vector3(1, 0, 0);
    public float curR = 0;
    public float addRSpeed = 0;
    public float addRadians = 0;
    public Vector3 tempVec = new Vector3();

    public override void afterAwake()
    {
        base.afterAwake();
        Vector3.OrthoNormalize(ref m_info.moveDirect, ref faxian1, ref faxian2);
        // The radius reaches circleR in a quarter of circlePerTime; circleR 2 with circlePerTime 1
        // gives addRSpeed 8, so the full radius is reached after 0.25 s.
        addRSpeed = (m_info.circleR / m_info.circlePerTime) * 4;
        // The offset turns π / circlePerTime radians per second, so one full turn takes two
        // circlePerTime.
        addRadians = Mathf.PI / m_info.circlePerTime;
        // tempVec is the spiral's centre, which moves straight; the visible position is worked out
        // from it each frame.
        tempVec = transform.position;
    }

    public override void positionTick()
    {
        if (!needMove) return;
        tempVec += m_info.moveDirect * Time.deltaTime * ZalviViaManager.bulletSpeedScale * m_info.speed;
        transform.position = tempVec;
        if (curR < m_info.circleR)
        {
            curR += addRSpeed * Time.deltaTime * ZalviViaManager.bulletSpeedScale;
        }
        if (curR > m_info.circleR)
        {
            curR = m_info.circleR;
        }
        faxian1 = Vector3.RotateTowards(faxian1, faxian2, addRadians * Time.deltaTime * ZalviViaManager.bulletSpeedScale, 0);
        transform.position = transform.position + faxian1.normalized * curR;
        // faxian2 is recomputed to stay perpendicular, so the offset keeps turning in the plane
        // across moveDirect.
        Vector3.OrthoNormalize(ref m_info.moveDirect, ref faxian1, ref faxian2);
    }

    public override void hitTick()
    {
        if (!needMove) return;
        base.hitCheck();
    }


    public override void Tick()
    {

    }

    public override void hitSomething()
    {
        //播放一个命中音乐
        m_info.playAudioHit();
        //进行子弹删除工作，假如这个子弹要销毁
        needMove = false;

        if (m_info.objBulletPrefab) m_info.objBulletPrefab.SetActive(false);
        if (m_info.objHitEffect) m_info.objHitEffect.SetActive(true);
        //假如有这个需求，就生成一个新的子弹
        bulletExplode();
        // The return value is not needed; any pass clone moves on by itself while this bullet
        // waits to be recycled.
        isPass();
        Invoke("destorySelf", m_info.destoryEffectTime);
    }
    void destorySelf()
    {
        RecycleBullet();
    }
}
