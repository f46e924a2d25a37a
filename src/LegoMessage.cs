/*
 * Hides showTrans whenever this object is enabled or disabled, and shows it when onAnimationOver
 * runs while the parent obstacle's totemsAniID equals 7.
 */
using UnityEngine;

public class LegoMessage : MonoBehaviour {
    public Transform showTrans;
    public void onAnimationOver()
    {
        HowinLog.Log("onLegoAnimationOver");
        if (transform.parent.GetComponent<ObstacleComponent>().totemsAniID == 7)
            showTrans.gameObject.SetActive(true);
    }
    private void OnEnable()
    {
        showTrans.gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        showTrans.gameObject.SetActive(false);
    }
}
