using UnityEngine;

public enum UIBottomButtonType
{
    Normal = 0,      // 普通状态

    Off = 1,         // 关闭状态，但是游戏角色身上没有穿戴武器等装备

    Equiped = 2,     // 装备状态
}
