/*
 * Flashes a warning image from white to red over two seconds, following an animation curve. The
 * first overload invokes its callback at the end and, when isEnd is true, hides the image and
 * restores its position. The second overload chains onto the flash: it moves the image toward
 * FadeToPos while fading it over 0.7 seconds, closes it at the end, and calls the stored callback
 * half a second in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameUI_Warning : MonoBehaviour
{
    public Image warningImage;
    public AnimationCurve WarningAniCurve;

    Vector3 startPoint;
  

    public void ShowWarning(TweenCallback completeCallback,bool isEnd = true)
    {
        // The start position is recorded so CloseUI can put the image back after the second
        // overload moves it.
        startPoint = warningImage.transform.position;
        warningImage.gameObject.SetActive(true);
        warningImage.DOColor(Color.red,2).ChangeStartValue(Color.white).SetEase(WarningAniCurve).OnComplete(()=> {
            if (isEnd)
            {
                completeCallback.Invoke();
                CloseUI();
            }
            else {
                completeCallback.Invoke();
            }
            });
        
    }

    /// <summary>
    /// 闪烁特效
    /// </summary>
    public void ShowWarning(TweenCallback completeCallback,Vector3 FadeToPos)
    {
        // The callback is stored in a field because Invoke calls startCallback by name and cannot
        // pass arguments.
        _callBack = completeCallback;
        ShowWarning(()=> {
            Invoke("startCallback", 0.5f);
            warningImage.transform.DOMove(FadeToPos, 0.7f).SetEase(Ease.InOutCubic).OnComplete(() => { CloseUI(); });
            warningImage.DOFade(0, 0.7f).SetEase(Ease.InOutCubic);
        }, false);


            

        


    }

    void CloseUI()
    {
        warningImage.gameObject.SetActive(false);
        warningImage.transform.position = startPoint;
    }

    TweenCallback _callBack;

    void startCallback()
    {
        _callBack.Invoke();
    }

}
