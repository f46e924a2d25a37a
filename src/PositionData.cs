using UnityEngine;

/// <summary>
/// 对话头像的显示位置
/// </summary>
[System.Serializable]
public class PositionData
{
    public Vector3 HeadIconPosition;
}
