using UnityEngine;

/// <summary>
/// 敌人基类：沿跑道移动（MovementBehaviour），受伤扣血，死亡时记击杀、加分加金币
/// </summary>
public abstract class EnemyBase : MovementBehaviour
{
    public EnemyLogic enemyLogic = new EnemyLogic();

    [HideInInspector]
    public int groupId;
    [HideInInspector]
    public bool isFirstShoot;
    [HideInInspector]
    public bool isSkillShoot;

    protected virtual void OnEnable()
    {
        enemyLogic.Reset();
    }

    public virtual bool CheckDead()
    {
        return enemyLogic.hp <= 0;
    }

    public virtual bool CanShoot()
    {
        return !CheckDead();
    }

    public virtual void OnHurt()
    {
    }

    public virtual void SetEscapeState()
    {
    }

    public virtual SwipeDir GetNpcPassDir()
    {
        return SwipeDir.None;
    }

    /// <summary>
    /// 受到 damage 点伤害；打死时记一次击杀，reward 为真时加分和金币
    /// </summary>
    public void EnemyHurt(int damage, bool reward)
    {
        if (CheckDead() || damage <= 0)
            return;
        bool dead = enemyLogic.Hurt(damage);
        OnHurt();
        if (dead)
            OnKill(reward);
    }

    /// <summary>
    /// 被主角的子弹打中（身上 BulletReceiver 的 hitEvent）：受子弹的伤害，打死有奖励
    /// </summary>
    public void OnBulletHit(BulletInfo info)
    {
        EnemyHurt(Mathf.CeilToInt(info.damage), true);
    }

    protected virtual void OnKill(bool reward)
    {
        GameDataManager.addVal(G_DataType.Kill_NPC, 1);
        if (reward)
        {
            DynamicData.RunScore += enemyLogic.killScore;
            GameDataManager.addVal(G_DataType.COIN, enemyLogic.killCoin);
        }
        SendMessage("OnDead", SendMessageOptions.DontRequireReceiver);
        if (EnemyManager.instance != null)
            EnemyManager.instance.OnEnemyDead(this);
    }

    /// <summary>
    /// 播放出场特效，返回特效时长
    /// </summary>
    protected float PlayEffect(GameObject effectObj)
    {
        if (effectObj == null)
            return 0f;
        effectObj.SetActive(true);
        Animation ani = effectObj.GetComponent<Animation>();
        if (ani != null && ani.clip != null)
            return ani.clip.length;
        return 0.5f;
    }
}
