using UnityEngine;

/// <summary>
/// 飞行高度修正：主角飞行时低于 minFlyHeight（相对本物体）就以 fixUpSpeed 上升
/// </summary>
public class FlyFixHelper : MonoBehaviour
{
    public static FlyFixHelper instance;

    [HowinInspectorLabel("上升速度")]
    public float fixUpSpeed = 20f;
    [HowinInspectorLabel("最低飞行高度")]
    public float minFlyHeight = 5f;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public bool IsFlyUP()
    {
        if (PlayerControl.Instance == null)
            return false;
        return PlayerControl.Instance.trans.position.y < transform.position.y + minFlyHeight;
    }
}
