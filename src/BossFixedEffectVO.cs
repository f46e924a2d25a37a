/*
 * Holds inspector-set settings for one effect prefab. Show loads the prefab from Resources,
 * instantiates it once, places it on the transform named bingPlayerName and activates it. Hide
 * unparents and deactivates it. The instance is cached in effectObj and reused by later Show
 * calls, and isShow keeps Hide from acting before a successful Show.
 */
using UnityEngine;

[System.Serializable]
public class BossFixedEffectVO {
	
	[HowinInspectorLabel("标识")]
	public string tag = "";

	[HowinInspectorLabel("角色ID")]
	public int playerId = -1;

	[HowinInspectorLabel("特效地址")]
	public string effectPath = "";

	[HowinInspectorLabel("绑定的骨骼")]
	public string bingPlayerName = "";
		
	private bool isShow = false;
	private GameObject effectObj;
	public void Show (Transform[] transArr) {
		if (effectPath == null || effectPath.Length == 0) {
			HowinLog.Error("特效路径出错: " + effectPath);
        }
		else if (bingPlayerName == null || bingPlayerName.Length == 0) {
			HowinLog.Error("绑定的骨骼出错: " + bingPlayerName);
		}
		else {
			Transform trans = null;
			// The first root whose Find returns a match wins, and later roots are skipped.
			for (int i=0; i<transArr.Length; i++) {
				trans = HowinTransformUtil.Find (transArr[i], bingPlayerName); 
				if (trans != null) {
					break;
				}
			}
			if (trans == null) {
				HowinLog.Error("找不到骨骼: " + bingPlayerName);
			}
			else {
				// The prefab is loaded only while nothing is cached, and a failed load returns
				// before isShow is set.
				if (effectObj == null) {
					Object obj = Resources.Load(effectPath);
					if (obj == null) {
						HowinLog.Error("找不到特效: " + effectPath);
						return;
					}
					else {
						effectObj = (GameObject) GameObject.Instantiate(obj);
					}
				}
				HowinTransformUtil.ResetTransLocal (effectObj.transform, trans);
				effectObj.SetActive (true);
				isShow = true;
			}
		}
	}

	public void Hide () {
		if (isShow) {
			effectObj.transform.parent = null;
			effectObj.SetActive (false);
			isShow = false;		
		}		
	}
}
