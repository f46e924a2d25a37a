using UnityEngine;

/// <summary>
/// None is 0, so a default-initialised field means nothing is selected.
/// </summary>
public enum OwnerType
{
    None,   // 表示没有选宠物/坐骑/角色
    Pet,    // 表示选中了宠物
    Rider,  // 表示选中了坐骑
    Role,   // 表示选中了角色
}
