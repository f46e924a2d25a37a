/*
 * On devices the SDK manager reports as iPhone X series, trims this camera's viewport from the top
 * during Awake.
 */
using UnityEngine;

public class UIFitter : MonoBehaviour
{
	private void Awake()
	{
		if (IOSSDKManager.instance.iPhoneXSeries())
		{
			// The viewport stays anchored at the bottom with a height fraction of (screen height
			// minus top height) over screen height.
			GetComponent<Camera>().rect = new Rect(0f, 0f, 1f, ((float)Screen.height - IOSSDKManager.instance.GetiPhoneXSericeTopHeight()) / (float)Screen.height);
		}
	}
}
