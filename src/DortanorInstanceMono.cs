using UnityEngine;

/// <summary>
/// MonoBehaviour 单例基类：Instance 先找场景里已有的对象，没有时新建一个挂在 DontDestroyOnLoad 的 GameObject 上
/// </summary>
public class DortanorInstanceMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
            }
            return instance;
        }
    }

    public static bool HasInstance
    {
        get { return instance != null; }
    }

    protected virtual void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}
