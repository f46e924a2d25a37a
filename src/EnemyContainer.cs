/*
 * Holds inspector-edited settings for an enemy container, plus a flag saying whether it has been
 * used.
 */
using UnityEngine;

/**
 * 生成怪物的容器
 * */

public class EnemyContainer : MonoBehaviour
{
    [UniName("容器ID", false,enable=false)]
    public int containerID = 0;             //挑战容器的ID
    [UniName("激活距离", false)]
    public float activeDistance;            //玩家进入该距离时，生成由容器激活的怪物

    [UniName("僵持时间", false)]
    public float keepDuration;              //僵持状态下怪物持续时间
    [UniName("僵持距离", false)]
    public float keepDistance;              //僵持状态下怪物调整的距离
    [UniName("僵持速度", false)]
    public float keepSpeed;                 //僵持状态下怪物调整的速度（单位：米/秒）
    [HideInInspector]
    public bool hadUsed = false;            //该挑战容器已经使用过？

    void OnEnable()
    {
        // Each enable clears hadUsed, so the flag only covers the current activation.
        hadUsed = false;
    }
}
