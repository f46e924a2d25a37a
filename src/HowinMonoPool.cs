using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 组件对象池：LoadResources 加载预制体，Show 取一个未激活的实例（没有时新建）并激活。
/// 对象自己 SetActive(false) 后就回到池中
/// </summary>
public class HowinMonoPool<T> where T : Component
{
    private GameObject prefab;
    private List<T> list = new List<T>();

    public void LoadResources(string path)
    {
        prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            HowinLog.Error("对象池找不到资源:", path);
        }
    }

    public int Count
    {
        get { return list.Count; }
    }

    public T Show()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && !list[i].gameObject.activeSelf)
            {
                list[i].gameObject.SetActive(true);
                return list[i];
            }
        }
        if (prefab == null) return null;
        GameObject go = Object.Instantiate(prefab);
        T com = go.GetComponent<T>();
        if (com == null) com = go.AddComponent<T>();
        go.SetActive(true);
        list.Add(com);
        return com;
    }

    public void HideAll()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null) list[i].gameObject.SetActive(false);
        }
    }
}
