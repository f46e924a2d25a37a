///<summary>
/// 数值取满 播放动画
///</summary>
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BreathOnSliderFull : MonoBehaviour
{
    public Slider slider;
    public DOTweenAnimation dtani;
    public GameObject ShowGameobject;
    /// <summary>
    /// Latches once the slider is full, so the tween starts only on the change into full and not on
    /// every frame; it is cleared when the value drops below full.
    /// </summary>
    private bool isPlaying = false;
    void Update()
	{
        if(!isPlaying)
        {
            if (slider.normalizedValue >= 1)
            {
                isPlaying = true;
                dtani.DOPlay();
                if(ShowGameobject)
                {
                    ShowGameobject.SetActive(true);
                }
            }
        }
        else
        {
            if(slider.normalizedValue < 1)
            {
                isPlaying = false;
                if(ShowGameobject)
                {
                    ShowGameobject.SetActive(false);
                }
                // Rewinding returns the tween to its start state, so the next fill plays it from
                // the beginning.
                dtani.DORewind();
            }
        }
	}
}
