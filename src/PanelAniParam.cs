/*
 * Holds the settings for one panel enter or exit tween and builds it as a DOTween Sequence on the
 * panel's transform. Callers set a preset type and duration with SetAniType, or queue steps with
 * Append and Join, optionally fixing from/to states with InitProperty. ValidateProperty then turns
 * a preset into steps and fills any missing from/to state from the queued steps. ExecuteAni snaps
 * the transform to the from state, plays the steps, and on completion writes the to state and
 * notifies the panel. The step list is emptied after each run, so it must be rebuilt before the
 * next one; Revert builds the mirrored animation by swapping states and reversing the step order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;


/// <summary>
/// 界面动画配置参数
/// </summary>
public class PanelAniParam {
    /// <summary>
    /// Captured by SetTarget; zero when the target is null.
    /// </summary>
    private Vector3 oriTransPos;
    private Transform trans;
    // 动画类型
    private PanelAniType _type = PanelAniType.自定义;
    //动画的目标对象
    private Transform _target = null;
    //动画的目标点
    private Vector3 _targetPos = Vector3.zero;
    /// <summary>
    /// 是否仅仅是创建动画資源
    /// </summary>
    public bool isOnlyCreate = false;
    // 动画开始结束回调
    private CallBack_Void_B mOnAniResult;
    //动画执行栈
    internal List<PanelAniStack> operatorStack = new List<PanelAniStack>();
    //当物体已经在动画播放的终点状态时，播放动画时是否强制将transform的属性重置为动画初始值(from)
    public bool keepStateInAniState = true;
    //过度动画
    private Sequence _Sequence = null;
    /// <summary>
    /// 缓动效果
    /// </summary>
    public Ease ease = Ease.Linear;
    //动画时长
    private float _Duration = 0f;
    /// <summary>
    /// 开始位置
    /// </summary>
    internal Vector3? fromPos = null;
    /// <summary>
    /// 结束位置
    /// </summary>
    internal Vector3? toPos = null;
    /// <summary>
    /// 开始尺寸
    /// </summary>
    internal Vector3? fromScale = null;
    /// <summary>
    /// 结束尺寸
    /// </summary>
    internal Vector3? toScale = null;
    /// <summary>
    /// 开始角度
    /// </summary>
    internal Vector3? fromRot = null;
    /// <summary>
    /// 结束角度
    /// </summary>
    internal Vector3? toRot = null;
    /// <summary>
    /// 尺寸
    /// </summary>
    internal Vector3 scale = Vector3.one;
    /// <summary>
    /// 位置
    /// </summary>
    internal Vector3 pos = Vector3.zero;
    /// <summary>
    /// 角度
    /// </summary>
    internal Vector3 rot = Vector3.zero;
    /// <summary>
    /// 震动
    /// </summary>
    private bool isShake = false;

    /// <summary>
    /// Passed to the panel's OnAniStart and OnAniFinish so it can tell an entering tween from an
    /// exiting one; Clone copies it and Revert leaves it as is.
    /// </summary>
    internal bool isEnterAni = true;


    /// <summary>
    /// The sequence built and played by ExecuteAni. IsPlaying and ForceAniEnd read it, and
    /// completion sets it to null. It is separate from _Sequence, the transition joined into it.
    /// </summary>
    private Sequence sequence = null;
    
    /// <summary>
    /// 动画标签
    /// </summary>
    private string TAG = "";
    //面板
    private BaseLTPanel panel = null;

    internal PanelAniParam(bool isEnterAni) {
        this.isEnterAni = isEnterAni;
    }

    /// <summary>
    /// 动画类型
    /// </summary>
    public PanelAniType mType {
        get { return _type; }
    }

    /// <summary>
    /// 设置动画类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="duration"></param>
    public void SetAniType(PanelAniType type, float duration) {
        // With no target transform and a zero point, the target presets move from or to the local
        // origin.
        SetAniType(type, null, Vector3.zero, duration);
    }
    /// <summary>
    /// 设置动画类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="targetTrans"></param>
    /// <param name="duration"></param>
    public void SetAniType(PanelAniType type, Transform targetTrans, float duration) {
        SetAniType(type, targetTrans, Vector3.zero, duration);
    }
    /// <summary>
    /// 设置动画类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="targetPos"></param>
    /// <param name="duration"></param>
    public void SetAniType(PanelAniType type, Vector3 targetPos, float duration) {
        // This vector is the target point for the target presets and also the strength passed to
        // the DOShake calls.
        SetAniType(type, null, targetPos, duration);
    }
    /// <summary>
    /// 设置动画类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="targetTrans"></param>
    /// <param name="targetPos"></param>
    /// <param name="duration"></param>
    private void SetAniType(PanelAniType type, Transform targetTrans, Vector3 targetPos, float duration) {
        // Earlier from/to states and the shake flag are cleared so ValidateProperty derives them
        // again for the new type; queued steps are kept.
        ClearValidatedState();
        _type = type;
        _target = targetTrans;
        _targetPos = targetPos;
        _Duration = duration;
    }

    /// <summary>
    /// 获得目标位置
    /// </summary>
    /// <returns></returns>
    private Vector3 GetTargetPos() {
        // A target transform takes precedence over the stored point, and its localPosition is read
        // at call time, so later moves of the target are picked up.
        if (_target == null) {
            return _targetPos;
        }
        else {
            return _target.localPosition;
        }
    }
    /// <summary>
    /// 当准备好物体时设置Transform参数
    /// </summary>
    /// <param name="trans"></param>
    internal void SetTarget(Transform trans) {
        this.trans = trans;
        oriTransPos = trans == null ? Vector3.zero : trans.localPosition;
    }
    /// <summary>
    /// 后续添加一个操作
    /// </summary>
    /// <param name="property"></param>
    /// <param name="fromValue"></param>
    /// <param name="toValue"></param>
    /// <param name="duration"></param>
    public PanelAniParam Append(PanelAniProperty property, Vector3 fromValue, Vector3 toValue, float duration) {
        // The tween built from this step runs only toward toValue; fromValue is never applied
        // during playback and is only read back by SetToState and swapped by Revert.
        PanelAniStack stack = new PanelAniStack() {
            property = property,
            opera = PanelAniOperator.Append,
            toValue = toValue,
            fromValue = fromValue,
            duration = duration
        };
        operatorStack.Add(stack);
        // Returning this allows chaining, e.g. Append(位置, a, Vector3.zero, 0.3f).Join(缩放,
        // Vector3.zero, Vector3.one, 0.3f).
        return this;
    }

    /// <summary>
    /// 同时添加一个操作
    /// </summary>
    /// <param name="property"></param>
    /// <param name="fromValue"></param>
    /// <param name="toValue"></param>
    public PanelAniParam Join(PanelAniProperty property, Vector3 fromValue, Vector3 toValue, float duration) {
        // A Join overlaps the group started by the latest Append; a Join queued first joins the
        // sequence at its start.
        PanelAniStack stack = new PanelAniStack() {
            property = property,
            opera = PanelAniOperator.Join,
            toValue = toValue,
            fromValue = fromValue,
            duration = duration
        };
        operatorStack.Add(stack);
        return this;
    }
    /// <summary>
    /// 添加一个全局执行
    /// </summary>
    /// <param name="property"></param>
    /// <param name="fromValue"></param>
    /// <param name="toValue"></param>
    public PanelAniParam InitProperty(PanelAniProperty property, Vector3 from, Vector3 to) {
        // Fixes the from/to pair for one property, and SetToState returns these values ahead of
        // any taken from the steps; other property values are ignored.
        switch ((int)property) {
            case (int)PanelAniProperty.缩放:
                fromScale = from;
                toScale = to;
                break;
            case (int)PanelAniProperty.位置:
                fromPos = from;
                toPos = to;
                break;
            case (int)PanelAniProperty.旋转:
                fromRot = from;
                toRot = to;
                break;
        }
        return this;
    }
    /// <summary>
    /// 清除之前的动画数据
    /// </summary>
    public PanelAniParam Clear() {
        // Resets the queue, the preset type and the joined transition, whereas SetAniType keeps
        // queued steps.
        operatorStack.Clear();
        _type = PanelAniType.自定义;
        _Sequence = null;
        ClearValidatedState();
        return this;
    }

    /// <summary>
    /// Clears the from/to states and the shake flag. ValidateProperty sets them again, the shake
    /// flag only for the shake types; InitProperty can fix a from/to pair before that.
    /// </summary>
    private void ClearValidatedState() {
        isShake = false;
        fromPos = null;
        fromScale = null;
        fromRot = null;
        toPos = null;
        toScale = null;
        toRot = null;
    }

    /// <summary>
    /// 执行动画
    /// </summary>
    /// <param name="target"></param>
    internal void ExecuteAni(string Tag, BaseLTPanel panel, bool isAniState, CallBack_Void_B OnAniResult) {
        // A null panel makes the call do nothing: no callback runs and the step list is kept.
        if (panel == null) return;
        //缓存目标面板
        TAG = Tag;
        this.panel = panel;
        //缓存动画对象
        SetTarget(panel.transform);
        //当动画已经在执行时，强制结束之前的动画
        ForceAniEnd(true);
        mOnAniResult = OnAniResult;

        //设置终点状态
        bool _keepState = isAniState && keepStateInAniState;

        // End values are saved for OnComplete; a missing to state means unit scale and zero
        // position and rotation.
        scale = toScale ?? Vector3.one;
        pos = toPos ?? Vector3.zero;
        rot = toRot ?? Vector3.zero;

        //回复初始状态
        if (!_keepState) {
            // A missing from state falls back to zero position, unit scale and zero rotation.
            trans.localPosition = fromPos ?? Vector3.zero;
            trans.localScale = fromScale ?? Vector3.one;
            trans.localEulerAngles = fromRot ?? Vector3.zero;
        }

        //过度信息
        sequence = DOTween.Sequence();
        // Joined at time zero, so Join steps queued before any Append overlap the transition,
        // while the first Append step starts after it ends.
        if (_Sequence != null && _Sequence.Duration(true) > 0f) {
            sequence.Join(_Sequence);
        }

        //动画加载
        PanelAniStack stack = null;
        // Each step adds one tween: Append places it after the sequence's current end and Join
        // overlaps it with the last Append. Only toValue is used, so each tween starts from
        // wherever the transform is at that moment. Shake steps ignore both values and use
        // _targetPos as strength, with vibrato 10 and randomness 90.
        for (var i = 0; i < operatorStack.Count; i++) {
            stack = operatorStack[i];
            switch ((int)stack.property) {
                case (int)PanelAniProperty.缩放:
                    if (isShake) {
                        if (stack.opera == PanelAniOperator.Append) {
                            sequence.Append(trans.DOShakeScale(stack.duration, _targetPos, 10, 90f));
                        }
                        else {
                            sequence.Join(trans.DOShakeScale(stack.duration, _targetPos, 10, 90f));
                        }
                    }
                    else {
                        if (stack.opera == PanelAniOperator.Append) {
                            sequence.Append(trans.DOScale(stack.toValue, stack.duration));
                        }
                        else {
                            sequence.Join(trans.DOScale(stack.toValue, stack.duration));
                        }
                    }
                    break;
                case (int)PanelAniProperty.位置:
                    if (isShake) {
                        if (stack.opera == PanelAniOperator.Append) {
                            sequence.Append(trans.DOShakePosition(stack.duration, _targetPos, 10, 90f));                            
                        }
                        else {
                            sequence.Join(trans.DOShakePosition(stack.duration, _targetPos, 10, 90f));                            
                        }
                    }
                    else {
                        if (stack.opera == PanelAniOperator.Append) {
                            sequence.Append(trans.DOLocalMove(stack.toValue, stack.duration));                            
                        }
                        else {
                            sequence.Join(trans.DOLocalMove(stack.toValue, stack.duration));                            
                        }
                    }
                    break;
                case (int)PanelAniProperty.旋转:
                    if (isShake) {
                        if (stack.opera == PanelAniOperator.Append) {
                            sequence.Append(trans.DOShakeRotation(stack.duration, _targetPos, 10, 90f));                            
                        }
                        else {
                            sequence.Join(trans.DOShakeRotation(stack.duration, _targetPos, 10, 90f));                            
                        }
                    }
                    else {
                        if (stack.opera == PanelAniOperator.Append) {
                            sequence.Append(trans.DORotate(stack.toValue, stack.duration));                            
                        }
                        else {
                            sequence.Join(trans.DORotate(stack.toValue, stack.duration));                            
                        }
                    }
                    break;
            }
        }
        //回收Operator
        operatorStack.Clear();

        // The step list is already cleared, so an empty run ends here without calling
        // mOnAniResult, OnAniStart or OnAniFinish, leaving the transform at the state set above.
        if (sequence.Duration(true) <= 0f) {
            return;
        }

        // The ease applies to the sequence timeline as a whole, not to each tween separately.
        sequence.SetEase(ease);
        //动画回调
        sequence.OnComplete(() => {
            // Writing the saved end state makes the final pose exact, including after shake steps,
            // which end near their start.
            trans.localPosition = pos;
            trans.localScale = scale;
            trans.localEulerAngles = rot;
            if (mOnAniResult != null) {
                mOnAniResult(true);
            }
            // The panel is told after the result callback.
            panel.OnAniFinish(isEnterAni);

            // These logs print the duration of the bundle's in and out transitions before and
            // after this sequence reference is dropped.
            if (panel.GetBundle().AnimationIn._Sequence != null) {
                Debug.Log(panel.PanelName + "," + TAG + "_In_before " + panel.GetBundle().AnimationIn._Sequence.Duration(true));
            }
            if (panel.GetBundle().AnimationOut._Sequence != null) {
                Debug.Log(panel.PanelName + "," + TAG + "_Out_before " + panel.GetBundle().AnimationOut._Sequence.Duration(true));
            }
            // Clearing the reference makes IsPlaying false, so a later ForceAniEnd returns at
            // once.
            sequence = null;
            if (panel.GetBundle().AnimationIn._Sequence != null) {
                Debug.Log(panel.PanelName + "," + TAG + "_In_after " + panel.GetBundle().AnimationIn._Sequence.Duration(true));
            }
            if (panel.GetBundle().AnimationOut._Sequence != null) {
                Debug.Log(panel.PanelName + "," + TAG + "_Out_after " + panel.GetBundle().AnimationOut._Sequence.Duration(true));
            }

        });
        //通知面板动画开始
        panel.OnAniStart(isEnterAni);
        //执行动画
        sequence.PlayForward();


    }

    /// <summary>
    /// 强制结束动画
    /// </summary>
    internal void ForceAniEnd(bool callCB) {
            // Nothing happens unless a sequence is actively playing; a paused or finished one is
            // left alone.
            if (!IsPlaying || trans == null) return;
            Log.d(TAG + " 被强制结束");
            // Kill(false) stops without completing, so OnComplete does not run and the transform
            // stays wherever the tween stopped.
            sequence.Kill(false);
            sequence = null;
            // With callCB false the tween stops silently; with true the current callback gets
            // false.
            if (callCB && mOnAniResult != null) {
                mOnAniResult(false);
            }
    }

    /// <summary>
    /// The shake presets read trans, so SetTarget must have run before this.
    /// </summary>
    internal void ValidateProperty() {
        Vector3 offscreen = Vector3.zero;
        Vector3 screen = Vector3.zero;
        // Slide distances come from the CanvasScaler's reference resolution; for a width of 1920,
        // Slide_In_Left starts at x = -1920 and moves to 0.
        var scaler = UIManager.instance.GetComponent<UnityEngine.UI.CanvasScaler>();
        //生成当前状态
        if (mType > PanelAniType.自定义) {
            operatorStack.Clear();
        }
        switch (mType) {
            case PanelAniType.Slide_In_Left:
                // pos holds the end position saved by the last ExecuteAni, so the off-axis
                // coordinates follow it; before any run it is zero.
                Append(PanelAniProperty.位置, new Vector3(-scaler.referenceResolution.x, pos.y, pos.z), offscreen, _Duration);
                break;
            case PanelAniType.Slide_In_Right:
                Append(PanelAniProperty.位置, new Vector3(scaler.referenceResolution.x, pos.y, pos.z), offscreen, _Duration);
                break;
            case PanelAniType.Slide_In_Top:
                Append(PanelAniProperty.位置, new Vector3(pos.x, scaler.referenceResolution.y, pos.z), offscreen, _Duration);
                break;
            case PanelAniType.Slide_In_Bottom:
                Append(PanelAniProperty.位置, new Vector3(pos.x, -scaler.referenceResolution.y, pos.z), offscreen, _Duration);
                break;
            case PanelAniType.Slide_Out_Right:
                Append(PanelAniProperty.位置, screen, new Vector3(scaler.referenceResolution.x, pos.y, pos.z), _Duration);
                break;
            case PanelAniType.Slide_Out_Left:
                Append(PanelAniProperty.位置, screen, new Vector3(-scaler.referenceResolution.x, pos.y, pos.z), _Duration);
                break;
            case PanelAniType.Slide_Out_Top:
                Append(PanelAniProperty.位置, screen, new Vector3(pos.x, scaler.referenceResolution.y, pos.z), _Duration);
                break;
            case PanelAniType.Slide_Out_Bottom:
                Append(PanelAniProperty.位置, screen, new Vector3(pos.x, -scaler.referenceResolution.y, pos.z), _Duration);
                break;
            case PanelAniType.Scale_In_Target:
                // The target presets move between the target point and the origin while scaling
                // between 0 and 1 over the same duration.
                Append(PanelAniProperty.位置, GetTargetPos(), offscreen, _Duration);
                Join(PanelAniProperty.缩放, Vector3.zero, Vector3.one, _Duration);
                break;
            case PanelAniType.Scale_Out_Target:
                Append(PanelAniProperty.位置, screen, GetTargetPos(), _Duration);
                Join(PanelAniProperty.缩放, Vector3.one, Vector3.zero, _Duration);
                break;
            case PanelAniType.Shake_Pos:
            case PanelAniType.Break_Shake_Pos:
                // Shake presets queue one step from and to the current state, so the captured
                // from/to states equal where the transform already is.
                isShake = true;
              Append(PanelAniProperty.位置, trans.localPosition, trans.localPosition, _Duration);
                break;
            case PanelAniType.Shake_Scale:
            case PanelAniType.Break_Shake_Scale:
                isShake = true;
               Append(PanelAniProperty.缩放, trans.localScale, trans.localScale, _Duration);
                break;
            case PanelAniType.Shake_Rot:
            case PanelAniType.Break_Shake_Rot:
                isShake = true;
                Append(PanelAniProperty.旋转, trans.localEulerAngles, trans.localEulerAngles, _Duration);
                break;
        }
        //处理维护合法
        fromPos = SetToState(PanelAniProperty.位置, fromPos, true);
        fromScale = SetToState(PanelAniProperty.缩放, fromScale, true);
        fromRot = SetToState(PanelAniProperty.旋转, fromRot, true);

        toPos = SetToState(PanelAniProperty.位置, toPos, false);
        toScale = SetToState(PanelAniProperty.缩放, toScale, false);
        toRot = SetToState(PanelAniProperty.旋转, toRot, false);
    }

    /// <summary>
    /// 由外部决定 该面板所生成的动画是否可以复用
    /// </summary>
    /// <returns></returns>
    public bool CanExecute() {
        // True when there is something to play: queued steps, a preset type, or a transition with
        // length.
        return operatorStack.Count > 0 || mType > PanelAniType.自定义 || (_Sequence != null && _Sequence.Duration(true) > 0f);
    }

    /// <summary>
    /// 设置捕获状态
    /// </summary>
    /// <param name="property"></param>
    /// <param name="value"></param>
    /// <param name="isFrom"></param>
    /// <returns></returns>
    private Vector3? SetToState(PanelAniProperty property, Vector3? value, bool isFrom) {
        // An explicit value wins. Otherwise the steps are searched first to last for a from state
        // and last to first for a to state. For example, steps 位置 a→b then 位置 b→c give from a and
        // to c; no matching step gives null.
        if (value != null) {
            return value.Value;
        }
        else {
            int i;
            if (isFrom) {
                for (i = 0; i < operatorStack.Count; i++) {
                    if (operatorStack[i].property == property) {
                        return operatorStack[i].fromValue;
                    }
                }
            }
            else {
                for (i = operatorStack.Count - 1; i >= 0; i--) {
                    if (operatorStack[i].property == property) {
                        return operatorStack[i].toValue;
                    }
                }
            }
        }
        return null;
    }


    /// <summary>
    /// 重设为出现的状态 from
    /// </summary>
    public void ResetToBegin() {
        // Uses the same fallbacks as ExecuteAni: zero position, unit scale and zero rotation.
        trans.localPosition = SetToState(PanelAniProperty.位置, fromPos, true) ?? Vector3.zero;
        trans.localScale = SetToState(PanelAniProperty.缩放, fromScale, true) ?? Vector3.one;
        trans.localEulerAngles = SetToState(PanelAniProperty.旋转, fromRot, true) ?? Vector3.zero;
    }

    /// <summary>
    /// Same as ResetToBegin, but for the end state.
    /// </summary>
    public void ResetToEnd() {
        trans.localPosition = SetToState(PanelAniProperty.位置, toPos, false) ?? Vector3.zero;
        trans.localScale = SetToState(PanelAniProperty.缩放, toScale, false) ?? Vector3.one;
        trans.localEulerAngles = SetToState(PanelAniProperty.旋转, toRot, false) ?? Vector3.zero;
    }

    /// <summary>
    /// 动画是否正在播放
    /// </summary>
    public bool IsPlaying {
        // A sequence that exists but is paused or complete counts as not playing.
        get { return sequence != null && sequence.IsPlaying(); }
    }

    /// <summary>
    /// 克隆一份具备相同属性的参数
    /// </summary>
    /// <returns></returns>
    public PanelAniParam Clone() {
        PanelAniParam param = new PanelAniParam(isEnterAni);
        param.isOnlyCreate = isOnlyCreate;
        param.keepStateInAniState = keepStateInAniState;
        param._type = _type;
        param._target = _target;
        param._targetPos = _targetPos;
        param._Duration = _Duration;
        param.ease = ease;
        param.isShake = isShake;
        // The clone refers to the same transition as this one.
        param._Sequence = _Sequence;
        param.fromPos = fromPos;
        param.fromScale = fromScale;
        param.fromRot = fromRot;
        param.toPos = toPos;
        param.toScale = toScale;
        param.toRot = toRot;
        // Steps are copied one by one, so editing the clone's steps leaves this instance's list
        // untouched.
        foreach (var item in operatorStack) {
            param.operatorStack.Add(item.Clone());
        }
        return param;
    }

    /// <summary>
    /// Builds the opposite animation, either on a clone or on this instance itself.
    /// </summary>
    public PanelAniParam Revert(bool newInstance) {
        PanelAniParam filp = newInstance ? Clone() : this;
        // Odd type values step up by one and even values step down by one, e.g. 3 becomes 4 and 4
        // becomes 3.
        filp._type = (int)filp._type % 2 == 1 ? filp._type + 1 : filp._type - 1;
        // From and to states swap, nulls included.
        Vector3? tmp_Scale = filp.fromScale;
        Vector3? tmp_Pos = filp.fromPos;
        Vector3? tmp_Rot = filp.fromRot;
        filp.fromScale = filp.toScale;
        filp.fromPos = filp.toPos;
        filp.fromRot = filp.toRot;
        filp.toScale = tmp_Scale;
        filp.toPos = tmp_Pos;
        filp.toRot = tmp_Rot;

        // Copied before clearing, because filp may be this instance, whose list is cleared next.
        List<PanelAniStack> srcStack = new List<PanelAniStack>(this.operatorStack);
        filp.operatorStack.Clear();
        List<List<PanelAniStack>> tmpV = new List<List<PanelAniStack>>();
        //动作组数
        var itIndex = 0;
        tmpV.Add(new List<PanelAniStack>());
        PanelAniStack stack = null;
        List<PanelAniStack> modStack = srcStack;
        // Walking backwards, steps are grouped: each group's first step becomes an Append and the
        // rest become Joins, and a new group starts after any step that was an Append. For
        // example, A1, J2, A3, J4 becomes Append J4, Join A3, Append J2, Join A1.
        for (var i = modStack.Count - 1; i >= 0; i--) {
            stack = modStack[i].Clone();
            tmpV[tmpV.Count - 1].Add(stack);
            var append = stack.opera == PanelAniOperator.Append;
            if (tmpV[tmpV.Count - 1].Count == 1) {
                stack.opera = PanelAniOperator.Append;
            }
            else {
                stack.opera = PanelAniOperator.Join;
            }

            if (append) {
                tmpV.Add(new List<PanelAniStack>());
            }
        }

        for (itIndex = 0; itIndex < tmpV.Count; itIndex++) {
            for (var stackIndex = 0; stackIndex < tmpV[itIndex].Count; stackIndex++) {
                // Each step is cloned again with its from and to swapped.
                filp.operatorStack.Add(tmpV[itIndex][stackIndex].Revert(true));
            }
        }
        return filp;
    }
}
