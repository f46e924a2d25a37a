/*
 * Serializable local position, rotation and scale, all stored as plain vectors.
 */
using UnityEngine;

/// <summary>
/// 抓取圆球障碍物需要数据
/// </summary>

[System.Serializable]
public class CatchObstacleInfo
{
    public Vector3 localPosition;

    public Vector3 localRotation;

    public Vector3 localScale;
}
