using UnityEngine;

/// <summary>
/// 跑酷中掉落道具的设置（挂在游戏场景里）。玩具卡在跑出CardMinDistance到CardMaxDistance米之间掉落
/// </summary>
public class ItemDropMgr : MonoBehaviour
{
    public static ItemDropMgr instance;

    public int CardMinDistance = 500;
    public int CardMaxDistance = 1500;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
