/*
 * Gesture and guide kinds numbered upward from Left = 0, which makes End equal 11.
 */
using UnityEngine;

public enum Gesture
{
    Left = 0,
    Right,
    Up,
    Down,
    Click,
    Dark,
    ShowTip,
    MeshRoom,
    Slingshot_1,  
    SlingShot_2,
    River,

    End,
    None,
    DragonGuid,
    WeaponGetShow,
    CUT,
    SLIDE_DOWN,
    CLICK,
    SHAKE,
}
