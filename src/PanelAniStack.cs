/*
 * Represents one queued tween step of a PanelAniParam: which transform property it changes,
 * whether it starts a new group (Append) or overlaps the current one (Join), its start and end
 * values, and its length. Clone copies every field, and Revert swaps start and end on a copy or in
 * place.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

internal class PanelAniStack {
    /// <summary>
    /// 属性
    /// </summary>
    public PanelAniProperty property;
    /// <summary>
    /// 操作
    /// </summary>
    public PanelAniOperator opera;
    /// <summary>
    /// 开始值
    /// </summary>
    internal Vector3 fromValue = Vector3.zero;
    /// <summary>
    /// 结束值
    /// </summary>
    public Vector3 toValue = Vector3.one;
    /// <summary>
    /// 动画时长
    /// </summary>
    public float duration = 0f;
    /// <summary>
    /// 初始化
    /// </summary>
    internal bool hasInited = false;

    /// <summary>
    /// 复制一个实例
    /// </summary>
    /// <returns></returns>
    public PanelAniStack Clone() {
        return new PanelAniStack() {
            property = this.property,
            opera = this.opera,
            fromValue = this.fromValue,
            toValue = this.toValue,
            duration = this.duration,
            hasInited = this.hasInited
        };
    }

    /// <summary>
    /// Only the values swap; opera is left unchanged, and PanelAniParam.Revert reassigns it itself.
    /// </summary>
    public PanelAniStack Revert(bool newInstance) {
        PanelAniStack filp = newInstance ? Clone() : this;
        Vector3 tmp = filp.fromValue;
        filp.fromValue = filp.toValue;
        filp.toValue = tmp;
        return filp;
    }

    /// <summary>
    /// Only opera and property are compared, so steps with different values or durations count as
    /// equal.
    /// </summary>
    public override bool Equals(object obj) {
        var item = (PanelAniStack)obj;
        if (item == null) return false;
        return item.opera == this.opera && item.property == this.property;
    }

    public override int GetHashCode() {
        return base.GetHashCode();
    }
}
