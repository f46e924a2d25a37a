using UnityEngine;

/// <summary>
/// Values differ from UIBottomButtonType: here Equiped is 1, there it is 2.
/// </summary>
public enum UIMainBottomButtonType
{
    Normal = 0,       // 不可进阶，可用状态
    Equiped = 1,      // 装备状态
    Unequiped = 2,    // 没有装备
    Upgrade = 3       // 当前道具可进阶    
}
