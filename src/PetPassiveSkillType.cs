using UnityEngine;

/// <summary>
/// The first four take 0 to 3 implicitly, then the last jumps to 5, leaving 4 unused.
/// </summary>
public enum PetPassiveSkillType
{
    /// <summary>
    /// 护盾
    /// </summary>
    护盾,

    /// <summary>
    /// 吸铁石
    /// </summary>
    吸铁石,

    /// <summary>
    /// 米数取得金币
    /// </summary>
    米数获得金币,

    /// <summary>
    /// 时间获得金币
    /// </summary>
    时间获得金币,

    /// <summary>
    /// 时间获得钻石
    /// </summary>
    时间获得钻石 = 5,

    
}
