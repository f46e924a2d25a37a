/*
 * Holds Inspector-tuned DOTween easing, duration and curve settings for popups, buttons and
 * payment-button animations, exposed through a static instance set in Awake.
 */
using UnityEngine;
using DG.Tweening;


public class TweenUIManager : MonoBehaviour
{

	public static TweenUIManager instance;
	[Space]
	public Ease PopUI_StartAni_Ease;
	public float PopUI_StartAni_Duration;
	
	//button tween
	[Space]
	public Ease Button_StartAni_Ease;
	public float Button_StartAni_Duration;
	
	[Space]
	public AnimationCurve Button_LoopAni_Ani;
	public Ease Button_LoopAni_Ease;
	public float Button_LoopAni_Duration;
	public float RotateStrength;
	
	[Space]
	public Ease Button_ClickAni_ShakeScale_Ease;
	public float Button_ClickAni_ShakeScale_Duration;
	public Ease Button_ClickAni_ScaleUp_Ease;
	public float Button_ClickAni_ScaleUp_Duration;

    #region 自定义支付商品动画

    [Space]
    public float customPayButtonLoop_time;
    public float customPayButtonLoop_delay;

    #endregion

    #region 支付按钮呼吸动画
    [Space]
    public Ease Breath_CustomPayButtonEase;
    /// <summary>
    /// The breathing animation defaults to a one-second cycle between scale 0.8 and 1.2.
    /// </summary>
    public float Breath_CustomPayButtonDuringTime = 1f;
    public float Breath_CustomPayButtonStart = 0.8f;
    public float Breath_CustomPayButtonEnd = 1.2f;
    #endregion

    public void Awake()
	{
    	instance = this;
	}
}
