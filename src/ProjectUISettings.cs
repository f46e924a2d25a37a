using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 项目界面动画配置
/// </summary>
public class ProjectUISettings {
    /// <summary>
    /// 默认UI动画参数
    /// </summary>
    private static Bundle CommonSetting = new Bundle();

    /// <summary>
    /// 设置默认入场参数
    /// </summary>
    /// <param name="inAni"></param>
    public static void SetInAni(PanelAniParam inAni) {
        // Replaces the shared reference. Every reader of Param sees the same object.
        CommonSetting.AnimationIn = inAni;
    }

    /// <summary>
    /// 设置默认出场参数
    /// </summary>
    /// <param name="outAni"></param>
    public static void SetOutAni(PanelAniParam outAni) {
        CommonSetting.AnimationOut = outAni;
    }

    /// <summary>
    /// Returns the shared Bundle itself, so any change to it affects every user.
    /// </summary>
    public static Bundle Param {
        get {
            return CommonSetting;
        }
    }
}
