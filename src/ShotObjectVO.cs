using UnityEngine;

/// <summary>
/// 一种炮弹的预制体；prefab 为空时从 prefabPath 加载
/// </summary>
[System.Serializable]
public class ShotObjectVO
{
    public ShotType type = ShotType.空;
    public string prefabPath;
    public Object prefab;
}
