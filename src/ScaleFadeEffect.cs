/*
 * Repeatedly scales the attached Image from 1 to ScaleToValue while fading its alpha from 1 to 0,
 * both over Duration with separate eases. This runs as a looping sequence that starts on enable
 * and is killed on disable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
/// 放大缩小透明（上面的用UGUI的这个用Image）
public class ScaleFadeEffect : MonoBehaviour {
    private Image image;
    public float ScaleToValue;
    public float Duration;
    public Ease ScaleEase;
    public Ease FadeEase;
    public float Delay;
    private Sequence s;
    // Use this for initialization
    void Awake()
    {
        image = GetComponent<Image>();
    }
    public void OnEnable()
    {
        // Killing any leftover sequence keeps two loops from driving the same Image.
        if (s!=null)
        {
            s.Kill(false);
            s = null;
        }
        s = DOTween.Sequence();
        StartAnimation();
    }
	void StartAnimation () 
    {
        image.transform.localScale = Vector3.one;
        // Insert at time 0 runs the fade alongside the scale tween instead of after it. The fade's
        // OnComplete restores scale one and opaque white, so each loop restarts from the same
        // look.
        s.Append(image.transform.DOScale(ScaleToValue, Duration).SetEase(ScaleEase).ChangeStartValue(1))
         .Insert(0f, image.DOFade(0, Duration).SetEase(FadeEase).ChangeStartValue(1).OnComplete(() =>
             {
                 image.transform.localScale = Vector3.one;
                 image.color = Color.white;
             })).SetDelay(Delay).SetLoops(-1); ;

    }
    void StopAnimation()
    {
        s.Kill(false);
        s = null;
    }
    IEnumerator PlayEffect()
    {
        yield return new WaitForSeconds(0f);
        s.Append(image.transform.DOScale(ScaleToValue, Duration).SetEase(ScaleEase).ChangeStartValue(1))
          .Insert(0f, image.DOFade(0, Duration).SetEase(FadeEase).ChangeStartValue(1).OnComplete(() =>
          {
              image.transform.localScale = Vector3.one;
              image.color = Color.white;
          })).SetDelay(Delay).SetLoops(-1);
    }
    public void OnDisable()
    {
        StopAnimation();
    }
}
