/*
 * Enums used by the panel system: function kinds, animation property and type choices, tween
 * chaining operators and sort directions.
 */
using UnityEngine;

[System.Serializable]
public enum LTFuncType
{
    无=0,
    修改昵称=1,
    兑换码功能=2,
    邮箱功能=3,
    打开客服 = 4,
}

/// <summary>
/// 动画属性
/// </summary>
public enum PanelAniProperty
{
    位置,
    缩放,
    旋转,
}

/// <summary>
/// 动画类型
/// </summary>
public enum PanelAniType
{
    自定义,      // 自定义动画     
    Slide_In_Left, //左侧入
    Slide_Out_Left,//左侧出
    Slide_In_Right,// 右侧入
    Slide_Out_Right,//右侧出
    Slide_In_Top,//顶部入
    Slide_Out_Top, //顶部出
    Slide_In_Bottom,//底部入
    Slide_Out_Bottom, //底部出
    Scale_In_Target,
    Scale_Out_Target,
    Shake_Pos,
    /// <summary>
    /// Explicit values leave 12 and 14 unused; Unity stores serialized enums as integers, so
    /// changing these numbers remaps saved choices.
    /// </summary>
    Shake_Scale = 13,
    Shake_Rot = 15,
    Break_Shake_Pos,
    Break_Shake_Scale,
    Break_Shake_Rot,
}

internal enum PanelAniOperator
{
    Append,
    Join
}

[System.Serializable]
public enum SortDirect
{
   TopToBottm,
    BottomToTop,
    LeftToRight,
    RightToLeft,
}
