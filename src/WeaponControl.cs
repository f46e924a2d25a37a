using UnityEngine;

/// <summary>
/// 主角的武器：子弹工厂的开火开关、有无子弹、Boss 战时子弹朝向
/// </summary>
public class WeaponControl : MonoBehaviour
{
    public BulletFactory targetButtonFactory;
    public float bulletYRot = 0f;

    private bool hasBullet = true;
    private bool canFireBeforeBoss = false;

    public bool HasBullet
    {
        get { return hasBullet; }
    }

    void Awake()
    {
        if (targetButtonFactory == null)
            targetButtonFactory = GetComponentInChildren<BulletFactory>();
    }

    /// <summary>
    /// Boss 战开始：记下原来能否开火，然后允许开火
    /// </summary>
    public void Init()
    {
        bulletYRot = 0;
        hasBullet = true;
        if (targetButtonFactory != null)
        {
            canFireBeforeBoss = targetButtonFactory.canFire;
            targetButtonFactory.canFire = true;
        }
    }

    public void SetHasBullet(bool val)
    {
        hasBullet = val;
        if (targetButtonFactory != null)
            targetButtonFactory.canFire = val;
    }

    /// <summary>
    /// Boss 战结束：还原开火开关和子弹朝向
    /// </summary>
    public void BossEnd()
    {
        bulletYRot = 0;
        hasBullet = true;
        if (targetButtonFactory != null)
            targetButtonFactory.canFire = canFireBeforeBoss;
    }
}
