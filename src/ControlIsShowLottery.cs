/*
 * Shows or hides the child named Lottery once, on Awake, as DataController.isShowLottery decides.
 */
using UnityEngine;

public class ControlIsShowLottery : MonoBehaviour {

    void Awake()
    {
        bool isShow = DataController.instance.isShowLottery();
        gameObject.transform.FindChild("Lottery").gameObject.SetActive(isShow);
    }
}
