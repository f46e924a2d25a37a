using UnityEngine;

/// <summary>
/// 骑乘道具：拿到后记下骑乘的类型和剩余时间
/// </summary>
public class PowerupManager : MonoBehaviour
{
    public static PowerupManager instance;

    public enum RideType
    {
        None,
        Dolphin,
        Shark
    }

    public float rideDuration = 10f;

    public RideType curRide = RideType.None;

    public float rideTimeLeft;

    void Awake()
    {
        instance = this;
    }

    public void GetRideDolphinProp()
    {
        StartRide(RideType.Dolphin);
    }

    public void GetRideSharkProp()
    {
        StartRide(RideType.Shark);
    }

    private void StartRide(RideType type)
    {
        curRide = type;
        rideTimeLeft = rideDuration;
    }

    void Update()
    {
        if (curRide == RideType.None)
            return;
        rideTimeLeft -= Time.deltaTime;
        if (rideTimeLeft <= 0f)
        {
            rideTimeLeft = 0f;
            curRide = RideType.None;
        }
    }
}
