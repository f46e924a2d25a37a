/*
 * Shakes this object's rotation in a loop with a DOTween sequence: one linear shake of the set
 * strength, then a pause, repeated without end. Enabling builds the sequence once and plays it,
 * and disabling only pauses it. The context-menu refresh kills and rebuilds it so that edited
 * fields take effect.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonShakeCmpt : MonoBehaviour
{
    public float duration = 1.5f;//震动的时间
    public float intervalTime = 3.0f;//震动时间间隔
    public float ShackX = 10f;//震动幅度，为正数，正向震动，否则负向震动
    public float ShackY = 10f;
    public float ShackZ = 10f;
    public int shakeVibrato = 10;//震动频率（震动时分段数，值越多震动效果越平滑）
    public float shakeRandomness = 90.0f;//震动随机度（0-180） 表示一个椭圆切线相对于引力表面的行为 值越大，方向来回乱跳的现象越可能发生，效果更加明显
    private Tweener twn;
    private Sequence seq;


    public void OnEnable()
    {
        StartAni();
    }

    public void OnDisable()
    {
        StopAni();

    }

    private void StartAni()
    {
        // The sequence is built only on the first enable, and later enables resume the paused one,
        // so field changes need RefreshData.
        if (seq == null)
        {
            seq = DOTween.Sequence();
            twn = transform.DOShakeRotation(duration, new Vector3(ShackX, ShackY, ShackZ), shakeVibrato, shakeRandomness).SetEase(Ease.Linear);
            seq.Append(twn);
            seq.AppendInterval(intervalTime);
            // A loop count of -1 repeats the shake-and-wait pair forever; one cycle lasts duration
            // plus intervalTime, 1.5 + 3.0 = 4.5 seconds by default.
            seq.SetLoops(-1);
        }
        
        seq.Play();
    }

    private void StopAni()
    {
        if(seq != null) seq.Pause();
    }

    [ContextMenu("刷新参数")]
    public void RefreshData()
    {
        if (seq != null)
        {
            seq.Kill();
            // Rotation is reset after the kill so the new shake starts from zero.
            transform.localEulerAngles = Vector3.zero;
        }

        seq = DOTween.Sequence();
        twn = transform.DOShakeRotation(duration, new Vector3(ShackX, ShackY, ShackZ), shakeVibrato, shakeRandomness).SetEase(Ease.Linear);

        seq.Append(twn);
        seq.AppendInterval(intervalTime);
        seq.SetLoops(-1);
        seq.Play();
    }
}
