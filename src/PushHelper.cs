/*
 * Two enums: push positions with implicit values, and UI destinations with explicit ints.
 */
using UnityEngine;

public enum PushPos
{
    NONE,
    LEVELDETAILUI,
    LEVELSUCCESSUI,
}

public enum PushUIDesPos
{
    None = 0,
    RoleSelectUI = 1,
    WeaponSelectUI = 2,
    LevelSelectUI = 3,
    PetSelectUI = 4,
    ShopUI = 5,
    LevelResultUI = 6,
    RiderSelectUI = 7,
    MainUI = 8,
    ResurrectionUI = 9,
    FlyEquipmentUI = 10,
}
