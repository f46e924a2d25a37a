/*
 * Shows a countdown bar for a timed bullet: InitBulletState activates it and sets the maximum,
 * RefreshBulletState updates the current value, and BulletTimeOver hides it.
 */
using DG.Tweening;
using UnityEngine;
using ValbeVo;
using UnityEngine.UI;

public class GameUI_BulletState : MonoBehaviour {

    public ProgressBar leftTimeProgress;

    public void InitBulletState(int bulletType , float maxTime)
    {
        gameObject.SetActive(true);
        leftTimeProgress.MaxValue = maxTime;
    }

    public void RefreshBulletState(int bulletType, float leftTime)
    {
        leftTimeProgress.CurrentValue = leftTime;
    }

    public void BulletTimeOver()
    {
        gameObject.SetActive(false);
    }
}
