using UnityEngine;
/// <summary>
/// 地形管理类
/// </summary>
public class GroundValue : MonoBehaviour
{
    /// <summary>
    /// 地形数据
    /// </summary>
    public Ground ground;
    /// <summary>
    /// 地形组
    /// </summary>
    public Transform groundObj;
}
