using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按 类型/ID 从 Resources/Spawn/类型/ID 生成物体，用完还回来重复使用
/// </summary>
public class SpawnManager : MonoBehaviour
{
    private static SpawnManager instance;

    public static SpawnManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SpawnManager>();
                if (instance == null)
                    instance = new GameObject("SpawnManager").AddComponent<SpawnManager>();
            }
            return instance;
        }
    }

    public string prefabRoot = "Spawn";

    public string effectRoot = "Effect";

    /// <summary> 特效显示多久后回收 </summary>
    public float effectTime = 2f;

    private Dictionary<string, Stack<GameObject>> pool = new Dictionary<string, Stack<GameObject>>();

    private Dictionary<GameObject, string> keys = new Dictionary<GameObject, string>();

    void Awake()
    {
        instance = this;
    }

    public GameObject GetSpawnObject(SpawnType type, int id)
    {
        return Get(prefabRoot + "/" + type + "/" + id);
    }

    private GameObject Get(string key)
    {
        Stack<GameObject> stack;
        GameObject go = null;
        if (pool.TryGetValue(key, out stack))
        {
            while (stack.Count > 0 && go == null)
            {
                go = stack.Pop();
            }
        }
        if (go == null)
        {
            go = Instantiate(Resources.Load<GameObject>(key));
            keys[go] = key;
        }
        go.transform.parent = null;
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// 还回物体：隐藏并挂到池下。不是池里生成的物体直接删除，已还过的不重复还
    /// </summary>
    public void PutbackSpawnObject(GameObject go)
    {
        string key;
        if (go == null)
            return;
        if (!keys.TryGetValue(go, out key))
        {
            Destroy(go);
            return;
        }
        Stack<GameObject> stack;
        if (!pool.TryGetValue(key, out stack))
        {
            stack = new Stack<GameObject>();
            pool[key] = stack;
        }
        if (stack.Contains(go))
            return;
        go.SetActive(false);
        go.transform.parent = transform;
        stack.Push(go);
    }

    /// <summary>
    /// 在 pos 处显示 Resources/Effect/path 特效，effectTime 秒后回收
    /// </summary>
    public void ShowEffect(string path, Vector3 pos, Quaternion rot)
    {
        GameObject effect = Get(effectRoot + "/" + path);
        effect.transform.position = pos;
        effect.transform.rotation = rot;
        StartCoroutine(PutbackLater(effect, effectTime));
    }

    private IEnumerator PutbackLater(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);
        PutbackSpawnObject(go);
    }
}
