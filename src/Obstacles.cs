using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地形上的障碍方案和装饰方案，一次只打开一套（ID）
/// </summary>
public class Obstacles : MonoBehaviour
{
    public GameObject[] obstacle;

    public GameObject[] build;

    /// <summary> 打开的障碍方案下标 </summary>
    public int ID;

    /// <summary> 运行时加上的障碍（如 Boss 掉落） </summary>
    public List<ObstacleComponent> addedObstacles = new List<ObstacleComponent>();

    /// <summary> 运行时加上的掉落物 </summary>
    public List<PickupSpawn> dropItems = new List<PickupSpawn>();

    /// <summary>
    /// 打开第 id 套障碍方案（超出范围时取最后一套），装饰方案按同一下标轮流
    /// </summary>
    public void Show(int id)
    {
        if (obstacle != null && obstacle.Length > 0)
        {
            ID = Mathf.Clamp(id, 0, obstacle.Length - 1);
            for (int i = 0; i < obstacle.Length; i++)
            {
                obstacle[i].SetActive(i == ID);
            }
        }
        if (build != null && build.Length > 0)
        {
            for (int i = 0; i < build.Length; i++)
            {
                build[i].SetActive(i == ID % build.Length);
            }
        }
    }

    public void AddObstacles(ObstacleComponent obs)
    {
        obs.transform.parent = transform;
        addedObstacles.Add(obs);
    }

    public void AddDropItem(PickupSpawn item)
    {
        item.transform.parent = transform;
        dropItems.Add(item);
    }

    /// <summary>
    /// 把生成的障碍和掉落物都还给 SpawnManager
    /// </summary>
    public void Clear()
    {
        if (obstacle != null)
        {
            for (int i = 0; i < obstacle.Length; i++)
            {
                ObstacleGroup group = obstacle[i].GetComponent<ObstacleGroup>();
                if (group != null)
                    group.Clear();
            }
        }
        for (int i = 0; i < addedObstacles.Count; i++)
        {
            if (addedObstacles[i] != null)
                SpawnManager.Instance.PutbackSpawnObject(addedObstacles[i].gameObject);
        }
        for (int i = 0; i < dropItems.Count; i++)
        {
            if (dropItems[i] != null)
                SpawnManager.Instance.PutbackSpawnObject(dropItems[i].gameObject);
        }
        addedObstacles.Clear();
        dropItems.Clear();
    }
}
