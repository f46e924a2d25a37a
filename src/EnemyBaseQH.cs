/*
 * Base for enemies. Awake caches Trans, which subclasses use for positions. The virtual hooks
 * default to harmless results: CanShoot true, CheckDead false, and OnHurt and SetEscapeState doing
 * nothing, so a subclass must override them to be damageable or killable. PlayEffect restarts
 * every particle system under an effect object and reports how long the longest one lasts.
 */
using UnityEngine;

/// <summary>
/// 敌人通用脚本
/// </summary>
public class EnemyBaseQH : MonoBehaviour
{
    #region 字段属性
    /// <summary>
    /// 是否首次发射子弹，后续发射子弹不可重复瞄准，定制子弹除外
    /// </summary>
    [HideInInspector]
    public bool isFirstShoot;
    /// <summary>
    /// 是否用技能发射子弹，后续其他类型子弹不可重复瞄准，定制子弹除外
    /// </summary>
    [HideInInspector]
    public bool isSkillShoot;

    [UniName("受伤音效", false)]
    public string hurtClip;
    [UniName("死亡音效", false)]
    public string dieClip;

    protected Transform Trans;
    #endregion

    #region 方法
    public virtual void Awake()
    {
        // Subclasses that override Awake must call base, or Trans stays null.
        Trans  = transform ;
    }

    public virtual bool CanShoot()
    {
        return true;
    }

    /// <summary>
    /// 对敌机的受击方式做规定
    /// </summary>
    /// <param name="damage"></param>
    public virtual void OnHurt(int damage)
    {

    }

    /// <summary>
    /// 判断敌机是否死亡,返回值返回到浮游炮
    /// </summary>
    /// <returns></returns>
    public virtual bool CheckDead()
    {
        return false;
    }

    /// <summary>
    /// 敌机关闭射击，开始自动逃跑
    /// </summary>
    public virtual void SetEscapeState()
    {

    }

    /// <summary>
    /// 播发特效粒子，走了返回前摇时间
    /// </summary>
    /// <param name="effect"></param>
    /// <returns></returns>
    public float PlayEffect(GameObject effect)
    {

        effect.SetActive(true);
        float dur = 0;
        ParticleSystem[] pss = effect.GetComponentsInChildren<ParticleSystem>();
        for(int i = 0;i<pss.Length;i++)
        {
            // A playing system is stopped and cleared so Play restarts it from the beginning.
            if (pss[i].isPlaying)
            {
                pss[i].Stop();
                pss[i].Clear();
            }
            pss[i].Play();
            // The result is the longest child duration, or 0 with no systems; durations 1.2 and 2
            // give 2.
            dur = Mathf.Max(dur, pss[i].duration);
        }
        return dur;
    }
    #endregion
}
