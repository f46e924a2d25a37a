using UnityEngine;

/// <summary>
/// 主角（或坐骑驾驶者）的模型：动画机、枪、骑乘、道路类型对应的动画控制器
/// </summary>
public class PlayerModelController : MonoBehaviour
{
    [HideInInspector]
    public AnimatorControl aniControl;

    public GameObject gun;
    public RuntimeAnimatorController normalController;
    public RuntimeAnimatorController riverController;

    private bool isBossRoad = false;
    private bool isRide = false;
    private bool isSlingShot = false;

    public bool IsBossRoad { get { return isBossRoad; } }
    public bool IsRide { get { return isRide; } }
    public bool IsSlingShot { get { return isSlingShot; } }

    void Awake()
    {
        aniControl = GetComponentInChildren<AnimatorControl>();
        if (aniControl == null)
            aniControl = gameObject.AddComponent<AnimatorControl>();
    }

    /// <summary>
    /// Boss 路段上拿出枪并切到射击站姿
    /// </summary>
    public void SetBossRoad(bool val)
    {
        isBossRoad = val;
        if (gun != null)
            gun.SetActive(val);
        aniControl.animator.SetBool("BossRoad", val);
    }

    public void playSlingShot(bool val)
    {
        isSlingShot = val;
        aniControl.animator.SetBool("SlingShot", val);
    }

    public void Ride(bool val)
    {
        isRide = val;
        aniControl.animator.SetBool("Ride", val);
    }

    public void SetNormalController()
    {
        aniControl.Init(normalController);
    }

    public void SetRiverController()
    {
        aniControl.Init(riverController);
    }

    public void HideGun()
    {
        if (gun != null)
            gun.SetActive(false);
    }
}
