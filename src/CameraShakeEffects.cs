/*
 * Shakes this object's local position for a set time. ShakeCamera arms a timer, and Update writes
 * an offset each frame until the time is used up, then keeps the local position at zero. With any
 * per-axis flag on, each enabled axis follows its own curve over normalized time. Otherwise a
 * random direction, scaled by intensity times the simple curve, is smoothed toward.
 */
using UnityEngine;
using DG.Tweening;

public class CameraShakeEffects : MonoBehaviour
{
    /// <summary>
    /// 简单振幅
    /// </summary>
    [HowinInspectorLabel("简单振幅曲线")]
    public AnimationCurve shakeAmplitudeCurve = AnimationCurve.Linear(1, 1, 1, 1);

    /// <summary>
    /// 高级振幅
    /// </summary>
    [HowinInspectorTag("高级动画")]
    [HowinInspectorBoxStart(true)]
    [HowinInspectorLabel("使用高级X")]
    public bool isOpenX = false;
    [HowinInspectorLabel("高级振幅曲线X")]
    public AnimationCurve shakeAmplitudeCurveX = AnimationCurve.Linear(0, 0, 1, 1);

    [HowinInspectorLabel("使用高级X")]
    public bool isOpenY = false;
    [HowinInspectorLabel("高级振幅曲线Y")]
    public AnimationCurve shakeAmplitudeCurveY = AnimationCurve.Linear(0, 0, 1, 1);

    [HowinInspectorLabel("使用高级X")]
    public bool isOpenZ = false;
    [HowinInspectorBoxEnd]
    [HowinInspectorLabel("高级振幅曲线Z")]
    public AnimationCurve shakeAmplitudeCurveZ = AnimationCurve.Linear(0, 0, 1, 1);


    private float timeCounter = 0;
    private float shakeLength = 0;
    private float shakeIntensity = 0;
    private bool shaking = false;

    Vector3 target;
    Vector3 tVel;

    private Transform trans;

    void Awake()
    {
        trans = transform;
    }

    /// <summary>
    /// Fixed intensity presets: 0.75 for medium, 0.2 for light.
    /// </summary>
    public void MediumCameraShake(float length)
    {
        ShakeCamera(0.75f, length);
    }

    public void LightCameraShake(float length)
    {
        ShakeCamera(0.2f, length);
    }

    /// <summary>
    /// 摄像机震动
    /// </summary>
    /// <param name="intensity">震动程度 0~1</param>
    /// <param name="length">震动长度</param>
    /// <param name="vibrate">是否伴随震动</param>
    public void ShakeCamera(float intensity, float length, bool vibrate = true)
    {
        // A zero length is ignored, which keeps the normalized time below from dividing by zero. A
        // new call restarts the timer.
        if (length == 0)
            return;
        shaking = true;
        shakeIntensity = intensity;
        shakeLength = length;
        timeCounter = 0;
    }

    void Update()
    {
        if (shaking)
        {
            timeCounter += Time.deltaTime;

            if (isOpenX || isOpenY || isOpenZ)
            {
                // Normalized time: 0.3 s into a 0.6 s shake gives 0.5. On the final frame it can
                // exceed 1. Axes whose flag is off keep their previous target value.
                float lerpCounter = timeCounter / shakeLength;
                if (isOpenX) target.x = shakeAmplitudeCurveX.Evaluate(lerpCounter);
                if (isOpenY) target.y = shakeAmplitudeCurveY.Evaluate(lerpCounter);
                if (isOpenZ) target.z = shakeAmplitudeCurveZ.Evaluate(lerpCounter);
            }
            else
            {
                // For example, intensity 0.75 with a curve value of 1 aims at a random point 0.75
                // from the centre. The smoothing time equals the frame time, so the target lags
                // only slightly.
                float val = shakeIntensity * shakeAmplitudeCurve.Evaluate(timeCounter / shakeLength);
                target = Vector3.SmoothDamp(target, UnityEngine.Random.onUnitSphere * val, ref tVel, Time.deltaTime);
            }

            // The frame that passes the length still writes its offset; the next frame resets the
            // position to zero.
            if (timeCounter > shakeLength)
            {
                shaking = false;
            }
            trans.localPosition = target;
        }
        else
        {
            trans.localPosition = Vector3.zero;
        }
    }
}
