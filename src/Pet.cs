using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 坐骑配置
/// </summary>
public class Pet
{
    /// <summary>
    /// 坐骑的ID
    /// </summary>
    public System.Int32 itemId = 31;

    /// <summary>
    /// 坐骑解锁需要
    /// </summary>
    public System.Int32 unlockPayItemId = 20;

    /// <summary>
    /// 坐骑获取或者进阶所需的充值个数
    /// </summary>
    public System.Int32 quickPayItemId = 21;

    /// <summary>
    /// 坐骑模型
    /// </summary>
    public System.String prefabName = "Players/Driver/Driver_1";

    /// <summary>
    /// 坐骑进阶的等级ID
    /// </summary>
    public System.String petLevelIdStrs = "";

    /// <summary>
    /// 最高进阶等级 
    /// </summary>
    public System.Int32 maxLevel = 5;

    /// <summary>
    /// 坐骑进阶的等级ID
    /// </summary>
    public List<int> petLevelIds;

    /// <summary>
    /// 坐骑进阶次数增加技能获得Id
    /// </summary>
    public System.Int32 skillItemId = 0;

    /// <summary>
    /// Parses petLevelIdStrs, a comma list such as "3,4,5", into petLevelIds. petLevelIds has no
    /// initializer, so it must be assigned before this runs. Calling Init twice appends the ids
    /// again.
    /// </summary>
    public void Init()
    {
        int petLevelId = 0;
        int petIdCount = 0;

        string[] _petIds = petLevelIdStrs.Split(',');
        petIdCount = _petIds.Length;
        for (int i = 0; i < petIdCount; i++)
        {
            // Entries that fail to parse, including the single empty entry an empty string gives,
            // are skipped without error.
            if (System.Int32.TryParse(_petIds[i], out petLevelId))
            {
                petLevelIds.Add(petLevelId);
            }
        }
    }

    public void Save()
    { 
    }
}
