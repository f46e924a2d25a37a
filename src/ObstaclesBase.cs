using UnityEngine;
using Data;

/// <summary>
/// 带基础数据的障碍。子类给出数据和数据类型，数据经 ObstaclesBaseDataFactory 存取
/// </summary>
public abstract class ObstaclesBase : MonoBehaviour
{
    /// <summary> 正在使用的数据 </summary>
    public abstract ObstaclesBaseData GetBaseData();

    /// <summary> 新建一份数据 </summary>
    public abstract ObstaclesBaseData CreatBaseData();

    public abstract ObstaclesBaseDataType GetDataType();
}
