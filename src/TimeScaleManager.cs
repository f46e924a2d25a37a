/*
 * Eases Time.timeScale toward a target: TweenTo stores the goal, and Update lerps toward it each
 * frame until the two are equal.
 */
using UnityEngine;

public class TimeScaleManager : MonoBehaviour {
    public TimeScaleManager instance;
    float targetScale=0;
    float tweenTime = 0;
    bool isStart = false;

    void Awake() {
        instance = this;
    }


    public void TweenTo(float _targetScale, float _time) {
        targetScale = _targetScale;
        tweenTime = _time;
        isStart = true;
    }

    public void Reset(bool isTween = true) {
        if (isTween) {
            TweenTo(1, 1);
        }
        else {
            Time.timeScale = 1;            
        }
    }

    void Update()
    {
        if (isStart)
        {
            // Each frame closes the fraction tweenTime of the remaining gap, and Lerp clamps that
            // to one. With tweenTime 1, as Reset uses, the target is reached in one frame.
            Time.timeScale = Mathf.Lerp(Time.timeScale, targetScale, tweenTime);
            if (Time.timeScale == targetScale)
                isStart = false;
        }
    }
   

    
}
