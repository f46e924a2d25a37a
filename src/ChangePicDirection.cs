/*
 * Flips a sprite horizontally to face the way it moves. Every delayTime seconds it compares local
 * X with the sample from the previous interval and tweens scale X toward 1 or -1 over half a
 * second.
 */
using UnityEngine;
using DG.Tweening;

public class ChangePicDirection : MonoBehaviour {

    private Vector3 lastPoint;
    private Vector3 curPoint;
    private float calcTime = 0;
    public float delayTime;
    public void OnEnable()
    {
        curPoint = transform.localPosition;
    }

    public void Update()
    {
        calcTime += Time.deltaTime;

        if(calcTime > delayTime)
        {
            calcTime = 0;
            lastPoint = curPoint;
            curPoint = transform.localPosition;
            // Moving left gives scale 1. No movement or moving right gives -1.
            if (curPoint.x < lastPoint.x)
            {
                transform.DOScaleX(1, 0.5f);
            }
            else
            {
                transform.DOScaleX(-1, 0.5f);
            }
        }
        
    }
    
}
