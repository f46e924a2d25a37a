using UnityEngine;

/// <summary>
/// 一段过场动画的播放速度与循环方式
/// </summary>
[System.Serializable]
public class animValue
{
    public float speed = 1f;
    public WrapMode wrapMode = WrapMode.Once;
}
