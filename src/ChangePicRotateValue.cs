/*
 * Toggles scale X on each call: odd calls, such as the first with times 1, tween to endValue, and
 * even calls tween back to beginValue.
 */
using UnityEngine;
using DG.Tweening;

public class ChangePicRotateValue : MonoBehaviour {


    public float duration = 0.5f;
    public float beginValue = 1;
    public float endValue = -1;

    private int times = 0;

    public void ChangeRotation()
    {
        times++;
        transform.DOScaleX( (times % 2 == 1) ?endValue : beginValue, duration );
    }
}
