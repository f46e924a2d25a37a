/*
 * On Awake, restyles a price tip for one channel. If the selected ChannelType passes the SDK
 * channel id test, it moves the object, sets every child Text's font size, and scales every child
 * LayoutElement's minimum size, inactive children included.
 */
using ValbeVo.FF;
using UnityEngine;
using UnityEngine.UI;

public enum ChannelForPayCostTip
{
	小米专版   = 0,
	移动MM    = 1,
	长乐    = 2,
}

public class PayCostTipOffsetForChannel : MonoBehaviour {

	public ChannelForPayCostTip ChannelType = ChannelForPayCostTip.小米专版;

	public Vector3 newLocalPos;
	public int fontSize = 40;
	public float imageScaleSize = 1.5f;

	void Awake () {

		// The value 0 member applies only when the channel id equals "0002391", and the value 1
		// member only when it differs; the value 2 member never applies.
		if ( (ChannelType == ChannelForPayCostTip.小米专版 && AldeniaManager.instance.aldeniaSDK.chanelId == "0002391")
			||(ChannelType == ChannelForPayCostTip.移动MM && AldeniaManager.instance.aldeniaSDK.chanelId != "0002391")) {

			this.transform.localPosition = newLocalPos;

			Text[] localFontText = this.GetComponentsInChildren<Text> (true);
			LayoutElement[] localImage = this.GetComponentsInChildren<LayoutElement> (true);

			foreach (Text t in localFontText)
			{
				t.fontSize = fontSize;
			}

			foreach (LayoutElement l in localImage)
			{
				// Multiplies the existing minimums, so a minWidth of 80 with a scale of 1.5
				// becomes 120.
				l.minWidth *= imageScaleSize;
				l.minHeight *= imageScaleSize;
			}
		
		}

	}
	
}
