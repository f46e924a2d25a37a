using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 场上的敌人：登记、死亡回调、清除
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public static EnemyManager instance;

    private List<EnemyBase> enemyList = new List<EnemyBase>();
    private Dictionary<EnemyBase, System.Action<EnemyBase>> removeCallbacks = new Dictionary<EnemyBase, System.Action<EnemyBase>>();

    public List<EnemyBase> EnemyList
    {
        get { return enemyList; }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void AddEnemy(EnemyBase enemy, System.Action<EnemyBase> onRemove)
    {
        if (!enemyList.Contains(enemy))
            enemyList.Add(enemy);
        if (onRemove != null)
            removeCallbacks[enemy] = onRemove;
    }

    /// <summary>
    /// 敌人死亡：回调登记时给的移除方法（只调一次）
    /// </summary>
    public void OnEnemyDead(EnemyBase enemy)
    {
        System.Action<EnemyBase> callback;
        if (removeCallbacks.TryGetValue(enemy, out callback))
        {
            removeCallbacks.Remove(enemy);
            callback(enemy);
        }
        else
        {
            RemoveEnemyList(enemy);
        }
    }

    public void RemoveEnemyList(EnemyBase enemy)
    {
        enemyList.Remove(enemy);
        removeCallbacks.Remove(enemy);
    }

    /// <summary>
    /// 清除所有扔出的敌人
    /// </summary>
    public void ClearEnemyThrow()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i] != null)
                enemyList[i].gameObject.SetActive(false);
        }
        enemyList.Clear();
        removeCallbacks.Clear();
    }
}
