using UnityEngine;

/// <summary>
/// 角色的生命：受伤扣血，无敌时间内不扣，血量为 0 时回调死亡
/// </summary>
public class Healthy
{
    private int life;
    private int maxLife;
    private float invincibleTime;
    private bool invincibleForever;

    public System.Action<int> onLifeChange;
    public System.Action onDie;

    public int Life
    {
        get { return life; }
    }

    public int MaxLife
    {
        get { return maxLife; }
    }

    public bool IsDead
    {
        get { return life <= 0; }
    }

    public bool IsInvincible
    {
        get { return invincibleForever || invincibleTime > 0; }
    }

    public void Init(int maxLifeVal)
    {
        maxLife = maxLifeVal;
        life = maxLifeVal;
        invincibleTime = 0;
        invincibleForever = false;
    }

    /// <summary>
    /// time 秒内无敌；forever 为真时一直无敌，直到再以 forever 为假调用
    /// </summary>
    public void SetInvincible(float time, bool forever)
    {
        invincibleForever = forever;
        invincibleTime = Mathf.Max(invincibleTime, time);
        if (!forever && time <= 0)
            invincibleTime = 0;
    }

    public void Update(float deltaTime)
    {
        if (invincibleTime > 0)
            invincibleTime -= deltaTime;
    }

    /// <summary>
    /// 扣 damage 点血，返回是否真的扣了
    /// </summary>
    public bool Hurt(int damage)
    {
        if (IsDead || IsInvincible || damage <= 0)
            return false;
        life = Mathf.Max(0, life - damage);
        if (onLifeChange != null)
            onLifeChange(life);
        if (life == 0 && onDie != null)
            onDie();
        return true;
    }

    public void Recover(int toValue)
    {
        life = Mathf.Clamp(toValue, 0, maxLife);
        if (onLifeChange != null)
            onLifeChange(life);
    }
}
