/*
 * On Awake, shows or hides this object by comparing the chosen enum value with the SDK channel id.
 * It hides for 移动MM with a different id or 长乐 with that id, and shows otherwise; Reverse swaps
 * both results.
 */
using UnityEngine;

public class HideForChannel : MonoBehaviour {

    public ChannelForPayCostTip channel;
    public bool Reverse = false;


	void Awake () {
        if(channel == ChannelForPayCostTip.移动MM && AldeniaManager.instance.aldeniaSDK.chanelId != "0002391"
            || channel == ChannelForPayCostTip.长乐 && AldeniaManager.instance.aldeniaSDK.chanelId == "0002391")
        {
            gameObject.SetActive(Reverse);
        }
        else
        {
            gameObject.SetActive(!Reverse);
        }
	}
}
