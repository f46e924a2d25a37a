/*
 * Starts a throw animation with a random true/false flag and destroys this object once the
 * animation reports completion.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeastDropItem : MonoBehaviour 
{
    #region PublicVars
    public Image rewardIcon;
    public ThrowItem throwItem;

    public void Show()
    {
        playRewardAni();
    }
    #endregion


    #region PrivateVars


    #endregion


    #region UnityMethods
    /// <summary>
    /// 播放动画
    /// </summary>
    private void playRewardAni()
    {
        // Values run from 0 to 99, so the flag is true for 50 of 100 values.
        int tempInt = Random.Range(0, 100);
        throwItem.ResetAni(tempInt < 50, onRewardMoveEnd);
    }

    void onRewardMoveEnd()
    {
        Object.Destroy(this.gameObject);
    }

    #endregion


    #region PublicMethod

    #endregion

    #region PrivateMethod

    #endregion
}
