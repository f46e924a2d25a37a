using UnityEngine;

/// <summary>
/// 赛道上的增益道具
/// </summary>
public class BaseBuffProp : MonoBehaviour
{
    public PropSpawnType propType;

    public float duration = 5f;

    /// <summary> 奖励道具 </summary>
    public bool isReward;

    /// <summary> 按概率出现 </summary>
    public bool isRandomRate;

    public void SetData(BuffPropInfoData data)
    {
        isReward = data.isReward;
        isRandomRate = data.isRandomRate;
        transform.localPosition = data.localPosition;
        transform.localRotation = data.localRotation;
    }
}
