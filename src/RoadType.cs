using UnityEngine;

/// <summary>
/// Empty is -1 so that 0 and 1 stay free for land and water.
/// </summary>
public enum RoadType
{
    Empty = -1,     // 全部是空的
    陆地 = 0,       // 全部是陆地
    水底 = 1,       // 全部是水底
}
