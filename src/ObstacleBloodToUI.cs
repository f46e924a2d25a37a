/*
 * Shows an obstacle's health on a ProgressBar. ShowBlood activates the object and sets the maximum
 * before the current value, RefreshBlood updates the current value, and HideBlood deactivates the
 * object.
 */
using UnityEngine.UI;
using UnityEngine;

public class ObstacleBloodToUI : MonoBehaviour 
{

    public ProgressBar Progress;

    public void ShowBlood( float  maxBlood,float initBlood )
    {
        gameObject.SetActive(true);
        Progress.MaxValue = maxBlood;
        Progress.CurrentValue = initBlood;
    }

    public void  RefreshBlood (float blood)
    {
        Progress.CurrentValue = blood;
    }

    public void  HideBlood ()
    {
        gameObject.SetActive(false);
    }
}
