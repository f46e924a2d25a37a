/*
 * Wires the button while enabled. On a device, a click shows an interstitial ad through the ad
 * SDK. In the editor it simulates a finished video with callback data "1", which grants 10
 * diamonds and shows a tip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShowVideoAdBtn : MonoBehaviour {
    public Button mBtn;

    public string point;

    public void OnEnable()
    {
        // The listener is added on enable and removed on disable, so enabling again does not
        // register it twice.
        mBtn.onClick.AddListener(PlayAdGetDiamond);
    }

    public void OnDisable()
    {
        mBtn.onClick.RemoveListener(PlayAdGetDiamond);
    }


    //按钮点击调用示例，在其他脚本中，可以修改此段调用相应的接口
    public void PlayAdGetDiamond()
    {
        if (!Application.isEditor)
        {
            Debug.Log("PlayAd-------:");
            Adunion4Unity.Instance.showInterstitial(this.point);
            
            
        }
        else
        {
            string callBackData = "1";

            Debug.Log("video complete: " + callBackData);
            if (callBackData == null || callBackData.Trim().Equals(""))
            {
                return;
            }
            int result = int.Parse(callBackData);

            //视频播放完毕
            if (result == 1)
            {
                ItemManager.instance.AddItem(ItemID.Diamond, 10);

                string tip = "Congras! You get 10 Diamonds";
                UIManager.instance.showAlertTip(tip);

            }
        }

        
    }

}
