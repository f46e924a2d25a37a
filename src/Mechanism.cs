using UnityEngine;

/// <summary>
/// 可活动机关脚本
/// </summary>
public class Mechanism : MonoBehaviour {

    #region 参数
    /// <summary>
    /// 模型
    /// </summary>
    public GameObject model;
    /// <summary>
    /// 动画组件
    /// </summary>
    public Animation ani;
    #endregion
}
