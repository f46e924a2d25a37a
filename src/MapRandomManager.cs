using UnityEngine;

/// <summary>
/// 随机地图管理
/// </summary>
public class MapRandomManager : MonoBehaviour
{
    /// <summary>
    /// 随机同类地形集合
    /// </summary>
    public GameObject[] mapRandomList;
}
