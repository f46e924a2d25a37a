using UnityEngine;

//道具类型
public enum PropType
{
    /// <summary>
    /// 吸铁石
    /// </summary>
    Magnet = 20,

    /// <summary>
    /// 护盾
    /// </summary>
    Shield = 3,

    /// <summary>
    /// 骑鲨鱼
    /// </summary>
    StartRideShark = 21,

    /// <summary>
    /// 双倍金币,放到最后，因为要扩充
    /// </summary>
    DoubleCoin = 4,
}
